/*
 * Holds 16-bit unsigned samples as a count, a start value and an increment instead of an array, so
 * values are produced rather than stored. Clone copies these settings.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ImplicitUInt16ValueStore : ImplicitNumericValueStore<ushort>
    {
        public ImplicitUInt16ValueStore(int valueCount, ushort implicitStartValue, ushort implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
        }

        public ImplicitUInt16ValueStore(ImplicitUInt16ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ImplicitUInt16ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The returned enumerator advances index and value together, and its first MoveNext
            // already steps once.
            return new ImplicitUInt16Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
