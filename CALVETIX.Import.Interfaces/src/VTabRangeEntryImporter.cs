/*
 * A verbal-table entry that maps a sensor range to a display text and can be compared so that
 * entries sort in order.
 */
using System;
using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{
    public class VTabRangeEntryImporter : IVTabRangeEntry, IComparable<IVTabRangeEntry>
    {
        public VTabRangeEntryImporter(double minVal, double maxVal, string text)
        {
            SensorMin = minVal;
            SensorMax = maxVal;
            DisplayText = text;
        }
        #region IVTabRangeEntry Members

        public string DisplayText { get; set; }

        /// <summary>
        /// Orders by SensorMin, then SensorMax, then DisplayText through culture-sensitive
        /// string.Compare, where null sorts first; for example, [0,5] comes before [0,7], which
        /// comes before [1,2]. A null argument throws NullReferenceException. A NaN bound is
        /// neither less nor greater, so the comparison falls through to the next key.
        /// </summary>
        public int CompareTo(IVTabRangeEntry v)
        {
            if (SensorMin < v.SensorMin)
            {
                return -1;
            }
            else if (SensorMin > v.SensorMin)
            {
                return 1;
            }
            else
            {
                if (SensorMax < v.SensorMax)
                {
                    return -1;
                }
                else if (SensorMax > v.SensorMax)
                {
                    return 1;
                }
                else
                {
                    // return same value as string comparison
                    return string.Compare(DisplayText, v.DisplayText);
                }
            }
        }

        public double SensorMin { get; set; }
        public double SensorMax { get; set; }

        #endregion
    }
}
