/*
 * Option value types; only the 32-bit signed integer has an enumerated form.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum MalOptionType
    {
        UNDEFINED,
        STRING,
        BOOLEAN,
        INT32,
        ENUM_INT32,
        UINT32,
        DOUBLE,
        VALUE_WITH_UNIT,
        EXTERNAL,
    }
}
