namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the electric current physical unit.
    /// </summary>
    public enum CurrentUnits {

        /// <summary>
        /// Current unit ampere.
        /// </summary>
        Ampere,
    }
}
