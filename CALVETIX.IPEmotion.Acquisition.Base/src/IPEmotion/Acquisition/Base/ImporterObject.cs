/*
 * Serves as the base for importer tree nodes. GetSignalList gathers every IImportedSignal below
 * this node, in nested children too, into a new ImporterSignalArray. GetActiveSignalList keeps
 * only those whose Active flag is set.
 */
namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using IPEmotion.Model;
    public class ImporterObject : ParamObject
    {
        public ISignalArray GetActiveSignalList()
        {
            var signals = new ImporterSignalArray();
            foreach (var sig in GetSignalList())
            {
                if (sig.Active)
                {
                    signals.Add(sig);
                }
            }
            return signals;
        }
        public ISignalArray GetSignalList()
        {
            IParamObjectList signals = base.GetChildListWithType(typeof(IImportedSignal), /*inChildren=*/true);
            ImporterSignalArray res = new ImporterSignalArray();
            foreach (ISignal s in signals)
            {
                res.Add(s);
            }
            return res;
        }
    }
}
