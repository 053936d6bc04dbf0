namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the detection value mode.
    /// </summary>
    public enum NoValueType {

        /// <summary>
        /// FullScaleNegative is 0, the default.
        /// </summary>
        FullScaleNegative,

        Thero,

        FullScalePositive,

        NaN,

        Free,

        UNKNOWN,
    }
}
