/*
 * Plain data holder for one trouble code: its name, text, level byte and numeric code, with no
 * checks on any setter.
 */
#region

using CALVETIX.Acquisition.Model;

#endregion

namespace CALVETIX.Import.Handler
{
    public class ImportedDiagnosticTroubleCode : IDiagnosticTroubleCode
    {
        #region IDiagnosticTroubleCode Members

        public string Name { get; set; }

        public string Text { get; set; }

        public byte Level { get; set; }

        public uint TroubleCode { get; set; }

        #endregion
    }
}
