namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the mass measurement physical unit.
    /// </summary>
    public enum MassUnits {

        /// <summary>
        /// Mass unit gram. 1 g = 0.001 kg
        /// </summary>
        Gram,

        /// <summary>
        /// Mass unit ton.
        /// </summary>
        Ton,
    }
}
