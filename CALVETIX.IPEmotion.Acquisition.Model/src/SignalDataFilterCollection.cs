using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ImportLib = CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Datenstruktur für eine Collection der DataFilter
    /// </summary>
    public class SignalDataFilterCollection : GenericParamObjectCollection<IDataFilter>
    {
        public SignalDataFilterCollection() { }
    }
}
