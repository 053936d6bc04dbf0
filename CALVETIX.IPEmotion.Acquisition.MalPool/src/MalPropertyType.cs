/*
 * Property value types, ranging from scalars to values with units, enumerations and pictures.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum MalPropertyType
    {
        UNDEFINED,
        STRING,
        BOOLEAN,
        UINT8,
        UINT16,
        INT32,
        UINT32,
        DOUBLE,
        VALUE_WITH_UNIT,
        ENUM,
        PICTURE
    }
}
