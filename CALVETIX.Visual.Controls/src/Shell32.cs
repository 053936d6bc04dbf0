/*
 * Declares the Windows shell function SHGetFileInfo, the SHFILEINFO structure it fills and flags
 * for it, so callers can get the icon of a file or folder.
 */
using System;
using System.Runtime.InteropServices;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Native declarations of the Windows shell library.
    /// </summary>
    class Shell32
    {
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        /// <summary>
        /// This attribute goes into dwFileAttributes, not uFlags, though its value equals
        /// SHGFI_USEFILEATTRIBUTES; with that flag set, the path need not exist.
        /// </summary>
        public const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// These fixed lengths must match the native structure's inline character arrays, or
            /// later fields would be read at the wrong offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Gives the icon (and names) of a file or folder.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
