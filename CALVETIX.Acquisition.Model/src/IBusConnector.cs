using System.Collections.Generic;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Abstract connector for different bus protocols
    /// </summary>
    public interface IBusConnector : IConnector, IMLogConnector, IBusConnectorParameter
    {
        /// <summary>
        /// List of connected ecu's.
        /// </summary>
        IEcuList EcuList { get; }

        /// <summary>
        /// Gets the connector index.
        /// </summary>
        uint Index { get; }

        /// <summary>
        /// Gets/sets the connector number. Maximum is <see cref="ISignalConditioner.NumberOfChannelConnectors"/> - 1.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Gets p/sets the supported baudrates (read only).
        /// </summary>
        uint[] SupportedBaudrates { get; }

        /// <summary>
        /// Get/sets the can/lin activation timeout
        /// </summary>
        uint Timeout { get; set; }

        /// <summary>
        /// Enables/disables the timeout
        /// </summary>
        bool UseTimeout { get; set; }

        /// <summary>
        /// EcuList has no setter, so ECU lists are added through this method.
        /// </summary>
        void AddEcuList(IEcuList ecuListToAdd);

        /// <summary>
        /// Counterpart of AddEcuList for taking a whole ECU list out again.
        /// </summary>
        void RemoveEcuList(IEcuList ecuListToRemove);
    }
}
