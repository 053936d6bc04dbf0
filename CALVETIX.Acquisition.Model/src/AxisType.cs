/*
 * Axis kinds returned by IAxisDescription.AxisType, valued 0 to 4 in declaration order.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum AxisType
    {
        StdAxis,
        FixAxis,
        ComAxis,
        ResAxis,
        CurveAxis,
    }
}
