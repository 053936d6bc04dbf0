/*
 * Declares a reduction of an IMatrix to a jagged double array. Ranges and target sizes are passed
 * by ref, so the reducer can change them, and InvalidateCache discards cached results.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface IMatrixDataReduction
    {
        double[][] Reduce(IMatrix sourceData, ref double rangeRequestXmin, ref double rangeRequestXmax, 
            ref double rangeRequestYmin, ref double rangeRequestYmax, ref int targetRowCount, ref int targetColumnCount);

        void InvalidateCache();
    }
}
