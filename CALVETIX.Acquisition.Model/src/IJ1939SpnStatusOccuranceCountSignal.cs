namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Diagnostic signal counting how often a DTC has gone from passive to active.
    /// </summary>
    public interface IJ1939SpnStatusOccuranceCountSignal : IJ1939Signal
    {
        /// <summary>
        /// Count of the number of times the DTC has changed state from passive to active - special J1939/diagnostic only 
        /// </summary>
        byte OccuranceCount
        {
             // A byte, so counts above 255 can't be stored.
             get;
             set;
        }
    }
}
