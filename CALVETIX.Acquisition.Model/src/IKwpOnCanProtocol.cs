/*
 * Combines the CAN-based protocol and diagnostic unit container contracts. It adds request timing,
 * addressing, tester CAN settings, memory type and Epk switches, and version and trace attributes.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IKwpOnCanProtocol : ICanBasedProtocol, IDiagnosticUnitContainer
	{
        uint AddressingMode
        {
            get;
            set;
        }

        byte DiagnosticMode
        {
            get;
            set;
        }
        
        uint ExtResponseTimeoutMs
        {
            get;
            set;
        }

        uint NoMissingResponseForReInit
        {
            get;
            set;
        }

        uint RequestDelay
        {
            get;
            set;
        }

        uint ResponseTimeoutMs
        {
            get;
            set;
        }

        /// <summary>
        /// The signal list is get-only, so signals are changed only through AddSignal and
        /// RemoveSignal, which take IKwpOnCanSignal rather than any ISignal.
        /// </summary>
        ISignalList SignalList
        {
            get;
        }

        uint TesterAddr
        {
            get;
            set;
        }

        uint TesterTxCanID
        {
            get;
            set;
        }
        
        bool UseMemoryTypeIdentifier
        {
            get;
            set;
        }

        bool UseEpk
        {
            get;
            set;
        }


        #region Protocol Version/Attributes

        int Version
        {
            get;
            set;
        }

        UDSTraceFormat TraceFormat
        {
            get;
            set;
        }

        /// <summary>
        /// TraceMode has only a getter, unlike TraceFormat and Version, so callers cannot set it
        /// through this interface.
        /// </summary>
        uint TraceMode
        {
            get;
        }

        void AddSignal(IKwpOnCanSignal signal);
        void RemoveSignal(IKwpOnCanSignal signal);

        /// <summary>
        /// In case of a negative response with NRC 0x21, subsequent requests will not be sent for at least the given time.
        /// </summary>
        uint NegativeResponseBusyRepeatWaitTimeMs
        {
            get;
            set;
        }
        #endregion
	}
}
