/*
 * Lists six kinds of memory; RAM, declared first, is the zero default value.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum MemorySegmentMemoryType
    {
        RAM,
        EEPROM,
        EPROM,
        ROM,
        REGISTER,
        FLASH
    }
}
