using System.Collections.Generic;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Dtc dop (based on c.dtc-dop)
	/// </summary>
	public interface IDtcDop : INamedObject
    {
        /// <summary>
        /// short name of the DTC list entry, is used for displaying the entry to user
        /// </summary>
        string ShortName { get; set; }

        /// <summary>
        /// dtc subentry list, containing dtc codes for UDS
        /// </summary>
        IList<IDiagnosticTroubleCode> DiagnosticTroubleCodeList { get; }

        /// <summary>
        /// clears the dtc subentry list
        /// </summary>
        void ClearDtcList();

        /// <summary>
        /// adds a dtc subentry to the dtc list
        /// </summary>
        /// <param name="dtc"></param>
        void AddDtc(IDiagnosticTroubleCode dtc);
    }
}
