using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Implicit value store for 16-bit Numeric Values.
    /// </summary>
    public class ImplicitInt16ValueStore : ImplicitNumericValueStore<short>
    {
        #region Constructors

        /// <summary>
        /// Constructor with initial memory storage in the form of the value count and the implicit values.
        /// </summary>
        /// <param name="valueCount">Amount of values.</param>
        /// <param name="implicitStartValue">Implicit start value.</param>
        /// <param name="implicitIncrementValue">Implicit increment value.</param>
        public ImplicitInt16ValueStore(int valueCount, short implicitStartValue, short implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source implicit value store.</param>
        public ImplicitInt16ValueStore(ImplicitInt16ValueStore source)
            : base(source)
        { }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The clone.</returns>
        public override INumericValueStore Clone()
        {
            return new ImplicitInt16ValueStore(this);
        }

        /// <summary>
        /// Implementation of the <see cref="System.Collections.IEnumerable"/> interface.
        /// </summary>
        /// <param name="startIndex">First index in value store (inclusive).</param>
        /// <param name="endIndex">Last index in value store(inclusive).</param>
        /// <param name="increment">Increment for stepping in value store.</param>
        /// <returns><see cref="IEnumerator"/> containing specified values.</returns>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ImplicitInt16Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        #endregion
    }
}
