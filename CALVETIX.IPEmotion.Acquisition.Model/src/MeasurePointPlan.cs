/*
 * Exposes a measure-point plan stored as a parameter object: its name parameter and the signals
 * held by its signal-list child. Callers reach the plan's signals through SignalList.
 */
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///     Acquisition Model MeasurePointPlan object.
    /// </summary>         
    public class MeasurePointPlan : ParamObject
    {
        #region Fields

        public const int ModelVersion = 0x00010000;

        #endregion Fields

        #region Properties
        /// <summary>
        ///     Analyzes the MeasurePointPlanSignalList
        /// </summary>
        public MeasurePointPlanSignalList MeasurePointPlanSignalList
        {
            // Returns the first child whose type is MeasurePointPlanSignalList, or null when the
            // child list holds none.
            get
            {
                foreach (var childobject in ChildList)
                {
                    if (childobject is MeasurePointPlanSignalList)
                    {
                        return childobject as MeasurePointPlanSignalList;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Analyzes the MeasurePointPlanSignalList
        /// </summary>
        public IList SignalList
        {
            get
            {
                // There is no null check here, so if the plan has no signal-list child, reading
                // this property throws a NullReferenceException.
                return MeasurePointPlanSignalList.ChildList;
            }
        }

        public override string Name
        {
            get
            {
                // Passes string.Empty as the fallback for a missing name parameter.
                return (string)GetValue("name", string.Empty);
            }
        }

        #endregion Properties
    }
}
