namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// The scaling of one channel as the scaling calculator edits it: an interpolation table
    /// (rows of sensor and physical value) or a verbal table with its default text.
    /// </summary>
    public interface IScalingCalculatorChannelSettings
    {
        double[,] LinearizationValues { get; }

        IVTabRangeEntry[] VerbalTable { get; }

        string DefaultText { get; }

        bool Modified { get; }

        /// <summary>
        /// Scaling mode chosen in the scaling calculator; UNDEFINED (-1) when none.
        /// </summary>
        CALVETIX.Shared.Types.ScalingMode SelectedMode { get; }
    }
}
