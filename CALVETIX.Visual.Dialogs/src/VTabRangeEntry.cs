/*
 * Holds one sensor value range with its display text, ordered by minimum, then maximum, then text.
 */
using System;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Visual.Dialogs
{
	#region class VTabRangeEntry ///////////////////////////////////////
	public class VTabRangeEntry : IVTabRangeEntry, IComparable<IVTabRangeEntry>
	{
		#region constructor /////////////////////////////////////////////

		/// <summary>
		/// Bounds start as NaN, and every comparison with NaN is false, so two default entries fall
		/// through to the text comparison in CompareTo.
		/// </summary>
		public VTabRangeEntry()
		{
			this.SensorMin	= double.NaN;
			this.SensorMax	= double.NaN;
			this.DisplayText = string.Empty;
		}

		public VTabRangeEntry(double min, double max, string text)
		{
			this.SensorMin = min;
			this.SensorMax = max;
			this.DisplayText = text;
		}
		#endregion

		#region interface IVTabRangeEntry ///////////////////////////////
		public Double SensorMin { get; set; }
		public Double SensorMax { get; set; }
		public String DisplayText { get; set; }
		#endregion

		public int CompareTo(IVTabRangeEntry v)
		{
			// Returning 1 places a null entry before this one when sorting.
			if (null == v)
				return 1;
			// For example, ranges 0–5 and 0–10 tie on minimum, and the smaller maximum sorts
			// first.
			if(this.SensorMin < v.SensorMin)
				return -1;
			else if(this.SensorMin > v.SensorMin)
				return 1;
			else if(this.SensorMax < v.SensorMax)
				return -1;
			else if(this.SensorMax > v.SensorMax)
				return 1;
			else 
				return this.DisplayText.CompareTo(v.DisplayText);
		}
	}
	#endregion
}
