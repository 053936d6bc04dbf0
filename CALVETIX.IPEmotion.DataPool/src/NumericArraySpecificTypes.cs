/*
 * Concrete double and float value stores for four storage forms: array, list, implicit (start plus
 * index times increment) and stream-backed. Constructors that create new storage set NaN as the
 * no-value marker, store its byte form and enable the marker. Clone returns a copy-constructed
 * instance of the same class, and GetEnumerator returns the enumerator matching the store's form
 * and element type. CreateWritableInsertableCopy turns array and stream stores into a list store
 * and returns null when the base reports that no such copy is possible or the copy throws.
 */
using System;
using System.Collections;

// Array-Numeric-Typen (konkrete Instanzen)

namespace CALVETIX.IPEmotion.DataPool
{
    // ArrayDoubleValueStore
    public class ArrayDoubleValueStore : NumericArrayValueStore<double>
    {
        /// <summary>
        /// Sizes the array store for count elements and uses NaN as the value that marks a missing
        /// sample.
        /// </summary>
        public ArrayDoubleValueStore(int count) : base(count)
        {
            noValueValue = Double.NaN;
            // BitConverter gives the NaN bit pattern in the machine's byte order, as the 8 bytes a
            // stored no-value element carries.
            binaryNoValueValue = BitConverter.GetBytes(Double.NaN);
            isNoValueUsed = true;
        }

        /// <summary>
        /// Copy constructor. It sets no no-value fields itself and leaves them to the base class
        /// copy.
        /// </summary>
        public ArrayDoubleValueStore(ArrayDoubleValueStore source) : base(source)
        {
        }

        /// <summary>
        /// Marks one element as missing by writing the NaN marker through the indexer, so the index
        /// must lie within the store.
        /// </summary>
        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new ArrayDoubleValueStore(this);
        }

        /// <summary>
        /// The inherited typeOperation is passed on so that the enumerator converts elements the
        /// same way the store does.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ArrayDoubleValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// Swallowing every exception means a caller only sees null, both when copying is not
        /// allowed and when the copy itself fails.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                if (!CanCreateWritableInsertableCopy)
                {
                    return null;
                }
                // Builds the list through the constructor taking any NumericValueStore<Double>,
                // which copies the values into growable storage.
                return new ListDoubleValueStore(this);
            }
            catch
            {
                return null;
            }
        }
    }

    // ListDoubleValueStore
    public class ListDoubleValueStore : NumericListValueStore<Double>
    {
        /// <summary>
        /// Starts empty. Elements come from inserts, or from a source store through the
        /// constructors below.
        /// </summary>
        public ListDoubleValueStore()
        {
            noValueValue = Double.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Double.NaN);
            isNoValueUsed = true;
        }

        public ListDoubleValueStore(ListDoubleValueStore source) : base(source)
        {
        }

        /// <summary>
        /// Used by the array and stream stores to convert themselves into a writable, insertable
        /// list.
        /// </summary>
        public ListDoubleValueStore(NumericValueStore<Double> source) : base(source)
        {
        }

        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new ListDoubleValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListDoubleValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }

    // ImplicitDoubleValueStore
    public class ImplicitDoubleValueStore : ImplicitNumericValueStore<Double>
    {
        /// <summary>
        /// Only the count, start value and increment are kept. Element i is computed when read, so
        /// nothing is stored per element.
        /// </summary>
        public ImplicitDoubleValueStore(int valueCount, Double implicitStartValue, Double implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
            noValueValue = Double.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Double.NaN);
            isNoValueUsed = true;
        }

        public ImplicitDoubleValueStore(ImplicitDoubleValueStore source) : base(source)
        {
        }

        /// <summary>
        /// This class overrides neither SetNoValue nor CreateWritableInsertableCopy, so the base
        /// class versions apply.
        /// </summary>
        public override INumericValueStore Clone()
        {
            return new ImplicitDoubleValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ImplicitDoubleEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }

    // StreamDoubleValueStore
    public class StreamDoubleValueStore : StreamNumericValueStore<double>
    {
        /// <summary>
        /// Passes sizeof(Double), 8 bytes, as the element size and zeros for three further base
        /// parameters. The two offsets say where elements lie in dataStream.
        /// </summary>
        public StreamDoubleValueStore(int elementCount, long offsetFirstElement, long offsetDeltaNextElement, System.IO.Stream dataStream) :
            base(elementCount, sizeof(Double), offsetFirstElement, offsetDeltaNextElement, 0, 0, 0, dataStream)
        {
            noValueValue = Double.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Double.NaN);
            isNoValueUsed = true;
        }

        public StreamDoubleValueStore(StreamDoubleValueStore source) : base(source)
        {
        }

        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new StreamDoubleValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new StreamDoubleValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// Turning a stream store into a list reads every element into memory.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                if (!CanCreateWritableInsertableCopy)
                {
                    return null;
                }
                // The list copy is detached from dataStream, so later writes to the list do not
                // reach the stream.
                return new ListDoubleValueStore(this);
            }
            catch
            {
                return null;
            }
        }
    }

    // ArrayFloatValueStore  
    public class ArrayFloatValueStore : NumericArrayValueStore<float>
    {
        /// <summary>
        /// Float version of the array store, with Single.NaN and its 4-byte pattern as the marker.
        /// </summary>
        public ArrayFloatValueStore(int count) : base(count)
        {
            noValueValue = Single.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Single.NaN);
            isNoValueUsed = true;
        }

        public ArrayFloatValueStore(ArrayFloatValueStore source) : base(source)
        {
        }
        /// <summary>
        /// Wraps an existing float array and sets the same NaN marker as the count constructor.
        /// </summary>
        public ArrayFloatValueStore(float[] values) : base(values) 
        {
            noValueValue = Single.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Single.NaN);
            isNoValueUsed = true;
        }

        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new ArrayFloatValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ArrayFloatValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                if (!CanCreateWritableInsertableCopy)
                {
                    return null;
                }
                // The float array converts to a float list, so the element type stays the same.
                return new ListFloatValueStore(this);
            }
            catch
            {
                return null;
            }
        }
    }

    // ListFloatValueStore
    public class ListFloatValueStore : NumericListValueStore<Single>
    {
        /// <summary>
        /// Float list starting empty, with the NaN marker enabled.
        /// </summary>
        public ListFloatValueStore()
        {
            noValueValue = Single.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Single.NaN);
            isNoValueUsed = true;
        }

        public ListFloatValueStore(ListFloatValueStore source) : base(source)
        {
        }

        public ListFloatValueStore(NumericValueStore<Single> source) : base(source)
        {
        }

        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new ListFloatValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListFloatValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }

    // ImplicitFloatValueStore
    public class ImplicitFloatValueStore : ImplicitNumericValueStore<Single>
    {
        /// <summary>
        /// Start and increment are Single, so computed values carry float precision.
        /// </summary>
        public ImplicitFloatValueStore(int valueCount, Single implicitStartValue, Single implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
            noValueValue = Single.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Single.NaN);
            isNoValueUsed = true;
        }

        public ImplicitFloatValueStore(ImplicitFloatValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ImplicitFloatValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ImplicitFloatEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }

    // StreamFloatValueStore
    public class StreamFloatValueStore : StreamNumericValueStore<float>
    {
        /// <summary>
        /// Passes sizeof(Single), 4 bytes, as the element size.
        /// </summary>
        public StreamFloatValueStore(int elementCount, long offsetFirstElement, long offsetDeltaNextElement, System.IO.Stream dataStream) :
            base(elementCount, sizeof(Single), offsetFirstElement, offsetDeltaNextElement, 0, 0, 0, dataStream)
        {
            noValueValue = Single.NaN;
            binaryNoValueValue = BitConverter.GetBytes(Single.NaN);
            isNoValueUsed = true;
        }

        public StreamFloatValueStore(StreamFloatValueStore source) : base(source)
        {
        }

        public override void SetNoValue(int index)
        {
            this[index] = noValueValue;
        }

        public override INumericValueStore Clone()
        {
            return new StreamFloatValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new StreamFloatValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                if (!CanCreateWritableInsertableCopy)
                {
                    return null;
                }
                // The stream store is copied into an in-memory float list, just as the double
                // version does.
                return new ListFloatValueStore(this);
            }
            catch
            {
                return null;
            }
        }
    }
}
