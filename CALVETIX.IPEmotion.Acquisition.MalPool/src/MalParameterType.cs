/*
 * Parameter value types: every 8-, 16- and 32-bit integer type is followed by an ENUM_ form of the
 * same width, while UINT64, FLOAT and DOUBLE have none.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum MalParameterType
    {
        UNDEFINED,
        STRING,
        BOOLEAN,
        INT8,
        ENUM_INT8,
        UINT8,
        ENUM_UINT8,
        INT16,
        ENUM_INT16,
        UINT16,
        ENUM_UINT16,
        INT32,
        ENUM_INT32,
        UINT32,
        ENUM_UINT32,
        UINT64,
        FLOAT,
        DOUBLE,
        VALUE_WITH_UNIT,
        IP_ADDRESS,
        FILE,
        EXTERNAL,
    }
}
