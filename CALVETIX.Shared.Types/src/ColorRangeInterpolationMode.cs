namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Color interpolation mode.
    /// </summary>
    public enum ColorRangeInterpolationMode {

        /// <summary>
        /// No color interpolation between the ranges.
        /// </summary>
        NoInterpolation,

        /// <summary>
        /// Red-Green-Blue color mode for interpolation.
        /// </summary>
        RgbInterpolation,

        /// <summary>
        /// Hue-Saturation-Brightness color mode for interpolation.
        /// </summary>
        HslInterpolation,

        /// <summary>
        /// Hue-Saturation-Brightness interpolation, before the ranges snap to it.
        /// </summary>
        HslGradientBeforeSnap,
    }
}
