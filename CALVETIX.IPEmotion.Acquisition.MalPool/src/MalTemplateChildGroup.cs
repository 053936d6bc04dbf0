/*
 * A captioned, nestable group of template children with its own symbol and group-start flag.
 * Groups can hold MalTemplateChild entries and further groups, and GetCompleteTemplateChildList
 * flattens them depth-first into one ordered list. The add and remove methods mark the group as
 * modified, while Expanded is a plain field outside the stored parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalTemplateChildGroup : MalPoolObject
  {
    public const String PARAMETER_CAPTION = "caption";
    public const String PARAMETER_DESCRIPTION = "description";
    public const String PARAMETER_SYMBOL = "symbol";
    public const String PARAMETER_BEGIN_GROUP = "beginGroup";

    public string Caption
    {
      get { return GetValue(PARAMETER_CAPTION, string.Empty); }
      set { ChangeValue(PARAMETER_CAPTION, value); }
    }

    public string Description
    {
      get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
      set { ChangeValue(PARAMETER_DESCRIPTION, value); }
    }

    public byte[] Symbol
    {
      get { return (byte[])GetValue(PARAMETER_SYMBOL, null); }
      set { ChangeValue(PARAMETER_SYMBOL, value); }
    }

    public string SymbolString
    {
      get { if (Symbol == null) return string.Empty; 
        return Convert.ToBase64String(Symbol); }
      set { Symbol = Convert.FromBase64String(value); }
    }

    public Bitmap SmallSymbol
    {
      // The same symbol bytes are given at sizes 16 and 32, and OptimalSymbol passes them without
      // a size.
      get { return GetStretchedGlyph(Symbol, 16); }
    }

    public Bitmap LargeSymbol
    {
      get { return GetStretchedGlyph(Symbol, 32); }
    }

    public Bitmap OptimalSymbol
    {
      get { return GetGlyph(Symbol); }
    }

    public bool BeginGroup
    {
      get { return GetValue(PARAMETER_BEGIN_GROUP, false); }
      set { ChangeValue(PARAMETER_BEGIN_GROUP, value); }
    }

    public List<MalTemplateChild> GetCompleteTemplateChildList()
    {
      List<MalTemplateChild> list = new List<MalTemplateChild>();

      // Depth-first order is kept: a nested group's children are placed at the group's position.
      // Children that are neither entries nor groups are skipped.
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

    private void AddTemplateChildListOfGroup(ICollection<MalTemplateChild> list, MalTemplateChildGroup group)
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

    /// <summary>
    /// Plain field, not a parameter: changing it does not call SetModified.
    /// </summary>
    private bool expanded = true;

    public bool Expanded
    {
      get { return expanded; }
      set { expanded = value; }
    }

    public MalTemplateChildGroup()
    {
    }

    public bool AddTemplateChild(MalTemplate template)
    {
      // The Template setter copies the template's TypeId and TypeName into the new child.
      MalTemplateChild child = new MalTemplateChild();
      child.Template = template;
      AddChild(child);
      SetModified();
      // Always returns true; these methods do not report failure.
      return true;
    }

    public bool RemoveTemplateChild(MalTemplateChild child)
    {
      // Returns true whether or not the child was actually in the list.
      ChildList.Remove(child);
      SetModified();
      return true;
    }

    public bool AddTemplateChildGroup(MalTemplateChildGroup childGroup)
    {
      AddChild(childGroup);
      SetModified();
      return true;
    }

    public bool RemoveTemplateChildGroup(MalTemplateChildGroup childGroup)
    {
      ChildList.Remove( childGroup );
      SetModified();
      return true;
    }
  }
}
