using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a mlwSensorMax property of the sensor arrangement</para>
    ///<para>I specify the greatest physical measurement value that can be determined by the sensor based on the current sensor mode</para>
    ///<para>I am represented as a value pair (number - unit)</para>
    /// </summary>
    public class MalPropertySensorMax : MalPropertyDouble
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.DOUBLE; }
        }


        /// <summary>
        /// Follows the node's current sensor mode; a mode that is not in the template gives null.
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

            MalSensorMode sensorMode = sd.FindSensorMode(malNode.SensorMode);
            if (sensorMode == null)
            {
                return null;
            }

            return (MalPropertySensorMax)sensorMode.SensorMaxProperty.Clone(new IDServer());
        }


        /// <summary>
        /// Copies the maximum of the node's current sensor mode; the passed member is ignored.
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

            return base.Harmonize(sensorMode.SensorMaxProperty, malNode);
        }
    }
}
