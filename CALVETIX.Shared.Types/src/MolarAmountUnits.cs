namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the molar amount measurement physical unit.
    /// </summary>
    public enum MolarAmountUnits {

        /// <summary>
        /// Molarity (substance concentration) unit mol. 1 M = 1mol/l
        /// </summary>
        Mol,
    }
}
