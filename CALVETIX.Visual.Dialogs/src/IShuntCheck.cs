namespace CALVETIX.Visual.Dialogs
{
    using System.Collections.Generic;
    using CALVETIX.Shared.SensorDatabase;
    using CALVETIX.Visual.Types;

    /// <summary>
    /// Interface of the shunt check dialog.
    /// </summary>
    public interface IShuntCheck
    {
        /// <summary>
        /// Starts the shunt check dialog.
        /// </summary>
        void StartShuntCheck(IList<IShuntCheckChannel> channelList);

        /// <summary>
        /// Returns the shunt check mode.
        /// </summary>
        EMode Mode { get; }

        /// <summary>
        /// Returns the path to the shunt check layout.
        /// </summary>
        string PathToLayoutFile { get; }
    }
}
