/*
 * Parameter members whose values live on the node and are reached by name through
 * GetParameterValue and SetParameterValue, with InitValue passed as the fallback. On top of
 * PluginMember, it keeps caption, description, extended validation and notification names, user
 * data, a mapping flag, an internal flag and a key value index as keyed values. Harmonize extends
 * the base check by requiring equal value types and validation names. Reading several nodes yields
 * the value they share, or null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  public abstract class PluginParameter : PluginMember
  {
    // Constants :
    //============
    public const string PARAMETER_CAPTION = "caption";
    public const string PARAMETER_DESCRIPTION = "description";
    public const string PARAMETER_VALIDATION_EX = "validationEx";
    public const string PARAMETER_NOTIFICATION_EX = "notificationEx";
    public const string PARAMETER_USER_DATA = "userData";
    public const string PARAMETER_MAPPING = "mapping";
    public const string PARAMETER_KEY_VALUE_INDEX = "keyValueIndex";
    public const string PARAMETER_INTERNAL = "internal";
    public const string PARAMETER_MIN_VALUE = "minValue";
    public const string PARAMETER_MAX_VALUE = "maxValue";

    /// <summary>
    /// Compared in PluginMember.Harmonize, so a parameter does not match a property.
    /// </summary>
    public override PluginMemberType MemberType
    {
      get
      {
        return PluginMemberType.Parameter;
      }
    }

    public override PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.UNDEFINED;
      }
    }

    /// <summary>
    /// Returns a string describing the parameter value type
    /// </summary>
    public string ParameterTypeString
    {
      get
      {
        // The enum name of MemberValueType, e.g. "UNDEFINED" unless a subclass overrides it.
        return MemberValueType.ToString();
      }
    }

    public string Caption
    {
      get
      {
        return (string)GetValue(PARAMETER_CAPTION, string.Empty);
      }
      set
      {
        ChangeValue(PARAMETER_CAPTION, value);
      }
    }

    public string Description
    {
      get
      {
        return (string)GetValue(PARAMETER_DESCRIPTION, string.Empty);
      }
      set
      {
        ChangeValue(PARAMETER_DESCRIPTION, value);
      }
    }

    public string ValidationEx
    {
      get
      {
        return (string)GetValue(PARAMETER_VALIDATION_EX, string.Empty);
      }
      set
      {
        // Blank text removes the key, as in the base Validation and Notification setters; the same
        // holds for NotificationEx and UserData.
        if (string.IsNullOrWhiteSpace(value))
        {
          RemoveValue(PARAMETER_VALIDATION_EX);
        }
        else
        {
          ChangeValue(PARAMETER_VALIDATION_EX, value);
        }
      }
    }

    public string NotificationEx
    {
      get
      {
        return (string)GetValue(PARAMETER_NOTIFICATION_EX, string.Empty);
      }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
        {
          RemoveValue(PARAMETER_NOTIFICATION_EX);
        }
        else
        {
          ChangeValue(PARAMETER_NOTIFICATION_EX, value);
        }
      }
    }

    public string UserData
    {
      get
      {
        return (string)GetValue(PARAMETER_USER_DATA, string.Empty);
      }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
        {
          RemoveValue(PARAMETER_USER_DATA);
        }
        else
        {
          ChangeValue(PARAMETER_USER_DATA, value);
        }
      }
    }

    public bool Mapping
    {
      get
      {
        // Unset reads as false; Internal below follows the same rule.
        return (bool)GetValue(PARAMETER_MAPPING, false);
      }
      set
      {
        ChangeValue(PARAMETER_MAPPING, value);
      }
    }

    public bool Internal
    {
      get
      {
        return (bool)GetValue(PARAMETER_INTERNAL, false);
      }
      set
      {
        ChangeValue(PARAMETER_INTERNAL, value);
      }
    }

    public IList ValueDefinitionList
    {
      get
      {
        // Needs a value list, because ValueList is null when none exists.
        return ValueList.ChildList;
      }
    }

    public int KeyValueIndex
    {
      get
      {
        // Reads -1 when no index is stored.
        return (int)GetValue(PARAMETER_KEY_VALUE_INDEX, -1);
      }
      set
      {
        ChangeValue(PARAMETER_KEY_VALUE_INDEX, value);
      }
    }

    //==========================================================================

    public override bool Harmonize(PluginMember malMember, IPluginNodeIPEmotion malNode)
    {
      // The base checks read-only state, member kind and notification; here the value type and the
      // validation name must also match.
      if (!base.Harmonize(malMember, malNode))
      {
        return false;
      }

      // Parameter type must not be altered
      if (MemberValueType != malMember.MemberValueType)
      {
        return false;
      }

      return Validation == malMember.Validation;
    }

    public override object GetMemberValue(IPluginNodeIPEmotion ipeNode)
    {
      // The node looks up the value by Name, and InitValue is handed over as the fallback.
      return ipeNode.GetParameterValue(Name, InitValue);
    }

    public override object GetMemberValue(IList ipeNodeList)
    {
      object currentValue;

      // Returns the value all nodes share, or null for an empty list, a missing value or any
      // mismatch. Values are compared by ToString; e.g. 5, 5, 5 gives 5, while 5, 5, 7 gives null.
      if (ipeNodeList == null || ipeNodeList.Count < 1)
      {
        return null;
      }

      IPluginNodeIPEmotion node = (IPluginNodeIPEmotion)ipeNodeList[0];
      object firstValue = node.GetParameterValue(Name, InitValue);
      if (firstValue == null)
      {
        return null;
      }

      for (int i = 1; i < ipeNodeList.Count; i++)
      {
        node = (IPluginNodeIPEmotion)ipeNodeList[i];
        currentValue = node.GetParameterValue(Name, InitValue);
        if (currentValue == null)
        {
          return null;
        }

        if (firstValue.ToString() != currentValue.ToString())
        {
          return null;
        }
      }

      return firstValue;
    }

    public override void SetInitValue(IPluginNodeIPEmotion ipeNode)
    {
      // Without a stored init value the node is left unchanged.
      if (!HasInitValue)
      {
        return;
      }

      string errorDescription = string.Empty;
      // The init value passes the same type check as user input, and a rejected one throws.
      object typedValue = GetCheckedValue(InitValue, ref errorDescription);
      if (typedValue == null)
      {
        throw new ParameterValueInvalidException(errorDescription);
      }
      ipeNode.SetParameterValue(Name, typedValue);
    }

    /// <summary>
    /// No-op at this level.
    /// </summary>
    public virtual void SetParameterValue(IPluginNodeIPEmotion ipeNode, object newValue)
    {
    }

    /// <summary>
    /// No-op for parameters here, unlike PluginProperty, which writes the value to each node.
    /// </summary>
    public override void SetMemberValue(IList ipeNodeList, object newValue)
    {
    }

    public static bool IsEnumType(PluginMemberValueType parameterType)
    {
      // True only for the six ENUM_ value types, signed and unsigned, from 8 to 32 bits.
      return ((parameterType == PluginMemberValueType.ENUM_INT8) || (parameterType == PluginMemberValueType.ENUM_UINT8) ||
              (parameterType == PluginMemberValueType.ENUM_INT16) || (parameterType == PluginMemberValueType.ENUM_UINT16) ||
              (parameterType == PluginMemberValueType.ENUM_INT32) || (parameterType == PluginMemberValueType.ENUM_UINT32));
    }

    public virtual object GetFormattedValue(object value)
    {
      // Same as the display text unless overridden.
      return GetDisplayValue(value);
    }
  }
}
