/*
 * Named container that owns one list of trouble codes, appended to by AddDtc and emptied by
 * ClearDtcList.
 */
#region

using System.Collections.Generic;
using CALVETIX.Acquisition.Model;

#endregion

namespace CALVETIX.Import.Handler
{
    public class ImportedDtcDop : IDtcDop
    {
        /// <summary>
        /// Created once and never replaced, so the list returned by DiagnosticTroubleCodeList is
        /// live and shares every change with AddDtc and ClearDtcList.
        /// </summary>
        private readonly IList<IDiagnosticTroubleCode> dtcList = new List<IDiagnosticTroubleCode>();

        #region IDtcDop Members

        public string Name { get; set; }
        public string ShortName { get; set; }

        public IList<IDiagnosticTroubleCode> DiagnosticTroubleCodeList
        {
            get { return dtcList; }
        }

        public void ClearDtcList()
        {
            dtcList.Clear();
        }

        public void AddDtc(IDiagnosticTroubleCode dtc)
        {
            dtcList.Add(dtc);
        }

        #endregion
    }
}
