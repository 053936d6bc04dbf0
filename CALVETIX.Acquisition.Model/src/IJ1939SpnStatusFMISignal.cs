namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Diagnostic signal holding the failure mode identifier of an SPN.
    /// </summary>
    public interface IJ1939SpnStatusFMISignal : IJ1939Signal
	{
        /// <summary>
        /// failure mode identifier - special J1939/diagnostic only 
        /// </summary>
        byte FMI 
        {
	        get;
	        set;
	    }
    }
}
