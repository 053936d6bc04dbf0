/*
 * Holds a lookup table as a key-sorted map from double to double, together with Factor, Offset and
 * DefaultText. The constructor sets Factor to 1, Offset to 0 and DefaultText to null. The only
 * transformation mode accepted is InterpolationTable.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Because the base is SortedDictionary, enumeration always yields keys in ascending order, and
    /// Add with a key already present throws ArgumentException.
    /// </summary>
    internal class CompuTabScaling : SortedDictionary<double, double>, ICompuTabScaling
    {        
        public CompuTabScaling()
            : base()
        {
            DefaultText = null;
            Factor = 1;
            Offset = 0;
        }

        public TransformationMode TransformationMode
        {
            get
            {
                return TransformationMode.InterpolationTable;
            }
            set
            {
                // Any mode other than InterpolationTable throws, so the getter can always return InterpolationTable.
                if (value != TransformationMode.InterpolationTable)
                {
                    // The message text is read from the project resources, so it follows the
                    // resource culture.
                    throw new ApplicationException(Properties.Resources.ERROR_UNSUPPORTED_COMPU_TAB_MODE);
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

    }
}
