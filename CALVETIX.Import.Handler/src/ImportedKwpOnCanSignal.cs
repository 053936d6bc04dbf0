namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedKwpOnCanSignal : ImportedKwpSignal, IImportedProtocolKwpOnCan
    {
        private IImportedProtocolKwpOnCan protocol;

        public ImportedKwpOnCanSignal(bool s, string n, string k, string d) : base(s, n, k, d)
        {
        }

        protected internal ImportedKwpOnCanSignal(ImportedKwpOnCanSignal sig) : base(sig)
        {
        }

        /// <summary>
        /// Unlike the GMLAN signal, the parent itself is cast as the protocol. This throws if the
        /// parent is a different type, and a null parent throws on the later reads.
        /// </summary>
        public override IParamObject Parent
        {
            set
            {
                base.Parent = value;
                protocol = (IImportedProtocolKwpOnCan)value;
            }
        }

        /// <summary>
        /// Baudrate goes through the CAN-based protocol interface. All setters in this class
        /// discard their value.
        /// </summary>
        public uint Baudrate
        {
            get
            {
                return protocol.Baudrate;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint AddressingMode
        {
            get
            {
                return protocol.AddressingMode;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public byte DiagnosticMode
        {
            get
            {
                return protocol.DiagnosticMode;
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
                return protocol.ExtResponseTimeoutMs;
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
                return protocol.NoMissingResponseForReInit;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint RequestDelay
        {
            get
            {
                // A null protocol makes this and every other getter throw.
                return protocol.RequestDelay;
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
                return protocol.ResponseTimeoutMs;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint TesterAddr
        {
            get
            {
                return protocol.TesterAddr;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint TesterTxCanID
        {
            get
            {
                return protocol.TesterTxCanID;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public UDSTraceFormat TraceFormat
        {
            get
            {
                return protocol.TraceFormat;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint TraceMode
        {
            get
            {
                return protocol.TraceMode;
            }

            set
            {
                // ignored, because object is in a clone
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
                // ignored, because object is in a clone
            }
        }

        public bool UseMemoryTypeIdentifier
        {
            get
            {
                return protocol.UseMemoryTypeIdentifier;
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
                return protocol.Version;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint EcuAddr
        {
            get
            {
                return protocol.EcuAddr;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public bool UseStartDiagnosticSession
        {
            get
            {
                return protocol.UseStartDiagnosticSession;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public bool UseTesterPresent
        {
            get
            {
                return protocol.UseTesterPresent;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public uint TesterRxCanID
        {
            get
            {
                return protocol.TesterRxCanID;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }
    }
}
