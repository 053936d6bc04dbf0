using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes a diagnostic job sequence, which is part of a diagnostic job container. 
	/// It is named the same as jc0k4001 in ODX. Sequences which contains jobs, can be obtained from an odx file and can be modified (job calculation order and active state) within the HW configurator.
	///  Otherwise manual modifications are not really intended.
	/// </summary>
	public interface IDiagnosticJobSequence : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// Indicator, wether job sequence shall be executed or not.
        /// (Please note, that GUI does not support user specific edition within Instrumentation Units, since they are read directly from ODX)
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Diagnostic job sequence comment
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Insert Order number of the job sequence
        /// </summary>
        int InsOrder { get; set; }

        /// <summary>
        /// Unique key of the diagnostic job sequence
        /// </summary>
        string JobSequenceKey { get; set; }

        /// <summary>
        /// Adds a job for execution contained in a diagnostic job sequence object
        /// </summary>
        /// <param name="diagJob"></param>
        void AddJob(IDiagnosticJob diagJob);

        /// <summary>
        /// Removes a job from the job list
        /// </summary>
        /// <param name="diagJob"></param>
        void RemoveJob(IDiagnosticJob diagJob);

        /// <summary>
        /// Jobs, which shall be executed within this job sequence
        /// </summary>
        IGenericParamObjectCollection<IDiagnosticJob> JobList { get; set; }
    }
}
