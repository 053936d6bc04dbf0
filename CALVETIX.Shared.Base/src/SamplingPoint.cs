/*
 * Keeps sampling points sorted by X with unique X values, and reads Y at any X by linear
 * interpolation between neighbours, clamped to the end points.
 */
using System.Collections.Generic;

namespace CALVETIX.Shared.Base
{
	public class SamplingPoint
	{
		public SamplingPoint(double x, double y)
		{
			X = x;
			Y = y;
		}
		public double X { get; set; }
		public double Y { get; set; }
	}

	class SamplingPointComparer : IComparer<SamplingPoint>
	{
		/// <summary>
		/// Compares X only and ignores Y, so BinarySearch can locate a point by X alone.
		/// </summary>
		public int Compare(SamplingPoint x1, SamplingPoint x2)
		{
			if (x1.X == x2.X)
				return 0;
			if (x1.X < x2.X)
				return -1;
			return 1;
		}
	}

	public class SamplingPointList : List<SamplingPoint>
	{
		static readonly SamplingPointComparer Comparer = new SamplingPointComparer();

		public bool AddSamplingPoint(double x, double y)
		{
			// A point with exactly the same X is rejected with false. After each add the list is
			// re-sorted by X, which the binary search in InterpolatedValue depends on.
			if (FindIndex(item => item.X == x) >= 0)
				return false;
			Add(new SamplingPoint(x, y));
			Sort((i1, i2) => (i1.X == i2.X) ? 0 : ((i1.X < i2.X) ? -1 : 1));
			return true;
		}

		public double InterpolatedValue(double x)
		{
			// An empty list gives NaN, and an X outside the range gives the nearest end's Y.
			// Otherwise BinarySearch returns an exact match or the complement of the next larger
			// index. Example: points (0,0) and (10,100) at x 2.5 give 0 + 100 * 2.5 / 10 = 25.
			if (Count < 1)
				return double.NaN;
			if (Count == 1)
				return this[0].Y;
			if (x <= this[0].X)
				return this[0].Y;
			if (x >= this[Count - 1].X)
				return this[Count - 1].Y;
			int idx = this.BinarySearch(new SamplingPoint(x, 0.0), Comparer);
			if (idx >= 0)
				return this[idx].Y;
			idx = ~idx;
			if (idx < 1)
				return this[0].Y;
			double x1 = this[idx - 1].X;
			double y1 = this[idx - 1].Y;
			double x2 = this[idx].X;
			double y2 = this[idx].Y;
			return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
		}

	}
}
