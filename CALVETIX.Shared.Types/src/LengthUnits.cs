namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the length measurement physical unit.
    /// </summary>
    public enum LengthUnits {

        /// <summary>
        /// Metre
        /// </summary>
        Metre,

        /// <summary>
        /// Inch. 1 inch = 0,0254 metre
        /// </summary>
        Inch,

        /// <summary>
        /// Statute (US) mile.
        /// </summary>
        Mile,

        /// <summary>
        /// Foot. 1 foot = 0,3048 metre
        /// </summary>
        Foot,

        /// <summary>
        /// Implicit value 4; LengthUnits values are positional, so append new units only.
        /// </summary>
        NauticMile,
    }
}
