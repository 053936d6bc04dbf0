/*
 * Typed collection of ODT entries, returned through the IOdtEntryList interface.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class OdtEntryCollection : CALVETIX.Acquisition.Model.GenericParamObjectCollection<CALVETIX.Acquisition.Model.IOdtEntry>, CALVETIX.Acquisition.Model.IOdtEntryList
    {
    }
}
