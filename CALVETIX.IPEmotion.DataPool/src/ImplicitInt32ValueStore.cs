using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="ImplicitInt32ValueStore"/> stored implicitly by rule.
    /// </summary>
    public class ImplicitInt32ValueStore : ImplicitNumericValueStore<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt32ValueStore"/> class.
        /// </summary>
        public ImplicitInt32ValueStore(int valueCount, Int32 implicitStartValue,
            Int32 implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
            // No values are held; each value follows from start plus index times increment, so
            // valueCount only sets the length.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt32ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="ImplicitInt32ValueStore"/>, which should be used as source.</param>
        public ImplicitInt32ValueStore(ImplicitInt32ValueStore source) : base(source)
        {
            // Copies only the rule and the count, since no element data is stored.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ImplicitInt32ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone recreates the same rule, so it is as cheap as the original.
            return new ImplicitInt32ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The enumerator steps the value forward itself instead of calling ImplicitCalculation
            // for each index.
            return new ImplicitInt32Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
