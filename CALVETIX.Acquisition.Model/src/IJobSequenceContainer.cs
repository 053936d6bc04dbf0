using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Holds diagnostic job sequences.
    /// </summary>
    public interface IJobSequenceContainer : IParamObject
    {
        /// <summary>
        /// job sequences
        /// </summary>
        IGenericParamObjectCollection<IDiagnosticJobSequence> GetJobSequenceList();

        /// <summary>
        /// job sequences that are executed (excluded the hidden ones)
        /// </summary>
        IGenericParamObjectCollection<IDiagnosticJobSequence> GetActiveJobSequenceList();
    }
}
