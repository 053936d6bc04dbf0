/*
 * Addressing modes for axis points, as returned by IAxisPoints.Addressing.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum AddressingType
    {
        PByte,
        PWord,
        PLong,
        Direct,
        PLongLong
    }
}
