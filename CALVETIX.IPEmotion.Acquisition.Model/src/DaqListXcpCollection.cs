/*
 * A typed collection of XCP DAQ lists with no members of its own.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DaqListXcpCollection : GenericParamObjectCollection<IXcpDaqList>
    {
    }
}
