/*
 * Boolean property whose init value defaults to true; both stored and checked values must be
 * readable by bool.TryParse.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
  public class PluginPropertyBoolean : PluginProperty
  {
    private const bool defaultValueDefault = true;

    public override PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.BOOLEAN;
      }
    }

    public override object InitValue
    {
      get
      {
        return (bool)GetValue(PARAMETER_INIT_VALUE, defaultValueDefault);
      }
      set
      {
        bool newValue;
        // Unreadable text is ignored, and the stored value stays.
        if (bool.TryParse(value.ToString(), out newValue))
        {
          ChangeValue(PARAMETER_INIT_VALUE, newValue);
        }
      }
    }

    public override object GetCheckedValue(object value, ref string errorDescription)
    {
      bool newValue;
      // Accepts "true" or "false" in any letter case; "1" is rejected as an invalid format.
      if (!bool.TryParse(value.ToString(), out newValue))
      {
        errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
        return null;
      }
      return newValue;
    }
  }
}
