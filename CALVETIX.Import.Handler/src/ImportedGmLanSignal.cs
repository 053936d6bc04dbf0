/*
 * Models one GMLAN array signal during import. It keeps its own addressing fields (address,
 * extension, size, job mode, DPID, DPID start byte, PID) and reads the protocol-level settings
 * from the protocol object found two levels up when Parent is set. The Mixed flags start false in
 * both constructors. They are only raised by ImportedMergedGmLanSignal when signals being merged
 * disagree. Setting JobMode also recomputes IsDaqListFixed. The protocol-backed getters need
 * Parent to have been set to an object whose own parent is a GMLAN protocol.
 */
namespace CALVETIX.Import.Handler
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedGmLanSignal : ImportedArraySignal, IGmLanExSignal, IImportedProtocolGmLan
    {
        /// <summary>
        /// Cached grandparent of the signal, refreshed by the Parent setter and null when Parent is
        /// null. Protocol returns it, and every protocol-backed getter reads through it.
        /// </summary>
        private IImportedProtocolGmLan protocol;
        /// <summary>
        /// Backing field for JobMode, kept separately so the setter can derive IsDaqListFixed from
        /// the stored value.
        /// </summary>
        private byte jobMode;

        /// <summary>
        /// Zeros the addressing fields and clears every Mixed flag. JobMode, DPID, DPIDStartByte
        /// and PID keep their default 0, and the JobMode setter is not run, so IsDaqListFixed is
        /// not touched here.
        /// </summary>
        public ImportedGmLanSignal(bool s, string n, string k, string d)
            : base(s, n, k, d)
        {
            Address = 0;
            AddressExt = 0;
            IsEmptySlot = false;
            Size = 0;
            AddressMixed = false;
            AddressExtMixed = false;
            IsEmptySlotMixed = false;
            SizeMixed = false;
            JobModeMixed = false;
            DPIDMixed = false;
            DPIDStartByteMixed = false;
            PIDMixed = false;
        }

        public override IParamObject Parent
        {
            set
            {
                base.Parent = value;
                // The protocol is the parent's parent, not the parent itself. If that grandparent
                // is some other non-null type, the explicit cast throws InvalidCastException. If
                // it is null, the cached protocol becomes null.
                protocol = value != null ? (IImportedProtocolGmLan)value.Parent : null;
            }
        }

        /// <summary>
        /// This and the following Mixed flags are set to true by
        /// ImportedMergedGmLanSignal.CompareSignalProperties when another signal differs. Nothing
        /// shown sets them back to false.
        /// </summary>
        public bool AddressMixed { get; set; }

        public bool AddressExtMixed { get; set; }

        public bool IsEmptySlotMixed { get; set; }

        public bool SizeMixed { get; set; }

        public bool JobModeMixed { get; set; }

        public bool DPIDMixed { get; set; }

        public bool DPIDStartByteMixed { get; set; }

        public bool PIDMixed { get; set; }

        /// <summary>
        /// Copies the addressing fields from another signal. JobMode goes through its setter, so
        /// IsDaqListFixed is recomputed for the copy. The Mixed flags are reset, and Baudrate and
        /// the cached protocol are not copied. The protocol is only restored once Parent is
        /// assigned, as ImportedMergedGmLanSignal does.
        /// </summary>
        protected internal ImportedGmLanSignal(ImportedGmLanSignal sig) :
            base(sig)
        {
            Address = sig.Address;
            AddressExt = sig.AddressExt;
            IsEmptySlot = sig.IsEmptySlot;
            Size = sig.Size;
            JobMode = sig.JobMode;
            DPID = sig.DPID;
            DPIDStartByte = sig.DPIDStartByte;
            PID = sig.PID;
            AddressMixed = false;
            AddressExtMixed = false;
            IsEmptySlotMixed = false;
            SizeMixed = false;
            JobModeMixed = false;
            DPIDMixed = false;
            DPIDStartByteMixed = false;
            PIDMixed = false;
        }

        public override uint Address { get; set; }

        public int AddressExt { get; set; }

        /// <summary>
        /// IsEmptySlot and Size have private setters and only the constructors assign them. They
        /// stay false and 0 from the first constructor, and copies carry those same values.
        /// </summary>
        public bool IsEmptySlot { get; private set; }

        public byte Size { get; private set; }

        public byte JobMode
        {
            get
            {
                return jobMode;
            }

            set
            {
                jobMode = value;
                // 0x22 and 0x23 mark the DAQ list fixed, and every other value clears the mark.
                // For example, setting 0x23 gives IsDaqListFixed true, and then setting 0x2C turns
                // it back to false.
                switch (jobMode)
                {
                    case 0x22:
                    case 0x23:
                        IsDaqListFixed = true;
                        break;
                    case 0x2C:
                    case 0xAA:
                        IsDaqListFixed = false;
                        break;
                    default:
                        IsDaqListFixed = false;
                        break;
                }
            }
        }

        public byte DPID { get; set; }

        public byte DPIDStartByte { get; set; }

        public ushort PID { get; set; }

        public uint Baudrate { get; set; }

        /// <summary>
        /// This and the following forwarding properties read the value live from Protocol on each
        /// call. With no protocol cached, the cast yields null and the member access throws
        /// NullReferenceException.
        /// </summary>
        public uint AddressingMode 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).AddressingMode;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint ExtResponseTimeoutMs 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).ExtResponseTimeoutMs;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public byte MemoryAddressSizeInBytes 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).MemoryAddressSizeInBytes;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public int Mode 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).Mode;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint NoMissingResponseForReInit 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).NoMissingResponseForReInit;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint PhysicalRequestCanId 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).PhysicalRequestCanId;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint RequestDelayMs 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).RequestDelayMs;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint ResponseTimeoutMs 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).ResponseTimeoutMs;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint UsdtResponseCanId 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).UsdtResponseCanId;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint UudtResponseCanId 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).UudtResponseCanId;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public int Version 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).Version;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint MaxPidInRequest 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).MaxPidInRequest;
            }
            
            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint MaxDpidInRequest 
        {
            get
            {
                return ((IImportedProtocolGmLan)Protocol).MaxDpidInRequest;
            }
            
            set
            {
                // ignored, because object is in a clone
            }
        }

        /// <summary>
        /// Returns the field cached by the Parent setter, so it reflects the grandparent as it was
        /// when Parent was last assigned.
        /// </summary>
        public override IImportedProtocol Protocol
        {
            get
            {
                return protocol;
            }
        }

        public override string Sender
        {
            get
            {
                // Yields an empty string instead of null when there is no parent or the parent is
                // not an ICanMessage.
                var tmpParent = Parent as ICanMessage;
                return tmpParent == null ? string.Empty : tmpParent.Sender;
            }
        }
    }
}
