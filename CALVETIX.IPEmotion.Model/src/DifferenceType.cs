namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Parameter difference types.
    /// </summary>
    public enum DifferenceType
    {
        /// <summary>
        /// Parameter was removed.
        /// </summary>
        Removed,

        /// <summary>
        /// Parameter was added.
        /// </summary>
        Added,

        /// <summary>
        /// Parameter was changed.
        /// </summary>
        ParameterChange
    }
}
