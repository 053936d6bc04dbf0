namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System.Collections.Generic;

    using CALVETIX.Shared.Base;

    /// <summary>
    /// This interface allows to add a scope channel to the workspace.
    /// A scope channel needs a channel as source.
    /// There are different types of channels which have different types of output data.
    /// </summary>
    public interface IScopeChannel
    {
        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        IChannel Channel { get; set; }

        /// <summary>
        /// Reads a array with timestamp and values from a channel.
        /// </summary>
        /// <param name="xdata">timestamp array</param>
        /// <param name="ydata">values array</param>
        void ReadData(IList<double> xdata, IList<double> ydata);

        /// <summary>
        /// Reads traffic data from a channel.
        /// </summary>
        /// <param name="trafficDataList">traffic data list</param>
        /// <param name="enableFiltering">true=filtering (for Economy version)</param>
        /// <param name="filters">filters (for Economy version)</param>
        void ReadDataTraffic(IList<ICanData> trafficDataList, bool enableFiltering, Dictionary<int, IList<ICanIdFilter>> filters);
    }
}
