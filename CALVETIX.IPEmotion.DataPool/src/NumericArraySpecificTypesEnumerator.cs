/*
 * Type-specific enumerators that read one element per step and return it as a double. Array and
 * list enumerators index dataSource at currentIndex. Stream enumerators read at currentOffset when
 * isDirectReadPossible is set and otherwise defer to the base class. Implicit enumerators return
 * the currentValue the base class computed. The marker test returns NaN for a stored no-value
 * element. With the NaN marker, == is false even for a marker element, but the raw NaN passes
 * through, so the result is NaN either way.
 */
using System;

// Array-Numeric-Typen (konkrete Enumerator)

namespace CALVETIX.IPEmotion.DataPool
{
    // ArrayDoubleValueStoreEnumerator
    public class ArrayDoubleValueStoreEnumerator : ArrayNumericEnumerator<Double>
    {
        public ArrayDoubleValueStoreEnumerator(NumericArrayValueStore<Double> store, IStoreTypeOperation<Double> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        /// <summary>
        /// Reads the array directly instead of going through the generic conversion in the base
        /// class.
        /// </summary>
        public override double Current
        {
            get
            {
                Double result = dataSource[currentIndex];
                if (isNoValueUsed && result == noValueValue)
                {
                    return Double.NaN;
                }
                return result;
            }
        }
    }

    // ListDoubleValueStoreEnumerator
    public class ListDoubleValueStoreEnumerator : ListNumericEnumerator<Double>
    {
        public ListDoubleValueStoreEnumerator(NumericListValueStore<Double> store, IStoreTypeOperation<Double> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // Reads the list at currentIndex, which the base class has already moved within
                // the clamped range.
                Double result = dataSource[currentIndex];
                if (isNoValueUsed && result == noValueValue)
                {
                    return Double.NaN;
                }
                return result;
            }
        }
    }

    // ImplicitDoubleEnumerator
    public class ImplicitDoubleEnumerator : ImplicitNumericEnumerator<Double>
    {
        public ImplicitDoubleEnumerator(ImplicitNumericValueStore<Double> store, IStoreTypeOperation<Double> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        /// <summary>
        /// currentValue is already a double, so it is returned with no type-operation call.
        /// </summary>
        public override double Current
        {
            get
            {
                return currentValue;
            }
        }
    }

    // StreamDoubleValueStoreEnumerator
    public class StreamDoubleValueStoreEnumerator : StreamNumericValueStoreEnumerator<double>
    {
        public StreamDoubleValueStoreEnumerator(StreamNumericValueStore<double> store, IStoreTypeOperation<double> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        /// <summary>
        /// Reads the 8 bytes at currentOffset straight from the stream when the base class allows
        /// it. Otherwise the base Current supplies the value.
        /// </summary>
        public override double Current
        {
            get
            {
                if (isDirectReadPossible)
                {
                    Double result = dataSource.ReadDouble(currentOffset);
                    if (isNoValueUsed && result == noValueValue)
                    {
                        return Double.NaN;
                    }
                    return result;
                }
                return base.Current;
            }
        }
    }

    // ArrayFloatValueStoreEnumerator
    public class ArrayFloatValueStoreEnumerator : ArrayNumericEnumerator<Single>
    {
        public ArrayFloatValueStoreEnumerator(NumericArrayValueStore<Single> store, IStoreTypeOperation<Single> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // The float element widens to double exactly, so no precision is lost in the
                // returned value.
                Single result = dataSource[currentIndex];
                if (isNoValueUsed && result == noValueValue)
                {
                    return(double) Single.NaN;
                }
                return result;
            }
        }
    }


    // ListFloatValueStoreEnumerator
    public class ListFloatValueStoreEnumerator : ListNumericEnumerator<Single>
    {
        public ListFloatValueStoreEnumerator(NumericListValueStore<Single> store, IStoreTypeOperation<Single> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // Same read as the array version, but from the list's storage.
                Single result = dataSource[currentIndex];
                if (isNoValueUsed && result == noValueValue)
                {
                    return float.NaN;
                }
                return result;
            }
        }
    }

    // ImplicitFloatEnumerator
    public class ImplicitFloatEnumerator : ImplicitNumericEnumerator<Single>
    {
        public ImplicitFloatEnumerator(ImplicitNumericValueStore<Single> store, IStoreTypeOperation<Single> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        /// <summary>
        /// The float currentValue widens to double without loss.
        /// </summary>
        public override double Current
        {
            get
            {
                return currentValue;
            }
        }

        /// <summary>
        /// Each step adds iteratorIncrementValue (increment × step) to the previous value, so float
        /// rounding accumulates; the end test compares indices, so the rounding cannot end the walk
        /// early or late.
        /// </summary>
        public override bool MoveNext()
        {
            // Optimierung: für den Wert nur eine Addition statt zweier
            // Optimierung: nur noch float-Addition statt der Addition für die ImplicitCalculation
            //              (bei der jedesmal ein unboxing des Base-Type und boxing des Results stattfindet)
            currentIndex += increment;
            // The value is advanced before the end test, so after the final false it already lies
            // one step past the end value. Example: implicit increment 0.5 with enumerator
            // increment 2 gives a per-step change of 1.0f.
            currentValue += iteratorIncrementValue;
            if (currentIndex > endIndex)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Stream-backed float enumerator that reads 4 bytes per element when direct reads are
    /// possible.
    /// </summary>
    public class StreamFloatValueStoreEnumerator : StreamNumericValueStoreEnumerator<float>
    {
        public StreamFloatValueStoreEnumerator(StreamNumericValueStore<Single> store, IStoreTypeOperation<Single> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // When a direct read is not possible, the base Current produces the value.
                if (isDirectReadPossible)
                {
                    Single result = dataSource.ReadFloat(currentOffset);
                    if (isNoValueUsed && result == noValueValue)
                    {
                        return float.NaN;
                    }
                    return result;
                }
                return base.Current;
            }
        }
    }
}
