namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of different alignment modes.
    /// </summary>
    public enum AlignmentModes
    {
        /// <summary>
        /// Alignment to a invidual grid.
        /// </summary>
        GRID,

        /// <summary>
        /// Alignment to other control elements.
        /// </summary>
        ELEMENT,

        /// <summary>
        /// Unrestricted alignment.
        /// </summary>
        FREE
    }
}
