using System;
using System.IO;
using CALVETIX.Shared.Base.IO;

using CALVETIX.Shared;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Data representation of a column channel (Y).
    /// </summary>
    public sealed class MatrixElement : MatrixBase
    {
        /// <summary>
        /// Initializes matrix element.
        /// </summary>
        /// <param name="columns">Count of column vectors.</param>
        /// <param name="rows">Count of row elements.</param>
        /// <param name="array2D">Array values/content.</param>
        /// <param name="dataType">Data type of result matrix storage.</param>
        internal MatrixElement(int columns, int rows, double[,] array2D, DataType dataType)
            : base(dataType)
        {
            for (int column = 0; column < columns; column++)
            {
                NumericVector vector = new NumericVector(rows, ColumnDataFormatType);
                for (int row = 0; row < rows; row++)
                {
                    // The source array is indexed [row, column], so each column vector takes one
                    // vertical slice of array2D; array2D must have at least rows x columns entries
                    // or this throws.
                    vector[row] = array2D[row, column];
                }
                Columns.Add(vector);
            }
        }

        /// <summary>
        /// Initializes a matrix element based on another storage instance 
        /// (based on file mapping for derived and acquired channels).
        /// </summary>
        /// <param name="columns">Count of column vectors.</param>
        /// <param name="rows">Count of row elements.</param>
        /// <param name="fileNameZ">File name to store raw binary data (in case of change tracking).</param>
        /// <param name="elementSizeZ">Size of one element in octetts ( = incoming block size / incomingblockSize).</param>
        /// <param name="offsetFirstElementZ">Position of first "incoming element" as offest counting from the beginning of the file (raw storage with header).</param>
        /// <param name="offsetDeltaNextElementZ">Offset to next "incoming element" as offest counting from the beginning of the file (raw storage with header).</param>
        /// <param name="dataType">Data type of result matrix storage.</param>
        internal MatrixElement(int columns, int rows, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ, DataType dataType) 
            : base(dataType)
        {
            for (int column = 0; column < columns; column++)
            {
                // Each column opens its own mapping of the same file, so every vector owns a
                // separate stream and disposing one column leaves the others readable.
                MemoryMappedFileStream stream = FileReferenceHandler.Instance.CreateFileMapping(fileNameZ) as MemoryMappedFileStream;
                NumericVector vector = new NumericVector(rows, ColumnDataFormatType, (Stream)stream, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ, 0, 0);
                Columns.Add(vector);

                // required by initialization with updated value
                offsetFirstElementZ += elementSizeZ;
            }
        }

        /// <summary>
        /// Gets the number format of the columns.
        /// </summary>
        public override DataType ColumnDataFormatType
        {
            // Always reports Double, so array-built columns are created as Double regardless of
            // the dataType passed to the base.
            get { return DataType.FLOAT64; }
        }

        /// <summary>
        /// Sets the name of this storage element.
        /// Derived naming convention according to other storageelements of the collection is applied.
        /// 
        /// i.e.: [BaseName].Z0
        ///       [BaseName].Z1
        ///       [BaseName].Z2
        /// </summary>
        public override string Name
        {
            set
            {
                if (value == Name)
                {
                    return;
                }
                // Renaming every column plus the element would otherwise raise one configuration
                // change per column; suspending groups them, and the finally resumes even if a
                // column rename throws.
                SuspendConfigurationChange();
                try
                {
                    int index = 0;
                    foreach (var column in Columns)
                    {
                        // adjust class names of storage behind the columns
                        column.Name = value + string.Format(".Z{0}", index);
                        index++;
                    }
                    // The element's own name is set last, after the columns, so the early return
                    // above still sees the old name if a column rename fails.
                    base.Name = value;
                }
                finally
                {
                    ResumeConfigurationChange();
                }
            }
        }
    }
}
