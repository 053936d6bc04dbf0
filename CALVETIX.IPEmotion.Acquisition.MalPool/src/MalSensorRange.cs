using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using System;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>Each measured value is evaluated and scaled through one or more sensor arrangements.</para>
    /// <para>I represent a range with mimimnum and maximum value + unit</para>
    /// </summary>
    public class MalSensorRange : MalPoolObject
    {
        /// <summary>
        /// Name of the current parameter. Parameter is the min value on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_MIN_VALUE = "minValue";

        /// <summary>
        /// Name of the current parameter. Parameter is the max value on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_MAX_VALUE = "maxValue";

        /// <summary>
        /// Name of the current parameter. Parameter is the unit on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_UNIT = "unit";

        /// <summary>
        /// Name of the current parameter. Parameter is the unit factor on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_UNIT_FACTOR = "unitFactor";


        /// <summary>
        /// Gets or sets the MinValue of the MAL property.
        /// </summary>
        public double MinValue
        {
            // Defaults when unset: min 0, max 10, empty unit and unit factor 1.
            get { return (double)GetValue(PARAMETER_MIN_VALUE, 0d); }
            set { this.ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        /// <summary>
        /// Gets or sets the MaxValue of the MAL property.
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(PARAMETER_MAX_VALUE, 10d); }
            set { this.ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        /// <summary>
        /// Gets or sets the Unit of the MAL property.
        /// </summary>
        public string Unit
        {
            get { return GetValue(PARAMETER_UNIT, String.Empty); }
            set { this.ChangeValue(PARAMETER_UNIT, value); }
        }

        /// <summary>
        /// Gets or sets the unit factor of the MAL property.
        /// </summary>
        public double UnitFactor
        {
            get { return (double)GetValue(PARAMETER_UNIT_FACTOR, 1d); }
            set { this.ChangeValue(PARAMETER_UNIT_FACTOR, value); }
        }
    }
}
