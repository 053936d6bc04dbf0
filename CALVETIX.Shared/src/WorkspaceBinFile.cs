/*
 * Reads a workspace XML file and turns it into version numbers and display strings, a template
 * settings folder, a working settings folder and a list of usable cultures. A SetWorkspaceFile
 * overload has to run first; before that the numbers are zero and every path property builds on
 * empty strings. Version parts start from the product version of the shared base library file and
 * are overridden by numeric values under Workspace/Version. The working folder starts out equal to
 * the template folder. It then moves to a command-line path or to a per-user folder, which is
 * seeded once by copying the template contents.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace CALVETIX.Shared
{
    /// <summary>
    /// Each SetWorkspaceFile call overwrites the fields it reads, and the culture list is cleared
    /// before it is refilled. Fields that a given load does not touch, such as instanceName,
    /// scrumRcAttribute and separatedSettings, keep their earlier values.
    /// </summary>
    public class WorkspaceBinFile
    {
        /// <summary>
        /// Folder name placed under the application-data and documents roots, e.g.
        /// "&lt;AppData&gt;\CALVETIX\".
        /// </summary>
        public const string COMPANY_NAME = "CALVETIX";
        /// <summary>
        /// These two file names are looked up in applicationDataPath; if either one exists, the
        /// template folder is not copied there again.
        /// </summary>
        private const string XML_FILE_SETTINGS = "Settings.xml";
        private const string XML_FILE_SETTINGS_RT = "SettingsRT.UI.xml";
        private const string NODE_NAME_VERSION = "Version";
        private const string NODE_NAME_VERSION_MAJOR = "major";
        private const string NODE_NAME_VERSION_MINOR = "minor";
        private const string NODE_NAME_VERSION_REVISION = "revision";
        private const string NODE_NAME_VERSION_BUILD = "build";
        private const string NODE_NAME_VERSION_YEAR = "year";
        private const string NODE_NAME_VERSION_EDITION = "edition";

        private const string NODE_NAME_NAME = "name";
        /// <summary>
        /// Selected from the document itself, so it must be the root element; without it
        /// SetWorkspaceFile returns right after loading.
        /// </summary>
        private const string NODE_NAME_WORKSPACE = "Workspace";

        /// <summary>
        /// XmlPath names the template folder, either rooted or relative to the application path.
        /// When XmlPath is absent, AllUsers picks the common or per-user AppData root.
        /// SettingsScope "perUser" moves the working folder.
        /// </summary>
        private const string NODE_NAME_XML_FILE_PATH = "XmlPath";
        private const string NODE_NAME_SETTINGS_SCOPE = "SettingsScope";
        private const string NODE_NAME_ALL_USERS = "AllUsers";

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

        private const string NODE_NAME_CULTURES = "Cultures";

        /// <summary>
        /// Read from each culture element; a missing or unparseable FontSize yields 0.
        /// </summary>
        private const string FONT_NAME_ATTRIBUTE = "FontName";
        private const string FONT_SIZE_ATTRIBUTE = "FontSize";

        private const string NODE_NAME_EXTRAS = "Extras";

        private const string NODE_NAME_TEST_DAYS = "testDays";

        private const string DIAGNOSTICS = "Diagnostics";

        /// <summary>
        /// Relative to applicationPath; WorkspaceFile joins the two by plain concatenation, so
        /// applicationPath needs a trailing separator.
        /// </summary>
        private string workspaceFileName = string.Empty;
        /// <summary>
        /// Can be preset through ApplicationName; a Version/name element in the workspace file
        /// replaces it, and a non-empty value becomes part of the derived folder names.
        /// </summary>
        protected string applicationName = string.Empty;
        protected string userDirectoryName = string.Empty;
        /// <summary>
        /// Filled only from the "&lt;name&gt;" suffix of a settings path, and shown in
        /// ApplicationTitle.
        /// </summary>
        protected string instanceName = string.Empty;
        protected int productVersionMajor;
        protected int productVersionMinor;
        protected int productVersionRevision;
        protected int productVersionBuild;
        protected string productVersionEdition;
        /// <summary>
        /// Raw attribute node from the edition element; it is null until an edition element
        /// carrying it has been read.
        /// </summary>
        protected System.Xml.XmlAttribute scrumRcAttribute;
        protected int productVersionYear;

        protected string productVersionName = string.Empty;

        protected string displayVersionName = string.Empty;

        protected string yearVersionName = string.Empty;

        /// <summary>
        /// Base folder for the workspace file, for relative paths resolved by GetPath, for
        /// TemplatePath and for the culture folders.
        /// </summary>
        protected string applicationPath = string.Empty;

        /// <summary>
        /// Template or source settings folder, always ending in a separator; it stays in place when
        /// the working folder is redirected.
        /// </summary>
        protected string xmlFilePath = string.Empty;

        /// <summary>
        /// Working settings folder used by SettingsFile, SettingsRtFile and
        /// GetApplicationDataDirectory. It equals xmlFilePath unless redirected, and is reset to it
        /// when seeding a redirected folder fails.
        /// </summary>
        protected string applicationDataPath = string.Empty;

        /// <summary>
        /// Set for SettingsScope "perUser" or for an explicit AllUsers false; it makes
        /// CompanyApplicationDataPath and CompanyUserDataPath use per-user roots.
        /// </summary>
        private bool separatedSettings;

        /// <summary>
        /// Rebuilt on every load; only cultures with a matching folder, or en-US, enter it.
        /// </summary>
        private List<CultureSettings> supportedCultures = new List<CultureSettings>();

        public string ApplicationName
        {
            get
            {
                return applicationName;
            }
            set
            {
                applicationName = value;
            }
        }

        public string ApplicationTitle
        {
            get
            {
                // Example: name "App" with instance "Lab" gives "App - Lab".
                if (string.IsNullOrEmpty(instanceName))
                {
                    return applicationName;
                }
                else
                {
                    return applicationName + " - " + instanceName;
                }
            }
        }

        public string ProductVersionName
        {
            get
            {
                return productVersionName;
            }
        }

        public int ProductVersionMajor
        {
            get
            {
                return productVersionMajor;
            }
        }

        public int ProductVersionMinor
        {
            get
            {
                return productVersionMinor;
            }
        }

        public string ProductVersionEdition
        {
            get
            {
                return productVersionEdition;
            }
        }

        public int ProductVersionBuild
        {
            get
            {
                return productVersionBuild;
            }
        }

        public int ProductVersionYear
        {
            get
            {
                return productVersionYear;
            }
        }

        public string DisplayVersionName
        {
            get
            {
                return displayVersionName;
            }
        }

        public string YearVersionName
        {
            get
            {
                return yearVersionName;
            }
        }

        public bool SeparatedSettings
        {
            get
            {
                return separatedSettings;
            }
        }

        /// <summary>
        /// Release means there is no edition text. This also holds before any load and when the
        /// workspace root is missing, because the edition is then null.
        /// </summary>
        public bool IsRelease()
        {
            return string.IsNullOrEmpty(productVersionEdition);
        }

        public bool IsScrumRc()
        {
            // The comparison is case-sensitive, so only the exact text "true" counts.
            return scrumRcAttribute != null && string.Compare(scrumRcAttribute.InnerText, "true") == 0;
        }

        public string ApplicationPath
        {
            get
            {
                return applicationPath;
            }
        }

        public string TemplatePath
        {
            get
            {
                // Built from the install folder, not from xmlFilePath: "C:\App\" gives
                // "C:\App\Template\".
                return applicationPath + NODE_NAME_TEMPLATE_DIRECTORY + Path.DirectorySeparatorChar;
            }
        }

        public string ApplicationDataPath
        {
            get
            {
                return applicationDataPath;
            }
        }

        public string XmlFilePath
        {
            get
            {
                return xmlFilePath;
            }
        }

        public List<string> SupportedCultures
        {
            get
            {
                // Returns a fresh list of names, so changing it does not alter the stored culture
                // settings.
                List<string> cultureNames = new List<string>();

                foreach (CultureSettings cultureSettings in supportedCultures)
                {
                    cultureNames.Add(cultureSettings.CultureName);
                }

                return cultureNames;
            }
        }

        internal List<CultureSettings> SupportedCultureSettings
        {
            get
            {
                return supportedCultures;
            }
        }

        public string WorkspaceFile
        {
            get
            {
                return applicationPath + workspaceFileName;
            }
        }

        public string WorkspaceFileName
        {
            get
            {
                return workspaceFileName;
            }
        }

        public string CompanyApplicationDataPath
        {
            get
            {
                // Uses the common (all users) root while settings are shared, and the per-user
                // roaming root once separatedSettings is set.
                return GetCompanyApplicationDataPath(!separatedSettings);
            }
        }

        public string CompanyApplicationDataPathAllUsers
        {
            get
            {
                return GetCompanyApplicationDataPath(true);
            }
        }

        /// <summary>
        /// Builds "&lt;root&gt;\CALVETIX\" and creates the folder. If the check or the creation
        /// throws, it falls back to the public documents folder (all users) or the personal
        /// documents folder, without the company subfolder. Either way the result ends with a
        /// separator.
        /// </summary>
        private string GetCompanyApplicationDataPath(bool allUsers)
        {
            string dataPath;
            if (allUsers)
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            else
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            // Special folder paths normally lack a trailing separator; adding one keeps the
            // concatenation that follows a valid child path.
            if (!dataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                dataPath += System.IO.Path.DirectorySeparatorChar;
            }
            dataPath += COMPANY_NAME;
            dataPath += System.IO.Path.DirectorySeparatorChar;
            try
            {
                if (!Directory.Exists(dataPath))
                {
                    Directory.CreateDirectory(dataPath);
                }
            }
            catch (Exception)
            {
                // The fallback roots are returned without the company folder, so callers append
                // their own names directly below them.
                if (allUsers)
                {
                    dataPath = GetWindowsPublicDocumentsFolderPath();
                }
                else
                {
                    dataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                if (!dataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    dataPath += System.IO.Path.DirectorySeparatorChar;
                }
            }
            return dataPath;
        }

        public string CompanyUserDataPath
        {
            get
            {
                // Unlike GetCompanyApplicationDataPath, this only builds the string and never
                // creates the folder. Shared settings point to public documents, separated ones to
                // the personal documents folder.
                string dataPath;
                if (!separatedSettings)
                {
                    dataPath = GetWindowsPublicDocumentsFolderPath();
                }
                else
                {
                    dataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                if (!dataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    dataPath += System.IO.Path.DirectorySeparatorChar;
                }
                dataPath += COMPANY_NAME;
                dataPath += System.IO.Path.DirectorySeparatorChar;
                return dataPath;
            }
        }

        public string UserDirectoryName
        {
            get
            {
                return userDirectoryName;
            }
            set
            {
                userDirectoryName = value;
            }
        }

        /// <summary>
        /// Uses the folder of the shared base library as application path, adding a trailing
        /// separator so WorkspaceFile can concatenate.
        /// </summary>
        public void SetWorkspaceFile(string fileName)
        {
            string appPath = CALVETIX.Shared.Base.AssemblyHelper.GetSharedBaseLibraryPath();
            if (!appPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                appPath += System.IO.Path.DirectorySeparatorChar;
            }
            SetWorkspaceFile(appPath, fileName, null);
        }

        /// <summary>
        /// appPath is taken unchanged; it needs a trailing separator because WorkspaceFile and
        /// GetPath concatenate without adding one.
        /// </summary>
        public void SetWorkspaceFile(string appPath, string fileName)
        {
            SetWorkspaceFile(appPath, fileName, null);
        }

        /// <summary>
        /// settingsPath may end in an instance suffix "&lt;name&gt;". That suffix is cut off and
        /// kept as instanceName, and the rest is passed on as the working settings folder.
        /// </summary>
        public void SetWorkspaceFileWithSettingsPath(string fileName, string settingsPath)
        {
            string appPath = CALVETIX.Shared.Base.AssemblyHelper.GetSharedBaseLibraryPath();
            if (!appPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                appPath += System.IO.Path.DirectorySeparatorChar;
            }
            if (!string.IsNullOrEmpty(settingsPath) && settingsPath.EndsWith(">"))
            { // the instance name is linked to the settings path
                // Example: in "D:\Cfg<Lab>" the '<' sits at index 6 and the length is 11, so the
                // name is Substring(7, 3) = "Lab" and the path becomes "D:\Cfg".
                int startIndex = settingsPath.LastIndexOf('<');
                instanceName = settingsPath.Substring(startIndex + 1, settingsPath.Length - startIndex - 2);
                settingsPath = settingsPath.Substring(0, startIndex);
            }
            SetWorkspaceFile(appPath, fileName, settingsPath);
        }

        /// <summary>
        /// The steps run in a fixed order. Version fields are read before the folder names are
        /// built, because the default folder name includes applicationName and productVersionName.
        /// The working folder is settled before cultures are read. Throws RuntimeException when the
        /// workspace file is missing, and XmlDocument.Load throws on malformed XML.
        /// </summary>
        public void SetWorkspaceFile(string appPath, string fileName, string settingsPath)
        {
            applicationPath = appPath;
            workspaceFileName = fileName;
            string wsFile = WorkspaceFile;
            if (!File.Exists(wsFile))
            {
                throw new CALVETIX.Shared.Base.ErrorHandling.RuntimeException
                {
                    Description = Properties.Resources.APPLICATION_FILE_MISSING,
                    Details = string.Format(Properties.Resources.FILE_FILE_NOT_EXISTING, wsFile)
                };
            }
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.Load(wsFile);
            // On the document this matches only a root element named Workspace; without one the
            // method returns, leaving every field except applicationPath and workspaceFileName as
            // it was.
            System.Xml.XmlNode workspaceNode = doc.SelectSingleNode(NODE_NAME_WORKSPACE);
            if (workspaceNode == null)
            {
                return;
            }
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(new FileInfo(Base.AssemblyHelper.GetSharedBaseLibraryFileName()).FullName);
            productVersionMajor = fileVersionInfo.ProductMajorPart;
            productVersionMinor = fileVersionInfo.ProductMinorPart;
            productVersionRevision = fileVersionInfo.ProductPrivatePart;
            productVersionBuild = fileVersionInfo.ProductBuildPart;

            // Reset so that a workspace without an edition element counts as a release.
            productVersionEdition = string.Empty;

            System.Xml.XmlNode versionNode = workspaceNode.SelectSingleNode(NODE_NAME_VERSION);
            // Each Version child replaces a default only when it is present and parses as int;
            // text such as "x" keeps the file-version value.
            if (versionNode != null)
            {
                System.Xml.XmlNode childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_MAJOR);
                if (childNode != null)
                {
                    int number;
                    if (int.TryParse(childNode.InnerText, out number))
                    {
                        productVersionMajor = number;
                    }
                }
                childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_MINOR);
                if (childNode != null)
                {
                    int number;
                    if (int.TryParse(childNode.InnerText, out number))
                    {
                        productVersionMinor = number;
                    }
                }
                childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_REVISION);
                if (childNode != null)
                {
                    int number;
                    if (int.TryParse(childNode.InnerText, out number))
                    {
                        productVersionRevision = number;
                    }
                }
                childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_BUILD);
                if (childNode != null)
                {
                    int number;
                    if (int.TryParse(childNode.InnerText, out number))
                    {
                        productVersionBuild = number;
                    }
                }
                childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_EDITION);
                if (childNode != null)
                {
                    // The edition text is taken verbatim and appears in displayVersionName and
                    // yearVersionName.
                    productVersionEdition = childNode.InnerText;

                    if (childNode.Attributes != null)
                    {
                        scrumRcAttribute = childNode.Attributes["scrumRc"];
                    }
                }
                // The year falls back to the current year when the element is missing or not
                // numeric.
                childNode = versionNode.SelectSingleNode(NODE_NAME_VERSION_YEAR);
                {
                    int number;
                    if (childNode != null && int.TryParse(childNode.InnerText, out number))
                    {
                        productVersionYear = number;
                    }
                    else
                    {
                        productVersionYear = DateTime.Now.Year;
                    }
                }

                // Version/name overrides ApplicationName, and with it the default folder names
                // built below.
                childNode = versionNode.SelectSingleNode(NODE_NAME_NAME);
                if (childNode != null)
                {
                    applicationName = childNode.InnerText;
                }
            }
            else
            {
                // Without a Version element the file-version parts stay and the year is the
                // current one.
                productVersionYear = DateTime.Now.Year;
            }
            // "00" pads to at least two digits: 3, 1 and 2 give "V03.01.02", while a value of 123
            // stays "123".
            productVersionName = "V" + productVersionMajor.ToString("00") + '.' + productVersionMinor.ToString("00") + '.' + productVersionRevision.ToString("00");

            if (productVersionEdition != string.Empty)
            {
                // With edition "Beta" and build 250 this reads "V03.01.02 Beta Build 0250".
                displayVersionName = "V" + productVersionMajor.ToString("00") + '.' + productVersionMinor.ToString("00") + '.' + productVersionRevision.ToString("00") + " " + productVersionEdition + " Build " + productVersionBuild.ToString("0000");
                // The release number in yearVersionName is minor + 1. Minor 1 with revision 2
                // gives "<year> R2.2", and with revision 0 just "<year> R2"; the year is padded to
                // four digits.
                if (productVersionRevision > 0)
                {
                    yearVersionName = productVersionYear.ToString("0000") + " R" + (productVersionMinor + 1) + '.' + productVersionRevision + " " + productVersionEdition + " Build " + productVersionBuild.ToString("0000");
                }
                else
                {
                    yearVersionName = productVersionYear.ToString("0000") + " R" + (productVersionMinor + 1) + " " + productVersionEdition + " Build " + productVersionBuild.ToString("0000");
                }
            }
            else
            {
                displayVersionName = "V" + productVersionMajor.ToString("00") + '.' + productVersionMinor.ToString("00") + '.' + productVersionRevision.ToString("00");
                if (productVersionRevision > 0)
                {
                    yearVersionName = productVersionYear.ToString("0000") + " R" + (productVersionMinor + 1) + '.' + productVersionRevision;
                }
                else
                {
                    yearVersionName = productVersionYear.ToString("0000") + " R" + (productVersionMinor + 1);
                }
            }

            string tempPath;
            // The XmlPath text is used as given and then resolved by GetPath, so a relative value
            // lands under applicationPath.
            System.Xml.XmlNode xmlFileNode = workspaceNode.SelectSingleNode(NODE_NAME_XML_FILE_PATH);
            if (xmlFileNode != null)
            {
                tempPath = xmlFileNode.InnerText;
            }
            else
            {
                xmlFileNode = workspaceNode.SelectSingleNode(NODE_NAME_ALL_USERS);
                // Convert.ToBoolean accepts only "true" or "false" (any case) and throws
                // FormatException otherwise; a missing AllUsers element selects the per-user
                // roaming root.
                if (xmlFileNode != null && Convert.ToBoolean(xmlFileNode.InnerText))
                {
                    tempPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                else
                {
                    tempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                }
                if (!tempPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    tempPath += System.IO.Path.DirectorySeparatorChar;
                }
                tempPath += COMPANY_NAME;
                tempPath += System.IO.Path.DirectorySeparatorChar;

                // Example default: "<AppData>\CALVETIX\App V03.01.02\". With an empty application
                // name the company folder itself is used.
                if (applicationName != string.Empty)
                {
                    tempPath += applicationName;
                    if (productVersionName != string.Empty)
                    {
                        tempPath += " ";
                        tempPath += productVersionName;
                    }
                    tempPath += System.IO.Path.DirectorySeparatorChar;
                }
            }
            // Both start at the resolved template folder; only applicationDataPath is redirected
            // below.
            xmlFilePath = applicationDataPath = GetPath(tempPath);
            if (!string.IsNullOrEmpty(settingsPath))
            { // the settings path has been set by reading from the command line input
                // A command-line path wins over SettingsScope and AllUsers, and leaves
                // separatedSettings untouched.
                applicationDataPath = settingsPath;
                if (!applicationDataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    applicationDataPath += System.IO.Path.DirectorySeparatorChar;
                }
            }
            else
            {
                xmlFileNode = workspaceNode.SelectSingleNode(NODE_NAME_SETTINGS_SCOPE);
                if (xmlFileNode != null)
                {
                    // Only "perUser" (any case) redirects; other values keep the working folder
                    // equal to the template folder. The per-user base may be the personal
                    // documents folder when the company folder cannot be created under AppData.
                    if (string.Compare(xmlFileNode.InnerText, "perUser", true) == 0)
                    {
                        separatedSettings = true;
                        applicationDataPath = GetCompanyApplicationDataPath(false);
                        if (applicationName != string.Empty)
                        {
                            applicationDataPath += applicationName;
                            if (productVersionName != string.Empty)
                            {
                                applicationDataPath += " ";
                                applicationDataPath += productVersionName;
                            }
                            applicationDataPath += System.IO.Path.DirectorySeparatorChar;
                        }
                    }
                }
                else
                {
                    // Without SettingsScope, an explicit AllUsers false marks settings as
                    // separated without moving the folder. Unless XmlPath was given, the template
                    // folder then already lies under the per-user root.
                    xmlFileNode = workspaceNode.SelectSingleNode(NODE_NAME_ALL_USERS);
                    if (xmlFileNode != null && !Convert.ToBoolean(xmlFileNode.InnerText))
                    {
                        separatedSettings = true;
                    }
                }
            }
            // Seeding happens only when the two folders differ (compared case-insensitively) and
            // the target holds neither settings file, so later loads keep existing user settings.
            // A thrown error falls back to the template folder. Errors inside CopyFilesAndFolders
            // are caught there, so they leave a partial copy and do not trigger this fallback.
            if (string.Compare(xmlFilePath, applicationDataPath, true) != 0 && !File.Exists(SettingsFile) && !File.Exists(SettingsRtFile))
            {
                try
                {
                    if (!Directory.Exists(applicationDataPath))
                    {
                        Directory.CreateDirectory(applicationDataPath);
                    }
                    CopyFilesAndFolders(new DirectoryInfo(xmlFilePath), applicationDataPath);
                }
                catch (Exception)
                {
                    this.applicationDataPath = xmlFilePath;
                }
            }
            supportedCultures.Clear();
            System.Xml.XmlNode culturesNode = workspaceNode.SelectSingleNode(NODE_NAME_CULTURES);
            if (culturesNode != null)
            {
                foreach (System.Xml.XmlNode cultureNode in culturesNode.SelectNodes(NODE_NAME_CULTURE))
                {
                    // A culture is accepted when a folder of that name exists under the
                    // application path, or, even without a folder, when it is en-US (any case).
                    if (Directory.Exists(ApplicationPath + cultureNode.InnerText) ||
                        (string.Compare(cultureNode.InnerText, "en-US", true) == 0))
                    {
                        string fontName = string.Empty;
                        // Attributes is non-null for element nodes, and GetNamedItem returns null
                        // when the attribute is absent.
                        System.Xml.XmlNode fontNameNode = cultureNode.Attributes.GetNamedItem(FONT_NAME_ATTRIBUTE);
                        if (fontNameNode != null)
                        {
                            fontName = fontNameNode.InnerText;
                        }
                        float fontSize = 0.0F;
                        fontNameNode = cultureNode.Attributes.GetNamedItem(FONT_SIZE_ATTRIBUTE);
                        // float.TryParse uses the current culture, so "9.5" may fail where the
                        // decimal separator is a comma; failure and absence both leave 0.
                        if (fontNameNode != null && !float.TryParse(fontNameNode.InnerText, out fontSize))
                        {
                            fontSize = 0.0F;
                        }
                        supportedCultures.Add(new CultureSettings(cultureNode.InnerText, fontName, fontSize));
                    }
                }
            }
        }

        /// <summary>
        /// Recursively copies every file, overwriting existing ones, and recreates subfolders.
        /// destinationPath must end with a separator because names are appended directly. Any
        /// exception stops the copy silently at that point.
        /// </summary>
        private static void CopyFilesAndFolders(DirectoryInfo sourceDir, string destinationPath)
        {
            try
            {
                foreach (FileInfo fileInfo in sourceDir.GetFiles("*.*"))
                {
                    File.Copy(fileInfo.FullName, destinationPath + fileInfo.Name, true);
                }
                foreach (DirectoryInfo subDirInfo in sourceDir.GetDirectories())
                {
                    string subDir = destinationPath + subDirInfo.Name + System.IO.Path.DirectorySeparatorChar;
                    if (!Directory.Exists(subDir))
                    {
                        Directory.CreateDirectory(subDir);
                    }
                    CopyFilesAndFolders(subDirInfo, subDir);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resolves tagName under the working settings folder and creates it, e.g. "Trace" gives
        /// "&lt;applicationDataPath&gt;Trace\". Returns an empty string when the path is
        /// unsupported or cannot be created.
        /// </summary>
        public string GetApplicationDataDirectory(string tagName)
        {
            string directoryPath = applicationDataPath + tagName;
            return GetDirectory(directoryPath);
        }

        /// <summary>
        /// Works like GetApplicationDataDirectory but under the template folder, which is also
        /// created if missing.
        /// </summary>
        public string GetTemplateDataDirectory(string tagName)
        {
            string directoryPath = xmlFilePath + tagName;
            return GetDirectory(directoryPath);
        }

        /// <summary>
        /// The match is exact and case-sensitive against the loaded names, so "en-us" is not found
        /// when the list holds "en-US".
        /// </summary>
        public bool IsCultureAvailable(string cultureName)
        {
            CultureSettings cultureSettings = GetCultureSettings(cultureName);
            return cultureSettings != null;
        }

        private CultureSettings GetCultureSettings(string cultureName)
        {
            foreach (CultureSettings cultureSettings in supportedCultures)
            {
                if (string.Compare(cultureSettings.CultureName, cultureName) == 0)
                {
                    return cultureSettings;
                }
            }
            return null;
        }

        private string GetDirectory(string path)
        {
            return GetDirectory(path, true);
        }

        /// <summary>
        /// GetFullPath serves only as a validity check, and its result is discarded; a
        /// NotSupportedException from it yields an empty string. Creation errors of any kind also
        /// yield an empty string, so callers must test for it.
        /// </summary>
        private string GetDirectory(string path, bool create)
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
        /// Relative paths, and the empty string, are joined to applicationPath and normalised, so
        /// "Data" with "C:\App\" gives "C:\App\Data\". Rooted paths only get the separator, so the
        /// result always ends with one.
        /// </summary>
        public string GetPath(string path)
        {
            if (!Path.IsPathRooted(path) || path == string.Empty)
            {
                path = Path.GetFullPath(applicationPath + path);
            }
            if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                path += System.IO.Path.DirectorySeparatorChar;
            }
            return path;
        }

        /// <summary>
        /// Follows the current applicationDataPath, so its value changes when SetWorkspaceFile
        /// redirects the working folder.
        /// </summary>
        public string SettingsFile
        {
            get
            {
                return applicationDataPath + XML_FILE_SETTINGS;
            }
        }

        public string SettingsRtFile
        {
            get
            {
                return applicationDataPath + XML_FILE_SETTINGS_RT;
            }
        }

        /// <summary>
        /// Shell call where nFolder takes a CSIDL value and pszPath receives the folder path.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, UInt32 dwFlags, [Out] System.Text.StringBuilder pszPath);

        /// <summary>
        /// The 260-character buffer matches MAX_PATH. The returned HRESULT is not checked, so
        /// callers get whatever text the buffer holds.
        /// </summary>
        public static string GetWindowsPublicDocumentsFolderPath()
        {
            var builder = new System.Text.StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, (int)Environment.SpecialFolder.CommonDocuments, IntPtr.Zero, 0, builder);//CSIDL_COMMON_DOCUMENTS;
            return builder.ToString();
        }
    }
}
