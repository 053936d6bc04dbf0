using System;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Data holder of a factor scaling entry that represents the actual 
    /// scaling values and the corresponding display text
    /// </summary>
    /// <seealso cref="System.IComparable" />
    public interface IVTabRangeEntry : IComparable<IVTabRangeEntry>
    {
        /// <summary>
        /// Gets or sets the sensor minimum.
        /// </summary>
        /// <value>
        /// The sensor minimum.
        /// </value>
        double SensorMin { get; set; }

        /// <summary>
        /// Gets or sets the sensor maximum.
        /// </summary>
        /// <value>
        /// The sensor maximum.
        /// </value>
        double SensorMax { get; set; }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>
        /// The display text.
        /// </value>
        string DisplayText { get; set; }
    }
}
