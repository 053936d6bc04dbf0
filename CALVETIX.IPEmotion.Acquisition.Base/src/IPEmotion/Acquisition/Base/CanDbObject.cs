using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Zentrales Basisobjekt für alle Objekte im Zusammenhang mit CANdb
    /// </summary>
    public class CanDbObject : ParamObject
    {
        /// <summary>
        /// Liefert eine Liste aller aktiven Signale, unterhalb des Objektes 
        /// </summary>
        /// <returns>Liste aller aktiven Signale</returns>
        public ISignalArray GetActiveSignalList()
        {
            // Built through CanDbSignalArray.Add, so a signal reached twice in the child list
            // still appears only once in the result.
            CanDbSignalArray list = new CanDbSignalArray();

            foreach(ISignal sig in GetSignalList())
            {
                // Only the Active flag decides; an empty or all-inactive subtree yields an empty
                // list, never null.
                if(sig.Active)
                {
                    list.Add(sig);
                }
            }

            return list;
        }


        /// <summary>
        /// Liefert eine Liste aller Signale, unterhalb des Objektes 
        /// </summary>
        /// <returns>Liste aller Signale</returns>
        public ISignalArray GetSignalList()
        {
            // The true argument is passed to the child lookup for every ICanDBSignal below this
            // object; the result is copied into a fresh array so callers can change it without
            // touching the child list.
            IParamObjectList SignalObjectList = GetChildListWithType(typeof (ICanDBSignal), true);
            CanDbSignalArray list = new CanDbSignalArray();

            // Every element is cast to ISignal here, so an ICanDBSignal that is not also an
            // ISignal would throw InvalidCastException.
            foreach (ISignal sig in SignalObjectList)
            {
                list.Add(sig);
            }

            return list;
        }
    }
}
