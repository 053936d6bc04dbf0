/*
 * Declares a plugin object type that adds nothing to PluginObject.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
  public class PluginParameterList : PluginObject
  {
  }
}
