/*
 * Exposes the inherited child list of a pool object as its list of modes.
 */
using System.Collections;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{

    public class MalSensorModeList : MalPoolObject
    {
        public IList ModeList { get { return childList; } }
    }

}
