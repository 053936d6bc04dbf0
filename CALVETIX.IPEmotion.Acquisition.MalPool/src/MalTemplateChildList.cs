/*
 * Holds a node's template children, together with limits on child node count and channel count and
 * the name of a component-change notification handler. Children may sit directly in the list or
 * inside nested MalTemplateChildGroup objects; GetCompleteTemplateChildList flattens both
 * depth-first, and GetChannelLinkTemplate searches that flattened list.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalTemplateChildList : MalPoolObject
  {
    public const String PARAMETER_MAX_COUNT = "maxCount";
    public const String PARAMETER_MIN_COUNT = "minCount";
    public const String PARAMETER_MAX_CHANNEL_COUNT = "maxChannelCount";
    public const String PARAMETER_CHANGE_COMPONENT_NOTIFICATION = "changeComponentNotification";

    public int MinChildNodeCount
    {
      get { return GetValue(PARAMETER_MIN_COUNT, 0); }
      set { ChangeValue(PARAMETER_MIN_COUNT, value); }
    }

    public int MaxChildNodeCount
    {
      // With no stored limit, both maximums fall back to MalTemplateChild.maxCountMax (65535).
      get { return GetValue(PARAMETER_MAX_COUNT, MalTemplateChild.maxCountMax); }
      set { ChangeValue(PARAMETER_MAX_COUNT, value); }
    }

    public int MaxChannelCount
    {
      get { return GetValue(PARAMETER_MAX_CHANNEL_COUNT, MalTemplateChild.maxCountMax); }
      set { ChangeValue(PARAMETER_MAX_CHANNEL_COUNT, value); }
    }

    public string ChangeComponentNotification
    {
      get { return GetValue(PARAMETER_CHANGE_COMPONENT_NOTIFICATION, string.Empty); }
      set { ChangeValue(PARAMETER_CHANGE_COMPONENT_NOTIFICATION, value); }
    }

    public List<MalTemplateChild> GetCompleteTemplateChildList()
    {
      List<MalTemplateChild> list = new List<MalTemplateChild>();

      // Entries are taken in order; each nested group's entries are inserted at the group's
      // position, recursively.
      foreach (MalPoolObject o in childList)
      {
        if (o is MalTemplateChild)
          list.Add(o as MalTemplateChild);
        else
          if (o is MalTemplateChildGroup)
            AddTemplateChildListOfGroup(list, o as MalTemplateChildGroup);
      }

      return list;
    }

    /// <summary>
    /// Takes any ParamObject, so nested groups are walked through their ChildList the same way at
    /// every depth.
    /// </summary>
    private void AddTemplateChildListOfGroup(ICollection<MalTemplateChild> list, ParamObject group)
    {
      foreach (MalPoolObject o in group.ChildList)
      {
        if (o is MalTemplateChild)
          list.Add(o as MalTemplateChild);
        else
          if (o is MalTemplateChildGroup)
            AddTemplateChildListOfGroup(list, o as MalTemplateChildGroup);
      }
    }

    public MalTemplate GetChannelLinkTemplate()
    {
      List<MalTemplateChild> allChildren = GetCompleteTemplateChildList();
      // Every child's Template must already be set (by Init or the Template setter); the first
      // channel-link template in flattened order is returned, and null if there is none.
      foreach (MalTemplateChild templateChild in allChildren)
        if (templateChild.Template.IsChannelLink())
          return templateChild.Template;
      return null;
    }

  }
}
