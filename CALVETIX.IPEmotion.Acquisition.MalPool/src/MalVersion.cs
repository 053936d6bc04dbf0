using System.Text.RegularExpressions;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Defines the MAL version
    /// </summary>
    public class MalVersion
    {
        #region const

        /// <summary>
        /// Fixed Version for default mal definition file (may not be overwritten)
        /// </summary>
        public const string fixedVersionInfo = "=";
        #endregion

        #region member data

        private readonly string versionName;
        /// <summary>
        /// -1 marks an invalid version. It is replaced only when parsing reaches the major number,
        /// which is parsed last, so Valid is true only if all four numbers parsed.
        /// </summary>
        private readonly int versionMajor = -1;
        private readonly int versionMinor;
        private readonly int versionPrivate;
        private readonly int versionBuild;

        private readonly string versionPath;

        private readonly bool autoVersion;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"> Name of version</param>
        /// <param name="path"> Path to description</param>
        public MalVersion(string name, string path)
        {
            versionName = name;

            MatchCollection mc = Regex.Matches(versionName, @"\d{1,}");
            if (mc.Count != 4) return;
            if (!int.TryParse(mc[1].Value, out versionMinor)) return;
            if (!int.TryParse(mc[2].Value, out versionPrivate)) return;
            if (!int.TryParse(mc[3].Value, out versionBuild)) return;
            // The major number is parsed last on purpose. An early return above leaves it at -1,
            // so a partly parsed name stays invalid.
            if (!int.TryParse(mc[0].Value, out versionMajor)) return;

            versionPath = path;
            // A valid parsed name gets the fixed marker appended. The copy constructor and
            // VersionInfo rely on this marker.
            versionName += fixedVersionInfo;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"> Name of version</param>
        public MalVersion(string name)
        {
            versionName = name;

            MatchCollection mc = Regex.Matches(versionName, @"\d{1,}");
            if (mc.Count != 4) return;
            if (!int.TryParse(mc[1].Value, out versionMinor)) return;
            if (!int.TryParse(mc[2].Value, out versionPrivate)) return;
            if (!int.TryParse(mc[3].Value, out versionBuild)) return;
            if (!int.TryParse(mc[0].Value, out versionMajor)) return;
            versionName += fixedVersionInfo;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newestVersion">Use this newest version to create an automated version</param>
        public MalVersion(MalVersion newestVersion)
        {
            // An automatic version is a copy of the newest one with the fixed marker removed. That
            // allows it to be overwritten by an actual version.
            versionName = newestVersion.versionName.Replace(fixedVersionInfo, string.Empty);
            versionMajor = newestVersion.versionMajor;
            versionMinor = newestVersion.versionMinor;
            versionPrivate = newestVersion.versionPrivate;
            versionBuild = newestVersion.versionBuild;
            versionPath = newestVersion.versionPath;
            autoVersion = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// property indicating whether version is valid
        /// </summary>
        public bool Valid
        {
            get
            {
                return versionMajor >= 0;
            }
        }

        /// <summary>
        /// Name of version
        /// </summary>
        public string VersionName
        {
            get
            {
                return versionName;
            }
        }

        /// <summary>
        /// Formatted version string
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Only three parts are shown, each padded to two digits. For example, 2, 3 and 1
                // display as "V02.03.01". The build number is omitted.
                return string.Format("V{0:D2}.{1:D2}.{2:D2}", versionMajor, versionMinor, versionPrivate);
            }
        }

        /// <summary>
        /// Formatted description text containing the version description
        /// </summary>
        public string VersionInfo
        {
            get
            {
                string info = versionName;
                if (versionName.Contains("Release"))
                {
                    // For release names, the text after the last dot is cut off. The fixed marker
                    // is appended again if the name ended with it. A "Release" name with no dot
                    // makes LastIndexOf return -1, and Substring then throws.
                    info = versionName.Substring(0, versionName.LastIndexOf("."));
                    if (versionName.Substring(versionName.Length - 1, 1) == fixedVersionInfo)
                    {
                        info += fixedVersionInfo;
                    }
                }
                return info;
            }
        }

        /// <summary>
        /// Version number of the major "release" version
        /// </summary>
        public int VersionMajor
        {
            get
            {
                return versionMajor;
            }
        }

        /// <summary>
        /// Version number of the minor "release" version
        /// </summary>
        public int VersionMinor
        {
            get
            {
                return versionMinor;
            }
        }

        /// <summary>
        /// Version number of the intermediate version
        /// </summary>
        public int VersionPrivate
        {
            get
            {
                return versionPrivate;
            }
        }

        /// <summary>
        /// Version number of the build version
        /// </summary>
        public int VersionBuild
        {
            get
            {
                return versionBuild;
            }
        }

        /// <summary>
        /// Subpath for given version name
        /// </summary>
        public string VersionPath
        {
            get
            {
                return versionPath;
            }
        }

        /// <summary>
        /// Property to check if version is automatic created
        /// Automatic created version may be overwritten by actual version
        /// </summary>
        public bool AutoVersion
        {
            get
            {
                return autoVersion;
            }
        }
        #endregion
    }
}
