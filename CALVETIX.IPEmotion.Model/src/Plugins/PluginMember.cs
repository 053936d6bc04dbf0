/*
 * Base class for plugin members, the parameters and properties a plugin defines, with every
 * setting kept as a keyed value through GetValue, ChangeValue and RemoveValue. The strings stored
 * under validation, notification and modification name methods on the node's extension object, and
 * Validate, Notify and Modify call those methods by reflection. Validate first converts a value
 * with the overridable GetCheckedValue and then runs the named check. Harmonize compares this
 * member with another one and may set this member's read-only flag. The member's allowed values
 * live in a PluginValueList child, found through ValueList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  public abstract class PluginMember : PluginObject
  {
    // Constants :
    //============
    public const string PARAMETER_INIT_VALUE = "initValue";
    public const string PARAMETER_READ_ONLY = "readOnly";
    public const string PARAMETER_VALIDATION = "validation";
    public const string PARAMETER_NOTIFICATION = "notification";
    public const string PARAMETER_MODIFICATION = "modification";

    /// <summary>
    /// Subclasses report whether they are a parameter or a property; Harmonize refuses to match
    /// members whose kinds differ.
    /// </summary>
    public virtual PluginMemberType MemberType
    {
      get
      {
        return PluginMemberType.Unknown;
      }
    }

    /// <summary>
    /// Value type reported by subclasses, such as BOOLEAN or UINT16; it is UNDEFINED here.
    /// </summary>
    public virtual PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.UNDEFINED;
      }
    }

    /// <summary>
    /// True only when an init value is actually stored, unlike InitValue, whose subclass getters
    /// fall back to a default when none is set.
    /// </summary>
    public bool HasInitValue
    {
      get
      {
        return HasValue(PARAMETER_INIT_VALUE);
      }
    }

    /// <summary>
    /// The base has no init value; typed subclasses store and read it under PARAMETER_INIT_VALUE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public virtual object InitValue
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    [ExcludeFromCodeCoverage]
    public virtual void SetInitValue(IPluginNodeIPEmotion ipeNode)
    {
    }

    [ExcludeFromCodeCoverage]
    public virtual void SetMemberValue(IList ipeNodeList, object newValue)
    {
    }

    [ExcludeFromCodeCoverage]
    public virtual object GetMemberValue(IPluginNodeIPEmotion ipeNode)
    {
      return null;
    }

    [ExcludeFromCodeCoverage]
    public virtual object GetMemberValue(IList ipeNodeList)
    {
      return null;
    }

    #region Implicit API
    //--------------------------------------------------------------------------

    [ExcludeFromCodeCoverage]
    public virtual object GetCheckedValue(object value, ref string errorDescription)
    {
      // Contract for subclasses: return the value converted to the member's type, or return null
      // with errorDescription set. Validate, SetInitValue and SetMemberValue treat null as a
      // rejection.
      return null;
    }

    public virtual string GetDisplayValue(object value)
    {
      // Plain ToString of the value, so the value must not be null.
      return value.ToString();
    }

    public virtual string GetDisplayValue(PluginValue value)
    {
      // A caption stored on the value takes precedence over the raw value's text.
      if (value.HasValue("caption"))
      {
        return value.Caption;
      }
      else
      {
        return GetDisplayValue(value.Value);
      }
    }

    //--------------------------------------------------------------------------
    #endregion Implicit API

    public bool ReadOnly
    {
      get
      {
        // Unset means writable.
        return (bool)GetValue(PARAMETER_READ_ONLY, false);
      }
      set
      {
        ChangeValue(PARAMETER_READ_ONLY, value);
      }
    }

    public string Validation
    {
      get
      {
        return (string)GetValue(PARAMETER_VALIDATION, string.Empty);
      }
      set
      {
        // Blank or whitespace text removes the key, so the getter yields an empty string and
        // Validate skips the custom check.
        if (string.IsNullOrWhiteSpace(value))
        {
          RemoveValue(PARAMETER_VALIDATION);
        }
        else
        {
          ChangeValue(PARAMETER_VALIDATION, value);
        }
      }
    }

    public string Notification
    {
      get
      {
        return (string)GetValue(PARAMETER_NOTIFICATION, string.Empty);
      }
      set
      {
        // Same removal rule as Validation. An empty notification makes Notify return early and
        // makes Harmonize compare empty strings.
        if (string.IsNullOrWhiteSpace(value))
        {
          RemoveValue(PARAMETER_NOTIFICATION);
        }
        else
        {
          ChangeValue(PARAMETER_NOTIFICATION, value);
        }
      }
    }

    public string Modification
    {
      get
      {
        return (string)GetValue(PARAMETER_MODIFICATION, string.Empty);
      }
      set
      {
        // Unlike Validation and Notification, this stores any text as given; GetAdaptedValueList
        // and Modify treat a null or empty result as no modification.
        ChangeValue(PARAMETER_MODIFICATION, value);
      }
    }

    //==========================================================================

    public virtual PluginMember CreateHarmonizeClone(IPluginNodeIPEmotion malNode)
    {
      // Create a new ID for clone or IpeParameterListChanged events are lost
      return Clone(new IDServer()) as PluginMember;
    }

    public virtual bool Harmonize(PluginMember malMember, IPluginNodeIPEmotion malNode)
    {
      // Read-only carries over: when the other member is read-only this one becomes read-only.
      // This happens before the checks below, so the flag stays set even when the match fails.
      if (malMember.ReadOnly)
      {
        ReadOnly = true;
      }

      // Member type must not be altered
      if (this.MemberType != malMember.MemberType)
      {
        return false;
      }

      // Subclasses call this first and add their own checks only when it returns true.
      return Notification == malMember.Notification;
    }

    public PluginValueList ValueList
    {
      get
      {
        // Returns the first PluginValueList child, or null when the member has none.
        foreach (ParamObject pluginNode in ChildList)
        {
          if (pluginNode is PluginValueList)
          {
            return pluginNode as PluginValueList;
          }
        }
        return null;
      }
      set
      {
        // Removes the current list before adding the new one, so the getter, which returns the
        // first match, sees the replacement; assigning null only removes the list.
        if (ValueList != null)
        {
          ChildList.Remove(ValueList);
        }

        if (value != null)
        {
          ChildList.Add(value);
        }
      }
    }

    public PluginValueList GetAdaptedValueList(IPluginNodeIPEmotion ipeNode)
    {
      // Without a modification method the member's own list is returned. Otherwise Modify runs on
      // a clone from CreateHarmonizeClone, and the clone's value list is returned.
      if (string.IsNullOrEmpty(Modification))
      {
        return ValueList;
      }

      // Create a copy of the original member
      PluginMember member = CreateHarmonizeClone(ipeNode);
      // Modify value member
      member.Modify(ipeNode);
      // Return value list of the modified member
      return member.ValueList;
    }

    public string ValueListInfo
    {
      get
      {
        // Summary text: "NotAvailable" without a list, otherwise the entry count, e.g. "3
        // entries".
        if (ValueList == null)
        {
          return "NotAvailable";
        }
        else
        {
          return string.Format("{0} entries", ValueList.ChildList.Count);
        }
      }
    }

    /// <summary>
    /// Works in two stages. GetCheckedValue must accept the value; then, if a validation method is
    /// named and the node has an extension, that method may still reject it. Either rejection
    /// throws ParameterValueInvalidException carrying the error text.
    /// </summary>
    public void Validate(IPluginNodeIPEmotion ipeNode, object value)
    {
      string errorDescription = string.Empty;
      object checkedValue = GetCheckedValue(value, ref errorDescription);
      if (checkedValue == null)
      {
        throw new ParameterValueInvalidException(errorDescription);
      }

      if (string.IsNullOrEmpty(Validation))
      {
        return;
      }
      // Without a node or an extension there is nothing to call, so a value that passed the type
      // check is accepted.
      if (ipeNode == null || ipeNode.NodeExtension == null)
      {
        return;
      }

      try
      {
        // Calls the method named by Validation on the node extension by reflection with the
        // checked value; it returns the error text, empty when the value is accepted.
        errorDescription = (string)ipeNode.NodeExtension.GetType().InvokeMember(Validation, BindingFlags.InvokeMethod, null, ipeNode.NodeExtension, new object[] { checkedValue });
      }
      catch (System.Exception e)
      {
        // A failing call counts as a rejection.
        errorDescription = Resources.ERROR_CALLING_PLUGIN_FUNCTION;
        IpeTrace.Trace(IpeTrace.Severity.ERROR, IpeTrace.Filter.ALL, "MAL", "{0}: Name-Validation: {1}", Name, e.Message);
      }

      // Reached only when a validation is set; an error text returned rejects the value.
      if (!string.IsNullOrEmpty(errorDescription))
      {
        throw new ParameterValueInvalidException(errorDescription);
      }
    }

    /// <summary>
    /// Calls the method named in Notification on the node's extension with the new value. It does
    /// nothing when the node, the extension or the name is missing.
    /// </summary>
    public void Notify(IPluginNodeIPEmotion ipeNode, object value)
    {
      if (ipeNode == null)
      {
        return;
      }
      if (ipeNode.NodeExtension == null)
      {
        return;
      }
      if (string.IsNullOrEmpty(Notification))
      {
        return;
      }

      // Recording is switched off for the call, and the previous state is restored in finally even
      // when the call throws.
      bool recorderActive = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        ipeNode.NodeExtension.GetType().InvokeMember(Notification, BindingFlags.InvokeMethod, null, ipeNode.NodeExtension, new object[] { value });
      }
      catch (System.Exception e)
      {
        // Just trace exceptions here
        IpeTrace.Trace(IpeTrace.Severity.ERROR, IpeTrace.Filter.ALL, "MAL", "{0}: Name-Notification: {1}", Name, e.Message);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }
    }

    /// <summary>
    /// Passes the inner list of this member's PluginValueList to the modification method so the
    /// plugin can edit it. A missing value list or node raises inside the try and is only traced,
    /// like any failure of the call itself.
    /// </summary>
    public void Modify(IPluginNodeIPEmotion ipeNode)
    {
      if (string.IsNullOrEmpty(Modification))
      {
        return;
      }
      PluginValueList valueList = ValueList;
      try
      {
        ipeNode.NodeExtension.GetType().InvokeMember(Modification, BindingFlags.InvokeMethod, null, ipeNode.NodeExtension, new object[] { valueList.ValueList });
      }
      catch (System.Exception e)
      {
        // Just trace exceptions here
        IpeTrace.Trace(IpeTrace.Severity.ERROR, IpeTrace.Filter.ALL, "MAL", "{0}: Modify: {1}", Name, e.Message);
      }
    }
  }
}
