using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using System.ComponentModel;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Implementation of a matrix, which is a single vector for the x values and several
    /// vectors for the y values, which all have the same sample positionsand are in the 
    /// same unit. (e.g. mm/s to calculate multiple paths). It is used to transfer this
    /// kind of information to the formula processing.
    /// </summary>
    public class Matrix : DataObject
    {
        #region members

        /// <summary>
        /// single vector for the x values
        /// </summary>
        protected INumericVector x = null;

        /// <summary>
        /// several vectors for the y values, which all have the same sample positions and are in the same unit
        /// </summary>
        protected List<INumericVector> vectors = new List<INumericVector>();

        #endregion

        #region construction / initialisation

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class.
        /// </summary>
        /// <param name="x">The server position vector.</param>
        /// <param name="signals">All signals will be rasterized to positions of x.</param>
        public Matrix(NumericVector x, List<Signal> signals)
        {
            // The same x instance is shared by the matrix and every wrapped signal, so all y
            // vectors index the one set of sample positions.
            this.x = x;

            foreach (var signal in signals)
            {
                // Each signal is wrapped rather than copied; its values are looked up at the
                // positions of x when read.
                vectors.Add(new IndirectIndexedSignal(x, signal));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class.
        /// </summary>
        /// <param name="x">The server position vector.</param>
        /// <param name="signals">All signals will be rasterized to positions of x.</param>
        /// <param name="round">Passed to the rasterization of each signal.</param>
        public Matrix(NumericVector x, List<Signal> signals, bool round)
        {
            this.x = x;

            foreach (var signal in signals)
            {
                // Same as the two-argument constructor, except that round is forwarded to every
                // wrapped signal.
                vectors.Add(new IndirectIndexedSignal(x, signal, round));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class.
        /// </summary>
        /// <param name="x">The server position vector.</param>
        /// <param name="vectors">The vectors, which use the positions of x.</param>
        public Matrix(NumericVector x, List<INumericVector> vectors)
        {
            this.x = x;

            // The vectors are copied into the matrix's own list, so later changes to the caller's
            // list do not affect it. The vectors themselves are not copied, and nothing here
            // checks that they use the positions of x.
            foreach (var vector in vectors)
            {
                this.vectors.Add(vector);
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Gets the single vector of x values. All vectors have to use these sample positions. 
        /// </summary>
        public INumericVector X
        {
            get
            {
                return x;
            }
        }

        /// <summary>
        /// Get list of vectors. They have all the same sample positions and are in the same unit.
        /// </summary>
        public List<INumericVector> Vectors
        {
            get { return vectors; }
        }

        /// <summary>
        /// Gets the count of the x vector, or 0 if there is none.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;

                // Count follows x only; the y vectors are not consulted, so a matrix without x
                // reports 0 even when vectors are present.
                if (X != null)
                {
                    count = X.Count;
                }
                return count;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Removes all data inside.
        /// </summary>
        public override void Clear()
        {
            // Clearing reaches into the shared vectors, so callers holding the same instances see
            // them emptied too.
            foreach (INumericVector vec in vectors)
            {
                vec.Clear();
            }

            // This throws a NullReferenceException when x is null, but only after the y vectors
            // have already been cleared.
            x.Clear();
        }

        public override string Reference
        {
            get
            {
                // The reference set on the matrix itself takes precedence over anything held by
                // the contained vectors.
                if (!string.IsNullOrEmpty(base.Reference))
                {
                    return base.Reference;
                }

                DataNode xNode = X as DataNode;
                if (xNode != null)
                {
                    if (!string.IsNullOrEmpty(xNode.Reference))
                    {
                        return xNode.Reference;
                    }
                }

                // This returns the first non-empty reference in list order; any later vectors with
                // a different reference are ignored.
                foreach (DataNode node in Vectors.OfType<DataNode>().Where(node => !string.IsNullOrEmpty(node.Reference)))
                {
                    return node.Reference;
                }

                return string.Empty;
            }

            set
            {
                //no change
                if (value == base.Reference)
                {
                    return;
                }

                string reference = value;
                if (string.IsNullOrEmpty(reference))
                {
                    //null and empty is handled the same
                    reference = string.Empty;
                }

                //change reference on self
                base.Reference = reference;

                //if existing, update sub nodes referenced
                DataNode xNode = X as DataNode;
                if (xNode != null)
                {
                    // Only sub nodes that already carry a reference are overwritten; vectors
                    // without one stay unreferenced.
                    if (!string.IsNullOrEmpty(xNode.Reference))
                    {
                        xNode.Reference = reference;
                    }
                }

                foreach (DataNode node in Vectors.OfType<DataNode>().Where(node => !string.IsNullOrEmpty(node.Reference)))
                {
                    node.Reference = reference;
                }
            }
        }
        
        /// <summary>
        /// Gets the known properties. A matrix has no specialized properties.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Callers must handle null here; this property does not return an empty
                // dictionary.
                return null;
            }
        }

        /// <summary>
        /// Convert object to special script code for the scripting engine to get known propertyes.
        /// </summary>
        /// <returns>
        /// Returns an empty string.
        /// </returns>
        public override string HierarchieToScriptCode()
        {
            string script = string.Empty;

            return script;
        }

        /// <summary>
        /// Converts the command to script code.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameter">The parameters. Can be null.</param>
        /// <param name="hier">The current hierarchie.</param>
        /// <returns>Returns an empty string.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string convert = string.Empty;

            return convert;
        }

        #endregion
    }
}
