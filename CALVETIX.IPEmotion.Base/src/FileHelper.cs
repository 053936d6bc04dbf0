using System;
using System.Globalization;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Dateihilfsfunktionen.
  /// </summary>
  public static class FileHelper
  {
    #region Public Members

    /// <summary>
    /// Überprüft anhand der Signatur von Grafiken, dass der angegebene Dateityp
    /// passt.
    /// </summary>
    /// <param name="imageFileData">Auszuwertende Bilddatei</param>
    /// <param name="mimeType">Zu verifizierender Graphikdateityp</param>
    /// <returns>
    /// Rückgabewert bei bekanntem mimeType:
    ///   true: Datei enthält die entsprechenden Signatur
    ///   false: Datei enthält die entsprechenden Signatur NICHT
    /// Exception wird bei nicht bekanntem mimeType geworfen.
    /// </returns>
    public static bool VerifyImageSignature(byte[] imageFileData, string mimeType)
    {
      // The MIME type is matched ignoring case; a null mimeType throws before the switch.
      switch(mimeType.ToLower(CultureInfo.InvariantCulture))
      {
        case "image/png":
          {
            // More than 8 bytes are needed: the 8-byte PNG signature and some data after it.
            if(imageFileData.Length <= 8 ||
               imageFileData[0] != 0x89 ||
               imageFileData[1] != 0x50 ||
               imageFileData[2] != 0x4E ||
               imageFileData[3] != 0x47 ||
               imageFileData[4] != 0x0D ||
               imageFileData[5] != 0x0A ||
               imageFileData[6] != 0x1A ||
               imageFileData[7] != 0x0A)
              return false;
            return true;
          }
        case "image/jpeg":
          {
            // JPEG must start with the marker FFD8 and end with FFD9; data of 4 bytes or less is
            // rejected.
            if(imageFileData.Length <= 4 ||
               (((imageFileData[0] << 8) + imageFileData[1]) != 0xFFD8) ||
               (((imageFileData[imageFileData.Length - 2] << 8) + imageFileData[imageFileData.Length - 1]) != 0xFFD9))
            {
              return false;
            }
            return true;
          }
        default:
          // Unknown types throw instead of returning false, so callers have to limit themselves to
          // the two types above.
          throw new NotSupportedException(mimeType);
      }
    }
    #endregion
  }
}
