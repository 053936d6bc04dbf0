using System.ComponentModel;

namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies connection type for strain gauge sensors.
    /// </summary>
    [Localizable(true)]
    public enum ConnectionType {

        /// <summary>
        /// Connection via 4 wires.
        /// </summary>
        [Description("4 wire")]
        Wire4,

        /// <summary>
        /// Connection via 6 wires.
        /// </summary>
        [Description("6 wire")]
        Wire6,
    }
}
