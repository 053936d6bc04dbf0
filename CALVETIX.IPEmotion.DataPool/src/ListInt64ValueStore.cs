using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Wraps a list of <see cref="long"/> based values for using in 
    /// IPEmotion2 as <see cref="ChannelDataArray"/>.
    /// </summary>
    public class ListInt64ValueStore : NumericListValueStore<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt64ValueStore"/> class.
        /// </summary>
        public ListInt64ValueStore()
            : base()
        {
            // Starts empty; values are added through the base list store.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt64ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="ListInt64ValueStore"/>, which should be used as source.</param>
        public ListInt64ValueStore(ListInt64ValueStore source)
            : base(source)
        {
            // This copy keeps the list type and its current state.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt64ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="NumericValueStore{Int64}"/>, which should be used as source.</param>
        public ListInt64ValueStore(NumericValueStore<Int64> source)
            : base(source)
        {
            // Array, stream, implicit and variable-sized block Int64 stores all use this
            // constructor for their writable copies.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ListInt64ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone goes through the list-to-list copy constructor.
            return new ListInt64ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Each call builds a new enumerator with the Int64 type operation.
            return new ListInt64ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
