/*
 * Holds the CAN FD timing and frame settings of an imported XCP protocol on top of the CAN
 * settings it inherits. Each FD property reads from the inherited transportLayer when one is
 * attached and from its own backing field otherwise, and its setter writes the field first and
 * then the transport layer. Datarate is a double alias of FdTransferBaudrate. The copy constructor
 * pulls every FD value through the source's getters, so the copy gets what the source currently
 * reports, not necessarily what the source stored.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Imported XCP on CAN FD settings; every FD value is kept in a local field and mirrored into
    /// transportLayer when one is attached.
    /// </summary>
    public class ImportedProtocolXcpOnCanFd : ImportedProtocolXcpOnCan, IXcpProtocolCanFd, IImportedProtocolXcpOnCanFd
    {
        /// <summary>
        /// ProtocolType is assigned after the base constructor has run, so it replaces whatever
        /// value the base set.
        /// </summary>
        public ImportedProtocolXcpOnCanFd()
        {
            ProtocolType = ProtocolTypes.XCPonCANFD;
        }

        /// <summary>
        /// Copy constructor; ProtocolType is set again because the base copy runs first and would
        /// otherwise leave the source's value unchecked here.
        /// </summary>
        public ImportedProtocolXcpOnCanFd(ImportedProtocolXcpOnCanFd srcProto)
            : base(srcProto)
        {
            ProtocolType = ProtocolTypes.XCPonCANFD;
            // Each source value is read through its getter, so if the source has a transportLayer
            // attached, the copy receives the transport layer's values rather than the source's
            // own fields.
            FdTransferBaudrate = srcProto.FdTransferBaudrate;
            UseFd = srcProto.UseFd;
            FdMaxDlc = srcProto.FdMaxDlc;
            FdMaxDlcRequired = srcProto.FdMaxDlcRequired;
            FdSenderSamplePoint = srcProto.FdSenderSamplePoint;
            FdBtlCycles = srcProto.FdBtlCycles;
            // The source getter applies the zero fallback, so a source that stored 0 with
            // SamplePoint 87.5 gives the copy a stored value of 88, and the copy no longer follows
            // later changes to SamplePoint.
            FdReceiverSamplePoint = srcProto.FdReceiverSamplePoint;
            FdSjw = srcProto.FdSjw;
            FdSyncEdge = srcProto.FdSyncEdge;
            FdTransceiverDelayCompensation = srcProto.FdTransceiverDelayCompensation;
        }

        #region ICanFdBasedProtocol

        /// <summary>
        /// Datarate is a double view of FdTransferBaudrate; setting it rounds through
        /// Convert.ToUInt32, so 500000.6 stores 500001 and negative or oversized values throw
        /// OverflowException.
        /// </summary>
        public double Datarate
        {
            get
            {
                // The uint widens to double without loss, so a stored 500001 reads back as
                // 500001.0.
                return FdTransferBaudrate;
            }
            set
            {
                FdTransferBaudrate = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Same pattern for every FD property below: when transportLayer is set it is the source of
        /// truth and must implement IXcpProtocolCanFd, otherwise the local field is used.
        /// </summary>
        public bool UseFd
        {
            get
            {
                // Once a transport layer is attached, _useFd is no longer read, so a value set
                // before attaching is hidden behind the transport layer's own value until the
                // property is set again.
                if (transportLayer == null)
                {
                    return _useFd;
                }
                // If transportLayer does not implement IXcpProtocolCanFd, this cast throws
                // InvalidCastException in every getter and setter of this region.
                return ((IXcpProtocolCanFd)transportLayer).UseFd;
            }
            set
            {
                // The local field is always written too, so the value survives if transportLayer
                // is later cleared.
                _useFd = value;
                // The field is written before the cast, so if the cast throws, the local value has
                // already changed while the transport layer has not.
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).UseFd = value;
                }
            }
        }
        #endregion

        #region IXcpProtocolCanFd

        public uint FdTransferBaudrate
        {
            get
            {
                // Reads follow the same branch as UseFd, so what a caller reads back after a set
                // depends on whether a transport layer is attached.
                if (transportLayer == null)
                {
                    return fdTransferBaudrate;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdTransferBaudrate;
            }
            set
            {
                fdTransferBaudrate = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdTransferBaudrate = value;
                }
            }
        }

        public byte FdMaxDlc
        {
            get
            {
                // The default of 64 is visible only while no transport layer is attached. After
                // attaching, the transport layer's value is returned instead.
                if (transportLayer == null)
                {
                    return fdMaxDlc;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdMaxDlc;
            }
            set
            {
                fdMaxDlc = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdMaxDlc = value;
                }
            }
        }

        public bool FdMaxDlcRequired
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdMaxDlcRequired;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdMaxDlcRequired;
            }
            set
            {
                fdMaxDlcRequired = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdMaxDlcRequired = value;
                }
            }
        }

        public byte FdBtlCycles
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdBtlCycles;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdBtlCycles;
            }
            set
            {
                fdBtlCycles = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdBtlCycles = value;
                }
            }
        }

        public byte FdReceiverSamplePoint
        {
            get
            {
                // Math.Round uses banker's rounding by default, so a SamplePoint of 86.5 falls
                // back to 86, while 87.5 gives 88.
                var val = transportLayer != null ? ((IXcpProtocolCanFd)transportLayer).FdReceiverSamplePoint : fdReceiverSamplePoint;
                // Zero means unset and falls back to the nominal SamplePoint rounded to a byte,
                // e.g. 87.5 gives 88; the stored value stays zero.
                return val > 0 ? val : (byte)Math.Round(SamplePoint);
            }
            set
            {
                // Storing 0 turns the fallback back on, so the getter then follows the current
                // SamplePoint again.
                fdReceiverSamplePoint = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdReceiverSamplePoint = value;
                }
            }
        }

        public byte FdSjw
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdSjw;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdSjw;
            }
            set
            {
                fdSjw = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdSjw = value;
                }
            }
        }

        public byte FdSyncEdge
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdSyncEdge;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdSyncEdge;
            }
            set
            {
                fdSyncEdge = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdSyncEdge = value;
                }
            }
        }

        public byte FdSenderSamplePoint
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdSenderSamplePoint;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdSenderSamplePoint;
            }
            set
            {
                fdSenderSamplePoint = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdSenderSamplePoint = value;
                }
            }
        }

        public bool FdTransceiverDelayCompensation
        {
            get
            {
                if (transportLayer == null)
                {
                    return fdTransceiverDelayCompensation;
                }
                return ((IXcpProtocolCanFd)transportLayer).FdTransceiverDelayCompensation;
            }
            set
            {
                fdTransceiverDelayCompensation = value;
                if (transportLayer != null)
                {
                    ((IXcpProtocolCanFd)transportLayer).FdTransceiverDelayCompensation = value;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// These fields are the only storage while no transport layer is attached, and after
        /// attaching they act as a shadow copy that setters keep up to date.
        /// </summary>
        private bool fdMaxDlcRequired;
        private uint fdTransferBaudrate;
        /// <summary>
        /// Defaults to 64 while the other FD fields start at zero or false.
        /// </summary>
        private byte fdMaxDlc = 64;

        private byte fdBtlCycles;
        private byte fdReceiverSamplePoint;
        private byte fdSjw;
        private byte fdSyncEdge;
        private byte fdSenderSamplePoint;
        private bool fdTransceiverDelayCompensation;

        /// <summary>
        /// Starts false, so FD reads as off until it is set, either locally or by an attached
        /// transport layer.
        /// </summary>
        private bool _useFd;
    }
}
