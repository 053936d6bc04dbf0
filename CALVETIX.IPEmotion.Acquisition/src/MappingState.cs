namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Describes the state of mapping between slot configuration and hardware topography.
    /// </summary>
    public enum MappingState
    {
        /// <summary>
        /// Mapping status between slot configuration and hardware topography is not defined or 
        /// slot configuration is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Mapping to hardware topography is not possible.
        /// </summary>
        Unmappable,

        /// <summary>
        /// Slot configuration isidentical to hardware topography.
        /// </summary>
        Equal,

        /// <summary>
        /// Mapping to hardware topography will be changed after mapping has been checked.
        /// </summary>
        Mapped,

        /// <summary>
        /// No Mapping to hardware topography needed. Because slot configuration does not contain 
        /// all slots of hardware topography.
        /// </summary>
        Removed
    }
}
