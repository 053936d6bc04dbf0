using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// J1939 signal with SPN, filters and a transport timeout.
    /// </summary>
    public interface IJ1939Signal : IImportedSignal, IImportedMultiplexedSignal
    {
        /// <summary>
        ///Read only signal parent CAN-Id of J1939 message for this signal.
        /// </summary>
        uint CanID
        {
            // Read-only copy of the parent message's CAN ID. It changes when the parent's CanID
            // changes.
            get;
        }

        void AddDataFilter(IDataFilter dataFilter);
        void RemoveDataFilter(IDataFilter dataFilter);

        /// <summary>
        /// Filter Collection
        /// </summary>
        IGenericParamObjectCollection<IDataFilter> DataFilters { get; }

        /// <summary>
        /// for IJ1939DiagnosticSignal timeout of signal used to BusMode == Transport only, in s, timeout param in config file
        /// </summary>
        double Timeout
        {
            // Timeout in seconds. It is used only for diagnostic signals with BusMode Transport.
            get;
            set;
        }

        /// <summary>
        ///SPN  -Suspect Parameter Number, unique part of J1939 matrix specifically for obd (Diagnostic CodeMatrix) signals
        /// </summary>
        int SPN
        {
            // Suspect Parameter Number for diagnostic signals.
            get;
            set;
        }
    }
}
