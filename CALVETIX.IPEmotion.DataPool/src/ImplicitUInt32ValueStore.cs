/*
 * Holds 32-bit unsigned samples as a count, a start value and an increment instead of an array, so
 * values are produced rather than stored. Clone copies these settings.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ImplicitUInt32ValueStore : ImplicitNumericValueStore<uint>
    {
        public ImplicitUInt32ValueStore(int valueCount, uint implicitStartValue, uint implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
        }

        public ImplicitUInt32ValueStore(ImplicitUInt32ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ImplicitUInt32ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The returned enumerator advances index and value together, and its first MoveNext
            // already steps once.
            return new ImplicitUInt32Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
