using CALVETIX.Acquisition.Model;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Verbal table of a channel: texts for value ranges, and the text for values outside them.
    /// </summary>
    public interface IChannelVerbalTable
    {
        IVTabRangeEntry[] VerbalTable { get; set; }
        string DefaultText { get; set; }
    }
}
