/*
 * Common base of the plugin model tree, built on ParamObject. Every value change made through
 * ChangeValue marks the owning description as modified; SetModified does this by walking up the
 * parent chain. The class also holds a selection flag and resolves glyphs with a per-class
 * fallback. It decides from the internal marker whether an object appears in non-internal
 * documentation.
 */
using System.Drawing;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using System.Diagnostics.CodeAnalysis;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  // Base for all plugin classes
  public class PluginObject : ParamObject
  {
    /// <summary>
    /// Checked both as a stored value and as an attribute when filtering documentation.
    /// </summary>
    private const string ATTRIBUTE_INTERNAL = "internal";

    private bool selected;

    //==========================================================================

    protected Bitmap GetGlyph(byte[] symbolData)
    {
      // Subclasses supply the fallback glyph through GetDefaultGlyph, which returns null here.
      return PluginHelper.GetGlyph(symbolData) ?? GetDefaultGlyph();
    }

    protected virtual Bitmap GetDefaultGlyph()
    {
      return null;
    }

    //==========================================================================

    public void ChangeValue(object key, object value)
    {
      // Property setters of derived members go through here, so every edit also flags the owning
      // description as modified.
      SetOrAddValue(key, value);
      SetModified();
    }

    //==========================================================================

    public bool Selected
    {
      get
      {
        return selected;
      }
      set
      {
        selected = value;
      }
    }

    //==========================================================================

    public void SetModified()
    {
      // Walks up the parents and stops at the first PluginDescription, PluginTemplate or
      // PluginUiTab, or when the next parent is not a PluginObject. For a template or a tab, the
      // flag goes to its MalDescription if it has one. For example, a member under a tab marks
      // that tab's description as modified.
      for (PluginObject p = this; p != null; p = p.Parent as PluginObject)
      {
        // Root
        PluginDescription pluginDescription = p as PluginDescription;
        if (pluginDescription != null)
        {
          pluginDescription.Modified = true;
          break;
        }

        // Template
        PluginTemplate pluginTemplate = p as PluginTemplate;
        if (pluginTemplate != null)
        {
          if (pluginTemplate.MalDescription != null)
          {
            pluginTemplate.MalDescription.Modified = true;
          }
          break;
        }

        // UI Tab
        PluginUiTab uiTab = p as PluginUiTab;
        if (uiTab != null)
        {
          if (uiTab.MalDescription != null)
          {
            uiTab.MalDescription.Modified = true;
          }
          break;
        }

        if (!(p.Parent is PluginObject))
        {
          break;
        }
      }
    }

    //==========================================================================

    public bool IsIncludedInDocumentation(bool internalDocumentation)
    {
      // For internal documentation always return true
      if (internalDocumentation)
      {
        return true;
      }

      // If selection explicitly has any value return false
      if (HasValue(ATTRIBUTE_INTERNAL))
      {
        return false;
      }

      // If attribute internal is not set return true
      if (!HasAttribute(ATTRIBUTE_INTERNAL))
      {
        return true;
      }

      bool isInternal;
      // Attribute text "true" excludes the object and "false" includes it; text that bool.TryParse
      // cannot read also excludes it.
      if (!bool.TryParse((string)GetAttribute(ATTRIBUTE_INTERNAL), out isInternal))
      {
        return false;
      }
      return !isInternal;
    }

    //==========================================================================

    public virtual bool Validate()
    {
      return true;
    }
  }
}
