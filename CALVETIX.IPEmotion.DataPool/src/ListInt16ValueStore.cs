using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// List value store for 16-bit Numeric Values.
    /// </summary>
    public class ListInt16ValueStore : NumericListValueStore<short>
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ListInt16ValueStore()
            : base()
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source array store.</param>
        public ListInt16ValueStore(ListInt16ValueStore source)
            : base(source)
        { }

        #endregion

        #region Additional constructors

        /// <summary>
        /// Copy constructor from base value store
        /// </summary>
        /// <param name="source"><see cref="NumericValueStore{T}"/> source</param>
        public ListInt16ValueStore(NumericValueStore<short> source)
            : base(source)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>Clone of this instance (no deep clone)</returns>
        public override INumericValueStore Clone()
        {
            return new ListInt16ValueStore(this);
        }

        /// <summary>
        /// Implementation of the <see cref="IEnumerable"/> interface.
        /// </summary>
        /// <param name="startIndex">First index in value store (inclusive).</param>
        /// <param name="endIndex">Last index in value store(inclusive).</param>
        /// <param name="increment">Increment for stepping in value store.</param>
        /// <returns><see cref="IEnumerator"/> containing specified values.</returns>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListInt16ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        #endregion
    }
}
