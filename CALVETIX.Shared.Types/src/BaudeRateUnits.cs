namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the Baude rate physical unit.
    /// </summary>
    public enum BaudeRateUnits {

        /// <summary>
        /// Physical unit Baud
        /// </summary>
        Baud,
    }
}
