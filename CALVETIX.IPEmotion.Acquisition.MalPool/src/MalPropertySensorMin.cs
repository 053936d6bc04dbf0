using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a sensorMin property of the sensor arrangement</para>
    ///<para>I specify the smallest physical measurement value that can be determined by the sensor based on the current sensor mode</para>
    ///<para>I am represented as a value pair (number - unit).</para> 
    /// </summary>
    public class MalPropertySensorMin : MalPropertyDouble
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.DOUBLE; }
        }


        /// <summary>
        /// The limit comes from the sensor mode currently selected on the node, so changing the
        /// node's sensor mode changes which minimum is cloned.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return null;
            }

            MalSensorDefinition sd = template.SensorDefinition;
            if (sd == null)
            {
                return null;
            }

            // Null when the template has no mode matching the node's sensor mode, and then no
            // clone is made.
            MalSensorMode sensorMode = sd.FindSensorMode(malNode.SensorMode);
            if (sensorMode == null)
            {
                return null;
            }

            return (MalPropertySensorMin)sensorMode.SensorMinProperty.Clone(new IDServer());
        }


        /// <summary>
        /// Copies the minimum of the node's current sensor mode and returns false when the
        /// template, sensor definition or mode is missing.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return false;
            }

            MalSensorDefinition sd = template.SensorDefinition;
            if (sd == null)
            {
                return false;
            }

            MalSensorMode sensorMode = sd.FindSensorMode(malNode.SensorMode);
            if (sensorMode == null)
            {
                return false;
            }

            return base.Harmonize(sensorMode.SensorMinProperty, malNode);
        }
    }


}
