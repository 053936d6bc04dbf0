/*
 * Lists the geometric criteria for a search, with fixed numeric values from 0 to 3.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public enum GeometricSearch
    {
        NearestPoint = 0,
        NearestX = 1,
        NearestXAbs = 2,
        NearestY = 3
    }
}
