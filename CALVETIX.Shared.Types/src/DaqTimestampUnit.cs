namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the timestamp unit format.
    /// </summary>
    /// <remarks>
    /// The term TimeStamp is an alternative name for a dynamic timing property of an DAQ list.
    /// </remarks>
    public enum DaqTimestampUnit {

        /// <summary>
        /// 1 nanosecond
        /// </summary>
        DAQ_TIMESTAMP_UNIT_1NS,
        /// <summary>
        /// 10 nanoseconds
        /// </summary>
        DAQ_TIMESTAMP_UNIT_10NS,
        /// <summary>
        /// 100 nanoseconds
        /// </summary>
        DAQ_TIMESTAMP_UNIT_100NS,
        /// <summary>
        /// 1 microsecond
        /// </summary>
        DAQ_TIMESTAMP_UNIT_1US,
        /// <summary>
        /// 10 microseconds
        /// </summary>
        DAQ_TIMESTAMP_UNIT_10US,
        /// <summary>
        /// 100 microseconds
        /// </summary>
        DAQ_TIMESTAMP_UNIT_100US,
        /// <summary>
        /// 1 millisecond
        /// </summary>
        DAQ_TIMESTAMP_UNIT_1MS,
        /// <summary>
        /// 10 millisecond
        /// </summary>
        DAQ_TIMESTAMP_UNIT_10MS,
        /// <summary>
        /// 100 milliseconds
        /// </summary>
        DAQ_TIMESTAMP_UNIT_100MS,
        /// <summary>
        /// 1 second
        /// </summary>
        DAQ_TIMESTAMP_UNIT_1S,
    }
}
