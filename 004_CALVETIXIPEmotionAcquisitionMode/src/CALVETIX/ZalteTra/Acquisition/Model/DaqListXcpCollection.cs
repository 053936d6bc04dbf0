using CALVETIX.Acquisition.Model;

namespace CALVETIX.ZalteTra.Acquisition.Model
{
    /// <summary>
    /// Typed collection of XCP DAQ lists; it adds nothing to the generic base.
    /// </summary>
    public class DaqListXcpCollection : GenericParamObjectCollection<IXcpDaqList>
    {
    }
}
