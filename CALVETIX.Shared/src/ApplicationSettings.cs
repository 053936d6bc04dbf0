/*
 * Keeps process-wide application settings in static state. A WorkspaceBinFile supplies product,
 * path and culture data, and a CommonSettings instance holds the editable tree of Settings.xml or
 * SettingsRT.UI.xml. Callers first choose the workspace file with a SetWorkspaceFile overload,
 * which also fixes whether RT settings are used. They then call Init, which loads the settings
 * file, resolves the user data root and the culture, and starts tracing and message logging. After
 * that, directory lookups combine XML overrides with defaults and create folders on demand, edits
 * raise the modified flag, and Exit writes the tree back only when that flag is set.
 */
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace CALVETIX.Shared
{
    public class ApplicationSettings
    {
        public const string COMPANY_NAME = "CALVETIX";
        private const string XML_FILE_SETTINGS = "Settings.xml";
        private const string XML_FILE_SETTINGS_RT = "SettingsRT.UI.xml";
        private const string NODE_NAME_USER_DATA_DIRECTORIES = "UserDataDirectories";
        private const string NODE_NAME_ROOT_DIRECTORY = "Root";
        public const string NODE_NAME_CONFIGURATION_DIRECTORY = "Configuration";
        public const string NODE_NAME_IMPORT_DIRECTORY = "Import";
        public const string NODE_NAME_EXPORT_DIRECTORY = "Export";
        public const string NODE_NAME_DATABASE_DIRECTORY = "Database";
        public const string NODE_NAME_TEMPLATE_DIRECTORY = "Template";
        public const string NODE_NAME_DEFAULT_SETTINGS_DIRECTORY = "DefaultSettings";
        public const string NODE_NAME_USER_SETTINGS_DIRECTORY = "UserSettings";
        public const string NODE_NAME_TRACE_DIRECTORY = "Trace";
        public const string NODE_NAME_SUPPORT_DIRECTORY = "Support";
        private const string NODE_NAME_HELP_DIRECTORY = "Help";
        public const string NODE_NAME_PROJECTTEMPLATE_DIRECTORY = "ProjectTemplate";
        private const string NODE_NAME_LANGUAGE_SETTINGS = "LanguageSettings";
        private const string NODE_NAME_CULTURE = "culture";
        private const string NODE_NAME_TRACE_SETTINGS = "TraceSettings";
        private const string NODE_NAME_TRACE_CATEGORY_FILTER = "categoryFilter";
        private const string NODE_NAME_EXTRAS = "Extras";
        private const string NODE_NAME_TEST_DAYS = "testDays";
        private const string DIAGNOSTICS = "Diagnostics";

        /// <summary>
        /// Used when TraceSettings has no categoryFilter node, or when its text is not valid
        /// hexadecimal.
        /// </summary>
        private const uint DEFAULT_TRACE_CATEGORY_FILTER = 3u;
        /// <summary>
        /// CSIDL value that SHGetFolderPath uses for the shared (public) documents folder.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 46;
        /// <summary>
        /// Buffer size in characters handed to SHGetFolderPath, which needs room for at least
        /// MAX_PATH characters.
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// Set by Init from the UserDataDirectories group. It stays null before Init or when the
        /// group is absent, and then every user data lookup falls back to userDirectoryPath.
        /// </summary>
        private static XmlNode userDirectoryNode;
        private static XmlNode languageNode;
        /// <summary>
        /// Set by the SetWorkspaceFile overloads. It switches SettingsFile to the RT file and maps
        /// the UserSettings folder to UserSettingsRT.
        /// </summary>
        private static bool useRtSettings;
        /// <summary>
        /// Raised by MakeEntry, MakeEntries and any DeleteEntry that removes something, and cleared
        /// by Exit after saving. It is protected so derived classes can flag changes as well.
        /// </summary>
        protected static bool modified;

        private static readonly CommonSettings commonSettings = new CommonSettings();
        /// <summary>
        /// Root of the default user data folders. After Init it ends with a separator and holds
        /// either the configured Root entry or the documents-folder default.
        /// </summary>
        private static string userDirectoryPath = string.Empty;
        private static string applicationCulture = string.Empty;
        /// <summary>
        /// Culture subfolder name chosen by MakeCultureAvailable. It can be Diagnostics, which
        /// never ends up as applicationCulture.
        /// </summary>
        private static string preferredSubFolder = string.Empty;
        /// <summary>
        /// Shared source of product, path and culture data for all members, so most of them only
        /// return useful values once a workspace file has been set.
        /// </summary>
        private static WorkspaceBinFile _workspace = new WorkspaceBinFile();

        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

        public ApplicationSettings()
        {
        }

        public static string ApplicationName
        {
            get { return _workspace.ApplicationName; }
            set { _workspace.ApplicationName = value; }
        }

        public static string UserDirectoryName
        {
            // Falls back to ApplicationName when the workspace has no user directory name, so Init
            // adds a subfolder under CALVETIX unless both names are empty.
            get
            {
                string name = _workspace.UserDirectoryName;
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }

                return ApplicationName;
            }
            set { _workspace.UserDirectoryName = value; }
        }

        public static string ApplicationTitle
        {
            get { return _workspace.ApplicationTitle; }
        }

        public static string ProductVersionName
        {
            get { return _workspace.ProductVersionName; }
        }

        public static int ProductVersionMajor
        {
            get { return _workspace.ProductVersionMajor; }
        }

        public static int ProductVersionMinor
        {
            get { return _workspace.ProductVersionMinor; }
        }

        public static string ProductVersionEdition
        {
            get { return _workspace.ProductVersionEdition; }
        }

        public static int ProductVersionBuild
        {
            get { return _workspace.ProductVersionBuild; }
        }

        public static int ProductVersionYear
        {
            get { return _workspace.ProductVersionYear; }
        }

        public static string DisplayVersionName
        {
            get { return _workspace.DisplayVersionName; }
        }

        public static string YearVersionName
        {
            get { return _workspace.YearVersionName; }
        }

        public static bool IsRelease()
        {
            return _workspace.IsRelease();
        }

        public static bool IsScrumRc()
        {
            return _workspace.IsScrumRc();
        }

        /// <summary>
        /// Counts days since the reference file was created, counting the creation day as day 1,
        /// against the Extras/testDays setting or defaultTestDays. Example: a file created 10 days
        /// and 3 hours ago gives elapsed.Days 10 and daysUsed 11, so with 60 days it has not
        /// expired; daysUsed 61 would expire.
        /// </summary>
        public static bool CheckBetaOrRcExpired(string referenceFile, out int daysUsed, out int daysTotal, int defaultTestDays = 60)
        {
            DateTime now = DateTime.Now;
            DateTime created = File.GetCreationTime(referenceFile);
            daysTotal = commonSettings.GetIntEntry(NODE_NAME_EXTRAS, NODE_NAME_TEST_DAYS, defaultTestDays);

            // A creation time in the future counts as expired, and daysUsed is set one past the
            // limit so callers see it as exceeded.
            if (now < created)
            {
                daysUsed = daysTotal + 1;
                return true;
            }

            TimeSpan elapsed = now - created;
            daysUsed = elapsed.Days + 1;
            return daysUsed > daysTotal;
        }

        public static string ApplicationPath
        {
            get { return _workspace.ApplicationPath; }
        }

        public static string TemplatePath
        {
            get { return _workspace.ApplicationPath + NODE_NAME_TEMPLATE_DIRECTORY + Path.DirectorySeparatorChar; }
        }

        public static string ApplicationDataPath
        {
            get { return _workspace.ApplicationDataPath; }
        }

        public static string ApplicationCulture
        {
            get { return applicationCulture; }
            // Accepts only cultures found in the workspace's supported culture settings; a value
            // equal to the current culture, or an unsupported one, is ignored without notice.
            set
            {
                if (applicationCulture == value)
                {
                    return;
                }

                if (!IsCultureAvailable(value))
                {
                    return;
                }

                // Only stores the choice and marks the settings modified. The applicationCulture
                // field keeps its current value until a later Init reads the saved entry back.
                MakeEntry(NODE_NAME_LANGUAGE_SETTINGS, NODE_NAME_CULTURE, value);
            }
        }

        public static string PreferredSubFolder
        {
            get { return preferredSubFolder; }
        }

        public static List<string> SupportedCultures
        {
            get { return _workspace.SupportedCultures; }
        }

        /// <summary>
        /// Maps a culture name to its localized language name from Resources, and returns an empty
        /// string for any other name. GetCultureFromLanguage performs the reverse mapping.
        /// </summary>
        public static string GetLanguageFromCulture(string culture)
        {
            switch (culture)
            {
                case "en-US":
                    return Resources.ENGLISH;
                case "de-DE":
                    return Resources.GERMAN;
                case "fr-FR":
                    return Resources.FRENCH;
                case "ja-JP":
                    return Resources.JAPANESE;
                case "zh-CHS":
                    return Resources.CHINESE_SIMPLIFIED;
                case "zh-CHT":
                    return Resources.CHINESE_TRADITIONAL;
                case "ko-KR":
                    return Resources.KOREAN;
                case "it-IT":
                    return Resources.ITALIAN;
                case "ru-RU":
                    return Resources.RUSSIAN;
                case "pt-BR":
                    return Resources.BRAZILIAN;
                case "es-ES":
                    return Resources.SPANISH;
                case "cs-CZ":
                    return Resources.CZECH;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses string.Compare, which is case-sensitive and culture-aware; text that matches none
        /// of the twelve language names yields an empty string.
        /// </summary>
        public static string GetCultureFromLanguage(string language)
        {
            if (string.Compare(language, Resources.ENGLISH) == 0)
            {
                return "en-US";
            }
            if (string.Compare(language, Resources.GERMAN) == 0)
            {
                return "de-DE";
            }
            if (string.Compare(language, Resources.FRENCH) == 0)
            {
                return "fr-FR";
            }
            if (string.Compare(language, Resources.JAPANESE) == 0)
            {
                return "ja-JP";
            }
            if (string.Compare(language, Resources.CHINESE_SIMPLIFIED) == 0)
            {
                return "zh-CHS";
            }
            if (string.Compare(language, Resources.CHINESE_TRADITIONAL) == 0)
            {
                return "zh-CHT";
            }
            if (string.Compare(language, Resources.KOREAN) == 0)
            {
                return "ko-KR";
            }
            if (string.Compare(language, Resources.ITALIAN) == 0)
            {
                return "it-IT";
            }
            if (string.Compare(language, Resources.RUSSIAN) == 0)
            {
                return "ru-RU";
            }
            if (string.Compare(language, Resources.BRAZILIAN) == 0)
            {
                return "pt-BR";
            }
            if (string.Compare(language, Resources.SPANISH) == 0)
            {
                return "es-ES";
            }
            if (string.Compare(language, Resources.CZECH) == 0)
            {
                return "cs-CZ";
            }

            return string.Empty;
        }

        public static string WorkspaceFile
        {
            get { return _workspace.WorkspaceFile; }
        }

        public static string CompanyApplicationDataPath
        {
            // With SeparatedSettings the per-user roaming folder is used; otherwise the
            // machine-wide folder is used.
            get { return GetCompanyApplicationDataPath(!_workspace.SeparatedSettings); }
        }

        public static string CompanyApplicationDataPathAllUsers
        {
            get { return GetCompanyApplicationDataPath(true); }
        }

        /// <summary>
        /// Builds ApplicationData or CommonApplicationData followed by CALVETIX and a separator,
        /// and creates that folder if it is missing. If any exception occurs, it returns the public
        /// documents folder (all users) or the personal documents folder instead, and that fallback
        /// carries no CALVETIX subfolder.
        /// </summary>
        private static string GetCompanyApplicationDataPath(bool allUsers)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string path = allUsers
                ? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!path.EndsWith(separator))
            {
                path += separator;
            }

            path += COMPANY_NAME + separator;

            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception)
            {
                path = allUsers
                    ? GetWindowsPublicDocumentsFolderPath()
                    : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (!path.EndsWith(separator))
                {
                    path += separator;
                }
            }

            return path;
        }

        /// <summary>
        /// Unlike CompanyApplicationDataPath, this path is only built and never created. Without
        /// SeparatedSettings it lies under the public documents folder; otherwise it lies under the
        /// user's own documents.
        /// </summary>
        public static string CompanyUserDataPath
        {
            get
            {
                string separator = Path.DirectorySeparatorChar.ToString();
                string path = !_workspace.SeparatedSettings
                    ? GetWindowsPublicDocumentsFolderPath()
                    : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (!path.EndsWith(separator))
                {
                    path += separator;
                }

                return path + COMPANY_NAME + separator;
            }
        }

        /// <summary>
        /// Tries Help with the current culture as a subfolder, but only if that folder exists.
        /// Otherwise it uses the first supported culture's subfolder without checking that it
        /// exists. It returns the plain Help folder when no culture is set or the workspace lists
        /// no cultures.
        /// </summary>
        public static string HelpPath
        {
            get
            {
                string separator = Path.DirectorySeparatorChar.ToString();
                string helpRoot = ApplicationPath + NODE_NAME_HELP_DIRECTORY + separator;

                if (string.IsNullOrEmpty(ApplicationCulture))
                {
                    return helpRoot;
                }

                string path = helpRoot + ApplicationCulture + separator;
                if (Directory.Exists(path))
                {
                    return path;
                }

                if (_workspace.SupportedCultureSettings.Count < 1)
                {
                    return helpRoot;
                }

                return helpRoot + _workspace.SupportedCultureSettings[0].CultureName + separator;
            }
        }

        /// <summary>
        /// Looks for the workspace file beside the shared base library, and makes sure the folder
        /// ends with a separator before delegating.
        /// </summary>
        public static void SetWorkspaceFile(string fileName, bool useRt = false)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string appPath = AssemblyHelper.GetSharedBaseLibraryPath();
            if (!appPath.EndsWith(separator))
            {
                appPath += separator;
            }

            SetWorkspaceFile(appPath, fileName, null, useRt);
        }

        public static void SetWorkspaceFile(string appPath, string fileName, bool useRt = false)
        {
            SetWorkspaceFile(appPath, fileName, null, useRt);
        }

        public static void SetWorkspaceFileWithSettingsPath(string fileName, string settingsPath, bool useRt = false)
        {
            // Must be set before Init, because SettingsFile and GetApplicationDataDirectory read
            // this flag when Init loads settings and starts logging.
            useRtSettings = useRt;
            _workspace.SetWorkspaceFileWithSettingsPath(fileName, settingsPath);
        }

        private static void SetWorkspaceFile(string appPath, string fileName, string settingsPath, bool useRt = false)
        {
            useRtSettings = useRt;
            _workspace.SetWorkspaceFile(appPath, fileName, settingsPath);
        }

        /// <summary>
        /// Does nothing until a workspace file name is set. A missing settings file is not an
        /// error: the user root, culture and trace filter then take their defaults.
        /// </summary>
        public static void Init()
        {
            if (string.IsNullOrEmpty(_workspace.WorkspaceFileName))
            {
                return;
            }

            uint categoryFilter = DEFAULT_TRACE_CATEGORY_FILTER;
            // Cleared so a culture from an earlier Init cannot survive when the file has no
            // culture entry. userDirectoryPath is not cleared, so a root set by an earlier Init is
            // kept.
            applicationCulture = string.Empty;

            if (File.Exists(SettingsFile))
            {
                commonSettings.Load(SettingsFile);
                if (commonSettings.SettingsRootNode != null)
                {
                    XmlNode node;

                    userDirectoryNode = commonSettings.SettingsRootNode.SelectSingleNode(NODE_NAME_USER_DATA_DIRECTORIES);
                    if (userDirectoryNode != null)
                    {
                        node = userDirectoryNode.SelectSingleNode(NODE_NAME_ROOT_DIRECTORY);
                        if (node != null)
                        {
                            userDirectoryPath = node.InnerText;
                        }
                    }

                    languageNode = commonSettings.SettingsRootNode.SelectSingleNode(NODE_NAME_LANGUAGE_SETTINGS);
                    if (languageNode != null)
                    {
                        node = languageNode.SelectSingleNode(NODE_NAME_CULTURE);
                        if (node != null)
                        {
                            applicationCulture = node.InnerText;
                        }
                    }

                    XmlNode traceNode = commonSettings.SettingsRootNode.SelectSingleNode(NODE_NAME_TRACE_SETTINGS);
                    if (traceNode != null)
                    {
                        node = traceNode.SelectSingleNode(NODE_NAME_TRACE_CATEGORY_FILTER);
                        // The filter is parsed as hex without a 0x prefix, so "1F" gives 31.
                        // TryParse writes 0 when it fails, which is why the default is restored
                        // here; a missing node leaves the default in place.
                        if (node != null && !uint.TryParse(node.InnerText, NumberStyles.AllowHexSpecifier, null, out categoryFilter))
                        {
                            categoryFilter = DEFAULT_TRACE_CATEGORY_FILTER;
                        }
                    }
                }
            }

            // Without a configured root, user data goes to <Public or My
            // Documents>\CALVETIX\<UserDirectoryName>\.
            if (userDirectoryPath == string.Empty)
            {
                string separator = Path.DirectorySeparatorChar.ToString();

                userDirectoryPath = !_workspace.SeparatedSettings
                    ? GetWindowsPublicDocumentsFolderPath()
                    : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (!userDirectoryPath.EndsWith(separator))
                {
                    userDirectoryPath += separator;
                }

                userDirectoryPath += COMPANY_NAME + separator;

                if (UserDirectoryName != string.Empty)
                {
                    userDirectoryPath += UserDirectoryName + separator;
                }
            }

            // Chosen from the thread culture's two-letter language only for the languages listed
            // here, and any Chinese variant maps to zh-CHS. Every other language, including
            // Spanish, Portuguese and Czech, gets en-US.
            if (applicationCulture == string.Empty)
            {
                switch (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToLower())
                {
                    case "de":
                        applicationCulture = "de-DE";
                        break;
                    case "fr":
                        applicationCulture = "fr-FR";
                        break;
                    case "ja":
                        applicationCulture = "ja-JP";
                        break;
                    case "zh":
                        applicationCulture = "zh-CHS";
                        break;
                    case "ko":
                        applicationCulture = "ko-KR";
                        break;
                    case "it":
                        applicationCulture = "it-IT";
                        break;
                    case "ru":
                        applicationCulture = "ru-RU";
                        break;
                    default:
                        applicationCulture = "en-US";
                        break;
                }
            }

            // Runs only after a culture has been picked. It replaces that culture with a supported
            // one when needed and sets PreferredSubFolder.
            MakeCultureAvailable();

            // Both logs go into application data folders, which GetApplicationDataDirectory
            // creates on demand, so logging works on a first run.
            IpeTrace.Init(GetApplicationDataDirectory(NODE_NAME_TRACE_DIRECTORY) + "Trace.log", categoryFilter);
            LogMessageHandler.Init(GetApplicationDataDirectory(NODE_NAME_DATABASE_DIRECTORY) + "MessageLog.txt", 5242880, 2);
        }

        public static string GetUserDataDirectory(string tagName)
        {
            return GetUserDataDirectory(tagName, true);
        }

        /// <summary>
        /// A child of UserDataDirectories named tagName takes priority; otherwise the folder is
        /// tagName under the user data root. Example: with root
        /// C:\Users\Public\Documents\CALVETIX\App\ and tag Export, the result is that root plus
        /// Export\. With create false the path is resolved but not created.
        /// </summary>
        public static string GetUserDataDirectory(string tagName, bool create)
        {
            string path = string.Empty;
            if (userDirectoryNode != null)
            {
                XmlNode node = userDirectoryNode.SelectSingleNode(tagName);
                if (node != null)
                {
                    path = node.InnerText;
                }
            }

            if (path == string.Empty)
            {
                path = userDirectoryPath + tagName;
            }

            return GetDirectory(path, create);
        }

        /// <summary>
        /// Same lookup as GetUserDataDirectory, but subDirectory is appended to whichever base is
        /// chosen, and the resulting folder is always created.
        /// </summary>
        public static string GetUserDataSubDirectory(string tagName, string subDirectory)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string path = string.Empty;
            if (userDirectoryNode != null)
            {
                XmlNode node = userDirectoryNode.SelectSingleNode(tagName);
                if (node != null)
                {
                    path = node.InnerText;
                    if (!path.EndsWith(separator))
                    {
                        path += separator;
                    }
                    path += subDirectory;
                }
            }

            if (path == string.Empty)
            {
                path = userDirectoryPath + tagName + separator + subDirectory;
            }

            return GetDirectory(path);
        }

        public static void SetUserDataDirectory(string tagName, string directory)
        {
            SetUserDataDirectory(tagName, directory, true);
        }

        /// <summary>
        /// Compares with the resolved path, which always ends with a separator. A directory given
        /// without one is therefore stored even when it names the same folder. The lookup itself
        /// creates the current folder when create is true.
        /// </summary>
        public static void SetUserDataDirectory(string tagName, string directory, bool create)
        {
            if (GetUserDataDirectory(tagName, create).Equals(directory))
            {
                return;
            }

            MakeEntry(NODE_NAME_USER_DATA_DIRECTORIES, tagName, directory);
        }

        /// <summary>
        /// Removing the override sends later lookups back to the default folder under the user data
        /// root.
        /// </summary>
        public static void ResetUserDataDirectory(string tagName)
        {
            DeleteEntry(NODE_NAME_USER_DATA_DIRECTORIES, tagName);
        }

        /// <summary>
        /// In RT mode the tag UserSettings becomes UserSettingsRT, which keeps RT user settings
        /// apart from the normal ones; every other tag is left unchanged.
        /// </summary>
        public static string GetApplicationDataDirectory(string tagName)
        {
            string path = ApplicationDataPath + tagName;
            if (useRtSettings && tagName == NODE_NAME_USER_SETTINGS_DIRECTORY)
            {
                path += "RT";
            }

            return GetDirectory(path);
        }

        /// <summary>
        /// Resolved under the workspace's XML file path and created when missing, the same way as
        /// the other directory lookups.
        /// </summary>
        public static string GetTemplateDataDirectory(string tagName)
        {
            return GetDirectory(_workspace.XmlFilePath + tagName);
        }

        public static bool IsCultureAvailable(string cultureName)
        {
            return GetCultureSettings(cultureName) != null;
        }

        private static CultureSettings GetCultureSettings(string cultureName)
        {
            foreach (CultureSettings settings in _workspace.SupportedCultureSettings)
            {
                if (string.Compare(settings.CultureName, cultureName) == 0)
                {
                    return settings;
                }
            }

            return null;
        }

        /// <summary>
        /// Has three outcomes. A supported culture is kept and also becomes the preferred
        /// subfolder. Diagnostics becomes the subfolder while the culture switches to the first
        /// supported one. Anything else sets both values to the first supported culture, or to
        /// empty when the workspace lists none.
        /// </summary>
        private static void MakeCultureAvailable()
        {
            foreach (CultureSettings settings in _workspace.SupportedCultureSettings)
            {
                if (string.Compare(settings.CultureName, applicationCulture) == 0)
                {
                    preferredSubFolder = applicationCulture;
                    return;
                }
            }

            if (string.Compare(DIAGNOSTICS, applicationCulture) == 0)
            {
                preferredSubFolder = applicationCulture;
                applicationCulture = _workspace.SupportedCultureSettings.Count > 0
                    ? _workspace.SupportedCultureSettings[0].CultureName
                    : string.Empty;
                return;
            }

            string fallback = _workspace.SupportedCultureSettings.Count > 0
                ? _workspace.SupportedCultureSettings[0].CultureName
                : string.Empty;
            preferredSubFolder = fallback;
            applicationCulture = fallback;
        }

        /// <summary>
        /// Returns true with Tahoma at size 8 when the current culture has no settings or defines
        /// no font of its own. Otherwise it returns false with that culture's font name and size.
        /// </summary>
        public static bool GetFontData(out string fontName, out float fontSize)
        {
            CultureSettings settings = GetCultureSettings(applicationCulture);
            if (settings == null || settings.UseDefaultFont)
            {
                fontName = "Tahoma";
                fontSize = 8f;
                return true;
            }

            fontName = settings.FontName;
            fontSize = settings.FontSize;
            return false;
        }

        private static string GetDirectory(string path)
        {
            return GetDirectory(path, true);
        }

        /// <summary>
        /// Path.GetFullPath only serves as a validity check here; its NotSupportedException, for
        /// example for a colon inside the path, produces an empty result. Any failure while
        /// creating the folder also returns an empty string, so callers get an empty string rather
        /// than an exception.
        /// </summary>
        private static string GetDirectory(string path, bool create)
        {
            try
            {
                Path.GetFullPath(path);
            }
            catch (NotSupportedException)
            {
                return string.Empty;
            }

            path = GetPath(path);

            if (create)
            {
                try
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                catch (FileNotFoundException)
                {
                    return string.Empty;
                }
                catch (DirectoryNotFoundException)
                {
                    return string.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }

            return path;
        }

        /// <summary>
        /// Relative paths and the empty path are resolved against ApplicationPath by string
        /// concatenation. The result always ends with a separator, so "Trace" becomes
        /// ApplicationPath followed by Trace and a separator.
        /// </summary>
        public static string GetPath(string path)
        {
            if (!Path.IsPathRooted(path) || path == string.Empty)
            {
                path = Path.GetFullPath(ApplicationPath + path);
            }

            string separator = Path.DirectorySeparatorChar.ToString();
            if (!path.EndsWith(separator))
            {
                path += separator;
            }

            return path;
        }

        /// <summary>
        /// Takes the first four runs of digits in order and ignores every other character; a
        /// missing run, or one too large for an int, becomes 0. Example: "V12.3b-7" gives 12, 3, 7
        /// and 0.
        /// </summary>
        public static void SplitVersionString(string versionName, out int versionMajor, out int versionMinor, out int versionRevision, out int versionBuild)
        {
            MatchCollection parts = Regex.Matches(versionName, "\\d{1,}");

            if (parts.Count < 1 || !int.TryParse(parts[0].Value, out versionMajor))
            {
                versionMajor = 0;
            }

            if (parts.Count < 2 || !int.TryParse(parts[1].Value, out versionMinor))
            {
                versionMinor = 0;
            }

            if (parts.Count < 3 || !int.TryParse(parts[2].Value, out versionRevision))
            {
                versionRevision = 0;
            }

            if (parts.Count < 4 || !int.TryParse(parts[3].Value, out versionBuild))
            {
                versionBuild = 0;
            }
        }

        /// <summary>
        /// Selection sort into a new array, highest version first, so null or one-element input is
        /// returned as it is. Example: {"1.2", "1.10", "0.9"} becomes {"1.10", "1.2", "0.9"},
        /// because parts compare as numbers: a minor of 10 beats 2. Among equal versions the lower
        /// index is taken first.
        /// </summary>
        public static string[] SortVersionStrings(string[] versionStrings)
        {
            if (versionStrings == null)
            {
                return null;
            }

            if (versionStrings.Length < 2)
            {
                return versionStrings;
            }

            string[] sorted = new string[versionStrings.Length];
            int count = 0;
            for (int pass = 0; pass < versionStrings.Length; pass++)
            {
                int highest = CompareVersionStrings(versionStrings[0], versionStrings[1]) >= 0 ? 0 : 1;

                for (int i = 2; i < versionStrings.Length; i++)
                {
                    if (CompareVersionStrings(versionStrings[i], versionStrings[highest]) > 0)
                    {
                        highest = i;
                    }
                }

                sorted[count++] = versionStrings[highest];
                // Replaces the chosen entry with the lowest possible version so later passes skip
                // it. As a result the caller's array ends up filled with this placeholder.
                versionStrings[highest] = "00.00.00.0000";
            }

            return sorted;
        }

        public static int CompareVersionStrings(string version1, string version2)
        {
            int major1, minor1, revision1, build1;
            SplitVersionString(version1, out major1, out minor1, out revision1, out build1);

            int major2, minor2, revision2, build2;
            SplitVersionString(version2, out major2, out minor2, out revision2, out build2);

            return CompareVersions(major1, minor1, revision1, build1, major2, minor2, revision2, build2);
        }

        public static int CompareVersions(int versionMajor1, int versionMinor1, int versionRevision1, int versionBuild1,
                                          int versionMajor2, int versionMinor2, int versionRevision2, int versionBuild2)
        {
            if (versionMajor1 < versionMajor2)
            {
                return -4;
            }
            if (versionMajor1 > versionMajor2)
            {
                return 4;
            }
            if (versionMinor1 < versionMinor2)
            {
                return -3;
            }
            if (versionMinor1 > versionMinor2)
            {
                return 3;
            }
            if (versionRevision1 < versionRevision2)
            {
                return -2;
            }
            if (versionRevision1 > versionRevision2)
            {
                return 2;
            }
            if (versionBuild1 < versionBuild2)
            {
                return -1;
            }
            if (versionBuild1 > versionBuild2)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Depends on useRtSettings, so it names a different file before and after a
        /// SetWorkspaceFile call with useRt set to true.
        /// </summary>
        public static string SettingsFile
        {
            get { return ApplicationDataPath + (useRtSettings ? XML_FILE_SETTINGS_RT : XML_FILE_SETTINGS); }
        }

        public static bool HasGroup(string groupName)
        {
            return commonSettings.HasGroup(groupName);
        }

        public static bool HaseEntry(string groupName, string tagName)
        {
            return commonSettings.HasEntry(groupName, tagName);
        }

        public static string GetEntry(string groupName, string tagName, string defaultValue)
        {
            return commonSettings.GetEntry(groupName, tagName, defaultValue);
        }

        /// <summary>
        /// Collects the inner text of every tagName element in the group, in document order; a
        /// missing group gives an empty list, never null.
        /// </summary>
        public static List<string> GetEntries(string groupName, string tagName)
        {
            List<string> entries = new List<string>();
            XmlNodeList nodes = commonSettings.GetSubGroups(groupName, tagName);
            if (nodes == null)
            {
                return entries;
            }

            foreach (XmlNode node in nodes)
            {
                entries.Add(node.InnerText);
            }

            return entries;
        }

        public static void MakeEntry(string groupName, string tagName, object entryValue)
        {
            commonSettings.MakeEntry(groupName, tagName, entryValue);
            modified = true;
        }

        /// <summary>
        /// Replaces all tagName children of the group with one element per list item, each holding
        /// that item's ToString text, in list order. The group is created first when it is missing.
        /// This always marks the settings modified, even for an empty list.
        /// </summary>
        public static void MakeEntries(string groupName, string tagName, List<object> entryList)
        {
            XmlNode groupNode = commonSettings.GetGroupNode(groupName);
            if (groupNode != null)
            {
                foreach (XmlNode node in commonSettings.GetSubGroups(groupNode, tagName))
                {
                    groupNode.RemoveChild(node);
                }
            }
            else
            {
                groupNode = commonSettings.MakeGroupNode(null, groupName);
            }

            foreach (object entry in entryList)
            {
                groupNode.AppendChild(groupNode.OwnerDocument.CreateNode(XmlNodeType.Element, tagName, string.Empty)).InnerText = entry.ToString();
            }

            modified = true;
        }

        /// <summary>
        /// Only removing an existing entry sets the modified flag, so deleting something absent
        /// does not cause a save.
        /// </summary>
        public static void DeleteEntry(string groupName, string tagName)
        {
            if (commonSettings.HasEntry(groupName, tagName))
            {
                commonSettings.DeleteEntry(groupName, tagName);
                modified = true;
            }
        }

        /// <summary>
        /// Edits made through this class reach disk only here, and they are written to whichever
        /// file SettingsFile names at the time of this call.
        /// </summary>
        public static void Exit()
        {
            if (modified)
            {
                commonSettings.Save(SettingsFile, 1);
                modified = false;
            }
        }

        /// <summary>
        /// Asks the shell for the public documents folder; callers add a trailing separator when
        /// the returned text lacks one.
        /// </summary>
        public static string GetWindowsPublicDocumentsFolderPath()
        {
            StringBuilder path = new StringBuilder(MAX_PATH);
            SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, 0u, path);
            return path.ToString();
        }
    }
}
