/*
 * Typed collection of diagnostic job parameters, adding nothing to GenericParamObjectCollection.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJobParameterCollection : GenericParamObjectCollection<IDiagnosticJobParameter>
    {}
}
