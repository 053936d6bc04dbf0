namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Diagnostic signal holding a boolean SPN status.
    /// </summary>
    public interface IJ1939SpnStatusSignal : IJ1939Signal
    {
        /// <summary>
        /// set of signal status - special J1939/diagnostic only 
        /// </summary>
        bool Status
        {
             get;
             set;
        }
    }
}
