/*
 * Holds one data filter as three plain byte values, index, mask and value, with no checks.
 * ImportedCanDbSignal keeps these in its optional filter collection.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Xml.Serialization;

namespace CALVETIX.Import.Handler
{
    public class ImportedDataFilter : ImportedParamObject, IDataFilter
    {
        public byte FilterIndex
        {
            get;
            set;
        }

        public byte FilterMask
        {
            get;
            set;
        }

        public byte FilterValue
        {
            get;
            set;
        }
    }
}
