namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// How a TEDS field stores its value.
    /// </summary>
    public enum TedsDataTypes
    {
        /// <summary>
        /// Characters of 5 bits each (IEEE 1451.4 Chr5).
        /// </summary>
        ASCII,
        /// <summary>
        /// An unsigned number scaled to the range of the field.
        /// </summary>
        BINARY,
        /// <summary>
        /// An unsigned integer.
        /// </summary>
        BINARYINTEGER,
        /// <summary>
        /// A single precision float (32 bits).
        /// </summary>
        FLOAT
    }
}
