namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// An enumeration representing the different types of file system objects.
    /// </summary>
    internal enum FileSystemObjectType
    {
        /// <summary>
        /// Undefined type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The directory cannot be opened because no root directory exists.
        /// </summary>
        NoRootDirectory = 1,

        /// <summary>
        /// Disk that can be removed.
        /// </summary>
        Removable,

        /// <summary>
        /// Hard disk.
        /// </summary>
        Fixed,

        /// <summary>
        /// Network drive.
        /// </summary>
        Network,

        /// <summary>
        /// CD-ROM.
        /// </summary>
        CDRom,

        /// <summary>
        /// RAM disk.
        /// </summary>
        Ram,

        /// <summary>
        /// File.
        /// </summary>
        File = 10,

        /// <summary>
        /// Directory.
        /// </summary>
        Directory = 11,
    }
}
