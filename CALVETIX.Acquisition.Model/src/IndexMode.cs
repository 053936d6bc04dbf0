/*
 * Lists five index orderings; members take implicit values zero to four, in order.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum IndexMode
    {
        ColumnDir,
        RowDir,
        AlternateWithX,
        AlternateWithY,
        AlternateCurves
    }
}
