/*
 * Produces the values of an implicit store, where the value at index i is computed as start + i ×
 * increment rather than read from storage. It walks the indices from startIndex to endIndex in
 * steps of increment and exposes each value as a double through the type operation. Reset places
 * the cursor one step before startIndex, so the first MoveNext lands on startIndex itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    // ImplicitNumericEnumerator
    public class ImplicitNumericEnumerator<T> : IEnumerator<double>, IDisposable, IEnumerator where T : struct, IEquatable<T>
    {
        protected int startIndex;
        protected int endIndex;
        protected int currentIndex;
        protected int increment;
        /// <summary>
        /// Static, so all enumerators of the same T share it, and each constructor overwrites it
        /// with the operation it was given.
        /// </summary>
        protected static IStoreTypeOperation<T> typeOperation;
        private ImplicitNumericValueStore<T> dataSource;
        protected T implicitStartValue;
        protected T implicitIncrementValue;
        protected T iteratorStartValue;
        protected T iteratorEndValue;
        protected T iteratorIncrementValue;
        protected T currentValue;
        /// <summary>
        /// Never assigned, so it holds default(T), which is zero. This makes the call on 475 give 0
        /// + increment × implicitIncrementValue, the value change per step.
        /// </summary>
        private T nullValue;

        public ImplicitNumericEnumerator(ImplicitNumericValueStore<T> store, IStoreTypeOperation<T> storeTypeOperation, int startIndex, int endIndex, int increment)
        {
            typeOperation = storeTypeOperation;
            dataSource = store;
            implicitStartValue = store.ImplicitStartValueT;
            implicitIncrementValue = store.ImplicitIncrementValueT;

            // The range is clamped to the store. Example: Count 5, start -2, end 10, increment 2
            // becomes indices 0..4 and yields the values at indices 0, 2 and 4.
            this.startIndex = Math.Max(startIndex, 0);
            this.endIndex = Math.Min(endIndex, store.Count - 1);
            this.increment = increment;

            iteratorIncrementValue = typeOperation.ImplicitCalculation(increment, nullValue, implicitIncrementValue);
            iteratorStartValue = typeOperation.ImplicitCalculation(this.startIndex, implicitStartValue, implicitIncrementValue);
            iteratorEndValue = typeOperation.ImplicitCalculation(this.endIndex, implicitStartValue, implicitIncrementValue);

            Reset();
        }

        public virtual double Current
        {
            get
            {
                return typeOperation.ConvertStoreTypeToDouble(currentValue);
            }
        }

        public void Dispose()
        {
        }

        object IEnumerator.Current
        {
            get
            {
                return ((IEnumerator<double>)this).Current;
            }
        }

        /// <summary>
        /// Advances the index and recomputes the value from scratch, so no rounding error builds up
        /// across steps. It returns false once the index passes endIndex.
        /// </summary>
        public virtual bool MoveNext()
        {
            currentIndex += increment;
            if (currentIndex > endIndex)
            {
                return false;
            }
            currentValue = typeOperation.ImplicitCalculation(currentIndex, implicitStartValue, implicitIncrementValue);
            return true;
        }

        public void Reset()
        {
            // Places the cursor one increment before startIndex. Example: start 3, increment 2
            // gives index 1, and the first MoveNext moves to 3.
            currentIndex = startIndex - increment;
            currentValue = typeOperation.ImplicitCalculation(currentIndex, implicitStartValue, implicitIncrementValue);
        }
    }
}
