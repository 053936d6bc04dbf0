using System.Xml.Serialization;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// generic diagnostic unit description
	/// </summary>
	public interface IDiagnosticUnitContainer : IProtocol, ISignalList
    {
        /// <summary>
        /// Diagnostic Unit Jobcontainer, which contains a list of defined job sequences.
        /// (The list and its attributes derive from an odx file)
        /// </summary>
        IDiagnostic DiagnosticUnit { get; set; }

        /// <summary>
        /// ECU unique CAN address
        /// </summary>
        uint EcuAddr { get; set; }

        /// <summary>
        /// defines if a diagnostic session has to be started
        /// </summary>
        bool UseStartDiagnosticSession { get; set; }

        /// <summary>
        /// defines if a tester present has to be send in a regular time frame
        /// </summary>
        bool UseTesterPresent { get; set; }

        /// <summary>
        /// CAN ID of the ECU to answer the Diagnostic requests
        /// </summary>
        uint TesterRxCanID { get; set; }
    }
}
