namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the luminous intensity measurement physical unit.
    /// </summary>
    public enum LuminousIntensityUnits {

        /// <summary>
        /// Luminous intensity unit candela.
        /// </summary>
        Candela,
    }
}
