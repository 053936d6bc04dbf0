/*
 * Adds to the imported parameter the byte position its value takes in the matching request, as a
 * plain settable integer.
 */
#region

using CALVETIX.Import.Interfaces;

#endregion

namespace CALVETIX.Import.Handler
{
    public class ImportedOdxMatchingRequestParameter : ImportedOdxParameter, IOdxDiagnosticMatchingRequestParam
    {
        #region IOdxDiagnosticMatchingRequestParam Members

        public int RequestBytePosition { get; set; }

        #endregion
    }
}
