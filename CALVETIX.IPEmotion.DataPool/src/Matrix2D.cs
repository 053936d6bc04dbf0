/*
 * Abstract base for a two-axis matrix data object holding a list of MatrixElement entries plus row
 * and column NumericVectors; subclasses supply indexing, data types and display settings. Clear,
 * setting Reference and DisposeWithStore are forwarded to each element in the list, and
 * enumeration walks that list. Script-code generation returns empty strings, while KnownProperties
 * serves one static name map built on first use and shared by all subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// A matrix 2D with 2 axes, 1 value vector and 
    /// definied vertical and horizonal units.
    /// </summary>
    public abstract class Matrix2D : DataObject, IMatrix2D, IEnumerable
    {    
        /// <summary>
        /// Created empty in the constructor and filled elsewhere; Count, enumeration and the
        /// forwarding loops all work on its current contents.
        /// </summary>
        protected readonly List<MatrixElement> matrices;

        /// <summary>
        /// Static, so one map is shared by every Matrix2D instance of every subclass.
        /// </summary>
        private static Dictionary<string, string> commands;

        /// <summary>
        /// Set only after the map is filled, so later reads return the existing map.
        /// </summary>
        private static bool commandListInited;

        /// <summary>
        /// X is not assigned here and stays null until a subclass sets it.
        /// </summary>
        protected Matrix2D(NumericVector columnVector, NumericVector rowVector)
        {
            this.matrices = new List<MatrixElement>();
            this.Column = columnVector;
            this.Row = rowVector;
        }

        /// <summary>The matrix count.</summary>
        public int Count => this.matrices.Count;

        /// <summary>The matrix element at the given index.</summary>
        public abstract MatrixElement this[int index] { get; }

        /// <summary>
        /// Gets the dimension type of the matrix.
        /// </summary>
        public abstract DataType DataFormatType { get; }
        
        public abstract DataType ColumnDataFormatType { get; }

        public NumericVector X { get; protected set; }

        /// <summary>
        /// Clears each element but keeps the elements themselves and both axes.
        /// </summary>
        public override void Clear()
        {
            foreach (MatrixElement element in this.matrices)
            {
                element.Clear();
            }
        }

        #region IMatrix2D Member

        public abstract int DigitsAfterDecimalPoint { get; set; }

        public abstract double DisplayMin { get; set; }

        public abstract double DisplayMax { get; set; }

        #endregion

        #region IMatrix2D Member

        public NumericVector Row { get; protected set; }

        public NumericVector Column { get; protected set; }

        #endregion

        public IEnumerator GetEnumerator()
        {
            return this.matrices.GetEnumerator();
        }

        public override string Reference
        {
            get
            {
                return base.Reference;
            }
            set
            {
                // The base value is set first and then copied to each element present now;
                // elements added later are not updated by this setter.
                base.Reference = value;
                foreach (MatrixElement element in this.matrices)
                {
                    element.Reference = value;
                }
            }
        }

        #region implemente workaround for ScriptCode

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The script names map to themselves, except "Comment", which maps to
                // "Description".
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "Name");
                    commands.Add("Comment", "Description");
                    commands.Add("Unit", "Unit");
                    commands.Add("DisplayMin", "DisplayMin");
                    commands.Add("DisplayMax", "DisplayMax");
                    commands.Add("DigitsAfterDecimalPoint", "DigitsAfterDecimalPoint");
                    commandListInited = true;
                }

                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // No script code is produced for matrices; CommandToVBScriptCode below likewise
            // returns an empty string.
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            return string.Empty;
        }

        public override void DisposeWithStore()
        {
            // Forwards the call to each element in the list.
            foreach (MatrixElement element in this.matrices)
            {
                element.DisposeWithStore();
            }
        }

        #endregion
    }
}
