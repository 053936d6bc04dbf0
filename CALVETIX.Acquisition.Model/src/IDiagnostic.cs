using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Defines a diagnostic unit, which allows user defined job sequences 
	/// and predefined channels (SSPF - searching sequence of parameter frames) to acquire internal ECU values while runtime
	/// </summary>
	public interface IDiagnostic : IJobSequenceContainer
    {
        /// <summary>
        /// job sequence to deinitialize the ECU before starting recording
        /// </summary>
        IDiagnosticJobSequence DeinitSequence { get; set; }

        /// <summary>
        /// job sequence for sign of life
        /// </summary>
        IDiagnosticJobSequence SignOfLifeSequence { get; set; }

        /// <summary>
        /// job sequence to initialize the ECU before starting recording
        /// </summary>
        IDiagnosticJobSequence InitSequence { get; set; }

        /// <summary>
        /// list of all supported job container
        /// </summary>
        IGenericParamObjectCollection<IDiagnosticJobSequence> JobSequenceList { get; set; }

        /// <summary>
        /// Add Jobsequence to list of job sequence
        /// </summary>
        /// <param name="seq"></param>
        void AddDiagnosticJobSequence(IDiagnosticJobSequence seq);

        /// <summary>
        /// Remove Jobsequence from list of job sequence
        /// </summary>
        /// <param name="seq"></param>
        void RemoveDiagnosticJobSequence(IDiagnosticJobSequence seq);
    }
}
