using System;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Datenobjekt für einen WLAN SSID. Ist gedacht für eine Liste aus Wlan SSID's.
  /// Besteht wesentlich aus Propertys, um von einen DataGrid Editor ausgelesen zu werden.
  /// </summary>
  public class WlanSsid
  {
    #region Constructor

    /// <summary>
    /// Erstellt ein WlanSsid Object mit einen default SSID
    /// </summary>
    public WlanSsid()
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gibt den aktuellen Namen des SSID zurück oder setzt ihn.
    /// Ausnahme ParameterValueInvalid wird bei ungültigem Wert geworfen.
    /// </summary>
    public string Name
    {
      get
      {
        // The default "SSID" is returned until a valid name is set, so Name is never null or
        // blank.
        return this.name;
      }
      set
      {
        // Null, empty and whitespace-only names are rejected before the field changes, so a failed
        // set keeps the old name.
        if( string.IsNullOrWhiteSpace( value ) )
          throw new ParameterValueInvalidException();
        this.name = value;
      }
    }

    #endregion

    #region Private Variables

    private string name = "SSID";

    #endregion
  }
}
