using System;

namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Groups by tens: 0 to 1 numeric, 10 to 11 verbal, 20 to 21 time.
    /// </summary>
    public enum TransformationMode {

        FactorOffset = 0,

        InterpolationTable = 1,

        VerbalTable = 10,

        VerbalTableRange = 11,

        TimeSpan = 20,

        TimeAbsolute = 21,

        /// <summary>
        /// No mode set yet (the start value of an imported verbal table).
        /// </summary>
        Unkown = -1,

        /// <summary>
        /// Numeric: the raw value taken as integer.
        /// </summary>
        Integer = 2,

        /// <summary>
        /// Sensor characteristics of a device plug-in: none, a free assignment, a polynomial
        /// approximation or a logarithmic interpolation.
        /// </summary>
        None,

        FreeAssignment,

        PolynomeApproximation,

        LogrithmicInterpolation,
    }
}
