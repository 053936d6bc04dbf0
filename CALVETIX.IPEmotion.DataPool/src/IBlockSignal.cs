/*
 * Declares a block vector that also exposes a numeric X vector and a block-valued Y vector.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface IBlockSignal : IBlockVector, IVector, IDataObject
    {
        INumericVector X { get; }

        IBlockVector Y { get; }
    }
}
