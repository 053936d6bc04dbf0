using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Container for CAN busses.
    /// </summary>
    public interface ICanConnector : IBusConnector
    {
        /// <summary>
        /// Use Extended CAN IDs?
        /// </summary>
        bool UseExtendedIDs { get; set; }

        /// <summary>
        /// Use Acknowledge message?
        /// </summary>
        bool UseAcknowledge { get; set; }

        /// <summary>
        /// Acceptance Mask
        /// </summary>
        uint AcceptanceMask { get; set; }

        /// <summary>
        /// Acceptance Code
        /// </summary>
        uint AcceptanceCode { get; set; }
    }
}
