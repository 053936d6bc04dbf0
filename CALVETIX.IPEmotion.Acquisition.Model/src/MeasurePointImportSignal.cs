using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalPool;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Wraps one plan signal for import; all sensor and physical values are read live from the
    /// source signal, only the candidate targets and the selection are held here.
    /// </summary>
    public class MeasurePointImportSignal
    {
        #region Fields

        private readonly MeasurePointPlanSignal sourceSignal;

        /// <summary>
        /// Kept sorted by InsertTarget, so index 0 is the preferred candidate that
        /// SelectedTargetType falls back to.
        /// </summary>
        private readonly MeasurePointSignalTargetList targetList = new MeasurePointSignalTargetList();

        private MeasurePointSignalTarget selectedTarget;

        private bool isInConfiguration;

        #endregion Fields

        #region Constructor

        /// <summary>
        ///     Creates an instance of type MeasurePointImportSignal.
        /// </summary>
        /// <param name ="signal">Associated MeasurePointSignal</param>
        public MeasurePointImportSignal(MeasurePointPlanSignal signal)
        {
            sourceSignal = signal;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        ///     Gets the name of the measuring channel.
        /// </summary>
        public string Name
        {
            get { return sourceSignal.Name; }
        }

        /// <summary>
        ///     Gets the point.
        /// </summary>
        public string Point
        {
            get{ return sourceSignal.Point; }
        }

        /// <summary>
        ///     Gets the group.
        /// </summary>
        public string Group
        {
            get { return sourceSignal.Group; }
        }

        /// <summary>
        ///     Gets the sensor mode.
        /// </summary>
        public uint SensorMode
        {
            get { return sourceSignal.SensorModeValue; }
        }

        /// <summary>
        ///     Gets the sensor mode string.
        /// </summary>
        public string SensorModeString
        {
            get { return sourceSignal.SensorModeString; }
        }

        /// <summary>
        ///     Gets the minimum sensor range value.
        /// </summary>
        public double SensorMin
        {
            get { return sourceSignal.SensorMin; }
        }

        /// <summary>
        ///     Gets the maximum sensor range value.
        /// </summary>
        public double SensorMax
        {
            get { return sourceSignal.SensorMax; }
        }

        /// <summary>
        ///     Gets the sensor range unit.
        /// </summary>
        public string SensorUnit
        {
            get { return sourceSignal.SensorUnit; }
        }

        /// <summary>
        ///     Gets the sensor range.
        /// </summary>
        public string SensorRange
        {
            get { return sourceSignal.SensorRange; }
        }

        /// <summary>
        ///     Gets physical sensor name.
        /// </summary>
        public string SensorName
        {
            get { return sourceSignal.SensorName; }
        }

        /// <summary>
        ///     Gets the minimum physical range value.
        /// </summary>
        public double PhysicalMin
        {
            get { return sourceSignal.PhysicalMin; }
        }

        /// <summary>
        ///     Gets the maximum physical range value.
        /// </summary>
        public double PhysicalMax
        {
            get { return sourceSignal.PhysicalMax; }
        }

        /// <summary>
        ///     Gets indicator if "PhysicalUnit" is set.
        /// </summary>
        public bool HasPhysicalUnit()
        {
            return sourceSignal.HasPhysicalUnit();
        }

        /// <summary>
        ///     Gets the physical range unit.
        /// </summary>
        public string PhysicalUnit
        {
            get { return sourceSignal.PhysicalUnit; }
        }

        /// <summary>
        ///     Gets the physical range.
        /// </summary>
        public string PhysicalRange
        {
            get { return sourceSignal.PhysicalRange; }
        }

        /// <summary>
        ///     Gets the scaling factor.
        /// </summary>
        public double ScalingFactor
        {
            // Linear map from sensor range to physical range, e.g. sensor 4..20 and physical
            // 0..100 gives 100/16 = 6.25. Equal SensorMin and SensorMax divide by zero and yield
            // infinity or NaN.
            get { return (PhysicalMax - PhysicalMin)/(SensorMax - SensorMin); }
        }

        /// <summary>
        ///     Gets the scaling offset.
        /// </summary>
        public double ScalingOffset
        {
            // Offset so that SensorMax maps to PhysicalMax; with 4..20 to 0..100 it is 100 -
            // 20*6.25 = -25, and 4*6.25 - 25 = 0 checks the low end.
            get { return (PhysicalMax - (SensorMax*((PhysicalMax - PhysicalMin)/(SensorMax - SensorMin)))); }
        }

        /// <summary>
        ///     Gets sample rate of the plan signal.
        /// </summary>
        public double SampleRate
        {
            get { return sourceSignal.SampleRate; }
        }

        /// <summary>
        ///     Gets sample rate string of the plan signal.
        /// </summary>
        public string SampleRateString
        {
            get { return sourceSignal.SampleRateString; }
        }

        /// <summary>
        ///     Gets the source signal.
        /// </summary>
        public MeasurePointPlanSignal SourceSignal
        {
            get { return sourceSignal;}
        }

        /// <summary>
        ///     Gets list of available MeasurePointSignalTarget objects.
        /// </summary>
        public MeasurePointSignalTargetList TargetList
        {
            get { return targetList;}
        }

        /// <summary>
        ///     Adds target to signal, keeping sorted order.
        /// </summary>
        /// <param name="target">Signal target to add</param>
        public void AddTarget(MeasurePointSignalTarget target)
        {
            // Insertion may silently drop a target whose template chain holds a null or a SYSTEM
            // priority template.
            targetList.InsertTarget(target);
        }

        /// <summary>
        ///     Gets selected target.
        /// </summary>
        public MeasurePointSignalTarget SelectedTarget
        {
            get { return selectedTarget; }
        }

        /// <summary>
        ///     Gets or sets selected measurement type.
        /// </summary>
        public string SelectedTargetType
        {
            // Reading this has a side effect: with no selection yet, the first (best ranked)
            // target becomes the selection.
            get
            {
                // check if a measurement type was previously set
                if (selectedTarget != null)
                {
                    // return caption of target
                    return selectedTarget.Caption;
                }
                else
                {
                    // if there are targets
                    if (targetList.Count > 0)
                    {
                        // assign first type
                        selectedTarget = targetList[0];

                        // return caption of target
                        return selectedTarget.Caption;
                    }
                    else
                    {
                        // return empty string
                        return string.Empty;
                    }
                }
            }
            // A caption that matches no target leaves the previous selection unchanged; if
            // captions repeat, the last match wins.
            set
            {
                // search for the matching measurement type by its caption
                foreach (MeasurePointSignalTarget target in targetList)
                {
                    // check caption
                    if (target.Caption == value)
                    {
                        // set target
                        selectedTarget = target;
                    }
                }
            }
        }


        /// <summary>
        ///     Gets or sets information if the <see cref="MeasurePointImportSignal" /> already is in the configuration.
        /// </summary>
        public bool IsInConfiguration
        {
            get { return isInConfiguration; }
            set { isInConfiguration = value; }
        }

        #endregion Properties
    }
}
