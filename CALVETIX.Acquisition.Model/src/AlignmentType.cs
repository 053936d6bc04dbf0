/*
 * Alignment widths whose numeric values are 1, 2 and 4 bytes.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum AlignmentType
    {
        ByteAligned = 1,
        WordAligned = 2,
        DWordAligned = 4
    }
}
