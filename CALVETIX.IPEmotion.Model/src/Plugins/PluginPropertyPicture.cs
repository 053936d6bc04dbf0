/*
 * Property whose member value type is PICTURE; it adds nothing else to PluginProperty.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyPicture : PluginProperty
    {
        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.PICTURE; }
        }
    }
}
