namespace CALVETIX.IPEmotion.Acquisition.MalPool
{

    /// <summary>
    /// Member order sets the numeric values, from High = 0 to NotUsed = 3; inserting a member
    /// shifts all later values.
    /// </summary>
    public enum ConfigurationPriority
    {
        /// <summary>
        /// ECU Configuration with highest priority, only one instance possible 
        /// </summary>
        High,
        /// <summary>
        /// ECU Configuration with normal priority, multiple instances possible
        /// </summary>
        Standard,
        /// <summary>
        /// ECU Configuration with lowest priority, only one instance possible 
        /// </summary>
        Low,
        /// <summary>
        /// ECU Configuration is not used, ie. not availabe in executable.
        /// </summary>
        NotUsed,
    }
}
