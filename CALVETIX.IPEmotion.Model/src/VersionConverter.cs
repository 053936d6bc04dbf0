using System.ComponentModel;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Shows a version text ("00.00.00.0000") in the property grid, and builds the version number
    /// of a document from its major and minor number (major in bits 16..23, minor in bits 8..15).
    /// </summary>
    public class VersionConverter : StringConverter
    {
        public static int MakeIntVersion(string major, string minor)
        {
            return (int.Parse(major) << 16) | (int.Parse(minor) << 8);
        }
    }
}
