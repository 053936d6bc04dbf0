using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a sensorMode property</para>
    /// <para>I describe 2 options for "SensorMode" 
    /// <para>0: "voltage": sensor gives output voltage, no preconfigured. UNIT is "V", FACTOR is 1,  
    /// restricted to CAN Sensors, ANALOG_OUTPUT, NT_AI_Basic</para>
    /// <para>1: "physicalValue": unit must be configured, FACTOR describes relation between
    /// physical value and U[V] at AD-Channel</para>
    /// </para>
    /// </summary>
    public class MalPropertySensorMode : MalPropertyInt32
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MalPropertySensorMode()
        {
            // --- add a static value list
            if (ValueList == null)
            {
                childList.Add(new MalValueList());
            }
        }


        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }


        /// <summary>
        /// Clones the sensorMode property of the template's sensor definition with new IDs, or
        /// returns null when the template or sensor definition is missing.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return null;
            }

            // --- create a clone of the sensorMode property
            MalSensorDefinition sd = template.SensorDefinition;
            if (sd == null)
            {
                return null;
            }

            return (MalPropertySensorMode)sd.SensorModeProperty.Clone(new IDServer());
        }


        /// <summary>
        /// Copies the sensorMode property of the sensor definition; the passed member is ignored.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return false;
            }

            // --- take the sensorMode property from the sensor definition
            MalSensorDefinition sd = template.SensorDefinition;
            if (sd == null)
            {
                return false;
            }

            // --- copy the sensorMode property
            return base.Harmonize(sd.SensorModeProperty, malNode);
        }

        /// <summary>
        /// Checks <paramref name="value"/> if
        /// <para>- n  is enum and included in value list</para>
        /// </summary>
        /// <param name="value">Sensor mode to check.</param>
        /// <param name="errorDescription">Gets the error description to say what is wrong.</param>
        /// <returns>Returns a corrected parameter or null if the check was not successful.</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int sensorMode;
            if (value is int)
            {
                sensorMode = (int)value;
            }
            else if (value is string)
            {
                // A matching caption returns its stored value directly; an unknown caption returns
                // null without setting an error text.
                String valueString = value as string;
                foreach (MalValue mi in this.ValueList)
                {
                    if (valueString == mi.Caption)
                        return mi.Value;
                }
                return null;
            }
            else if (!Int32.TryParse(value.ToString(), out sensorMode))
            {
                errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                return null;
            }


            // --- check if the value is included in the enum list
            if (this.ValueList != null)
            {
                foreach (MalValue mi in this.ValueList)
                {
                    if (sensorMode == (int)mi.Value)
                        return sensorMode;
                }

                // --- set the error message
                errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // --- check the value against the min max
            if (sensorMode >= this.MinValue && sensorMode <= this.MaxValue)
            {
                return sensorMode;
            }

            // --- set the error message
            errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
            return null;

        }


        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return String.Empty;
            }

            // The value must be castable to SensorMode, otherwise this cast throws.
            return MalSensorMode.GetModeName((SensorMode)value);
            
        }

        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
}
