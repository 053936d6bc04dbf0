/*
 * Describes a callable function member whose settings are all stored as named parameters: caption,
 * description, symbol image bytes, visibility, group start, and flags for configuration and
 * acquisition. Setting its value does not store anything; it hands the selected nodes to the first
 * node so that node runs the function. Its UI condition is kept as a child object and is created
 * on first read if none exists.
 */
using System;
using System.Collections;
using System.Drawing;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalFunction : MalMember
  {
    public override MalMemberType MemberType
    {
      get { return MalMemberType.Function; }
    }

    public const String PARAMETER_CAPTION = "caption";
    public const String PARAMETER_DESCRIPTION = "description";
    public const String PARAMETER_SYMBOL = "symbol";
    public const String PARAMETER_VISIBLE = "visible";
    public const String PARAMETER_BEGIN_GROUP = "beginGroup";
    public const String PARAMETER_CONFIGURATION = "configuration";
    public const String PARAMETER_ACQUISITION = "acquisition";

    public String Caption
    {
      get { return GetValue(PARAMETER_CAPTION, String.Empty); }
      set { ChangeValue(PARAMETER_CAPTION, value); }
    }

    public String Description
    {
      get { return GetValue(PARAMETER_DESCRIPTION, String.Empty); }
      set { ChangeValue(PARAMETER_DESCRIPTION, value); }
    }

    /// <summary>
    /// Raw image bytes; null when no symbol parameter is stored.
    /// </summary>
    public byte[] Symbol
    {
      get { return (byte[])GetValue(PARAMETER_SYMBOL, null); }
      set { ChangeValue(PARAMETER_SYMBOL, value); }
    }

    /// <summary>
    /// Base64 view of Symbol, for example bytes {1, 2, 3} become "AQID"; an absent symbol reads as
    /// an empty string, and the setter throws FormatException on text that is not valid Base64.
    /// </summary>
    public string SymbolString
    {
      get { if (Symbol == null) return string.Empty; return Convert.ToBase64String(Symbol); }
      set { Symbol = Convert.FromBase64String(value); }
    }

    public Bitmap SmallSymbol
    {
      get { return GetStretchedGlyph(Symbol, 16); }
    }

    public Bitmap LargeSymbol
    {
      get { return GetGlyph(Symbol); }
    }

    public bool Visible
    {
      get { return GetValue(PARAMETER_VISIBLE, false); }
      set { ChangeValue(PARAMETER_VISIBLE, value); }
    }

    public bool BeginGroup
    {
      get { return GetValue(PARAMETER_BEGIN_GROUP, false); }
      set { ChangeValue(PARAMETER_BEGIN_GROUP, value); }
    }

    public bool Configuration
    {
      // Unlike the other flags, this one defaults to true when the parameter is absent.
      get { return GetValue(PARAMETER_CONFIGURATION, true); }
      set { ChangeValue(PARAMETER_CONFIGURATION, value); }
    }

    public bool Acquisition
    {
      get { return GetValue(PARAMETER_ACQUISITION, false); }
      set { ChangeValue(PARAMETER_ACQUISITION, value); }
    }

    /// <summary>
    /// newValue is ignored, and an empty list does nothing. The first node runs the function and
    /// receives the whole list, so one call covers every selected node.
    /// </summary>
    public override void SetMemberValue(IList ipeNodeList, object newValue)
    {
      if (ipeNodeList.Count < 1)
        return;

      IMalNodeIPEmotion ipeNode = (IMalNodeIPEmotion)ipeNodeList[0];
      ipeNode.DoExecuteFunction(this, ipeNodeList);
    }

    public MalUiCondition UiCondition
    {
      get
      {
        // The first MalUiCondition among the children wins; any later ones are never returned.
        foreach (ParamObject chilObj in ChildList)
          if (chilObj is MalUiCondition)
            return chilObj as MalUiCondition;

        // create a default condition 
        MalUiCondition ret = new MalUiCondition();
        // The default is added to childList, so reading this property can change the child list
        // without calling SetModified.
        childList.Add(ret);
        return ret;
      }
      set
      {
        // Reading UiCondition here may first create a default condition, which is then removed
        // straight away, so exactly one condition remains after value is added.
        if (UiCondition != null) childList.Remove(UiCondition);
        childList.Add(value);
        SetModified();
      }
    }
  }
}
