/*
 * Declares a numeric value store of doubles with several views of each element. An element can be
 * read as a double, as raw bytes or as a discrete Int64. An implicit store exposes its start and
 * delta values in place of stored elements. The store also offers enumeration over a range with a
 * step, cloning, writable copies, a settable reference counter and absolute time correction.
 */
using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
	public interface INumericValueStore : IValueStore<Double>, IDisposable, IEnumerable
	{
		/// <summary>
		/// When true, ImplicitStartValue and ImplicitDeltaValue describe the values.
		/// </summary>
		bool IsImplicit
		{ 
			get;
		}

		byte[] GetBinaryElement(int index);

        /// <summary>
        /// Gives the bytes that a double would take as an element of this store.
        /// </summary>
        byte[] ConvertDoubleValueToBinaryElement(Double value);

		void SetBinaryElement(int index, byte[] binaryElement);

		Int64 GetDiscreteValue(int index);

		void SetDiscreteValue(int index, Int64 discreteValue);

		void SetBinaryNoValueValue(byte[] binaryNoValueValue);

		byte[] GetBinaryNoValueValue();

		Double ImplicitStartValue
		{
			get;
		}

		Double ImplicitDeltaValue
		{
			get;
		}

		bool IsBinaryConsistent
		{
			get;
		}

		/// <summary>
		/// Enumerates from startIndex to endIndex, taking every increment-th element.
		/// </summary>
		IEnumerator GetEnumerator(int startIndex, int endIndex, int increment);

		bool IsThreadedAccessQualified
		{
			get;
		}

        INumericValueStore Clone();

        int ElementSize
        {
            get;
        }

        bool CanCreateWritableInsertableCopy
        {
            get;
        }

        INumericValueStore CreateWritableInsertableCopy();

        /// <summary>
        /// The counter can be set, so holders of the store can count it up and down.
        /// </summary>
        int ReferenceCounter
        {
            get;
            set;
        }

        void AbsoluteTimeCorrection(double correctionValue);

        bool IsFullFileMapped
        {
            get;
        }
	}
}
