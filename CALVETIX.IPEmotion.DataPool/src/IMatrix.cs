/*
 * Declares a matrix that adds an X vector and a reference vector to the base matrix members.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface IMatrix : IMatrixBase
    {
        NumericVector X
        {
            get;
        }
        NumericVector ReferenceVector { get; }
    }
}
