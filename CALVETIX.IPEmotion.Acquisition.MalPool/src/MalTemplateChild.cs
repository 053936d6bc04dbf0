/*
 * Describes one entry in a template's child list: which template type may be added beneath a node,
 * how many instances are allowed (minimum 0 and maximum 65535 unless set), the default count, and
 * how the entry is shown. It is linked to its MalTemplate either by assigning Template, which
 * copies the type id and name, or by Init, which looks the type id up in a description. Once
 * linked, it decides whether its template appears in the settings tree, and it asks an extension
 * handler, when one is named, whether an instance can be added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalTemplateChild : MalPoolObjectWithType
  {
    const int minCountMin = 0;
    /// <summary>
    /// Public because MalTemplateChildList uses it as the default for its own count limits.
    /// </summary>
    public const int maxCountMax = 65535;

    public const String PARAMETER_MIN_COUNT = "minCount";
    public const String PARAMETER_MAX_COUNT = "maxCount";
    public const String PARAMETER_DEFAULT_COUNT = "defaultCount";
    public const String PARAMETER_VISIBLE = "visible";
    public const String PARAMETER_BEGIN_GROUP = "beginGroup";
    public const String PARAMETER_VALIDATION = "validation";

    public int MinCount
    {
      get { return GetValue(PARAMETER_MIN_COUNT, minCountMin); }
      set { ChangeValue(PARAMETER_MIN_COUNT, value); }
    }

    public int MaxCount
    {
      get { return GetValue(PARAMETER_MAX_COUNT, maxCountMax); }
      set { ChangeValue(PARAMETER_MAX_COUNT, value); }
    }

    public int DefaultCount
    {
      // With no stored default, the count falls back to MinCount, so a child with minCount 2
      // starts with 2 instances.
      get { return GetValue(PARAMETER_DEFAULT_COUNT, MinCount); }
      set { ChangeValue(PARAMETER_DEFAULT_COUNT, value); }
    }

    public bool Visible
    {
      get { return GetValue(PARAMETER_VISIBLE, true); }
      set { ChangeValue(PARAMETER_VISIBLE, value); }
    }

    public bool BeginGroup
    {
      get { return GetValue(PARAMETER_BEGIN_GROUP, false); }
      set { ChangeValue(PARAMETER_BEGIN_GROUP, value); }
    }

    public string Validation
    {
      get { return GetValue(PARAMETER_VALIDATION, string.Empty); }
      set { ChangeValue(PARAMETER_VALIDATION, value); }
    }

    private MalTemplate malTemplate;
    public MalTemplate Template { get { return malTemplate; }
      // The template must not be null, because its TypeId and TypeName are copied at once.
      set { 
        malTemplate = value;
        TypeId = malTemplate.TypeId;
        TypeName = malTemplate.TypeName;
      } }

    public bool Init(MalDescription description)
    {
      foreach (MalTemplate t in description.TemplateList)
        if (string.Compare(TypeId, t.TypeId, true) == 0)
        {
          malTemplate = t;
          return true;
        }
      
      IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL_POOL", "MalTemplateChild {0} ({1}) not found", TypeId, TypeName);
      return false;
    }

    public bool ShowInSettingsTree()
    {
      // Each condition must hold for the template to appear: it is linked, it has a child list,
      // its class type can have priority, it is visible, and it has a component caption.
      if (malTemplate == null || malTemplate.TemplateChildList == null)
        return false;

      if (!malTemplate.CanClassTypeHavePriority())
        return false;

      if (!malTemplate.Visible)
        return false;

      if (string.IsNullOrEmpty(malTemplate.ComponentCaption))
        return false;

      // Only optional children (minimum count 0) appear.
      return MinCount == 0;
    }

    public void AddTemplatesForSettings(List<MalTemplate> list, Dictionary <MalTemplate, MalTemplate> map)
    {
      if (malTemplate == null)
        return;

      // The dictionary serves as a set against duplicates, while the list keeps the order in which
      // templates were first seen.
      if (ShowInSettingsTree())
        if (!map.ContainsKey(malTemplate))
        {
          map.Add(malTemplate, malTemplate);
          list.Add(malTemplate);
        }
    }

    public bool IsAddable(IMalNodeIPEmotion ipeNode)
    {
      // With no handler named, adding is always allowed.
      if (Validation == string.Empty)
        return true;
      
      try
      {
        // The handler receives this child's TypeName and must return a bool; a missing method, a
        // thrown exception or a result of another type all end in the catch block and give false.
        return (bool)ipeNode.Extension.GetType().InvokeMember(Validation,
          BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { this.TypeName });
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0} - IsAddable: {1}", Name, e.Message);
        return false;
      }
    }

  }
}
