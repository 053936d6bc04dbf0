/*
 * Wraps one Channel so that its shunt-check settings can be read and changed as typed and text
 * properties. Each setting is stored as a channel parameter whose name comes from the template's
 * ShuntCheckDefinition, and the text forms convert through UnitConverter. Five settings are copied
 * into private fields when the object is built. CheckModified compares those copies with the live
 * parameters, and Prepare refreshes them. Derived classes supply the measurement results, the
 * quadrant and offset strings, and Finish. The conversion helpers turn binary-range or
 * sensor-range values into physical units through the channel's own scaling.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;

    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalPool;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.SensorDatabase;
    using CALVETIX.Shared.Types;

    public abstract class ShuntCheckChannelBase
    {
        protected readonly Channel channel;
        /// <summary>
        /// Snapshot of the settings as they stood at construction or at the last Prepare that found
        /// a change. CheckModified compares these against the live parameters.
        /// </summary>
        BridgeType bridgeType;
        double bridgeResistance;
        double sensorExcitation;
        double tolerance;
        double shuntCheckResistance;

        public ShuntCheckChannelBase(Channel channel)
        {
            // The channel must be assigned first, because every property read below goes through
            // this.channel and its MalTemplate.
            this.channel = channel;
            this.bridgeType = this.BridgeType;
            // ShuntCheckBridgeResistance and Resistance read the same parameter, so this snapshot
            // matches what CheckModified later compares against Resistance.
            this.bridgeResistance = this.ShuntCheckBridgeResistance;
            this.sensorExcitation = this.DMSSupply;
            this.shuntCheckResistance = this.ShuntcheckResistance;
            // ShuntCheckTolerance and Tolerance also share one parameter, so this snapshot lines
            // up with the Tolerance comparison in CheckModified.
            this.tolerance = this.ShuntCheckTolerance;
        }

        /// <summary>
        /// Returns the wrapped channel itself as the node.
        /// </summary>
        public IMalNode MalNode { get { return this.channel; } }
        public IMalConfiguration MalConfiguration { get { return this.channel.MalConfiguration; } }

        #region General Channel Settings

        /// <summary>
        /// Gets the shuntcheck channel name.
        /// </summary>
        public string ChannelName { get { return this.channel.Name; } }

        /// <summary>
        /// Gets the shuntcheck plugin name.
        /// </summary>
        public string PluginName { get { return this.channel.MalConfiguration.Name; } }

        #region Bridge type
        /// <summary>
        /// Gets or sets shuntcheck BridgeType.
        /// </summary>
        public BridgeType BridgeType
        {
            get
            {
                // The parameter's value is cast back to the enum, and the setter writes it as an
                // int.
                return (BridgeType)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeTypeParameter);
            }

            set
            {
                // Writing the current value again is skipped, so SetParameter runs only on a real
                // change.
                if (value == BridgeType)
                {
                    return;
                }

                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeTypeParameter, (int)value);
            }
        }

        /// <summary>
        /// Tests a candidate bridge type against the template parameter's own checks without
        /// writing anything to the channel.
        /// </summary>
        public bool IsBridgeTypeSupported(BridgeType newBridgeType)
        {
            string parameterName = this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeTypeParameter;
            MalParameter parameter = this.channel.MalTemplate.FindParameter(parameterName);
            if (parameter == null)
            {
                // A template that does not define the bridge-type parameter supports no bridge
                // type.
                return false;
            }

            string message = string.Empty;
            // A non-null checked value means the parameter accepts this integer. The message
            // filled in by the check is discarded.
            if (parameter.GetCheckedValue((int)newBridgeType, ref message) != null)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Bridge resistance
        /// <summary>
        /// Gets or sets shuntcheck bridge resistance.
        /// </summary>
        public double ShuntCheckBridgeResistance
        {
            get
            {
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeResistanceParameter);
            }

            set
            {
                if (value == ShuntCheckBridgeResistance)
                {
                    return;
                }

                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeResistanceParameter, value);
            }
        }

        /// <summary>
        /// Builds display strings such as resistance values with units from the parameter's list of
        /// allowed values.
        /// </summary>
        public List<string> BridgeResistanceStringList
        {
            get
            {
                List<string> ret = new List<string>();

                string parameterName = this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeResistanceParameter;
                MalParameter parameter=this.channel.MalTemplate.FindParameter(parameterName);
                if(parameter==null)
                {
                    // If the template lacks the parameter, or it has no value list, the result is
                    // an empty list rather than null.
                    return ret;
                }

                if (parameter.ValueList != null && parameter.ValueList.ChildList.Count > 0)
                {
                    foreach (MalValue value in parameter.ValueList.ChildList)
                    {
                        // Each allowed value is cast to double and formatted as a resistance.
                        ret.Add(UnitConverter.PhysicalValueToDisplayString((double)value.Value, PhysicalDimensionTypes.Resistance));
                    }

                    return ret;
                }

                return ret;

            }
        }
        #endregion

        #region Sensor supply (DMS supply)
        /// <summary>
        /// Gets or sets shuntcheck sensor supply (DMS supply).
        /// </summary>
        public double DMSSupply
        {
            get
            {
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.SensorExcitationParameter);
            }

            set
            {
                if (value == DMSSupply)
                {
                    return;
                }

                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.SensorExcitationParameter, value);
            }
        }
        #endregion

        #region Resistance
        /// <summary>
        /// Gets or sets shuntcheck resistance.
        /// </summary>
        public double Resistance
        {
            get
            {
                // Reads and writes the same bridge-resistance parameter as
                // ShuntCheckBridgeResistance.
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeResistanceParameter);
            }

            set
            {
                if (value == this.Resistance)
                {
                    return;
                }

                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.BridgeResistanceParameter, value);
            }
        }
        #endregion

        #region Tolerance
        /// <summary>
        /// Gets or sets shuntcheck tolerance.
        /// </summary>
        public double ShuntCheckTolerance
        {
            get
            {
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ToleranceParameter);
            }

            set
            {
                if (value == ShuntCheckTolerance)
                {
                    return;
                }

                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ToleranceParameter, value);
            }
        }
        #endregion

        #region Bridge type
        /// <summary>
        /// Gets or sets shuntcheck channel bridge type.
        /// </summary>
        public string BridgeTypeString
        {
            get
            {
                // BridgeTypeExtension maps between the enum and its display name in both
                // directions.
                return BridgeTypeExtension.GetBridgeTypeName(this.BridgeType);
            }

            set
            {
                // Goes through the BridgeType setter, so assigning the name of the current type
                // writes nothing.
                this.BridgeType = BridgeTypeExtension.GetBridgeType(value);
            }
        }

        #endregion

        #region Bridge resistance
        /// <summary>
        /// Gets or sets shuntcheck bridge resistance.
        /// </summary>
        public string BridgeResistanceString
        {
            get
            {
                return UnitConverter.PhysicalValueToDisplayString(this.Resistance, PhysicalDimensionTypes.Resistance);
            }

            set
            {
                // Parses text that carries a resistance unit into a double before it is stored
                // through Resistance.
                this.Resistance = UnitConverter.ScanUnitString(value, PhysicalDimensionTypes.Resistance);
            }
        }
        #endregion

        #region ShuntCheck resistance
        /// <summary>
        /// Gets or sets shuntcheck resistance.
        /// </summary>
        public double ShuntcheckResistance
        {
            get
            {
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ShuntCheckResistanceParameter);
            }

            set
            {
                // Unlike the guarded setters above, this one calls SetParameter even when the
                // value is unchanged.
                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ShuntCheckResistanceParameter, value);
            }
        }

        public string ShuntcheckResistanceString
        {
            get
            {
                return UnitConverter.PhysicalValueToDisplayString(this.ShuntcheckResistance, PhysicalDimensionTypes.Resistance);
            }

            set
            {
                // The text is parsed as a resistance, so it may carry a unit prefix.
                this.ShuntcheckResistance = UnitConverter.ScanUnitString(value, PhysicalDimensionTypes.Resistance);
            }
        }
        #endregion

        #region Tolerance
        /// <summary>
        /// Gets or sets shuntcheck tolerance.
        /// </summary>
        public double Tolerance
        {
            get
            {
                // Reads and writes the same tolerance parameter as ShuntCheckTolerance.
                return (double)this.channel.GetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ToleranceParameter);
            }

            set
            {
                // Writes even when the value is unchanged, as ShuntcheckResistance does.
                this.channel.SetParameter(this.channel.MalTemplate.SensorDefinition.ShuntCheckDefinition.ToleranceParameter, value);
            }
        }

        public string ToleranceString
        {
            get
            {
                // The tolerance is formatted with an undefined dimension, so no physical unit is
                // attached.
                return UnitConverter.PhysicalValueToDisplayString(this.Tolerance, PhysicalDimensionTypes.Undefined);
            }

            set
            {
                this.Tolerance = UnitConverter.ScanUnitString(value, PhysicalDimensionTypes.Undefined);
            }
        }
        #endregion
        #endregion

        #region Format value to physical value
        public string FormatPhysicalValue(double value)
        {
            // Uses the channel's own formatting, which the derived class also uses for the offset
            // and quadrant strings.
            return channel.GetFormattedValue(value);
        }
        #endregion

        #region Bridgefactor
        /// <summary>
        /// Gets bridge factor.
        /// </summary>
        public double BridgeFactor
        {
            // Fixed values: this property, KFactor and LateralStrainFactor return 1.0, EpsilonMax
            // returns 0.0 and DeviceMode returns an empty string. None of them read a channel
            // parameter.
            get { return 1.0; }
        }
        #endregion

        #region Epsilon max.  
        /// <summary>
        /// Gets epsilon max.
        /// </summary>
        public double EpsilonMax
        {
            get { return 0.0; }
        }
        #endregion

        #region K-Factor
        /// <summary>
        /// Gets K-factor.
        /// </summary>
        public double KFactor
        {
            get { return 1.0; }
        }
        #endregion

        #region Lateral strain factor
        /// <summary>
        /// Gets lateral strain factor.
        /// </summary>
        public double LateralStrainFactor
        {
            get { return 1.0; }
        }
        #endregion

        #region Device mode
        /// <summary>
        /// Gets DMS channel device mode.
        /// </summary>
        public string DeviceMode
        {
            get { return string.Empty; }
        }
        #endregion

        #region Physical unit
        /// <summary>
        /// Gets DMS channel physical unit.
        /// </summary>
        public string PhysicalUnit
        {
            // The unit and range properties below pass straight through to the wrapped channel.
            get { return this.channel.PhysicalUnit; }
        }
        #endregion

        #region Sensor range max value
        /// <summary>
        /// Gets DMS channel sensor range max value.
        /// </summary>
        public double SensorRangeMaxValue
        {
            get { return this.channel.PhysicalMax; }
        }
        #endregion

        #region Sensor range min value
        /// <summary>
        /// Gets DMS channel sensor range min value.
        /// </summary>
        public double SensorRangeMinValue
        {
            get { return this.channel.PhysicalMin; }
        }
        #endregion

        #region Sensor range unit
        /// <summary>
        /// Gets DMS channel sensor range unit.
        /// </summary>
        public string SensorRangeUnit
        {
            get { return this.channel.SensorUnit; }
        }
        #endregion

        #region Sensor unit type
        /// <summary>
        /// Gets DMS channel sensor unit type.
        /// </summary>
        public PhysicalDimensionTypes SensorRangeUnitType
        {
            get { return this.channel.SensorUnitType; }
        }
        #endregion

        #region ShuntCheck
        /// <summary>
        /// Clear current shuntcheck.  
        /// </summary>
        public abstract void Finish();

        /// <summary>
        /// Derived classes fill the result, the completion resistance, the offset, the four
        /// quadrants and the overall verdict, typically when Finish runs.
        /// </summary>
        public abstract IShuntCheckMeasurementResult MeasurementResult { get; }

        public abstract double QuaterBridgeCompletionResistance { get; }

        public abstract string Offset { get; }

        public abstract string Quadrant1 { get; }

        public abstract string Quadrant2 { get; }

        public abstract string Quadrant3 { get; }

        public abstract string Quadrant4 { get; }

        public abstract EResult Result { get; }

        public bool CheckSystem()
        {
            // Reports whether the channel's system still needs initialisation.
            return this.channel.MalSystem.InitNeeded;
        }

        public bool CheckModified()
        {
            // Each check compares a snapshot field with its live parameter and returns true at the
            // first difference. Exact != is used, so any change in a double counts.
            if (bridgeType!=this.BridgeType)
            {
                return true;
            }

            // The snapshot came from ShuntCheckBridgeResistance, and the comparison uses
            // Resistance, which reads the same parameter.
            if (bridgeResistance!=this.Resistance)
            {
                return true;
            }

            if (sensorExcitation!= this.DMSSupply)
            {
                return true;
            }

            if (shuntCheckResistance!=this.ShuntcheckResistance)
            {
                return true;
            }

            if (tolerance!=this.Tolerance)
            {
                return true;
            }

            return false;
        }

        public void Prepare()
        {
            // When nothing differs from the snapshot, the fields are already current and are left
            // untouched.
            if (!CheckModified())
            {
                return;
            }

            // Refreshes all five fields together, so a later CheckModified returns false until a
            // parameter changes again.
            bridgeType = this.BridgeType;
            bridgeResistance = this.Resistance;
            sensorExcitation = this.DMSSupply;
            shuntCheckResistance = this.ShuntcheckResistance;
            tolerance = this.Tolerance;
        }

        public double ConvertBinaryRangeToPhysicalUnit(double value)
        {
            // Applies the channel's transformation from binary values to physical values.
            return this.channel.Transformation.GetPhysicalValue(value);
        }

        public double ConvertSensorRangeToPhysicalUnit(double value)
        {
            // Builds the linear map from the sensor range onto the binary range. For example,
            // binary 0..65535 and sensor -10..10 give scale 65535 / 20 = 3276.75. SensorMax must
            // differ from SensorMin for this to be finite.
            double scale = (this.channel.BinaryMax - this.channel.BinaryMin) / (this.channel.SensorMax - this.channel.SensorMin);
            // Offset places SensorMin on BinaryMin. With the example numbers, 0 - (-10 × 3276.75)
            // = 32767.5.
            double offset = this.channel.BinaryMin - this.channel.SensorMin*scale;
            // With the example numbers, a sensor value of 0 maps to 32767.5, which is then
            // converted to physical units by the binary transformation.
            double bin = value * scale + offset;
            return ConvertBinaryRangeToPhysicalUnit(bin);
        }

        /// <summary>
        /// Whether a shunt check can be run at all is decided by the derived class.
        /// </summary>
        public abstract bool Available { get; }
        #endregion
    }
}
