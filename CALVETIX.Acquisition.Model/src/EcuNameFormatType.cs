/*
 * Two ECU name formats; EcuOrModuleName, value 0, is the default.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum EcuNameFormatType
    {
        EcuOrModuleName,
        EcuOrProjectAndModuleName
    }
}
