namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Additional Dimensions for some special Objects
    /// </summary>
    public enum ExtendedPhysicalDimension
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Classification, 1-dimensional
        /// </summary>
        Classification = 1,
        /// <summary>
        /// Classification, 2-dimensional
        /// </summary>
        Classification2D = 2,
        /// <summary>
        /// Fft
        /// </summary>
        Fft = 3,
        /// <summary>
        /// Overall level
        /// </summary>
        OverAllLevel = 4
    }
}
