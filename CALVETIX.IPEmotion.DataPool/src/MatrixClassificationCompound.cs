/*
 * Holds a two-dimensional classification result as a list of matrix elements that share one column
 * axis and one row axis. The elements come either from an in-memory array or from fixed-stride
 * blocks in a file, and the file form can add a time axis X with one element per time step. The
 * last element in the list acts as the primary one, and the display range, column format,
 * visibility and change tracking go through it. The display setters switch the script recorder off
 * while they update the axes and children, then restore it and record one value. Renaming and
 * regrouping push the new name or group to the axes and to every element. Script code generation
 * returns empty strings. The known-property map is copied from the base once into a static field
 * that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// This matrix contains all calculated classification matrices and the first used value 
    /// vector based on its classification type.
    /// </summary>
    public class MatrixClassificationCompound : Matrix2D
    {
        /// <summary>
        /// Fixed at construction. It chooses the default symbol and decides whether
        /// DigitsAfterDecimalPoint reaches the value vectors.
        /// </summary>
        private readonly ClassificationType classificationType;

        /// <summary>
        /// Static, so one map serves every instance. It is filled lazily by KnownProperties.
        /// </summary>
        private static Dictionary<string, string> commands;

        private static bool commandListInited;

        /// <summary>
        /// Protected, so a subclass that writes it directly skips the axis updates and the change
        /// notification that the property setter performs.
        /// </summary>
        protected int digitsAfterDecimalPoint = -1;

        /// <summary>
        /// Wraps an in-memory array as the single element. Dimension 0 is rows, but the element
        /// takes columns first.
        /// </summary>
        public MatrixClassificationCompound(
            NumericVector columnVector,
            NumericVector rowVector,
            double[,] array2D,
            ClassificationType classificationType)
            : base(columnVector, rowVector)
        {
            this.classificationType = classificationType;
            int rows = array2D.GetLength(0);
            int cols = array2D.GetLength(1);
            // Only one element is added here, so it is also PrimaryDataMatrix. No time axis is
            // assigned in this constructor.
            MatrixElement matrixElement = new MatrixElement(cols, rows, array2D, DataType.CLASSIFICATION_2D);
            matrixElement.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Classification2D;
            this.matrices.Add(matrixElement);
        }

        /// <summary>
        /// Creates one element per time step, read from the file, with X as the time axis. Each
        /// entry is 8 bytes.
        /// </summary>
        public MatrixClassificationCompound(
            int valueCount,
            DateTime startTimeX,
            TimeSpan cycleTimeX,
            ClassificationType classificationType,
            NumericVector rowVector,
            NumericVector columnVector,
            string fileNameZ,
            ushort blockSizeZ,
            long offsetFirstBlockZ,
            long offsetDeltaNextBlockZ)
            : base(columnVector, rowVector)
        {
            this.classificationType = classificationType;
            // X gets valueCount samples that start at startTimeX and are spaced by cycleTimeX.
            // This matches the valueCount elements read below, one per time step.
            this.X = new NumericVector(valueCount, startTimeX, cycleTimeX);

            // The column count comes from columnVector and the row count from rowVector. Each
            // entry is read as 8 bytes.
            this.CreateMatrixElementsFromFile(
                valueCount,
                fileNameZ,
                offsetFirstBlockZ,
                offsetDeltaNextBlockZ,
                columnVector.Count,
                rowVector.Count,
                8);
        }

        /// <summary>
        /// Reads exactly one element at offsetFirstBlockZ and assigns no time axis here, unlike the
        /// time-based constructor.
        /// </summary>
        public MatrixClassificationCompound(
            ClassificationType classificationType,
            NumericVector rowVector,
            NumericVector columnVector,
            string fileNameZ,
            ushort blockSizeZ,
            long offsetFirstBlockZ,
            long offsetDeltaNextBlockZ)
            : base(columnVector, rowVector)
        {
            this.classificationType = classificationType;
            this.CreateMatrixElementsFromFile(
                1,
                fileNameZ,
                offsetFirstBlockZ,
                offsetDeltaNextBlockZ,
                columnVector.Count,
                rowVector.Count,
                8);
        }

        /// <summary>
        /// Element i starts at offsetFirstBlockZ + i * offsetDeltaNextBlockZ. Rows are
        /// singleElementSize * cols bytes apart, so 8 * 10 columns gives an 80-byte row stride.
        /// With valueCount 0 no element is added.
        /// </summary>
        private void CreateMatrixElementsFromFile(
            int valueCount,
            string fileNameZ,
            long offsetFirstBlockZ,
            long offsetDeltaNextBlockZ,
            int cols,
            int rows,
            ushort singleElementSize)
        {
            for (int i = 0; i < valueCount; i++)
            {
                // The arguments are the column and row counts, the file, the 8-byte entry size,
                // this element's start offset and the row stride. Example: a first offset of 100,
                // a delta of 800 and 3 values give elements at 100, 900 and 1700.
                MatrixElement matrixElement =
                    new MatrixElement(
                        cols,
                        rows,
                        fileNameZ,
                        singleElementSize,
                        offsetFirstBlockZ,
                        singleElementSize * cols,
                        DataType.CLASSIFICATION_2D);
                matrixElement.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Classification2D;
                this.matrices.Add(matrixElement);
                // Advances only the local copy of the offset, ready for the next element.
                offsetFirstBlockZ += offsetDeltaNextBlockZ;
            }
        }

        /// <summary>
        /// The last element is the primary one; the display and tracking members delegate to it. An
        /// empty list makes this throw.
        /// </summary>
        public MatrixElement PrimaryDataMatrix => this.matrices[this.matrices.Count - 1];

        /// <summary>
        /// Always reports CLASSIFICATION_2D, whatever formats the elements hold.
        /// </summary>
        public override DataType DataFormatType => DataType.CLASSIFICATION_2D;

        /// <summary>
        /// Delegates to the primary element, so it throws in the same way as PrimaryDataMatrix when
        /// no element exists.
        /// </summary>
        public override DataType ColumnDataFormatType => this.PrimaryDataMatrix.ColumnDataFormatType;

        /// <summary>The classification type.</summary>
        public ClassificationType ClassificationType => this.classificationType;

        protected override Image DefaultSymbol
        {
            get
            {
                // Each of the six classification types has its own cached bitmap. Any other value
                // falls back to the base symbol.
                switch (this.ClassificationType)
                {
                    case ClassificationType.RandomSample:
                        return CachedBitmapResources.ClassificationCompoundSampleCount;
                    case ClassificationType.TimeAtLevel:
                        return CachedBitmapResources.ClassificationCompoundTimeAtLevel;
                    case ClassificationType.LevelCrossing:
                        return CachedBitmapResources.ClassificationLevelCrossing;
                    case ClassificationType.EdgeCounting:
                        return CachedBitmapResources.ClassificationFromToCount;
                    case ClassificationType.TransitionMatrix:
                        return CachedBitmapResources.ClassificationTransitionMatrix;
                    case ClassificationType.Rainflow:
                        return CachedBitmapResources.ClassificationRainflow;
                    default:
                        return base.DefaultSymbol;
                }
            }
        }

        public override ExtendedPhysicalDimension ExtendedPhysicalDimension =>
            ExtendedPhysicalDimension.Classification2D;

        public override MatrixElement this[int index]
        {
            get
            {
                // Gives direct access to any element, not only the primary one. Index Count - 1 is
                // the same element as PrimaryDataMatrix.
                return this.matrices[index];
            }
        }

        /// <summary>
        /// Renaming also renames the axes as "&lt;name&gt;.Column" and "&lt;name&gt;.Row", and
        /// gives every element the same name.
        /// </summary>
        public override string Name
        {
            set
            {
                base.Name = value;
                this.Column.Name = value + ".Column";
                this.Row.Name = value + ".Row";
                foreach (MatrixElement element in this)
                {
                    element.Name = value;
                }
            }
        }

        /// <summary>
        /// The group is propagated to the axes and every element, so they stay in the same group.
        /// </summary>
        public override DataGroupBase DataGroup
        {
            get
            {
                return base.DataGroup;
            }
            set
            {
                base.DataGroup = value;
                this.Column.DataGroup = value;
                this.Row.DataGroup = value;
                foreach (MatrixElement element in this)
                {
                    element.DataGroup = value;
                }
            }
        }

        #region IMatrix2D Member

        /// <summary>
        /// -1 until set. The setter also updates the axes, but the value vectors only for
        /// TimeAtLevel.
        /// </summary>
        public override int DigitsAfterDecimalPoint
        {
            get
            {
                return this.digitsAfterDecimalPoint;
            }
            set
            {
                // Recording is switched off while axes and children are changed, so only the
                // single RecordSetValue below is recorded. finally restores the state if anything
                // throws.
                bool isRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    // Captured before the assignment so that the change notification carries the
                    // previous value, for example -1 on the first set.
                    int oldValue = this.digitsAfterDecimalPoint;
                    this.digitsAfterDecimalPoint = value;
                    this.Column.DigitsAfterDecimalPoint = value;
                    this.Row.DigitsAfterDecimalPoint = value;
                    if (this.ClassificationType == ClassificationType.TimeAtLevel)
                    {
                        // Enumerating the primary matrix yields its value vectors. The vectors of
                        // the other elements are not touched.
                        foreach (NumericVector vector in this.PrimaryDataMatrix)
                        {
                            vector.DigitsAfterDecimalPoint = value;
                        }
                    }

                    // Registers the change with the old value, then fires the node change while
                    // recording is still off.
                    this.RegisterChangeForNotification(
                        Change.CreateForModification(
                            new PropertyModificationDetails("DigitsAfterDecimalPoint", oldValue)));
                    this.FireNodeChange();
                    // Restored before RecordSetValue so that this call sees the caller's own
                    // recorder state rather than the forced false.
                    ScriptRecorder.RecorderActive = isRecorderActive;

                    this.RecordSetValue("DigitsAfterDecimalPoint", value);
                }
                finally
                {
                    // Restores again on every exit path, including a throw. On the normal path
                    // this repeats the earlier restore with no further effect.
                    ScriptRecorder.RecorderActive = isRecorderActive;
                }
            }
        }

        /// <summary>
        /// Stored on the primary data matrix only.
        /// </summary>
        public override double DisplayMin
        {
            get
            {
                return this.PrimaryDataMatrix.DisplayMin;
            }
            set
            {
                bool isRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    // Read through the getter, so the old value comes from the primary matrix.
                    double oldValue = this.DisplayMin;
                    // Only the primary element's range changes. The other elements keep theirs.
                    this.PrimaryDataMatrix.DisplayMin = value;
                    this.RegisterChangeForNotification(
                        Change.CreateForModification(new PropertyModificationDetails("DisplayMin", oldValue)));
                    this.FireNodeChange();
                    ScriptRecorder.RecorderActive = isRecorderActive;

                    this.RecordSetValue("DisplayMin", value);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecorderActive;
                }
            }
        }

        public override double DisplayMax
        {
            get
            {
                return this.PrimaryDataMatrix.DisplayMax;
            }
            set
            {
                bool isRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    // Same sequence as DisplayMin: read the old value from the primary matrix, set
                    // it, notify, then record with the restored recorder state.
                    double oldValue = this.DisplayMax;
                    this.PrimaryDataMatrix.DisplayMax = value;
                    this.RegisterChangeForNotification(
                        Change.CreateForModification(new PropertyModificationDetails("DisplayMax", oldValue)));
                    this.FireNodeChange();
                    ScriptRecorder.RecorderActive = isRecorderActive;

                    this.RecordSetValue("DisplayMax", value);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecorderActive;
                }
            }
        }

        #endregion

        /// <summary>
        /// Unlike the display properties, this registers no change notification.
        /// </summary>
        public override bool VisibleInGrid
        {
            get
            {
                return base.VisibleInGrid;
            }
            set
            {
                bool isRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    // Sets the base first, then the primary element, both axes and the primary's
                    // value vectors. The other elements keep their visibility.
                    base.VisibleInGrid = value;
                    this.PrimaryDataMatrix.VisibleInGrid = value;
                    this.Row.VisibleInGrid = value;
                    this.Column.VisibleInGrid = value;
                    foreach (NumericVector vector in this.PrimaryDataMatrix)
                    {
                        vector.VisibleInGrid = value;
                    }

                    ScriptRecorder.RecorderActive = isRecorderActive;

                    this.RecordSetValue("VisibleInGrid", value);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecorderActive;
                }
            }
        }

        #region Change tracking methods

        /// <summary>
        /// Only the primary data matrix takes part in change tracking; the other elements do not.
        /// </summary>
        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                base.IsChangeTrackingEnabled = value;
                // The base is switched before the primary element. The other elements keep their
                // current tracking state.
                this.PrimaryDataMatrix.IsChangeTrackingEnabled = value;
            }
        }

        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();
            // Runs the base notification before the primary element's.
            this.PrimaryDataMatrix.NotifyPendingChangesRecursively();
        }

        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();
            // Clears the modified state on the base and then on the primary element only.
            this.PrimaryDataMatrix.MarkAsUnmodified();
        }

        #endregion Change tracking methods

        #region DataObject Member

        /// <summary>
        /// The base clears the elements first. Axes are cleared only when present.
        /// </summary>
        public override void Clear() {
            base.Clear();
            if (Column != null) Column.Clear();
            if (Row != null) Row.Clear();
        }
        #endregion

        #region implemente workaround for ScriptCode

        /// <summary>
        /// A copy of the base map held in this class's own static field, built once on first use.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // commandListInited is static, so the first instance to read this property copies
                // the base map. Every later instance of this class gets that same dictionary
                // object, including any entries a caller adds to it.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }

                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // Returns an empty string, so no hierarchy script code is produced for this compound.
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            // Every command produces an empty script string, whatever the command, parameters or
            // hierarchy.
            return string.Empty;
        }

        #endregion
    }
}
