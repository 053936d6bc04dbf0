using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="ImplicitInt64ValueStore"/> stored implicitly by rule.
    /// </summary>
    public class ImplicitInt64ValueStore : ImplicitNumericValueStore<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt64ValueStore"/> class.
        /// </summary>
        public ImplicitInt64ValueStore(int valueCount, Int64 implicitStartValue,
            Int64 implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
            // Values are computed as start plus index times increment, so only the count sets the
            // length.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt64ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="ImplicitInt64ValueStore"/>, which should be used as source.</param>
        public ImplicitInt64ValueStore(ImplicitInt64ValueStore source) : base(source)
        {
            // Copies only the rule and the count.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ImplicitInt64ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone recreates the same rule.
            return new ImplicitInt64ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The enumerator steps values forward itself instead of working them out by index.
            return new ImplicitInt64Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
