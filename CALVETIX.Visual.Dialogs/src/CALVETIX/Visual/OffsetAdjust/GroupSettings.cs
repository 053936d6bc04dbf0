namespace CALVETIX.Visual.OffsetAdjust
{
    /// <summary>
    /// Helper Class for Serialization of Group Settings and Adjusting Offset of Member Groups
    /// </summary>
    [System.Serializable]
    public class GroupSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupSettings"/> class.
        /// </summary>
        public GroupSettings() { }
    }
}
