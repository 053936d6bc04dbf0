using System;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Contains all possible display formats for an imported signal format
    /// </summary>
    public enum PropertyValueDisplayFormat
    {
        /// <summary>
        /// Values are displayed as numerical
        /// </summary>
        Default,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        Boolean,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        ByteArray,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        Hex32,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        Hex64,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        HexByteArray,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        SamplePeriod,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        Frequency,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        TimeMs,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        BaudRate,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        Ip4Number,
        /// <summary>
        /// Values are displayed as strings
        /// </summary>
        UInt16Array
    }
}
