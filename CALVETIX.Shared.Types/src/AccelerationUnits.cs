namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the accelaration physical unit
    /// </summary>
    public enum AccelerationUnits {

        /// <summary>
        /// m/s2 physical unit.
        /// </summary>
        MetrePerSquareSecond,

        /// <summary>
        /// Earts's gravity. 1 g = 9.806 m/s2
        /// </summary>
        GForce,
    }
}
