/*
 * Negative response type that adds no members beyond the shared response base.
 */
#region

using CALVETIX.Import.Interfaces;

#endregion

namespace CALVETIX.Import.Handler
{
    public class ImportedOdxNegativeResponse : ImportedOdxResponse, IOdxDiagnosticNegativeResponse
    {
    }
}
