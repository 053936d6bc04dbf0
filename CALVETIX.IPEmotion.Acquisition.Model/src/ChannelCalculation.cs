namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// This class for interface to Channel table.
    /// </summary>
    public abstract class ChannelCalculation : Channel
    {
        #region Constants

        /// <summary>
        /// The maximun allowed sample rate for calculation channels is 1 GHz.
        /// </summary>
        private const double maxCalculationRate = 1000 * 1000 * 1000;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ChannelCalculation class.
        /// </summary>
        public ChannelCalculation()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ChannelCalculation class.
        /// </summary>
        /// <param name="idServer">Id server.</param>
        public ChannelCalculation(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Get property KeyValue.  
        /// Child can overrde this method.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Key value.</returns>
        public override string GetKeyValueValue(int index)
        {
            enKeyValueIndex idx = (enKeyValueIndex)index;

            switch (idx)
            {
                // Folder is the parent's name, and bus is the grandparent's name; either is empty
                // when that ancestor is missing.
                case enKeyValueIndex.kviFolder:
                    if (this.parent != null)
                    {
                        return this.parent.Name;
                    }

                    return string.Empty;
                case enKeyValueIndex.kviBus:
                    if (this.parent != null && this.parent.Parent != null)
                    {
                        return this.parent.Parent.Name;
                    }

                    return string.Empty;
                // Every other key value is empty for calculation channels.
                default:
                    return string.Empty;
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets sample rate value.  In acqusition service who call method
        /// has to call ToValue object first and save the converted value to channel.SampleRateValue.
        /// </summary>
        public override double SampleRateValue
        {
            get
            {
                return base.SampleRateValue;
            }

            set
            {
                // The upper limit is checked first, so values above 1 GHz get the range message
                // with the limits ">0" and 1 GHz.
                if (value > maxCalculationRate)
                {
                    // This exception has to be catch in presentation!
                    string minSamplerate = string.Format(">{0}", UnitConverter.PhysicalValueToDisplayString(0.0, PhysicalDimensionTypes.Frequency));
                    string maxSamplerate = UnitConverter.PhysicalValueToDisplayString(maxCalculationRate, PhysicalDimensionTypes.Frequency);
                    string message = string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, minSamplerate, maxSamplerate);

                    // Thrown from the setter; callers that set the rate must catch it and report
                    // it.
                    throw new ParameterValueInvalidException(message);
                }

                // Zero and negative rates are rejected with the invalid-number message; only
                // values greater than 0 and up to 1 GHz are stored.
                if (value <= 0.0)
                {
                    // This exception has to be catch in presentation!
                    throw new ParameterValueInvalidException(string.Format(Properties.Resources.INVALID_NUMERIC_VALUE, value));
                }

                base.SampleRateValue = value;
            }
        }
        #endregion Properties
    }
}
