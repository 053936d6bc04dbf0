namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// an enum wich specifies the read type of the column of the csv file
    /// </summary>
    public enum CsvConfigTypes
    {
        /// <summary>
        /// unknown has not to be right anywhere
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Specifies the numerical value e.g. 1234567
        /// </summary>
        Numeric,
        /// <summary>
        /// Specifies the Text data type
        /// </summary>
        Text,
        /// <summary>
        /// Irrelevant time data
        /// </summary>
        Time,
        /// <summary>
        /// tells to ignore for csv import
        /// </summary>
        Ignore
    }
}
