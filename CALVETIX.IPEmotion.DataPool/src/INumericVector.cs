using System;
using System.Collections;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	public interface INumericVector : IVector
	{
		/// <summary>
		/// True when the values represent time.
		/// </summary>
		bool IsTimeFormat
		{
			get;
		}

        bool IsRelativeTime
        {
            get;
        }

		bool IsImplicit
		{
			get;
		}

		double ImplicitStartValue
		{
			get;
		}

		double ImplicitDeltaValue
		{
			get;
		}

		double ScaledNoValueValue
		{
			get;
		}

		double UnscaledNoValueValue
		{
			get;
		}

        /// <summary>
        /// transformation mode as used to construct the vector / data channel
        /// </summary>
        TransformationMode TransformationMode
        {
            get;
        }

        /// <summary>
        /// transformation as used to construct the vector / data channel
        /// </summary>
        Acquisition.Base.Transformation Transformation
        {
            get;
        }

		/// <summary>
		/// Counts the data units used to store the data, for explicit and implicit vectors alike.
		/// </summary>
		int GetDataSize();				// Long integer count of data units uses to store data area (explicit and implicit) 

		/// <summary>
		/// Unscaled is the stored raw value; scaled has the transformation applied.
		/// </summary>
		double GetUnscaledValue(int index); 

		double GetScaledValue(int index); 

		DateTime GetValueAsDateTime(int index);

		/// <summary>
		/// Relative time is given in seconds elapsed since RelativeTimeZeroPoint.
		/// </summary>
		double GetValueAsRelativeSeconds(int index); 	// Zeitwert (relativ) als seit RelativeTimeZeroPoint vergangene Sekunden

		DateTime RelativeTimeZeroPoint
		{
			get;
		}

		DateTime GetValueAsDisplayDateTime(int index);

		double this[int index]
		{
			get;
		}

		int DigitsAfterDecimalPoint
		{
			get;
			set;
		}

        int AutomaticDigitsAfterDecimalPoint
        {
            get;
        }

		double DisplayMin
		{
			get;
			set;
		}

		double DisplayMax
		{
			get;
			set;
		}

		IEnumerator GetStoreEnumerator(int startIndex, int endIndex, int increment);
		/// <summary>
		/// Applies the vector's scaling to a value from GetStoreEnumerator.
		/// </summary>
		double ConvertStoreValueToScaledValue(double storedValue);
		bool IsThreadedAccessQualified
		{
			get;
		}
	}
}
