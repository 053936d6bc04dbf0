/*
 * Declares a matrix held as indexed NumericVector columns. Columns can be read and replaced by
 * index, added with AddColumn and removed with Clear. It also has data format types and settable
 * display digits, display range and unit.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	public interface IMatrixBase 
	{
		NumericVector this[int index]
		{	
			get;	
			set;		
		}

		int Count
		{
			get;
		}

        DataType DataFormatType
        {
            get;
        }

        DataType ColumnDataFormatType
        {
            get;
        }

        void AddColumn(NumericVector vector);

        int DigitsAfterDecimalPoint
        {
            get;
            set;
        }

        double DisplayMin { get; set; }

        double DisplayMax { get; set; }

        /// <summary>
        /// Unit
        /// </summary>
        string Unit { get; set; }

        void Clear();
	}
}
