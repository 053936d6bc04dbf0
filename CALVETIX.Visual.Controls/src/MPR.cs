using System.Runtime.InteropServices;
using System.Text;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Native declarations of the Windows network library.
    /// </summary>
    class MPR
    {
        public const int NO_ERROR = 0;

        /// <summary>
        /// Gives the remote name of a mapped local drive ("Z:").
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        public static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);
    }
}
