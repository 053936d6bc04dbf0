namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines FlexRay Signals
    /// </summary>
    public interface IMalSignalFlexRay : IMalSignal, IMalChannel, IMalNode
    {
        /// <summary>
        /// Gets or sets the MultiplexerType.
        /// </summary>
        MultiplexerType MultiplexerType
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only: filters are added or removed on the returned list itself.
        /// </summary>
        List<IMalSignalDataFilter> FilterList
        {
            get;
        }
    }
}
