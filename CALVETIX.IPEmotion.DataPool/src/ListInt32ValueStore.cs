using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Wraps a list of <see cref="int"/> based values for using in 
    /// IPEmotion2 as <see cref="ChannelDataArray"/>.
    /// </summary>
    public class ListInt32ValueStore : NumericListValueStore<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt32ValueStore"/> class.
        /// </summary>
        public ListInt32ValueStore()
            : base()
        {
            // Starts empty; values are added later through the base list store.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt32ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="ListInt32ValueStore"/>, which should be used as source.</param>
        public ListInt32ValueStore(ListInt32ValueStore source)
            : base(source)
        {
            // This copy keeps the list type and its current state.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt32ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="NumericValueStore{Int32}"/>, which should be used as source.</param>
        public ListInt32ValueStore(NumericValueStore<Int32> source)
            : base(source)
        {
            // Any Int32 store, whether array, stream or implicit, can be turned into a list this
            // way. Array and stream stores use this constructor to make their writable copies.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ListInt32ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone goes through the list-to-list copy constructor.
            return new ListInt32ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Each call builds a new enumerator over this list with the Int32 type operation.
            return new ListInt32ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
