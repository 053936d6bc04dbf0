/*
 * String property whose values are limited by length, from MinChar (default 0) to MaxChar (default
 * 256), both inclusive. Harmonize clamps the other member's MaxChar down to this one's and fails
 * when that leaves no room.
 */
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  public class PluginPropertyString : PluginProperty
  {
    // Constants :
    //============
    public const string PARAMETER_MIN_CHAR = "minChar";
    public const string PARAMETER_MAX_CHAR = "maxChar";

    public const int MAX_STRING_LENGTH = 256;

    /// <summary>
    /// Create a plugin property string instance without the creation of well-known
    /// default plugin parameters.
    /// </summary>
    public PluginPropertyString()
    {
    }

    /// <summary>
    /// Create a plugin property string instance including the creation of well-known
    /// default plugin parameters.
    /// </summary>
    public PluginPropertyString(int minChar, int maxChar)
    {
      // Uses SetOrAddValue rather than ChangeValue, so construction does not mark any description
      // as modified.
      SetOrAddValue(PARAMETER_MIN_CHAR, minChar);
      SetOrAddValue(PARAMETER_MAX_CHAR, maxChar);
    }

    public override PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.STRING;
      }
    }

    public override object InitValue
    {
      get
      {
        return GetValue(PARAMETER_INIT_VALUE, string.Empty);
      }
      set
      {
        // Stored as text, whatever type is passed.
        ChangeValue(PARAMETER_INIT_VALUE, value.ToString());
      }
    }

    //==========================================================================

    public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
    {
      if (!base.Harmonize(PluginMember, malNode))
      {
        return false;
      }

      PluginPropertyString malString = (PluginPropertyString)PluginMember;

      // Changes the other member; e.g. this 32 and other 64 sets the other to 32.
      if (malString.MaxChar > MaxChar)
      {
        malString.MaxChar = MaxChar;
      }

      // Fails only when the resulting maximum is 0 or less.
      return malString.MaxChar > 0;
    }

    public override object GetCheckedValue(object value, ref string errorDescription)
    {
      string typedValue = value.ToString();
      // With MinChar 2 and MaxChar 4, "ab" passes, "a" has too few characters and "abcde" has too
      // many.
      if (typedValue.Length < MinChar)
      {
        errorDescription = string.Format(Resources.VALUE_TOO_LESS_CHARACTERS, typedValue.Length, MinChar);
        return null;
      }
      if (typedValue.Length > MaxChar)
      {
        errorDescription = string.Format(Resources.VALUE_TOO_MANY_CHARACTERS, typedValue.Length, MaxChar);
        return null;
      }
      return typedValue;
    }

    public int MinChar
    {
      get
      {
        return (int)GetValue(PARAMETER_MIN_CHAR, 0);
      }
      set
      {
        ChangeValue(PARAMETER_MIN_CHAR, value);
      }
    }

    public int MaxChar
    {
      get
      {
        return (int)GetValue(PARAMETER_MAX_CHAR, MAX_STRING_LENGTH);
      }
      set
      {
        ChangeValue(PARAMETER_MAX_CHAR, value);
      }
    }
  }
}
