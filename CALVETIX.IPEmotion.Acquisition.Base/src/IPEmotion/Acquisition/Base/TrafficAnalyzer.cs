namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;
    using System.Collections.Generic;

    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;

    /// <summary>
    /// The type of the measured data.
    /// </summary>
    public enum TrafficType
    {
        /// <summary>
        /// CAN traffic.
        /// </summary>
        Can = 1,

        /// <summary>
        /// LIN traffic.
        /// </summary>
        Lin = 2,

        /// <summary>
        /// FlexRay traffic.
        /// </summary>
        FlexRay = 3
    }
    /// <summary>
    /// This interface allows to add a traffic analyzer to the workspace. 
    /// </summary>
    public interface ITrafficAnalyzer
    {
        /// <summary>
        /// Gets or sets the buffer size.
        /// </summary>
        int BufferSize { get; set; }

        /// <summary>
        /// Adds a channel to the traffic analyzer.
        /// </summary>
        /// <param name="channel">The channel.</param>
        void AddChannel(IChannel channel);

        /// <summary>
        /// Removes a channel from the traffic analyzer.
        /// </summary>
        /// <param name="channel">The channel.</param>
        void RemoveChannel(IChannel channel);

        /// <summary>
        /// Gets the traffic data.
        /// </summary>
        IList<ICanData> TrafficDataList { get; }

        /// <summary>
        /// Gets the identifier data.
        /// </summary>
        IList<ICanData> IdentifierDataList { get; }

        /// <summary>
        /// Sets display mode: true=Hex, false=Decimal / 10ms, 1us
        /// </summary>
        bool DataAsHex { set; }

        /// <summary>
        /// Gets or sets the filters. Required only for Economy Version
        /// </summary>        
        Dictionary<int, IList<ICanIdFilter>> Filters { get; set; }

        /// <summary>
        /// Clears the received packages.
        /// </summary>
        void ClearData();

        /// <summary>
        /// Resets the analyzer.
        /// </summary>
        void Reset();
        
        /// <summary>
        /// Gets or sets a list of import files.
        /// </summary>
        List<DescriptionFileImport> DescriptionFileImports { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether enable filtering.
        /// </summary>
        bool EnableFiltering { get; set; }
    }
}
