/*
 * Base class for named MAL members. It stores read-only state and the names of handler methods
 * (validation, notification, modification) as parameters, and calls those handlers by reflection
 * on the node's Extension object. Subclasses supply type checking, value access and init values
 * through virtual members that do nothing or return null here. Validate first checks the type with
 * GetCheckedValue and then calls the validation handler. Notify calls its handler with the script
 * recorder turned off. Modify lets a handler rewrite the value list, and GetAdaptedValueList runs
 * it on a harmonized clone so that this member's own list stays as it is.
 */
using System;
using System.Collections;
using System.Reflection;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public abstract class MalMember : MalPoolObject
  {
    public virtual MalMemberType MemberType
    {
      get { return MalMemberType.Unknown; }
    }

    public const String PARAMETER_INIT_VALUE = "initValue";
    public const String PARAMETER_READ_ONLY = "readOnly";
    public const String PARAMETER_VALIDATION = "validation";
    public const String PARAMETER_NOTIFICATION = "notification";
    public const String PARAMETER_MODIFICATION = "modification";
    
    /// <summary>
    /// Tests only whether the parameter is present; InitValue itself returns null unless a subclass
    /// overrides it.
    /// </summary>
    public bool HasInitValue
    {
      get { return HasValue(PARAMETER_INIT_VALUE); }
    }

    public virtual object InitValue 
    { 
      get { return null; }
      set { }
    }

    public virtual void SetInitValue(IMalNodeIPEmotion ipeNode)
    {
    }

    public virtual void SetMemberValue(IList ipeNodeList, object newValue)
    {
    }

    public virtual object GetMemberValue(IMalNodeIPEmotion ipeNode)
    {
      return null;
    }

    public virtual object GetMemberValue(IList ipeNodeList)
    {
      return null;
    }

    /// <summary>
    /// Returning null means "invalid": with this base version, Validate always throws unless a
    /// subclass overrides it.
    /// </summary>
    public virtual object GetCheckedValue(object value, ref String errorDescription)
    {
      return null;
    }

    /// <summary>
    /// Expects a non-null value, since it calls ToString directly.
    /// </summary>
    public virtual string GetDisplayValue(object value)
    {
      return value.ToString();
    }

    public virtual string GetDisplayValue(MalValue value)
    {
      // An explicit caption on the MalValue wins; otherwise the raw value goes through the
      // overridable object overload.
      return value.HasValue("caption") ? value.Caption : GetDisplayValue(value.Value);
    }

    public bool ReadOnly
    {
      get { return GetValue(PARAMETER_READ_ONLY, false); }
      set { ChangeValue(PARAMETER_READ_ONLY, value); }
    }

    /// <summary>
    /// The validation handle method in the MAL custom code.
    /// </summary>
    public string Validation
    {
      get { return GetValue(PARAMETER_VALIDATION, string.Empty); }
      set 
      {
        // Null or whitespace removes the parameter, so the getter returns empty and Validate skips
        // the handler call.
        if (string.IsNullOrWhiteSpace(value))
          RemoveValue(PARAMETER_VALIDATION);
        else
          ChangeValue(PARAMETER_VALIDATION, value); 
      }
    }

    /// <summary>
    /// The notification handle method in the MAL custom code.
    /// </summary>
    public string Notification
    {
      get { return GetValue(PARAMETER_NOTIFICATION, string.Empty); }
      set 
      {
        // Same rule as Validation: a blank name removes the parameter, which makes Notify return
        // early.
        if (string.IsNullOrWhiteSpace(value))
          RemoveValue(PARAMETER_NOTIFICATION);
        else
          ChangeValue(PARAMETER_NOTIFICATION, value); 
      }
    }

    /// <summary>
    /// The modification handle method in the MAL custom code.
    /// </summary>
    public string Modification
    {
      get { return GetValue(PARAMETER_MODIFICATION, string.Empty); }
      // Unlike Validation and Notification, a blank value is stored as it is, and
      // GetAdaptedValueList and Modify treat an empty name as "no modification".
      set { ChangeValue(PARAMETER_MODIFICATION, value); }    
    }
    
    public virtual MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
    {
      // malNode is not used here; the clone gets a fresh IDServer, so its IDs are separate from
      // this member's.
      return Clone(new IDServer()) as MalMember;
    }

    public virtual bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
    {
      // ReadOnly is sticky and is copied before the type check, so this member can become
      // read-only even when the method returns false.
      if (malMember.ReadOnly)
        ReadOnly = true;
      if (MemberType != malMember.MemberType)
        return false;
      // Harmonizing succeeds only when both members have the same type and the same notification
      // handler name.
      return Notification == malMember.Notification;
    }

    #region ValueList

    public MalValueList ValueList
    {
      get
      {
        // Returns the first MalValueList child, or null if there is none.
        foreach (ParamObject chilObj in ChildList)
          if (chilObj is MalValueList)
            return chilObj as MalValueList;

        return null;
      }
      set
      {
        // Assigning null clears the list; no SetModified is called here.
        if (ValueList != null) ChildList.Remove(ValueList);
        if (value != null) ChildList.Add(value);
      }
    }

    public MalValueList GetAdaptedValueList(IMalNodeIPEmotion ipeNode)
    {
      // With no modification handler, the member's own list is returned directly.
      if (string.IsNullOrEmpty(Modification))
        return ValueList;

      // The handler works on a clone, so this member's stored value list is not changed.
      MalMember malMemberHarmonized = CreateHarmonizeClone(ipeNode);
      malMemberHarmonized.Modify(ipeNode);
      return malMemberHarmonized.ValueList;
    }

    public string ValueListInfo
    {
      get
      {
        // For example, a value list with 3 children gives "3 entries".
        return (ValueList == null) ? "NotAvailable" : string.Format("{0} entries", ValueList.ChildList.Count);
      }
    }

    #endregion

    #region Mal-Handling ***********************************************************************
    public void Validate(IMalNodeIPEmotion ipeNode, object value)
    {
      String errorDescription = String.Empty;
      object checkedValue;
      // Type and range checking happens before the custom handler, so the handler only ever
      // receives the converted checkedValue.
      if ((checkedValue=GetCheckedValue(value, ref errorDescription)) == null)
        throw new ParameterValueInvalidException(errorDescription);

      if (string.IsNullOrEmpty(Validation))
        return;

      try
      {
        // The handler is looked up by name on the Extension's runtime type and must return a
        // string: null or empty means the value is accepted, and any other text is the error
        // message.
        errorDescription = (String)ipeNode.Extension.GetType().InvokeMember(Validation, 
          BindingFlags.InvokeMethod, null, ipeNode.Extension, new [] {checkedValue});
      }
      catch (Exception e)
      {
        // A failed reflection call replaces any message with the resource text and is traced, so
        // it still ends in the exception below.
        errorDescription = Resources.ERROR_CALLING_MAL;
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: Fehler beim Aufruf der Validierungsfunktion: {1}", Name, e.Message);
      }
      // This test also covers a handler that returns an error text without throwing.
      if (!string.IsNullOrEmpty(errorDescription))
        throw new ParameterValueInvalidException(errorDescription);
    }

    public void Notify(IMalNodeIPEmotion ipeNode, object value)
    {
      if (ipeNode == null)
        return;

      if (ipeNode.Extension == null)
        return;

      if (string.IsNullOrEmpty(Notification))
        return;

      // The recorder state is saved so that the finally block restores it even if the handler
      // throws.
      bool recorderEnabled = ScriptRecorder.RecorderActive;
      try
      {
        // Recording is off while the handler runs, so actions the handler takes are not recorded.
        ScriptRecorder.RecorderActive = false;
        ipeNode.Extension.GetType().InvokeMember(Notification,BindingFlags.InvokeMethod, null, ipeNode.Extension, new [] {value});
      }
      catch (Exception e)
      {
        // Handler errors are traced and not passed on, so a failing notification never stops the
        // caller.
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: Name-Notification: {1}", Name, e.Message);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderEnabled;
      }
    }

    public void Modify(IMalNodeIPEmotion ipeNode)
    {
      if (string.IsNullOrEmpty(Modification))
        return;

      // The handler receives the inner ValueList collection of this list and is expected to change
      // it in place.
      MalValueList vl = ValueList;
      try
      {
        ipeNode.Extension.GetType().InvokeMember(Modification, BindingFlags.InvokeMethod, 
          null, ipeNode.Extension, new object[] {vl.ValueList});
      }
      catch (Exception e)
      {
        // Failures are only traced, and the value list keeps whatever state the handler left it
        // in.
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: Modify: {1}", Name, e.Message);
      }
    }
    #endregion
  }

}
