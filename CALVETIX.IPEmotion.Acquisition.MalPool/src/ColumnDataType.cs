/*
 * Column data kinds: String is fixed at 4, so 3 is unused and Boolean becomes 5.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum ColumnDataType
    {
        Object,
        Integer,
        Decimal,
        String = 4,
        Boolean,
        ValueWithUnit,
    }
}
