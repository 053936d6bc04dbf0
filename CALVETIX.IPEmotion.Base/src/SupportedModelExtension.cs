using System;

using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Enthält Informationen über alle unterstützen Modell Dateien (STL, 3DS, IPE3D)
  /// </summary>
  public static class SupportedModelExtension
  {
    #region Public Methods

    /// <summary>
    /// Prüft, ob die extension zu den bekannten Modell-Formaten gehört.
    /// </summary>
    /// <returns>true falls extension eine gültige extension ist, sonst false</returns>
    public static bool Contains(string extension)
    {
      // The upper-case compare needs the extension with its dot, e.g. "stl" does not match but
      // ".stl" does. Null throws.
      extension = extension.ToUpper();

      foreach(string ext in _extensions)
      {
        if (ext == extension)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Gibt ein Filter für die unterstützen Formate zurück.
    /// </summary>
    /// <returns>
    /// Falls _supportedExtensions.Length nicht größer als 0 ist dann einen leeren string sonst
    /// Filter für die unterstützen Formate
    /// </returns>
    public static string GetModelFilterSupported()
    {
      // Only STL is offered for opening, while Contains also accepts 3DS and IPE3D.
      return GetModelFilter(_supportedExtensions);
    }

    /// <summary>
    /// Gibt ein Filter für alle 3D Formate zurück.
    /// </summary>
    public static string GetModelFilterAllFormats()
    {
      return GetModelFilter(_extensions);
    }
    #endregion   

    #region Private Methods

    /// <summary>
    /// Gibt ein Filter für die übergebenen Formate zurück.
    /// </summary>
    /// <returns>
    /// Falls supportedExtensions.Length nicht größer als 0 ist dann einen leeren string sonst
    /// Filter für die übergebenen Formate
    /// </returns>
    private static string GetModelFilter(string[] supportedExtensions)
    {
      string filter = string.Empty;
      if (supportedExtensions.Length > 0)
      {
        // Example for .STL and .3DS: "<MODEL_FILES> (*.STL,*.3DS)|*.STL;*.3DS", a label and a
        // pattern part for a file dialog filter.
        filter = CALVETIX.IPEmotion.Base.Properties.Resources.MODEL_FILES +  " (";
        for (int n = 0; n < supportedExtensions.Length; ++n)
        {
          filter += "*" + supportedExtensions[n];
          if (n < supportedExtensions.Length - 1)
            filter += ",";
        }

        filter += ")|";
        for (int n = 0; n < supportedExtensions.Length; ++n)
        {
          filter += "*" + supportedExtensions[n];
          // The dialog pattern uses ";" between extensions; the commas above are only for the
          // visible label.
          if (n < supportedExtensions.Length - 1)
            filter += ";";
        }
      }

      return filter;
    }
    #endregion

    #region Private Fields

    private static string[] _extensions =           { ".STL", ".3DS", ".IPE3D" };

    private static string[] _supportedExtensions = { ".STL" };

    #endregion
  }
}
