using System;
using System.Text.RegularExpressions;

// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin version.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The indicator for a fixed version.
        /// </summary>
        public const string fixedVersionInfo = "=";

        #region properties
        /// <summary>
        /// True if the current instance is valid.
        /// </summary>
        public bool Valid
        {
            // Major stays -1 unless all four number groups parse, so it alone marks validity.
            get { return _versionMajor >= 0; }
        }

        /// <summary>
        /// Real version name.
        /// </summary>
        public string VersionName
        {
            get { return _versionName; }
        }

        /// <summary>
        /// Displays the plugin version.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Each part is zero-padded to at least two digits: 1, 2, 3 gives "V01.02.03";
                // build is omitted.
                return "V" + _versionMajor.ToString("D2") + "."
                            + _versionMinor.ToString("D2") + "."
                            + _versionPrivate.ToString("D2");
            }
        }

        /// <summary>
        /// Displays the plugin version.
        /// </summary>
        public string VersionInfo
        {
            get 
            {
                string version = _versionName;
                // Names containing "Release" lose their last dot-separated part, usually the
                // build, and keep a trailing "=" marker.
                if (_versionName.Contains("Release"))
                {
                    int pos = _versionName.LastIndexOf(".");
                    // Assumes at least one dot; LastIndexOf returning -1 would make Substring
                    // throw.
                    version = _versionName.Substring(0,pos);
                    if (_versionName.Substring(_versionName.Length - 1, 1) == PluginVersion.fixedVersionInfo)
                    {
                        version = version + PluginVersion.fixedVersionInfo;
                    }
                }
                return version;
            }
        }

        /// <summary>
        /// Version major identifier.
        /// </summary>
        public int VersionMajor
        {
            get { return _versionMajor;}
        }

        /// <summary>
        /// Version minor identifier.
        /// </summary>
        public int VersionMinor
        {
            get { return _versionMinor; }
        }

        /// <summary>
        /// Version private identifier.
        /// </summary>
        public int VersionPrivate
        {
            get { return _versionPrivate; }
        }

        /// <summary>
        /// Version build identifier. 
        /// </summary>
        public int VersionBuild
        {
            get { return _versionBuild; }
        }

        /// <summary>
        /// Version path, where this version is located.
        /// </summary>
        public string VersionPath
        {
            get { return _versionPath; }
        }

        /// <summary>
        /// True if the current instance is interpreted as auto version.
        /// </summary>
        public bool AutoVersion
        {
            get { return _autoVersion; }
        }
        #endregion

        #region members

        /// <summary>
        /// Real version name.
        /// </summary>
        private readonly string _versionName;

        /// <summary>
        /// Version major identifier.
        /// </summary>
        private readonly int _versionMajor = -1;

        /// <summary>
        /// Version minor identifier.
        /// </summary>
        private readonly int _versionMinor;

        /// <summary>
        /// Version private identifier.
        /// </summary>
        private readonly int _versionPrivate;
        
        /// <summary>
        /// Version build identifier.
        /// </summary>
        private readonly int _versionBuild;

        /// <summary>
        /// Path to MAL-files of this version.
        /// </summary>
        private readonly string _versionPath;

        /// <summary>
        /// If this indicates a fixed version the value should be false.
        /// In case of an auto version true is needed.
        /// </summary>
        private readonly bool _autoVersion;
        #endregion 
        
        #region constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="name">The version number as string.</param>
        /// <param name="path">The path to the associated MAL-files.</param>
        public PluginVersion(string name, string path)
        {
            _versionName = name;
			Regex rx = new Regex(@"\d{1,}");
            MatchCollection matches = rx.Matches(_versionName);

            // check, if version format is correct
            if (matches.Count != 4) { return; }

            // check individual digits
            if (!int.TryParse(matches[1].Value, out _versionMinor)) { return; }
            // TryParse writes zero on failure; an overlong digit run fails here and leaves the
            // instance invalid.
            if (!int.TryParse(matches[2].Value, out _versionPrivate)) { return; }
            if (!int.TryParse(matches[3].Value, out _versionBuild)) { return; }

            // minor is ok, also try to parse major
            if (!int.TryParse(matches[0].Value, out _versionMajor)) { return; }

            // The path and the trailing "=" fixed marker are set only for valid names.
            _versionPath = path;
            // The "=" suffix marks a fixed version and is what the copy constructor strips for the
            // auto entry.
            _versionName += fixedVersionInfo;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="name">The version number as string.</param>
        public PluginVersion(string name)
        {
            _versionName = name;
			Regex rx = new Regex(@"\d{1,}");
            MatchCollection matches = rx.Matches(_versionName);

            // check, if version format is correct
            if (matches.Count != 4) { return; }

            // check individual digits
            if (!int.TryParse(matches[1].Value, out _versionMinor)) { return; }
            if (!int.TryParse(matches[2].Value, out _versionPrivate)) { return; }
            if (!int.TryParse(matches[3].Value, out _versionBuild)) { return; }

            // minor is ok, also try to parse major
            if (!int.TryParse(matches[0].Value, out _versionMajor)) { return; }

            // Same as the path constructor but with no path, so VersionPath stays null.
            _versionName += fixedVersionInfo;
        }

        /// <summary>
        /// Initializes a new instance of this class regarding the auto version functionality.
        /// </summary>
        /// <param name="newestVersion">Newest version, which is used for the fixed version.</param>
        public PluginVersion(PluginVersion newestVersion)
        {
            // Removes every "=" from the name, turning the fixed name into the auto entry's name.
            _versionName = newestVersion._versionName.Replace(fixedVersionInfo, string.Empty);
            _versionMajor = newestVersion._versionMajor;
            _versionMinor = newestVersion._versionMinor;
            _versionPrivate = newestVersion._versionPrivate;
            _versionBuild = newestVersion._versionBuild;
            _versionPath = newestVersion._versionPath;
            // Shares the path of the source, so removing by path also removes this auto entry.
            _autoVersion = true;
        }
        #endregion
    }
}
