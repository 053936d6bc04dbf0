using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Defines a <see cref="MatrixGrid"/> reduction algorithm that simply returns a copy of the original <see cref="IMatrix"/> data. 
	/// All data values are returned in the query.
	/// </summary>
	public class MatrixSampleCopy : IMatrixDataReduction
	{
        #region Initialization

        private IMatrix _data = null;

        /// <summary>
        /// Initializes the action of the <see cref="MatrixSampleCopy"/> algorithm.
        /// </summary>
        /// <param name="sourceData">
        /// The source <see cref="IMatrix"/> data.
        /// </param>
        public void Init(IMatrix sourceData)
        {
            _data = sourceData;
        }

        /// <summary>
        /// Invalidates internal caches and resets internal state.
        /// </summary>
        /// <remarks>
        /// This algorithm does not hold data to invalidate.
        /// </remarks>
        public void InvalidateCache()
        {
            // There is nothing to invalidate here.
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the complete set of data specified by <paramref name="sourceData"/>.
        /// </summary>
        /// <param name="sourceData">
        /// The source <see cref="IMatrix"/> data.
        /// </param>
        /// <param name="rangeRequestXmin">
        /// Serves as input the X start value of the range that should be decimated and serves as output the actual start value of the decimated data.
        /// </param>
        /// <param name="rangeRequestXmax">
        /// Serves as input the X end value of the range that should be decimated and serves as output the actual last value of the decimated data.
        /// </param>
        /// <param name="rangeRequestYmin">
        /// Serves as input the Y start value of the range that should be decimated and serves as output the actual start value of the decimated data.
        /// </param>
        /// <param name="rangeRequestYmax">
        /// Serves as input the Y end value of the range that should be decimated and serves as output the actual last value of the decimated data.
        /// </param>
        /// <param name="targetRowCount">
        /// Serves as input the target number of rows to sample for this request and as output the actual number of rows the decimated data contains.
        /// </param>
        /// <param name="targetColumnCount">
        /// Serves as input the target number of columns to sample for this request and as output the actual number of columns the decimated data contains.
        /// </param>
        /// <returns>
        /// The sampled <see cref="IMatrix"/> data.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="sourceData">source data</paramref> is null.
        /// </exception>
        public double[][] Reduce(
			IMatrix sourceData,
			ref double rangeRequestXmin, ref double rangeRequestXmax,
			ref double rangeRequestYmin, ref double rangeRequestYmax,
            ref int targetRowCount, ref int targetColumnCount)
        {
            #region Initial checks

            if (sourceData == null)
            {
                throw new ParameterValueInvalidException("No sourceData!");
            }

            if (!ReferenceEquals(_data, sourceData))
            {
                Init(sourceData);
            }

            #endregion

            // Access data from source
            targetColumnCount = _data.Count;
            // Every column is assumed to have as many rows as column 0; an empty matrix makes this
            // index fail.
            targetRowCount = _data[0].Count;

            double[][] matrixData = new double[targetColumnCount][];

            for (int col = 0; col < targetColumnCount; col++)
            {
                double[] values = new double[targetRowCount];
                NumericVector numericVector = _data[col];
                // Each column is copied, so callers can change the returned arrays without
                // touching the source vectors.
                numericVector.CopyTo(values, 0);
                matrixData[col] = values;
            }

            // Range in absolute (time) units from start to end of datasets
            // Actually the range requested is the min and max value of the set of data and hence should be the first and last element of the vector
            int xStart = 0;
            int xEnd = _data.X.Count - 1;
            int yStart = 0;
            int yEnd = _data.ReferenceVector.Count - 1;

            // Absolute time axes are reported in relative seconds, so the output ranges share
            // units with the relative-time case.
            if (!_data.X.IsRelativeTime && _data.X.IsTimeFormat)
            {
                rangeRequestXmin = _data.X.GetValueAsRelativeSeconds(xStart);
                rangeRequestXmax = _data.X.GetValueAsRelativeSeconds(xEnd);
            }
            else
            {
                rangeRequestXmin = _data.X[xStart];
                rangeRequestXmax = _data.X[xEnd];
            }

            rangeRequestYmin = _data.ReferenceVector[yStart];
            rangeRequestYmax = _data.ReferenceVector[yEnd];

            return matrixData;
        }

        #endregion
    }

	/// <summary>
	/// Implements a <see cref="MatrixGrid"/> reduction algorithm that simply returns a copy of the original <see cref="IMatrix"/> data. 
	/// All data values are returned in the query.
	/// The input data and the output is cached to allow reusing formerly calculated values if possible.
	/// </summary>
	public class MatrixSampleReduction : IMatrixDataReduction
	{
		#region Private Data

        /// <summary>
        /// Reference to the source data. (Given in the Init)
        /// </summary>
        private IMatrix _data = null;

        /// <summary>
        /// The x index of the start of the sampled data region.
        /// </summary>
        private int _startIndexX = -1;

        /// <summary>
        /// The x index of the end of the sampled data region.
        /// </summary>
        private int _endIndexX = -1;

        /// <summary>
        /// The reference vector start index of the sampled data region.
        /// </summary>
        private int _startIndexY = -1;

        /// <summary>
        /// The reference vector end index of the sampled data region.
        /// </summary>
        private int _endIndexY = -1;

        /// <summary>
		/// The decimated data.
		/// </summary>
		private double[][] matrixData;

		/// <summary>
		/// The start value of the last X range request.
		/// </summary>
        private double _rangeRequestXmin;

		/// <summary>
		/// The end value of the last X range request.
		/// </summary>
        private double _rangeRequestXmax;

		/// <summary>
		/// The Y start value of the last X range request.
		/// </summary>
        private double _rangeRequestYmin;

		/// <summary>
		/// The Y end value of the last X range request.
		/// </summary>
        private double _rangeRequestYmax;

		/// <summary>
		/// The target row count given with the last calculated request.
		/// </summary>
        private int _requestedRowCount = -1;

		/// <summary>
		/// The target column count given with the last calculated request.
		/// </summary>
        private int _requestedColumnCount = -1;

		/// <summary>
		/// Whether the X range of the last calculated request was flipped.
		/// </summary>
        private bool _xRangeFlipped;

		/// <summary>
		/// Whether the Y range of the last calculated request was flipped.
		/// </summary>
        private bool _yRangeFlipped;
		#endregion

		#region Initialization

		/// <summary>
		/// Initializes the action of the <see cref="MatrixSampleReduction"/> algorithm.
		/// </summary>
		/// <param name="sourceData">The source <see cref="IMatrix"/> data.</param>
		public void Init(IMatrix sourceData)
		{
			_data = sourceData;
		}

		/// <summary>
		/// Invalidates internal caches and resets internal state.
		/// </summary>
		public void InvalidateCache()
		{
			matrixData = null;
			this._startIndexX = -1;
            this._endIndexX = -1;
            this._startIndexY = -1;
            this._endIndexY = -1;
		}
		#endregion

		#region Methods

        /// <summary>
        /// Yields the desired range of the matrix data.
        /// </summary>
        /// <param name="sourceData">
        /// The source <see cref="IMatrix"/> data.
        /// </param>
        /// <param name="rangeRequestXmin">
        /// Serves as input the X start value of the range that should be decimated and serves as output the actual start value of the decimated data.
        /// </param>
        /// <param name="rangeRequestXmax">
        /// Serves as input the X end value of the range that should be decimated and serves as output the actual last value of the decimated data.
        /// </param>
        /// <param name="rangeRequestYmin">
        /// Serves as input the Y start value of the range that should be decimated and serves as output the actual start value of the decimated data.
        /// </param>
        /// <param name="rangeRequestYmax">
        /// Serves as input the Y end value of the range that should be decimated and serves as output the actual last value of the decimated data.
        /// </param>
        /// <param name="targetRowCount">
        /// Serves as input the target number of rows to sample for this request and as output the actual number of rows the decimated data contains.
        /// </param>
        /// <param name="targetColumnCount">
        /// Serves as input the target number of columns to sample for this request and as output the actual number of columns the decimated data contains.
        /// </param>
        /// <returns>
        /// The sampled <see cref="IMatrix"/> data.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the <paramref name="sourceData">source data</paramref> is null.
        /// </exception>
        public double[][] Reduce(IMatrix sourceData,
            ref double rangeRequestXmin, ref double rangeRequestXmax,
            ref double rangeRequestYmin, ref double rangeRequestYmax,
            ref int targetRowCount, ref int targetColumnCount)
		{
            #region reorder values properly if needed

            // Swapped X values are put in order, but a flipped Y range is detected later through
            // its indices.
            if (rangeRequestXmin > rangeRequestXmax)
			{
				double dummy = rangeRequestXmin;
				rangeRequestXmin = rangeRequestXmax;
				rangeRequestXmax = dummy;
			}

            #endregion

            #region Initial checks

            if (sourceData == null || sourceData.X == null || sourceData.ReferenceVector == null)
            {
				throw new ParameterValueInvalidException("No sourceData!");
			}

            if (!ReferenceEquals(_data, sourceData))
            {
				InvalidateCache();
				Init(sourceData);
			}

            #endregion

			// calculate index of x and y for preprocessing
			// first check if we have to use a absolute or a relative value
            double requestXmin = rangeRequestXmin;
            double requestXmax = rangeRequestXmax;
            if (_data.X.IsRelativeTime == false && _data.X.IsTimeFormat == true)
            {
                // Absolute-time requests arrive in relative seconds and are converted back to the
                // axis' numeric form before IndexOf is called.
                requestXmin = _data.X.GetRelativeSecondsAsNumeric(requestXmin);
                requestXmax = _data.X.GetRelativeSecondsAsNumeric(requestXmax);
            }

			// get the borders in pixels
            int indexXmin = _data.X.IndexOf(requestXmin);
			int indexYmin = _data.ReferenceVector.IndexOf(rangeRequestYmin);
            int indexXmax = _data.X.IndexOf(requestXmax);
			int indexYmax = _data.ReferenceVector.IndexOf(rangeRequestYmax);

			bool hasXReferenceRangeBeenFlipped = false;
			bool hasYReferenceRangeBeenFlipped = false;
			// keep bounds safe, since this may run over a bound
			// and we're dealing with indexes.
			if (indexXmin > indexXmax)
			{
				int dummy = indexXmin;
				indexXmin = indexXmax;
				indexXmax = dummy;
				hasXReferenceRangeBeenFlipped = true;
			}

			if (indexYmin > indexYmax)
			{
				int dummy = indexYmin;
				indexYmin = indexYmax;
				indexYmax = dummy;
				hasYReferenceRangeBeenFlipped = true;
			}

			// keep bounds safe, since this may run over a bound
			// and we're dealing with indexes
			if (indexXmin < 0)
				indexXmin = 0;
			if (indexYmin < 0)
				indexYmin = 0;
			if (indexXmax < 0)
				indexXmax = 0;
			if (indexYmax < 0)
				indexYmax = 0;

			// if the range is the same as last, we are still into nullsampling,
			// so we don't need to re-decimate this data again
            if (indexXmin == this._startIndexX && indexXmax == this._endIndexX
                && indexYmin == this._startIndexY && indexYmax == this._endIndexY
                && targetRowCount == this._requestedRowCount && targetColumnCount == this._requestedColumnCount
                && hasXReferenceRangeBeenFlipped == this._xRangeFlipped && hasYReferenceRangeBeenFlipped == this._yRangeFlipped
				)
			{
                rangeRequestXmin = this._rangeRequestXmin;
                rangeRequestXmax = this._rangeRequestXmax;
                rangeRequestYmin = this._rangeRequestYmin;
                rangeRequestYmax = this._rangeRequestYmax;
                targetColumnCount = matrixData.Length;
                targetRowCount = matrixData.Length > 0 ? matrixData[0].Length : 0;
				return matrixData;
			}

			// As default we get the begin and end of the interval requested.
			// In the case of a equidistancely valued signal axis, if the indexmax is not the last index, we must increment it to allow all (x)dataset values to appear properly
            if (indexXmax < _data.X.Count - 1)
			{
				indexXmax++;
			}

            if (indexYmax < _data.ReferenceVector.Count - 1)
			{
				indexYmax++;
			}

			// bound checking
			indexXmax = Math.Min(indexXmax, _data.Count - 1);

			// actual decimation code
            int sampleX = (int)Math.Max(1, Math.Floor((indexXmax - indexXmin + 1) / (double)targetColumnCount));
            int sampleY = (int)Math.Max(1, Math.Floor((indexYmax - indexYmin + 1) / (double)targetRowCount));
			
            this._requestedRowCount = targetRowCount;
            this._requestedColumnCount = targetColumnCount;
			// set the sample rate based on how far we have to cover
			targetColumnCount = (int)Math.Ceiling(((double)(indexXmax - indexXmin + 1) / sampleX));
			targetRowCount = (int)Math.Ceiling(((double)(indexYmax - indexYmin + 1) / sampleY));

            int targetColumnIndex = 0;
            int targetColumnIncrement = 1;

            int xEnd = indexXmax;

            if (hasXReferenceRangeBeenFlipped == true)
            {
                // For a flipped range, the first sampled column is written to the last slot.
                targetColumnIndex = targetColumnCount - 1;
                targetColumnIncrement = -1;
            }

            matrixData = new double[targetColumnCount][];

            for (int sampleIndexX = indexXmin; sampleIndexX <= xEnd; sampleIndexX += sampleX)
            {
                double[] values = new double[targetRowCount];
                NumericVector numericVector = _data[sampleIndexX];

                int targetRowIndex = 0;
                int targetRowIncrement = 1;

                int yEnd = indexYmax;

                if (hasYReferenceRangeBeenFlipped)
                {
                    targetRowIndex = targetRowCount - 1;
                    targetRowIncrement = -1;
                }

                for (int sampleIndexY = indexYmin; sampleIndexY <= yEnd; sampleIndexY += sampleY)
                {
                    values[targetRowIndex] = numericVector[sampleIndexY];
                    targetRowIndex += targetRowIncrement;
                }

                matrixData[targetColumnIndex] = values;
                targetColumnIndex += targetColumnIncrement;
            }

			// Range in absolute (time) units from start to end of datasets
			// Actually the range requested is the min and max value of the set of data and hence should be the first and last element of the vector
            if (_data.X.IsRelativeTime == false && _data.X.IsTimeFormat == true)
            {
                // The reported range is the widened index window's actual axis values, not the
                // values the caller requested.
                rangeRequestXmin = _data.X.GetValueAsRelativeSeconds(indexXmin);
                rangeRequestXmax = _data.X.GetValueAsRelativeSeconds(indexXmax);
            }
            else
            {
                rangeRequestXmin = _data.X[indexXmin];
                rangeRequestXmax = _data.X[indexXmax];
            }

            rangeRequestYmin = _data.ReferenceVector[indexYmin];
            rangeRequestYmax = _data.ReferenceVector[indexYmax];

			// cache these results
            this._startIndexX = indexXmin;
            this._endIndexX = indexXmax;
            this._startIndexY = indexYmin;
            this._endIndexY = indexYmax;
            this._rangeRequestXmin = rangeRequestXmin;
            this._rangeRequestXmax = rangeRequestXmax;
            this._rangeRequestYmin = rangeRequestYmin;
            this._rangeRequestYmax = rangeRequestYmax;
            this._xRangeFlipped = hasXReferenceRangeBeenFlipped;
            this._yRangeFlipped = hasYReferenceRangeBeenFlipped;
            return matrixData;
		}
		#endregion
	}
}
