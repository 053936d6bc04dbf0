/*
 * Holds a plan's signals as the children of a parameter object; SignalList returns that child
 * collection itself, as an untyped IList.
 */
using System.Collections;
using System.Xml.Serialization;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///     Acquisition Model MeasurePointPlanSignalList object.
    /// </summary>   
    
    public class MeasurePointPlanSignalList : ParamObject
    {
        public IList SignalList
        {
            get { return childList; }
        }
    }

}
