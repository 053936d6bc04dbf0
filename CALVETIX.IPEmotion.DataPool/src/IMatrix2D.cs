/*
 * Declares a two-dimensional matrix of MatrixElement items. It has a count, element and column
 * data types, Row and Column axis vectors, and settable display digits, range and unit.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public interface IMatrix2D
    {
        MatrixElement this[int index] { get; }

        int Count { get; }

        DataType DataFormatType { get; }

        DataType ColumnDataFormatType { get; }

        int DigitsAfterDecimalPoint { get; set; }

        double DisplayMin { get; set; }

        double DisplayMax { get; set; }

        string Unit { get; set; }

        NumericVector Row { get; }

        NumericVector Column { get; }
    }
}
