/*
 * Typed collection of diagnostic job sequences, returned by DiagnosticUnit's sequence list
 * queries.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJobSequenceCollection : GenericParamObjectCollection<CALVETIX.Acquisition.Model.IDiagnosticJobSequence>
    {
    }
}
