/*
 * Typed collection of diagnostic jobs; it derives from GenericParamObjectCollection over
 * IDiagnosticJob and adds no members.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJobCollection : GenericParamObjectCollection<IDiagnosticJob>
    {}
}
