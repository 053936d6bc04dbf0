using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Basehandler of all channels within an acquisition.
    /// </summary>
    public interface IBlockChannel : IAcquisitionNode
    {
        /// <summary>
        /// Returns true if this channel is active. Inactive channels cannot
        /// be used within the formula editor and are not part of the generated
        /// ADU/acquisition files.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Gets the statustype of this channel. Used for displaying value for linearized channels.
        /// </summary>
        CALVETIX.Shared.Types.StatusType ConfigurationStatusType { get; }

        /// <summary>
        /// Returns the unit of this channel as string. If no unit is defined
        /// an empty string is returned.
        /// </summary>
        string Unit { get; set; }
    }
}
