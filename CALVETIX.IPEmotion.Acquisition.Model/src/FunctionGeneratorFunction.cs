using System;
using System.Collections.Generic;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// IPEmotion6 Acquisition Configuration
    /// Definition of object SignalGeneratorFunction - Derivative from FunctionGenerator_
    /// </summary>
    public class FunctionGeneratorFunction : FunctionGenerator
    {
        /// <summary>
        /// A fixed set of seven frequency values, each carrying the frequency dimension.
        /// </summary>
        public static readonly List<ValueWithUnit> SignalFrequencyList = new List<ValueWithUnit> 
		{ 
            new ValueWithUnit(1, PhysicalDimensionTypes.Frequency),
            new ValueWithUnit(5, PhysicalDimensionTypes.Frequency),
            new ValueWithUnit(10, PhysicalDimensionTypes.Frequency), 
            new ValueWithUnit(50, PhysicalDimensionTypes.Frequency), 
            new ValueWithUnit(100, PhysicalDimensionTypes.Frequency),
            new ValueWithUnit(200, PhysicalDimensionTypes.Frequency),
            new ValueWithUnit(500, PhysicalDimensionTypes.Frequency)
		};

        #region status messages

        /// <summary>
        /// Update the status message list.
        /// </summary>
        /// <param name="invalidObject">object witch has invalidate the last status update.</param>
        /// <returns></returns>
        protected override System.Collections.Generic.List<ConfigurationStatusInfo> UpdateStatusMessages(object invalidObject)
        {
            var result = base.UpdateStatusMessages(invalidObject);
            // Equality is allowed. With WorkingFrequency 100 the limit is 50, so a signal
            // frequency of 50 passes and 60 adds an error.
            if (SignalFrequency > WorkingFrequency / 2.0)
            {
                result.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.FGEN_SIGNAL_FREQUENCY_TOO_BIG, this));
            }

            return result;
        }

        /// <summary>
        /// Reads through SignalFrequencyValueWithUnit, StartValueSignalFrequencyString and
        /// StartValueSignalFrequency down to the child's bytes, so it throws when no
        /// ChannelVariableFrequency child exists.
        /// </summary>
        private double SignalFrequency
        {
            get
            {
                return SignalFrequencyValueWithUnit.Value;
            }
        }

        #endregion

		/// <summary>
		/// Working frequency of Function Generator.
		/// </summary>
		public override double WorkingFrequency
		{
			get { return base.WorkingFrequency; }
			set
			{
				// This is the same rule as in UpdateStatusMessages seen from the other side:
				// working frequency 100 accepts a signal frequency up to 50 and rejects 99.9.
				if (value < SignalFrequency * 2)
				{
					throw new ParameterValueInvalidException(Resources.EXCEPTION_WORKING_FREQUENCY_TOO_SMALL);
				}

				base.WorkingFrequency = value;
			}
		}

		/// <summary>
		/// Records a parameter change; the variable end value is recorded as double.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override string RecordSetParameter(string key, object obj)
		{
			// Special treatment of variable end value (double).
			if (key.Equals(PARAMETER_END_VALUE))
			{
				// The end value arrives as a byte array with the double in its first eight bytes;
				// it is decoded so the recorded parameter is a number.
				var doubleEndValue = BitConverter.ToDouble((byte[]) obj, 0);
				return (base.RecordSetParameter(key, doubleEndValue));
			}
			return (base.RecordSetParameter(key, obj));
		}

		/// <summary>
		/// provides access to FrequencyChannel
		/// </summary>
		public Channel FrequencyChannel
		{
			get
			{
				// Returns the first matching child only; the offset and amplitude accessors below
				// search the same way.
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableFrequency)
					{
						return ((Channel) node);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		/// <summary>
		/// provides access to AmplitudeChannel
		/// </summary>
		public Channel AmplitudeChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableAmplitude)
					{
						return ((Channel) node);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		/// <summary>
		/// provides access to OffsetChannel
		/// </summary>
		public Channel OffsetChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableOffset)
					{
						return ((Channel) node);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		/// <summary>
		/// StartValue of SignalFrequencyChannel (Hz)
		/// </summary>
		public double StartValueSignalFrequency
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableFrequency)
					{
						// StartValue holds the raw bytes, and the first eight are read as a double
						// in the machine's byte order.
						return BitConverter.ToDouble(((ChannelVariableFrequency) node).StartValue, 0);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
			set
			{
				// Reading the current value throws if the frequency child is missing, before any
				// range check runs.
				if (value == StartValueSignalFrequency)
				{
					return;
				}

				// The value must be greater than 0 and at most WorkingFrequency / 2. For example,
				// with 1000 the accepted range is above 0 up to 500. Every matching child is
				// updated, not only the first, and status messages are refreshed afterwards.
				if (value > 0 && value <= WorkingFrequency / 2)
				{
					foreach (AcquisitionNode node in childList)
					{
						if (node is ChannelVariableFrequency)
						{
							((ChannelVariableFrequency)node).StartValueString = value.ToString();
						}
					}
					SetStatusMessages();
				}
				else
				{
					throw new ParameterValueInvalidException(Resources.EXCEPTION_SIGNAL_FREQUENCY_TOO_BIG);
				}
			}
		}

		/// <summary>
		/// StartValue of AmplitudeChannel
		/// </summary>
		public double StartValueAmplitude
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableAmplitude)
					{
						return BitConverter.ToDouble(((ChannelVariableAmplitude) node).StartValue, 0);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
			set
			{
				if (value == StartValueAmplitude)
				{
					return;
				}
				// Amplitude has no range check and does not refresh status messages.
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableAmplitude)
					{
						((ChannelVariableAmplitude) node).StartValueString = value.ToString();
					}
				}
			}
		}

		/// <summary>
		/// StartValue of OffsetChannel
		/// </summary>
		public double StartValueOffset
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableOffset)
					{
						return BitConverter.ToDouble(((ChannelVariableOffset) node).StartValue, 0);
					}
				}
				throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
			}
			set
			{
				if (value == StartValueOffset)
				{
					return;
				}
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableOffset)
					{
						((ChannelVariableOffset) node).StartValueString = value.ToString();
					}
				}
			}
		}

	    public ValueWithUnit SignalFrequencyValueWithUnit
	    {
	        // Built from the formatted frequency string, so the value round-trips through text in
	        // the current culture.
	        get { return new ValueWithUnit(StartValueSignalFrequencyString, PhysicalDimensionTypes.Frequency); }
            set
            {
                if (value == SignalFrequencyValueWithUnit)
                {
                    return;
                }

                // Only the numeric Value is taken and the unit is not looked at. The string setter
                // then applies the range check.
                StartValueSignalFrequencyString = value.Value.ToString();
            }
	    }

        /// <summary>
        /// StartValueOffsetString
        /// </summary>
		public string StartValueOffsetString
		{
			get { return StartValueOffset.ToString(); }
			set
			{
				if (value == StartValueOffsetString)
				{
					return;
				}

				double offset;
				try
				{
					// Any parse failure becomes ParameterValueInvalidException. A null string
					// converts to 0.
					offset = Convert.ToDouble(value);
				}
				catch
				{
					throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
				}

				StartValueOffset = offset;
			}
		}

        /// <summary>
        /// StartValueAmplitudeString
        /// </summary>
		public string StartValueAmplitudeString
		{
			get { return StartValueAmplitude.ToString(); }
			set
			{
				if (value == StartValueAmplitudeString)
				{
					return;
				}
				double amplitude;
				try
				{
					amplitude = Convert.ToDouble(value);
				}
				catch
				{
					throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
				}

				// Forwards to the double setter, which writes the amplitude child without further
				// checks.
				StartValueAmplitude = amplitude;
			}
		}

        /// <summary>
        /// StartValueSignalFrequencyString
        /// </summary>
		public string StartValueSignalFrequencyString
		{
			get { return StartValueSignalFrequency.ToString(); }
			set
			{
				if (value == StartValueSignalFrequencyString)
				{
					return;
				}
				double signalFrequency;
				try
				{
					signalFrequency = Convert.ToDouble(value);
				}
				catch
				{
					throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
				}

				// Routes through the range check, so "0" or a value above half the working
				// frequency raises ParameterValueInvalidException.
				StartValueSignalFrequency = signalFrequency;
			}
		}
	}
}
