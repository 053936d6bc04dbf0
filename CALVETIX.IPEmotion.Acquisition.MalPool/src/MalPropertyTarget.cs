using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Specifies the logical control scope for a property.
    /// </summary>
    [Flags]
    public enum MalPropertyTarget : uint
    {
        /// <summary>
        /// Property could show nothing within the user interface.
        /// </summary>
        Nothing = 0x0000,

        /// <summary>
        /// Property could be used inner the user interface.
        /// </summary>
        Internal = 0x0001,

        /// <summary>
        /// Property could be used external in the user interface.
        /// </summary>
        External = 0x0002,

        /// <summary>
        /// Property could be used everywhere in the user interface.
        /// </summary>
        All = 0xFFFFFFFF,
    }
}
