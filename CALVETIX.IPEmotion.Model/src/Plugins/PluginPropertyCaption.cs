/*
 * String caption tied to another property by name. It takes part in harmonizing only while the
 * node's template still holds a property of that name. Otherwise CreateHarmonizeClone yields null
 * and Harmonize yields false, before the base string handling runs.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyCaption : PluginPropertyString
    {
        public const string PARAMETER_PROPERTY_NAME = "propertyName";

        public PluginPropertyCaption() : base()
        { }
        public PluginPropertyCaption(string propName) : base()
        {
            PropertyName = propName;
        }

        /// <summary>
        /// PropertyName.
        /// </summary>
        public string PropertyName
        {
            // Defaults to an empty string when no name was set.
            get { return (string)GetValue(PluginPropertyCaption.PARAMETER_PROPERTY_NAME, string.Empty); }
            set { ChangeValue(PluginPropertyCaption.PARAMETER_PROPERTY_NAME, value); }
        }

        public override PluginMember CreateHarmonizeClone(IPluginNodeIPEmotion malNode)
        {
            if (malNode.MalTemplate.FindProperty(PropertyName) == null)
                return null;
            return base.CreateHarmonizeClone(malNode);
        }

        public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
        {
            if (malNode.MalTemplate.FindProperty(PropertyName) == null)
                return false;
            return base.Harmonize(PluginMember, malNode);
        }
    }
}
