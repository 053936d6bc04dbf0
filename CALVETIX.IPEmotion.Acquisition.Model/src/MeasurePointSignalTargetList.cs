using System;

using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Sorted list: smaller SensorDiff first, then lower PriorityMean, then ordinal-culture caption
    /// order.
    /// </summary>
    public class MeasurePointSignalTargetList : List<MeasurePointSignalTarget>
    {
        #region Methodes

        public void InsertTarget(MeasurePointSignalTarget newTarget)
        {
            //*** Filter ***
            // filter out recorder template?
            foreach (MalTemplate template in newTarget.TemplateList)
            {
                // Any null or SYSTEM template in the chain discards the whole target.
                if (template == null || template.Priority == ConfigurationPriority.High)
                {
                    return;
                }
            }

            //*** Insert ***
            for (var index = 0; index < Count; index++)
            {
                var scanTarget = this[index];

                //*** Sensormode ***
                if (newTarget.SensorMode != scanTarget.SensorMode)
                {
                    // new target is smaller than current one
                    if (newTarget.SensorDiff < scanTarget.SensorDiff)
                    {
                        Insert(index, newTarget);
                        return;
                    }
                        // something precise easy way:
                        //    new target same as current one
                    else if (newTarget.SensorDiff == scanTarget.SensorDiff)
                    {
                        // search for exact position:
                        // newTarget is bigger than current one
                        for (var innerIndex = index; innerIndex < Count; innerIndex++)
                        {
                            scanTarget = this[innerIndex];

                            // current has larger range or lower priority
                            if (newTarget.SensorDiff < scanTarget.SensorDiff ||
                                newTarget.PriorityMean < scanTarget.PriorityMean)
                            {
                                Insert(innerIndex, newTarget);
                                return;
                            }
                            else
                            {
                                // current has lesser caption
                                if (newTarget.PriorityMean == scanTarget.PriorityMean &&
                                    String.Compare(newTarget.Caption, scanTarget.Caption) < 0)
                                {
                                    Insert(innerIndex, newTarget);
                                    return;
                                }
                            }
                        }

                        // Made the way to the end! So just append!
                        Add(newTarget);
                        return;
                    }
                }

                    //*** same sensor mode  ***
                else
                {
                    // Same-mode scans from here to the end by range and returns in all cases, so
                    // the outer loop never goes past this index.
                    for (var scanIndex = index; scanIndex < Count; scanIndex++)
                    {
                        scanTarget = this[scanIndex];

                        if (newTarget.SensorDiff < scanTarget.SensorDiff)
                        {
                            Insert(scanIndex, newTarget);
                            return;
                        }
                        else if (newTarget.SensorDiff == scanTarget.SensorDiff)
                        {
                            // search for exact position:
                            // newTarget is bigger than current one
                            for (var innerIndex = scanIndex; innerIndex < Count; innerIndex++)
                            {
                                scanTarget = this[innerIndex];

                                // current has larger range or lower priority
                                if (newTarget.SensorDiff < scanTarget.SensorDiff ||
                                    newTarget.PriorityMean < scanTarget.PriorityMean)
                                {
                                    Insert(innerIndex, newTarget);
                                    return;
                                }
                                else
                                {
                                    // current has lesser caption
                                    if (newTarget.PriorityMean == scanTarget.PriorityMean &&
                                        String.Compare(newTarget.Caption, scanTarget.Caption) < 0)
                                    {
                                        Insert(innerIndex, newTarget);
                                        return;
                                    }
                                }
                            }

                            // Made the way to the end! So just append!
                            Add(newTarget);
                            return;
                        }
                    }

                    // Made the way to the end! So just append!
                    Add(newTarget);
                    return;
                }
            }
            //*** Insert at the end ***
            Add(newTarget);
        }

        #endregion Methodes
    }
}
