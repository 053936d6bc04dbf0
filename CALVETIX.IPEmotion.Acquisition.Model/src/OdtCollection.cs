/*
 * Typed collection of ODTs, returned through the IOdtList interface.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class OdtCollection : CALVETIX.Acquisition.Model.GenericParamObjectCollection<CALVETIX.Acquisition.Model.IOdt>, CALVETIX.Acquisition.Model.IOdtList
    {
    }
}
