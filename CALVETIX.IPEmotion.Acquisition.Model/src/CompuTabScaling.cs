/*
 * Holds a scaling table as double-to-double pairs kept sorted by key through the inherited
 * SortedDictionary, together with Factor, Offset and DefaultText values. Its transformation mode
 * is fixed to an interpolation table.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// This class represents a compu tab scaling (sorted dictionary) inside of an FVarScaling object.
    /// </summary>
    public class CompuTabScaling : SortedDictionary<double, double>, CALVETIX.Acquisition.Model.ICompuTabScaling
    {
        #region constructors
        /// <summary>
        /// Creates a new compu tab scaling object.
        /// </summary>
        public CompuTabScaling()
        {
            // A new table starts with Factor 1, Offset 0 and a null DefaultText until callers set
            // them.
            Factor = 1;
            Offset = 0;
            DefaultText = null;
        }
        #endregion

        #region properties

        public TransformationMode TransformationMode
        {
            get
            {
                return (TransformationMode.InterpolationTable);
            }

            set
            {
                // Any mode other than InterpolationTable throws ApplicationException. Assigning
                // InterpolationTable stores nothing, because the getter always returns that
                // constant.
                if (value != TransformationMode.InterpolationTable)
                {
                    throw new System.ApplicationException("Unsupported transformation mode for CompuTabScaling");
                }
            }
        }

        public double Factor
        {
            get;
            set;
        }

        public double Offset
        {
            get;
            set;
        }

        public string DefaultText
        {
            get;
            set;
        }
        #endregion
    }
}
