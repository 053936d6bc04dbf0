/*
 * Produces small shell icons as managed Icon objects, one picked by a file name's type and one
 * generic folder icon. SHGFI_USEFILEATTRIBUTES lets the shell choose from the name and attribute
 * flags alone, so the path need not exist.
 */
using System.Drawing;
using System.Runtime.InteropServices;


namespace CALVETIX.Visual.Controls
{
    class IconReader
    {
        public static Icon GetFileIcon(string name)
        {
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            Shell32.SHGetFileInfo(name, 
                128, 
                ref shfi, 
                (uint)Marshal.SizeOf(shfi), 
                Shell32.SHGFI_ICON | Shell32.SHGFI_SMALLICON | Shell32.SHGFI_USEFILEATTRIBUTES);
            // The order matters: the clone must be taken while the shell's handle is still valid,
            // because DestroyIcon frees that handle on the next line.
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();

            User32.DestroyIcon(shfi.hIcon);
            return icon;
        }

        public static Icon GetFolderIcon()
        {
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            Shell32.SHGetFileInfo(null, 
                Shell32.FILE_ATTRIBUTE_DIRECTORY, 
                ref shfi, 
                (uint)Marshal.SizeOf(shfi), 
                Shell32.SHGFI_ICON | Shell32.SHGFI_SMALLICON | Shell32.SHGFI_USEFILEATTRIBUTES);

            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();

            User32.DestroyIcon(shfi.hIcon);
            return icon;
        }
    }
}
