namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Configuration priority.
    /// All plugins with the same priority get the same number.
    /// This priority defines the loading order of plugins in IPEmotion.
    /// </summary>
    public enum ConfigurationPriority
    {
        /// <summary>
        /// Values follow declaration order, High 0 up to NotUsed 3, so reordering changes them.
        /// </summary>
        High,
        Standard,
        Low,
        NotUsed
    }
}
