using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared.Base.IO;

using CALVETIX;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

using ScriptLanguage = CALVETIX.Shared.ScriptLanguage;
using ScriptRecorder = CALVETIX.Shared.ScriptRecorder;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Base class for matrix representations.
    /// </summary>
    public abstract class MatrixBase : DataObject, IEnumerable<NumericVector>
    {
        #region private data members
        
        /// <summary>
        /// format the data in the matrix is assumed (coming from the header)
        /// </summary>
        private readonly DataType dataFormatType;

        /// <summary>
        /// Value of minimal diplay range (value is not equal
        /// to displayMax) 
        /// </summary>
        protected double displayMin = Double.NaN;

        /// <summary>
        /// Value of maximum diplay range (value is not equal
        /// to displayMin) 
        /// </summary>
        protected double displayMax = Double.NaN; 

        /// <summary>
        /// Count of digits after decimal point to display.
        /// If negativ a default value will be used.
        /// 
        /// remarks. To omitt recalculation during changing property the ArrayRepresentationType
        /// is then used to lookup the digit value that is currently stored or 
        /// calculated on behalf of existing data.
        /// </summary>
        protected int digitsAfterDecimalPoint = -1;

        /// <summary>
        /// True when X was created here on its own mapping of the X file, so the matrix disposes it.
        /// </summary>
        private readonly bool isXMappedHere;

        #endregion

        #region constructors

        /// <summary>
        /// Initialize matrix.
        /// </summary>
        /// <param name="dataType">Data format of the matrix.</param>
        protected MatrixBase(DataType dataType)
            : base()
        {
            dataFormatType = dataType;
        }

        /// <summary>
        /// Initialize matrix.
        /// </summary>
        /// <param name="valueCountX">Number of column vectors.</param>
        /// <param name="startTimeX">Start time for X-column (first value) as local time.</param>
        /// <param name="cycleTimeX">Time between two values for X-column.</param>
        /// <param name="columnCountZ">Count of Z-column vectors.</param>
        /// <param name="dataTypeZ">Data type of Z-column in matrix.</param>
        /// <param name="fileNameZ">File name to stora actual raw data behind columns.</param>
        /// <param name="blockSizeZ">Size of block after incoming block of independent data as i.e.: samples per second).</param>
        /// <param name="offsetFirstBlockZ">start of first block in file from filestart including file header)</param>
        /// <param name="offsetDeltaNextBlockZ">difference to start of next block in file.</param>
        /// <remarks>
        /// [BaseClass].Matrix for acquired data will provide access to the real matrix raw data in the attached file.
        /// Further there will be created [BaseClass].Matrix.Z[x] channel facades arround every part of existing
        /// [BaseClass].Matrix matrix representations.
        /// 
        /// Performance issu: reformat matrix instead of transparent change in file to reduce overhead of acces to matrix
        /// and to prevent unnecessary frequent classification changes. Insted of one classification change, it 
        /// may happen  [ValueCount: ] times.
        /// </remarks>
        protected MatrixBase(DataType dataType, int valueCountX, DateTime startTimeX, TimeSpan cycleTimeX,
                                      int columnCountZ, string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
            : this(dataType)
        {
            // Columns are created before X; with a column count of zero no X vector is created and
            // X stays null.
            CreateMatrixColumns(columnCountZ, dataTypeZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ);

            if (columnCountZ > 0)
            {
                X = new NumericVector(valueCountX, startTimeX, cycleTimeX);
            }
        }

        /// <summary>
        /// Initialize matrix.
        /// </summary>
        /// <param name="valueCount">Number of column vectors.</param>
        /// <param name="startValueX">Start value for X-column (first value).</param>
        /// <param name="cycleValueX">Delta between two values for X-column.</param>
        /// <param name="dataTypeZ">Data type of Z-column in matrix.</param>
        /// <param name="fileNameZ">File name to store actual raw data behind columns.</param>
        /// <param name="blockSizeZ">Size of block after incoming block of independent data as i.e.: samples per second).</param>
        /// <param name="offsetFirstBlockZ">Start of first block in file from filestart including file header).</param>
        /// <param name="offsetDeltaNextBlockZ">Difference to start of next block in file.</param>
        protected MatrixBase(DataType dataType, int valueCount, double startValueX, double cycleValueX,
                                      string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
            : this(dataType)
        {
            // Here valueCount is used both as the number of Z columns and as the X length, so the
            // matrix is square in column count versus X values.
            CreateMatrixColumns(valueCount, dataTypeZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ);

            if (valueCount > 0)
            {
                X = new NumericVector(valueCount, startValueX, cycleValueX);
            }
        }

        /// <summary>
        /// Initialize matrix.
        /// </summary>
        /// <param name="valueCountX">Number of column vectors.</param>
        /// <param name="dataFormatTypeX">Format of data to create X-column matrix with column vectors.</param>
        /// <param name="fileNameX">File name to store actual raw data to create X-column matrix with column vectors.</param>
        /// <param name="elementSizeX">Element length for reading/writing X-channel data elements in bytes.</param>
        /// <param name="offsetFirstElementX">First element offset for reading/writing X-channel data elements in bytes.</param>
        /// <param name="offsetDeltaNextElementX">Distance between element offsets for reading/writing X-channel data elements in bytes.</param>
        /// <param name="columnCountZ">Count of Z-column vectors.</param>
        /// <param name="dataTypeZ">Data type of Z-column in matrix.</param>
        /// <param name="fileNameZ">File name to store actual raw data behind columns.</param>
        /// <param name="blockSizeZ">Size of block after incoming block of independent data as i.e.: samples per second).</param>
        /// <param name="offsetFirstBlockZ">Start of first block in file from file start including file header).</param>
        /// <param name="offsetDeltaNextBlockZ">Difference to start of next block in file.</param>
        protected MatrixBase(DataType dataTypeMatrix, int valueCountX, DataType dataFormatTypeX,
                                      string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX,
                                      int columnCountZ, DataType dataTypeZ,
                                      string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ)
            : this(dataTypeMatrix)
        {
            CreateMatrixColumns(columnCountZ, dataTypeZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ);

            if (columnCountZ > 0)
            {
                MemoryMappedFileStream stream = FileReferenceHandler.Instance.CreateFileMapping(fileNameX);
                // The X vector gets its own mapping of fileNameX, separate from the Z column
                // mappings.
                X = new NumericVector(valueCountX, dataFormatTypeX, stream,
                                      elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, 0, 0);
                isXMappedHere = true;
            }
        }

        /// <summary>
        /// Creates a matrix for every column to work in ChangeTracking mode.
        /// </summary>
        private void CreateMatrixColumns(int valueCount, DataType dataTypeZ,
                                         string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ)
        {
            // array (z-) format type to use
            ColumnDataFormatType = dataTypeZ;

            // get size based on selected type
            ushort size = (ushort)ColumnDataFormatType.GetDataSize();

            // use Z-channel data blocks
            for (int count = 0; count < valueCount; count++)
            {
                MemoryMappedFileStream stream = FileReferenceHandler.Instance.CreateFileMapping(fileNameZ);
                // Each Z column is one block: blockSizeZ / size values of contiguous elements
                // (stride = size), e.g. a 400-byte block of 4-byte values gives 100 rows; any
                // remainder bytes are dropped by integer division.
                NumericVector vector = new NumericVector(blockSizeZ / size, dataTypeZ,
                                             stream, size, offsetFirstBlockZ, size, 0, 0);
                Columns.Add(vector);

                // set the values needed for next loop
                offsetFirstBlockZ += offsetDeltaNextBlockZ;
            }
        }
        #endregion

        #region MatrixBase public properties

        /// <summary>
        /// Data representation of the x-axis.
        /// </summary>
        public NumericVector X
        {
            get;
            protected set;
        }

        /// <summary>
        /// Collection of columns (Y,Z).
        /// Every column represents a NumericVector type storage.
        /// </summary>
        protected List<NumericVector> Columns
        {
            get { return columnChannels; }
        }

        /// <summary>
        /// Replaced column channel.
        /// </summary>
        /// <param name="index">Index of replaced channel.</param>
        /// <returns>The replaced column channel.</returns>
        public NumericVector this[int index]
        {
            get { return Columns[index]; }
            set { Columns[index] = value; }
        }

        /// <summary>
        /// Provides an enumerator of the matrix.
        /// </summary>
        public virtual IEnumerator<NumericVector> GetEnumerator()
        {
            return Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private readonly List<NumericVector> columnChannels = new List<NumericVector>();

        /// <summary>
        /// Add column to matrix.
        /// </summary>
        /// <param name="vector">Column to add.</param>
        public void AddColumn(NumericVector vector)
        {
            Columns.Add(vector);
        }

        /// <summary>
        /// Returns column count.
        /// </summary>
        public int Count
        {
            get { return Columns.Count; }
        }

        /// <summary>
        /// Shows format the data are partially formated in underlying file - given by constructor parameter
        /// </summary>
        public DataType DataFormatType
        {
            get { return dataFormatType; }
        }

        /// <summary>
        /// Gets the number format of the columns. ArrayRepresentationType is shared 
        /// by all columns.
        /// </summary>
        public virtual DataType ColumnDataFormatType { get; internal set; }

        /// <summary>
        /// Count of digits to display if array value types floating point type. 
        /// (otherwise  formatering value is not used).
        /// If negativ a default value will be used.
        /// </summary>
        public virtual int DigitsAfterDecimalPoint
        {
            get { return digitsAfterDecimalPoint; }
            set
            {
                // Unchanged values return early so no change is registered or fired.
                if (value == digitsAfterDecimalPoint) { return; }
                int before = digitsAfterDecimalPoint;

                digitsAfterDecimalPoint = value;

                RegisterChangeForNotification(DataNode.Change.CreateForModification(
                            new DataNode.PropertyModificationDetails("DigitsAfterDecimalPoint", before)));
                FireNodeChange();
            }
        }

        /// <summary>
        /// Value of minimal diplay range (value is not equal
        /// to displayMax) 
        /// </summary>
        /// <remarks>
        /// Attention: In IPEmotion CS 2.1 it takes two steps to change
        /// a data range. IC can not change both values at the same time.
        /// This can lead to conflicts, if DisplayMax is still lower the
        /// the wanted DisplayMin. Example: 0, 10 -> Change all to 100, 150.
        /// Result of Display min = DisplayMinIn and Max is DisplayMax
        /// Because IPEmotion first try to change DisplayMax to 150 but that
        /// is the same as the old DispolayMin. 
        /// Solution would be to change the grid first so that only one Entry
        /// per Column/Row is allowed
        /// </remarks>
        public virtual double DisplayMin
        {
            get { return displayMin; }
            set
            {
                // Uses Equals rather than == so that setting NaN over an unset NaN is treated as
                // no change.
                if (value.Equals(this.DisplayMin)) { return; }
                double before = this.DisplayMin;

                // The range is validated against the current opposite bound, so changing a range
                // in two steps fails if the intermediate pair is equal, e.g. 0..10 to 10..20 by
                // setting DisplayMin first throws; set DisplayMax first in that case.
                this.SetDisplayRange(value, this.DisplayMax);

                // The old value is recorded only after SetDisplayRange succeeds, so a rejected
                // value fires no notification.
                RegisterChangeForNotification(DataNode.Change.CreateForModification(
                            new DataNode.PropertyModificationDetails("DisplayMin", before)));
                FireNodeChange();
            }
        }

        /// <summary>
        /// Value of maximum diplay range (value is not equal
        /// to displayMin) 
        /// </summary>
        /// <remarks>
        /// Attention: In IPEmotion CS 2.1 it takes two steps to change
        /// a data range. IC can not change both values at the same time.
        /// This can lead to conflicts, if DisplayMax is still lower the
        /// the wanted DisplayMin. Example: 0, 10 -> Change all to 100, 150.
        /// Result of Display min = DisplayMinIn and Max is DisplayMax
        /// Because IPEmotion first try to change DisplayMax to 150 but that
        /// is the same as the old DispolayMin. 
        /// Solution would be to change the grid first so that only one Entry
        /// per Column/Row is allowed
        /// </remarks>
        public virtual double DisplayMax
        {
            get { return displayMax; }
            set
            {
                if (value.Equals(this.DisplayMax)) { return; }                
                double before = this.DisplayMax;

                this.SetDisplayRange(this.DisplayMin, value);                

                RegisterChangeForNotification(DataNode.Change.CreateForModification(
                            new DataNode.PropertyModificationDetails("DisplayMax", before)));
                FireNodeChange();
            }
        }

        /// <summary>
        /// Sets the display range.
        /// </summary>
        /// <exception cref="ParameterValueInvalidException"> If <paramref name="min"/> and <paramref name="max"/> are equal.</exception>
        protected void SetDisplayRange(double min, double max)
        {
            // Only equality is rejected; min greater than max, and NaN bounds, are accepted.
            if (min.Equals(max))
            {
                throw new ParameterValueInvalidException(Resources.MIN_AND_MAX_NOT_EQUAL);
            }
            if (!min.Equals(this.DisplayMin))
            {
                displayMin = min;
            }
            if (!max.Equals(this.DisplayMax))
            {
                displayMax = max;
            }
        }

        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                // Tracking state is propagated to every column so the matrix and its vectors never
                // disagree.
                base.IsChangeTrackingEnabled = value;

                foreach (NumericVector vector in this)
                {
                    vector.IsChangeTrackingEnabled = value;
                }
            }
        }

        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();

            foreach (NumericVector vector in this)
            {
                vector.NotifyPendingChangesRecursively();
            }
        }

        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();

            foreach (NumericVector vector in this)
            {
                vector.MarkAsUnmodified();
            }
        }

        #endregion

        #region standard operations

        private bool disposed = false;

        /// <summary>
        /// Dispose data object source.
        /// </summary>
        /// <param name="disposing">
        /// true if disposing was caused by Dispose(), 
        /// false if disposing was caused by finalizer
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls skip the columns, but base.Dispose is still
            // called every time.
            if (!disposed)
            {
                foreach (NumericVector vector in Columns)
                {
                    vector.Dispose();
                }
                // Clearing drops references to the disposed vectors so the enumerator yields
                // nothing afterwards.
                Columns.Clear();
                if (isXMappedHere)
                {
                    X.Dispose();
                }
                disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Attention: disposes the object without informing the parent.
        /// Function required for measurement closure, because ordering of deletion is unknown.
        /// </summary>
        public override void DisposeWithStore()
        {
            // Unlike Dispose, this has no guard; a second call finds Columns already empty.
            foreach (NumericVector vector in Columns)
            {
                vector.DisposeWithStore();
            }
            Columns.Clear();
            if (isXMappedHere)
            {
                X.DisposeWithStore();
            }
        }

        /// <summary>
        /// Clears the column contents but keeps the vectors, so Count is unchanged.
        /// </summary>
        public override void Clear()
        {
            foreach (NumericVector vector in Columns)
            {
                vector.Clear();
            }
        }

        public override DataGroupBase DataGroup
        {
            set
            {
                base.DataGroup = value;

                foreach (NumericVector vector in this)
                {
                    vector.DataGroup = value;
                }
            }
        }

        #endregion

        #region recording properties
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        /// <summary>
        /// Visibility used in the IPEmotion grid.
        /// </summary>
        public override bool VisibleInGrid
        {
            get { return base.VisibleInGrid; }
            set
            {
                bool oldState = ScriptRecorder.RecorderActive;
                try
                {
                    // Recording is switched off so the base and per-column setters do not each
                    // record a script line; only the single matrix-level command below is
                    // recorded.
                    ScriptRecorder.RecorderActive = false;
                    base.VisibleInGrid = value;
                    foreach (NumericVector vector in this)
                    {
                        vector.VisibleInGrid = value;
                    }
                    // Restored before recording so RecordSetValue sees the caller's recorder
                    // state; the finally restores it again if anything above throws.
                    ScriptRecorder.RecorderActive = oldState;
                    RecordSetValue("VisibleInGrid", value);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = oldState;
                }
            }
        }
        
        /// <summary>
        /// Returns the commands known by this instance.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                // Lazily built once and shared by all instances; the unguarded check is not
                // thread-safe, and a concurrent first call could Add into a list being rebuilt.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "Name");
                    commands.Add("Comment", "Description");
                    commands.Add("Unit", "Unit");
                    commands.Add("DisplayMin", "DisplayMin");
                    commands.Add("DisplayMax", "DisplayMax");
                    commands.Add("DigitsAfterDecimalPoint", "DigitsAfterDecimalPoint");
                    // An empty script name marks VisibleInGrid as known but without a script
                    // property.
                    commands.Add("VisibleInGrid", "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Returns the code required to refer this object in script language.
        /// Saves the hierarchie above this class as script code.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hierarchy = string.Empty;
            // Only VBScript gets a path; for any other language the result is an empty
            // string.
            if (ScriptRecorder.Language == ScriptLanguage.VBScript)
            {
                DataGroupBase parent = this.DataGroup;
                if (parent != null)
                {
                    string parentScriptSyntax = parent.HierarchieToScriptCode();
                    if (!(string.Empty.Equals(parentScriptSyntax)))
                    {
                        int index = -1;
                        // The index counts only MatrixClassificationCompound children, so it
                        // matches the parent's Matrices collection, not its full child list.
                        foreach (object child in parent)
                        {
                            MatrixClassificationCompound matrixCompound = child as MatrixClassificationCompound;
                            if (matrixCompound != null)
                            {
                                index++;
                                if (matrixCompound.PrimaryDataMatrix == this)
                                {
                                    // If this matrix is not the primary matrix of any compound,
                                    // hierarchy stays empty.
                                    hierarchy = parentScriptSyntax + ".Matrices.Item(" + index + ")";
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return hierarchy;
        }

        /// <summary>
        /// Recursive representation in script language.
        /// </summary>
        /// <param name="command">Command do describe property change.</param>
        /// <param name="parameter">New property value.</param>
        /// <param name="hierarchie">
        /// Upper hierarchie information in script language
        /// based on child index values "Item(x)" as i.e "Measurement.Containers.Item(1)". (The
        /// dot is used but not added to this string). </param>
        /// <returns>
        /// The text line(s) that represents the current command in VB script syntax.
        /// </returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            // Produces no VB script text for any command.
            return string.Empty;

        }

        #endregion

    }
}
