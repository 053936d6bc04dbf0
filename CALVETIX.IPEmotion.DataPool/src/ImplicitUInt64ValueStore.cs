/*
 * Holds 64-bit unsigned samples as a count, a start value and an increment instead of an array, so
 * values are produced rather than stored. Clone copies these settings.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ImplicitUInt64ValueStore : ImplicitNumericValueStore<ulong>
    {
        public ImplicitUInt64ValueStore(int valueCount, ulong implicitStartValue, ulong implicitIncrementValue)
            : base(valueCount, implicitStartValue, implicitIncrementValue)
        {
        }

        public ImplicitUInt64ValueStore(ImplicitUInt64ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ImplicitUInt64ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The returned enumerator advances index and value together, and its first MoveNext
            // already steps once.
            return new ImplicitUInt64Enumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
