using System;
using System.Drawing;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Hud Settings. Verwendungen: HudForm und HudGridChannelForm.
  /// </summary>
  public class HudSettings
  {
    /// <summary>
    /// Startup Position des Hud.
    /// </summary>
    public Point Location { get; set; }
    /// <summary>
    /// FullSize des Hud.
    /// </summary>
    public Size FullSize { get; set; }
    /// <summary>
    /// GlobalSize des Hud.
    /// </summary>
    public Size GlobalSize { get; set; }
    /// <summary>
    /// LocalSize des Hud.
    /// </summary>
    public Size LocalSize { get; set; }
    /// <summary>
    /// Offene NavBarGroups der Hud-Forms
    /// </summary>
    public int OpenedNavBarGroups { get; set; }

    /// <summary>
    /// Standardkonstruktor.
    /// </summary>
    public HudSettings()
    {
      // MaxValue sets all bits, which marks every NavBar group as open by default.
      OpenedNavBarGroups = Int32.MaxValue;
    }

    /// <summary>
    /// Load stored settings per prefix settings.
    /// </summary>
    public virtual void LoadSettings(CommonSettings settings, string groupName, string prefix)
    {
      // The position is stored under the keys "Width" and "Height"; these names must not change or
      // stored positions are lost. -1 means no position saved.
      Location = new Point(settings.GetIntEntry(groupName, prefix + "Width", -1),
                               settings.GetIntEntry(groupName, prefix + "Height", -1));
      // A size of 0 means not stored; SaveSettings writes only sizes with both sides above 0.
      FullSize = new Size(settings.GetIntEntry(groupName, prefix + "FullWidth", 0),
                               settings.GetIntEntry(groupName, prefix + "FullHeight", 0));
      GlobalSize = new Size(settings.GetIntEntry(groupName, prefix + "GlobalWidth", 0),
                                  settings.GetIntEntry(groupName, prefix + "GlobalHeight", 0));
      LocalSize = new Size(settings.GetIntEntry(groupName, prefix + "LocalWidth", 0),
                                 settings.GetIntEntry(groupName, prefix + "LocalHeight", 0));
    }

    /// <summary>
    /// Store settings per prefix settings.
    /// </summary>
    public virtual void SaveSettings(CommonSettings settings, string groupName, string prefix)
    {
      //per GroupName neuen Eintrag suchen, und ggf. aktualisieren
      if(Location.X != -1 && Location.Y != -1)
      {
        settings.MakeEntry(groupName, prefix + @"Width", Location.X);
        settings.MakeEntry(groupName, prefix + @"Height", Location.Y);
      }
      if(FullSize.Width > 0 && FullSize.Height > 0)
      {
        settings.MakeEntry(groupName, prefix + @"FullWidth", FullSize.Width);
        settings.MakeEntry(groupName, prefix + @"FullHeight", FullSize.Height);
      }
      if(GlobalSize.Width > 0 && GlobalSize.Height > 0)
      {
        settings.MakeEntry(groupName, prefix + @"GlobalWidth", GlobalSize.Width);
        settings.MakeEntry(groupName, prefix + @"GlobalHeight", GlobalSize.Height);
      }
      if(LocalSize.Width > 0 && LocalSize.Height > 0)
      {
        settings.MakeEntry(groupName, prefix + @"LocalWidth", LocalSize.Width);
        settings.MakeEntry(groupName, prefix + @"LocalHeight", LocalSize.Height);
      }
    }    
  }
}
