using System.IO;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// What the current user may do with a file or folder.
    /// </summary>
    public class UserFileAccessRights
    {
        private readonly string path;

        public UserFileAccessRights(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Whether the file can be opened for writing.
        /// </summary>
        public bool canWrite()
        {
            if (!File.Exists(path))
                return false;
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
                return false;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether files can be created in the folder.
        /// </summary>
        public bool canCreateFiles()
        {
            if (!Directory.Exists(path))
                return false;
            string probe = Path.Combine(path, Path.GetRandomFileName());
            try
            {
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
