/*
 * A string property whose harmonization draws on the node's sensor mode, following template, then
 * sensor definition, then the mode that FindSensorMode returns for malNode.SensorMode, then that
 * mode's SensorUnitProperty. CreateHarmonizeClone returns a clone of that property. Harmonize
 * passes that property to the base instead of the member it was given. A missing template,
 * definition or mode gives null or false.
 */
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a mlwSensorUnit property of the sensor arrangement</para>
    ///<para>I specify the physical unit used for displaying measurement values</para>
    ///<para>I am represented as a string.</para>
    /// </summary>
    public class MalPropertySensorUnit : MalPropertyString
    {

        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.STRING; }
        }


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

            // The cast requires SensorUnitProperty to be a MalPropertySensorUnit; any other type
            // throws an InvalidCastException.
            return (MalPropertySensorUnit)sensorMode.SensorUnitProperty.Clone(new IDServer());
        }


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

            // The malMember argument is not used; the base harmonizes against the sensor mode's
            // unit property.
            return base.Harmonize(sensorMode.SensorUnitProperty, malNode);
        }
    }
}
