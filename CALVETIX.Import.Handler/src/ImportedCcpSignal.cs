/*
 * Represents a CCP signal imported with memory address, address extension and bit-operation
 * settings, on top of the array signal base. Protocol-wide values such as baud rate, CRO, DTO,
 * seed-and-key file, optional commands and station ID are not stored per signal. They are read
 * through the IImportedProtocolCcp cached when Parent is set, taken from the parent's own parent,
 * so those getters need a parent first. One constructor builds a new signal, one builds a single
 * array element from a source signal, and one copies a signal for the merged subclass. Each of
 * them resets the Mixed flags to false.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Import.Handler
{
    public class ImportedCcpSignal : ImportedArraySignal, ICcpSignal
    {
        #region attributes
        /// <summary>
        /// Set only by the Parent setter; null until a parent is assigned.
        /// </summary>
        private IImportedProtocolCcp    protocol;

        #endregion

        #region constructor/destructor
        /// <summary>
        /// Creates a new ImportedCcpSignal object.
        /// </summary>
        /// <param name="sigType">Type of the signal.</param>
        /// <param name="sig">Determines if signal or label is created.</param>
        /// <param name="name">Name of the signal.</param>
        /// <param name="sigKey">Symbol of the signal.</param>
        /// <param name="displayIdentifier">Unique identifier of the signal used for display purposes.</param>
        public ImportedCcpSignal(ImportedSignalType sigType, bool sig, string name, string sigKey, string displayIdentifier)
            : base(sig, name, sigKey, displayIdentifier)
        {
            // The signal type comes from the caller. Address, extension and shift start at 0, and
            // the bit operation starts at NoOperation.
            SignalType = sigType;
            AddressExt = 0;
            Address = 0;

            AddressExtMixed = false;
            AddressMixed = false;
            BitOperationMode = BitOperationMode.NoOperation;
            ShiftCount = 0;
            SignExtend = false;

            BitOperationModeMixed = false;
            ShiftCountMixed = false;
            SignExtendMixed = false;
        }

        /// <summary>
        /// Builds the signal for one element of an array from the source signal. It copies the
        /// layout and shifts the address to that element.
        /// </summary>
        public ImportedCcpSignal(bool sig, string name, ICcpSignal srcSignal, int arrayIndex)
            : base(sig, name, srcSignal.SignalKey, srcSignal.DisplayIdentifier)
        {
            if(arrayIndex >= 0)
            {
                // Each element takes BitCount rounded up to whole bytes. For BitCount 12 that is
                // (12+7)/8 = 2 bytes, so index 3 lies 6 bytes after the source address. Index 0
                // keeps the source address.
                Address = srcSignal.Address + (arrayIndex > 0 ? Convert.ToUInt32(arrayIndex * ((srcSignal.BitCount + 7) / 8)) : 0);
            }
            else
            {
                // A negative index keeps the source address unchanged and is still stored as
                // ArrayIndex.
                Address = srcSignal.Address;
            }
            AddressExt = srcSignal.AddressExt;
            ArrayIndex = arrayIndex;
            ArrayLayoutMode = srcSignal.ArrayLayoutMode;
            ArrayDimensionSizeX = srcSignal.ArrayDimensionSizeX;
            ArrayDimensionSizeY = srcSignal.ArrayDimensionSizeY;
            ArrayDimensionSizeZ = srcSignal.ArrayDimensionSizeZ;
            BitCount = srcSignal.BitCount;
            BitMask = srcSignal.BitMask;
            ByteOrder = srcSignal.ByteOrder;
            DataType = srcSignal.DataType;
            StartBit = srcSignal.StartBit;            

            AddressExtMixed = false;
            AddressMixed = false;
            BitOperationMode = srcSignal.BitOperationMode;
            ShiftCount = srcSignal.ShiftCount;
            SignExtend = srcSignal.SignExtend;

            BitOperationModeMixed = false;
            ShiftCountMixed = false;
            SignExtendMixed = false;
        }

        public override IParamObject Parent
        {
            set
            {
                base.Parent = value;
                // The protocol is the parent's own parent. The cast throws if that object is not
                // an IImportedProtocolCcp, and a null parent clears the cache.
                protocol = (value != null) ? (IImportedProtocolCcp)value.Parent : null;
            }
        }

        #endregion

        #region ICcpSignal Members
        public bool AddressMixed
        {
            get;
            set;
        }

        public bool AddressExtMixed
        {
            get;
            set;
        }

        public bool BitOperationModeMixed
        {
            get;
            set;
        }

        public bool ShiftCountMixed
        {
            get;
            set;

        }

        public bool SignExtendMixed
        {
            get;
            set;
        }
        #endregion

        #region ImportedCcpSignal(ImportedCcpSignal sig)
        /// <summary>
        /// Copies the address and bit-operation values. The Mixed flags are reset, and
        /// TransmissionRate is set to 0.0 rather than copied.
        /// </summary>
        protected internal ImportedCcpSignal(ImportedCcpSignal sig): base(sig)
        {
            SignExtendMixed = false;
            ShiftCountMixed = false;
            BitOperationModeMixed = false;
            AddressExtMixed = false;
            AddressMixed = false;
            TransmissionRate = 0.0;

            Address = sig.Address;
            AddressExt = sig.AddressExt;
            BitOperationMode = sig.BitOperationMode;
            ShiftCount = sig.ShiftCount;
            SignExtend = sig.SignExtend;  
        }  
        #endregion

        #region ICcpSignal Members

        public override uint Address
        {
            get;
            set;
        }

        public int AddressExt
        {
            get;
            set;
        }

        public double TransmissionRate
        {
            get;
            set;
        }

        public BitOperationMode BitOperationMode
        {
            get;
            set;
        }

        public uint ShiftCount
        {
            get;
            set;
        }

        public bool SignExtend
        {
            get;
            set;
        }

        #endregion

        public string SeedAndKeyFilename
        {
            get
            {
                // Comes from the cached protocol; assigning a value has no effect.
                return protocol.SeedAndKeyFilename;
            }
            set
            {
            }
        }

        public bool UseSeedAndKey
        {
            get
            {
                // True only when the protocol has a non-null, non-empty seed-and-key file name.
                return !string.IsNullOrEmpty(SeedAndKeyFilename);
            }
            set
            {
            }
        }

        /// <summary>
        /// Like the other protocol-backed properties below, the getter reads the cached protocol
        /// and the setter discards the value.
        /// </summary>
        public uint Baudrate
        {
            get
            {
                return protocol.Baudrate;
            }
            set
            {
            }
        }

        public ByteOrder ProtocolByteOrder
        {
            get
            {
                return protocol.ByteOrder;
            }
            set
            {
            }
        }

        public bool BytesOnly
        {
            get
            {
                return protocol.BytesOnly;
            }
            set
            {
            }
        }

        public uint CRO
        {
            get
            {
                return protocol.CRO;
            }
            set
            {
            }
        }

        public uint DTO
        {
            get
            {
                return protocol.DTO;
            }
            set
            {
            }
        }

        public byte[] OptionalCmdList
        {
            get
            {
                return protocol.OptionalCmdList;
            }
            set
            {
            }
        }

        public OptionalCommandList OptionalCommandList
        {
            get
            {
                // Builds a new OptionalCommandList from the protocol's raw bytes on every read.
                return new OptionalCommandList(OptionalCmdList);
            }
            set
            {
            }
        }

        public bool UseOptionalCmds
        {
            get
            {
                // True only when the protocol gives a non-null list with at least one byte. The
                // protocol is read twice.
                return (OptionalCmdList != null && OptionalCmdList.Length > 0);
            }
            set
            {
            }
        }

        public bool ResumeOn
        {
            get
            {
                return protocol.ResumeOn;
            }
            set
            {
            }
        }

        public uint StationID
        {
            get
            {
                return protocol.StationID;
            }
            set
            {
            }
        }

        public bool UseEpk
        {
            get
            {
                return protocol.UseEpk;
            }
            set
            {
            }
        }
                
        public byte Sjw
        {
            get
            {
                return protocol.Sjw;
            }
            set
            {
            }
        }

        public override IImportedProtocol Protocol
        {
            get
            {
                return protocol;
            }
        }
    }
}
