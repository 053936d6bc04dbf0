/*
 * Value types a command can carry, from VOID and integers to strings, floats and byte arrays.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum MalCommandType
    {
        UNDEFINED,
        VOID,
        STRING,
        BOOLEAN,
        INT8,
        UINT8,
        INT16,
        UINT16,
        INT32,
        UINT32,
        FLOAT,
        DOUBLE,
        BYTE_ARRAY,
    }
}
