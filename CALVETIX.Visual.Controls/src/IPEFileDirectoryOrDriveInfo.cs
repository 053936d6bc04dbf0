using System;
using System.Drawing;
using System.IO;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A class that encapsulates a FileSystemInfo derived instance.
    /// It provides IPEFileDirectoryOrDriveInfo objects for fileInfo, directoryInfo and driveInfo objects.
    /// With the help of <see cref="Type"/> property, users can determine which object is provided.
    /// </summary>
    class IPEFileDirectoryOrDriveInfo
    {
        /// <summary>
        /// Each public constructor sets exactly one of these three fields, and every getter tests
        /// them in the order file, directory, drive. A null argument leaves all three null, so the
        /// instance then returns only empty or zero fallbacks and an Unknown type.
        /// </summary>
        readonly FileInfo fileInfo;
        readonly DirectoryInfo directoryInfo;
        readonly DriveInfo driveInfo;

        /// <summary>
        /// Leaves every field null; an instance built this way behaves like one that wraps nothing.
        /// </summary>
        IPEFileDirectoryOrDriveInfo()
        {

        }

        public IPEFileDirectoryOrDriveInfo(FileInfo fi)
        {
            this.fileInfo = fi;
        }

        public IPEFileDirectoryOrDriveInfo(DirectoryInfo di)
        {
            this.directoryInfo = di;
        }

        public IPEFileDirectoryOrDriveInfo(DriveInfo di)
        {
            this.driveInfo = di;
        }

        /// <summary>
        /// Gets a value indicating whether the current file or drive is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // Directories and drives both report false, even when they sit on read-only media.
                if (fileInfo == null)
                    return false; //directories
                return fileInfo.IsReadOnly;
            }

        }

        /// <summary>
        /// Gets the size, in bytes, of the current file or drive.
        /// </summary>
        public long Length
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.Length;
                // For a drive this is total capacity, not free space. Directories always report 0.
                if (driveInfo != null && driveInfo.IsReady)
                    return driveInfo.TotalSize;
                return 0;
            }
        }

        /// <summary>
        /// Gets <see cref="Length"/> property as a string value.
        /// </summary>
        public string LengthAsString
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.Length.ToString();
                if (driveInfo != null && driveInfo.IsReady)
                    return driveInfo.TotalSize.ToString();
                // Directories give an empty string rather than "0", so a size column stays blank
                // for them.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the name of the file/directory or drive label.
        /// </summary>
        public string Name
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.Name;
                if (directoryInfo != null)
                    return directoryInfo.Name;
                // Drives show a display label such as "System (C:)" rather than DriveInfo.Name. It
                // is empty if the lookup throws.
                if (driveInfo != null)
                    return DriveInfoHelper.GetDriveName(driveInfo);
                return String.Empty;
            }

            set
            {
                // Empty names are ignored. Drives, files that no longer exist and directories
                // without a Parent (roots) are never renamed.
                if (value.Length > 0)
                {
                    // Equals is ordinal and case-sensitive, so a change of case alone still
                    // reaches MoveTo.
                    if (Name.Equals(value))
                        return;

                    if (fileInfo != null)
                    {
                        if (fileInfo.Exists)
                        {
                            try
                            {
                                // A file in a root has a DirectoryName such as "C:\" that already
                                // ends in the separator. Elsewhere, for example "C:\Docs", one is
                                // added to give "C:\Docs\" + value.
                                String dName = fileInfo.DirectoryName;
                                if (!dName.EndsWith(new String(new Char[] { Path.DirectorySeparatorChar })))
                                    dName += Path.DirectorySeparatorChar;
                                // MoveTo repoints this FileInfo at the new path, so Name and
                                // FullName show the new name afterwards. Any exception, such as an
                                // existing target, is swallowed and the old name stays.
                                fileInfo.MoveTo(dName + value);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if ((directoryInfo != null) && (directoryInfo.Exists) && (directoryInfo.Parent != null))
                    {
                        try
                        {
                            string pName = directoryInfo.Parent.FullName;
                            if (!pName.EndsWith(new String(new Char[] { Path.DirectorySeparatorChar })))
                                pName += Path.DirectorySeparatorChar;
                            // As with files, failures are swallowed and the DirectoryInfo keeps
                            // its old path.
                            directoryInfo.MoveTo(pName + value);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets the <see cref="System.IO.FileAttributes"/> of the current file or directory.
        /// </summary>
        public FileAttributes Attributes
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.Attributes;
                if (directoryInfo != null)
                    return directoryInfo.Attributes;
                // Drives have no attributes here and return an empty flag set.
                return 0;
            }
        }

        /// <summary>
        /// Gets the creation time of the current file or directory.
        /// </summary>
        public DateTime CreationTime
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.CreationTime;
                if (directoryInfo != null)
                    return directoryInfo.CreationTime;
                // new DateTime(0) equals DateTime.MinValue and stands for "no date". Callers
                // should treat it as absent.
                return new DateTime(0); //no creation date for drives
            }
        }

        /// <summary>
        /// Gets the creation time, in coordinated universal time (UTC), of the current file or directory.
        /// </summary>
        public DateTime CreationTimeUtc
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.CreationTimeUtc;
                if (directoryInfo != null)
                    return directoryInfo.CreationTimeUtc;
                return new DateTime(0); //no creation date for drives
            }

        }

        /// <summary>
        /// Gets the string representing the extension part of the file.
        /// </summary>
        public string Extension
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.Extension;
                // Only files have an extension. A folder named "a.b" still returns "", which keeps
                // files and folders apart when grouping by extension.
                return ""; //working with directories (containing folders with their extensions)=> files/folders must be separated
            }

        }

        /// <summary>
        /// Gets the full path of the directory or file, or returns the <see cref="System.IO.DriveInfo.Name"/>.
        /// </summary>
        public virtual string FullName
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.FullName;
                if (directoryInfo != null)
                    return directoryInfo.FullName;
                // For drives this is the root path, for example "C:\", not the label that Name
                // returns.
                if (driveInfo != null)
                    return driveInfo.Name;
                return "";
            }
        }


        /// <summary>
        /// Gets the time the current file or folder or drive was last accessed.
        /// </summary>
        public DateTime LastAccessTime
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.LastAccessTime;

                // A zero file time means no value was recorded, so the getter falls back to the
                // last write time and then to the creation time. Files get no such fallback.
                if (directoryInfo != null)
                {
                    // only CreationTime is valide for Windows NT or lower
                    if (directoryInfo.LastAccessTime.ToFileTime() != 0) return directoryInfo.LastAccessTime;
                    if (directoryInfo.LastWriteTime.ToFileTime() != 0) return directoryInfo.LastWriteTime;
                    return directoryInfo.CreationTime;
                }

                return (new DateTime(0));
            }
        }

        /// <summary>
        /// Gets the time, in coordinated universal time (UTC), that the current file or directory was last accessed.
        /// </summary>
        public DateTime LastAccessTimeUtc
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.LastAccessTimeUtc;

                // Same fallback chain as LastAccessTime, compared in UTC.
                if (directoryInfo != null)
                {
                    // only CreationTime is valide for Windows NT or lower
                    if (directoryInfo.LastAccessTimeUtc.ToFileTimeUtc() != 0) return directoryInfo.LastAccessTimeUtc;
                    if (directoryInfo.LastWriteTimeUtc.ToFileTimeUtc() != 0) return directoryInfo.LastWriteTimeUtc;
                    return directoryInfo.CreationTimeUtc;
                }

                return (new DateTime(0));
            }
        }

        /// <summary>
        /// Gets the time when the current file or directory was last written to.
        /// </summary>
        public DateTime LastWriteTime
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.LastWriteTime;

                // Falls back to the creation time when no write time is recorded.
                if (directoryInfo != null)
                {
                    // only CreationTime is valide for Windows NT or lower
                    if (directoryInfo.LastWriteTime.ToFileTime() != 0) return directoryInfo.LastWriteTime;
                    return directoryInfo.CreationTime;
                }

                return (new DateTime(0));
            }
        }

        /// <summary>
        /// Gets the time, in coordinated universal time (UTC), when the current file or directory was last written to.
        /// </summary>
        public DateTime LastWriteTimeUtc
        {
            get
            {
                if (fileInfo != null)
                    return fileInfo.LastWriteTimeUtc;

                if (directoryInfo != null)
                {
                    // only CreationTime is valide for Windows NT or lower
                    if (directoryInfo.LastWriteTimeUtc.ToFileTimeUtc() != 0) return directoryInfo.LastWriteTimeUtc;
                    return directoryInfo.CreationTimeUtc;
                }

                return (new DateTime(0));
            }
        }

        /// <summary>
        /// Returns <see cref="FileSystemObjectType.File"/> if this instance contains <see cref="System.IO.FileInfo"/> or <see cref="FileSystemObjectType.Directory"/> if this instance contains <see cref="DirectoryInfo"/> or <see cref="DriveInfo.DriveType"/> if this instance contains <see cref="DriveInfo"/>.
        /// </summary>
        public FileSystemObjectType Type
        {
            get
            {
                if (fileInfo != null)
                    return FileSystemObjectType.File;
                if (directoryInfo != null)
                    return FileSystemObjectType.Directory;
                // The cast keeps DriveType's numeric value. FileSystemObjectType's drive members
                // must therefore use the same numbers as DriveType, and File, Directory and
                // Unknown must not share any of them.
                if (driveInfo != null)
                    return (FileSystemObjectType)driveInfo.DriveType;
                return FileSystemObjectType.Unknown;
            }
        }

        /// <summary>
        /// Gets an icon for the current file or directory.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get
            {
                // Any failure in the shell lookup yields null, and so do drives. Callers must
                // handle a missing image.
                try
                {
                    if (fileInfo != null)
                        return IconReader.GetFileIcon(fileInfo.FullName).ToBitmap();
                    // Every folder gets the same generic folder icon, whatever its contents.
                    if (directoryInfo != null)
                        return IconReader.GetFolderIcon().ToBitmap();
                }
                catch
                {
                }
                return null;
            }

        }


    }
}
