/*
 * Holds the description of one acquisition plug-in. Its header values live as keyed parameters of
 * the base object, while its templates, UI tabs, options and configuration assembly are kept in
 * fields. Loading runs SetSource, then ReadUiTemplates if UI tabs are wanted, then ReadTemplates,
 * which reads the *.IMT files of the plug-in and its sub-plug-ins, lets Init pick the
 * configuration template as main template and, on request, loads the configuration DLL through
 * BuildRuntimeData and the saved options through LoadOptions. SetOption is accepted only while
 * CallOptionFunction is running the option extension created from that DLL. Editing methods add or
 * remove templates, UI tabs and columns and set Modified, and SaveAll writes everything back as
 * XML files, optionally packed into a password-protected archive whose password, like the type id
 * checksum, comes from static helpers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;

using Ionic.Zip;
using Ionic.Zlib;

using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.License;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

using IpeSettings = CALVETIX.IPEmotion.Base.Settings;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Repräsentiert die Beschreibung eines MAL. Dies umfaßt primär die TemplateList.
    /// Die Beschreibung wird aus XML-Dateien gelesen und beim Speichern umgekehrt wieder in
    /// XML-Dateien geschrieben. 
    /// MAL's werden ähnlich wie XSD's geladen: es existiert ein Root-Template, welches die
    /// TemplateOrderList enthält.
    /// </summary>
    public class MalDescription : MalPoolObjectWithType, IMalDescriptionEx, IMalDescription, IMalNodeUiCondition, IMalAssemblyOwner
    {
        /// <summary>
        /// Model version passed to every XmlModelReader and XmlModelWriter in this class, for the
        /// description, templates, UI tabs and option settings alike.
        /// </summary>
        public const int ModelVersion = 1;

        /// <summary>
        /// Keys under which the description stores its values in the inherited parameter list; the
        /// properties below read them with GetValue and a default, so a missing key yields that
        /// default instead of an error, and write them with ChangeValue, SetOrAddValue or
        /// RemoveValue.
        /// </summary>
        public const string PARAMETER_MAL_DEFINITION   = "malDefinition";
        public const string PARAMETER_MANUFACTURER     = "manufacturer";
        public const string PARAMETER_SYMBOL           = "symbol";
        public const string PARAMETER_CAPTION          = "caption";
        public const string PARAMETER_DESCRIPTION      = "description";
        public const string PARAMETER_HINT             = "hint";
        public const string PARAMETER_VERSION          = "version";
        public const string PARAMETER_VERSION_MODEL    = "versionModel";
        public const string PARAMETER_CODE_NAMESPACE   = "codeNamespace";
        public const string PARAMETER_CONFIGURATION_NAMESPACE = "configurationNamespace";
        public const string PARAMETER_ACQUISITION_FILE = "acquisitionFile";
        public const string PARAMETER_CONFIGURATION_FILE = "configurationFile";
        public const string PARAMETER_WATCHDOG_TIMEOUT = "watchdogTimeout";
        public const string PARAMETER_HELP_FILE        = "helpFile";
        public const string PARAMETER_OPTION_CLASS     = "optionClass";
        public const string PARAMETER_LICENSE_ID       = "licenseId";       //!!v7
        public const string PARAMETER_LICENSE_INFO     = "licenseInfo";     //!!v7
        public const string PARAMETER_CAN_MAP          = "canMap";          //!!v7

        /// <summary>
        /// Definition level used when MalDefinition has no stored value, and the value SaveAll
        /// stamps before writing; HelpFileWithPath picks its default file name by comparing the
        /// definition with 10.
        /// </summary>
        public const int currentMalDefinition = 26;

        /// <summary>
        /// VersionInfo keeps a trailing onePlugInOnlyChar when it trims a version name;
        /// IsValidMalTypeId compares the last two hex digits of the manufacturer part with
        /// onePlugInOnly and, on a match, demands onePlugInOnlyProductTypeId as product part.
        /// </summary>
        public const string onePlugInOnlyChar = "=";
        public const string onePlugInOnly = "61";
        public const string onePlugInOnlyProductTypeString = "MOTION  ";
        public const string onePlugInOnlyProductTypeId = "4D4F-54494F4E2020";

        /// <summary>
        /// Minimaler Watchdog_timeout [ms].
        /// </summary>
        public const int minWatchdogTimeout = 1000;

        /// <summary>
        /// Default Watchdog_timeout [ms].
        /// </summary>
        public const int defaultWatchdogTimeout = 5000;

        /// <summary>
        /// Maximaler Watchdog_timeout [ms].
        /// </summary>
        public const int maxWatchdogTimeout = 60000;

        /// <summary>
        /// Default LicenseId
        /// </summary>
        public const uint defaultLicenseId = 0;

        /// <summary>
        /// Liste der Templates.
        /// </summary>
        private List<MalTemplate> malTemplateList;

        /// <summary>
        /// Liste der MAL-Guis.
        /// </summary>
        private List<MalUiTab> malUiList;

        /// <summary>
        /// Class list handed to sub-plug-ins in ReadTemplates and used by BuildRuntimeData during
        /// loading; only SetSource assigns it.
        /// </summary>
        private MalClassList malClassList;

        /// <summary>
        /// Directory whose *.IMT files ReadTemplates reads for the description itself; only
        /// SetSource assigns it, so it is null until then.
        /// </summary>
        protected DirectoryInfo directoryInfo;

        /// <summary>
        /// Zeigt an, ob das Objekt mit CreateDataObject() im Project-File erzeugt wurde.
        /// Dies ist notwendig, weil das Objekt dann in der Project-Liste eine Checkbox 
        /// erhält.
        /// </summary>
        public bool Created { get; set; }

        #region model parameters

        /// <summary>
        /// Typ des MAL's. Gibt an, welche Elemente angezeigt bzw. akzeptiert werden.
        /// </summary>
        public int MalDefinition
        {
            get 
            {
                // Without a stored value the current definition level is reported, so a
                // description without this entry behaves like a current one.
                return GetValue(PARAMETER_MAL_DEFINITION, currentMalDefinition);
            }
            set 
            { 
                SetOrAddValue(PARAMETER_MAL_DEFINITION, value); 
            }
        }

        /// <summary>
        /// Der Name des Herstellers max. 8 Zeichen.
        /// </summary>
        public string Manufacturer
        {
            get
            {
                return GetValue(PARAMETER_MANUFACTURER, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_MANUFACTURER, value);
            }
        }

        /// <summary>
        /// Das Symbol als Pixel-Array. Die Größe ist nicht ermittelbar.
        /// </summary>
        public byte[] Symbol
        {
            get
            {
                return (byte[])GetValue(PARAMETER_SYMBOL, null);
            }
            set
            {
                ChangeValue(PARAMETER_SYMBOL, value);
            }
        }
        
        /// <summary>
        /// Das Symbol als Base-64-String.
        /// </summary>
        public string SymbolString
        {
            get
            {
                // No symbol gives an empty string instead of null.
                if (Symbol == null)
                {
                    return string.Empty;
                }
                return Convert.ToBase64String(Symbol);
            }
            set
            {
                // Convert.FromBase64String throws FormatException for text that is not Base64 and
                // ArgumentNullException for null; an empty string stores an empty array, which
                // Validate reports as an invalid symbol.
                Symbol = Convert.FromBase64String(value);
            }
        }

        /// <summary>
        /// Die kleine (16*16) Version des Symbols.
        /// </summary>
        public Bitmap SmallSymbol
        {
            get
            {
                // Computed from Symbol on each read, so a changed Symbol shows at once;
                // LargeSymbol does the same at 32 pixels.
                return GetStretchedGlyph(Symbol, 16);
            }
        }

        /// <summary>
        /// Die große (32*32) Version des Symbols.
        /// </summary>
        public Bitmap LargeSymbol
        {
            get
            {
                return GetStretchedGlyph(Symbol, 32);
            }
        }

        /// <summary>
        /// Der Name des MALs.
        /// </summary>
        public string Caption
        {
            get
            {
                return GetValue(PARAMETER_CAPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_CAPTION, value);
            }
        }

        /// <summary>
        /// Die Beschreibung des MALs.
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue(PARAMETER_DESCRIPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_DESCRIPTION, value);
            }
        }

        /// <summary>
        /// Der Tooltip für das MAL.
        /// </summary>
        public string Hint
        {
            get
            {
                // A missing hint falls back to the current Description, so the tooltip follows the
                // description text until a hint of its own is stored.
                return GetValue(PARAMETER_HINT, Description);
            }
            set
            {
                ChangeValue(PARAMETER_HINT, value);
            }
        }


        /// <summary>
        /// Version des MAL's. Format: "VV.SS.MM.RRRR". Dieser Wert soll nicht
        /// benutzt werden, um die Kompatibilität festzustellen, da die Version 
        /// fuer bestimmte Zwecke auf Grund fehlender Releases künstlich 
        /// angehoben wird, wenn z.B. VersionModel neu hinzugefügt wird.
        /// </summary>
        public string Version
        {
            get
            {
                return GetValue(PARAMETER_VERSION, "00.00.00.0000");
            }
            set
            {
                ChangeValue(PARAMETER_VERSION, value);
            }
        }

        /// <summary>
        /// Diese .NET-PlugIn Version ist eine Beta oder RC.
        /// </summary>
        /// <param name="beta">Ist eine Beta</param>
        /// <returns>Ist keinRelease (Beta oder RC)</returns>
        public bool IsNonRelease(out bool beta)
        {
            // Beta is checked first: a name containing both markers reports beta = true, while for
            // an RC name beta stays false and the result is true. The check uses PreferredVersion,
            // not Version, so it follows the version chosen by the user or the first deployed one.
            if (PreferredVersion.Contains("Beta"))
            {
                beta = true;
                return true;
            }
            else
            {
                beta = false;
            }

            return PreferredVersion.Contains("RC");
        }

        public string VersionModel
        {
            get
            {
                // Without a stored model version the plain Version is returned; VersionModelCheck
                // differs by rewriting that fallback.
                return GetValue(PARAMETER_VERSION_MODEL, Version);
            }
            set
            {
                ChangeValue(PARAMETER_VERSION_MODEL, value);
            }
        }

        public string VersionModelCheck
        {
            get
            {
                // An explicitly stored model version wins over anything derived from Version.
                if (HasValue(PARAMETER_VERSION_MODEL))
                {
                    return (string)GetValue(PARAMETER_VERSION_MODEL);
                }

                // The Version default has four parts; a version with fewer parts is returned
                // unchanged.
                string[] vl = Version.Split('.');
                if (vl.Length < 4)
                {
                    return Version;
                }

                // The third part is replaced by 99 and the fourth kept, e.g. "02.03.05.0123"
                // becomes "02.03.99.0123"; parts beyond the fourth are dropped.
                return string.Format("{0}.{1}.99.{2}", vl[0], vl[1], vl[3]);
            }
        }

        /// <summary>
        /// Liste der Versionen. Wird beim Deployment aufgebaut.
        /// </summary>
        public MalVersionList VersionList
        {
            get
            {
                return versionList;
            }
            set
            {
                versionList = value;
            }
        }

        /// <summary>
        /// Der Namespace für Code-Dateien. Vorsicht: wenn der Namespace geändert wird,
        /// muss auch der AcquisitionFile und ConfigurationFile geändert werden.
        /// </summary>
        public string CodeNamespace
        {
            get
            {
                return GetValue(PARAMETER_CODE_NAMESPACE, string.Empty);
            }
            set
            {
                // Setting the namespace overwrites both DLL names, e.g. "Acme.Tool" gives
                // "Acme.Tool.Acquisition.dll" and "Acme.Tool.Configuration.dll"; an empty
                // namespace still yields the non-empty names ".Acquisition.dll" and
                // ".Configuration.dll", so both entries are kept instead of removed.
                ChangeValue(PARAMETER_CODE_NAMESPACE, value);

                // Nachfolgende Einträge werden auf modified gesetzt
                AcquisitionFile = value + ".Acquisition.dll";
                ConfigurationFile = value + ".Configuration.dll";
            }
        }

        public string ConfigurationNamespace
        {
            get
            {
                // Defaults to CodeNamespace, so CreateMalOptionExtension builds type names from
                // the code namespace until a separate configuration namespace is stored.
                return GetValue(PARAMETER_CONFIGURATION_NAMESPACE, this.CodeNamespace);
            }
            set
            {
                ChangeValue(PARAMETER_CONFIGURATION_NAMESPACE, value);
            }
        }


        /// <summary>
        /// Name der Acquisitions-DLL. Der Eintrag wird nicht geladen.
        /// </summary>
        public string AcquisitionFile
        {
            get
            {
                return GetValue(PARAMETER_ACQUISITION_FILE, string.Empty);
            }
            set
            {
                // An empty or null name removes the entry instead of storing an empty string; the
                // getter then returns its empty default.
                if (string.IsNullOrEmpty(value))
                {
                    RemoveValue(PARAMETER_ACQUISITION_FILE);
                }
                else
                {
                    ChangeValue(PARAMETER_ACQUISITION_FILE, value);
                }
            }
        }

        /// <summary>
        /// Name der Configurations-DLL.
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                return GetValue(PARAMETER_CONFIGURATION_FILE, string.Empty);
            }
            set
            {
                // Same rule as AcquisitionFile; with the entry removed BuildRuntimeData loads no
                // configuration assembly and the option extension cannot be created.
                if (string.IsNullOrEmpty(value))
                {
                    RemoveValue(PARAMETER_CONFIGURATION_FILE);
                }
                else
                {
                    ChangeValue(PARAMETER_CONFIGURATION_FILE, value);
                }
            }
        }

        /// <summary>
        /// Name der HelpDatei. Der Eintrag wird nicht geladen.
        /// </summary>
        public string HelpFile
        {
            get
            {
                return GetValue(PARAMETER_HELP_FILE, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_HELP_FILE, value);
            }
        }

        /// <summary>
        /// Name der Optionsklasse.
        /// </summary>
        public string OptionClass
        {
            get
            {
                return GetValue(PARAMETER_OPTION_CLASS, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_OPTION_CLASS, value);
            }
        }

        //!!v6
        /// <summary>
        /// Watchdogtimeout.
        /// </summary>
        public int WatchdogTimeout
        {
            get
            {
                return GetValue(PARAMETER_WATCHDOG_TIMEOUT, MalDescription.defaultWatchdogTimeout);
            }
            set
            {
                // Both bounds are inclusive: 1000 and 60000 are accepted, while 999 or 60001 throw
                // ParameterValueInvalidException and leave the stored value unchanged; Validate
                // checks the stored value against the same bounds.
                if (value < minWatchdogTimeout || value > maxWatchdogTimeout)
                {
                    string message = string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, minWatchdogTimeout, maxWatchdogTimeout);
                    throw new ParameterValueInvalidException(message);
                }
                ChangeValue(PARAMETER_WATCHDOG_TIMEOUT, value);
            }
        }

        //!!v7
        public bool CanMap
        {
            get
            {
                // CanMap has no setter here; it is true unless the loaded description stores
                // another value.
                return GetValue(PARAMETER_CAN_MAP, true);
            }
        }
        #endregion

        #region model members
        // Templates

        // Nur PlugIns, die durch ein TestProject oder ein zurückgespieltes Projekt
        // ins Projekt kommen, sind aktiv.
        private bool active = false;

        /// <summary>
        /// Das AssemblyObjekt der ConfigurationDLL
        /// </summary>
        private Assembly configurationAssembly = null;

        // RuntimeData

        private MalOptionsSettings optionsSettings = null;
        private MalVersionList versionList = null;

        #endregion

        #region logic
        /// <summary>
        /// Zeigt an, ob das MAL aktiv ist.
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        /// <summary>
        /// Preferred version for the test project.
        /// </summary>
        private string preferredVersion = null;
        public string PreferredVersion
        {
            get
            {
                // Resolution order: a name set by the user, else the first entry of the deployed
                // VersionList, else the description's own Version. An empty string counts as not
                // set, so assigning "" restores the default.
                if (String.IsNullOrEmpty(preferredVersion))
                {
                    if (versionList != null && versionList.GetVersionCount() > 0)
                    {
                        return versionList.GetVersion(0).VersionName;
                    }
                    else
                    {
                        return Version;
                    }
                }
                else
                {
                    return preferredVersion;
                }
            }
            set
            {
                preferredVersion = value;
            }
        }

        /// <summary>
        /// Flag if the PreferredVersion has been set by the user or it is the default value.
        /// </summary>
        /// <returns>True if set by user, false if preferred version is default</returns>
        public bool IsPreferredVersionSet()
        {
            // Mirrors the first branch of PreferredVersion, so an empty string assigned there also
            // counts as not set.
            return !String.IsNullOrEmpty(preferredVersion);
        }

        /// <summary>
        /// Returns info about the version of the MAL that should be loaded
        /// </summary>
        public string VersionInfo
        {
            get 
            {
                string versionName = this.PreferredVersion;
                // Release names lose their last dot-separated part, e.g. "V2 Release.7" gives "V2
                // Release"; a name ending in onePlugInOnlyChar keeps that character, so "V2
                // Release.7=" gives "V2 Release=". Names without "Release" are returned as they
                // are.
                if (versionName.Contains("Release"))
                {
                    if (versionName.Substring(versionName.Length - 1, 1) == onePlugInOnlyChar)
                    {
                        return versionName.Substring(0, versionName.LastIndexOf(".")) + onePlugInOnlyChar;
                    }
                    else
                    {
                        return versionName.Substring(0, versionName.LastIndexOf("."));
                    }
                    
                }
                return versionName;
            }
            set
            {
                // The setter is the inverse lookup: it searches VersionList for an entry whose
                // VersionInfo equals the value and stores that entry's VersionName; without a list
                // or a match the preferred version stays as it was.
                if (versionList == null)
                {
                    return;
                }
                for (int versionCount = versionList.GetVersionCount(), counter = 0; counter < versionCount; counter++)
                {
                    string entryVersionInfo = versionList.GetVersion(counter).VersionInfo;
                    if (entryVersionInfo == value)
                    {
                        preferredVersion = versionList.GetVersion(counter).VersionName;
                        return;
                    }
                }
            }
        }

        //!!v7
        /// <summary>
        /// Check if the PlugIn must be registered.
        /// </summary>
        /// <returns></returns>
        public bool IsRegistrationForced()
        {
            // Registration is forced only while the installation is unregistered and the
            // manufacturer part of TypeId equals one fixed code, compared ignoring case.
            if (!IPEmotionLicense.IsUnregistered())
                return false;

            var manufacturerCode = ExtractManufacturerTypeId(TypeId);
            return (String.Compare(manufacturerCode, "3543534D", true) == 0);
        }

        //!!v7
        /// <summary>
        /// Check if the mal is allowed for the non-professional edition.
        /// </summary>
        public bool IsPlugInAllowed()
        {
            // A licence with additional plug-ins allows every plug-in; otherwise two fixed
            // manufacturer codes, compared ignoring case, are refused and all others allowed.
            if (IPEmotionLicense.AdditionalPlugIns)
            {
                return true;
            }
            var manufacturerCode = ExtractManufacturerTypeId(TypeId);
            return (String.Compare(manufacturerCode, "3543534D", true) != 0) &&
                   (String.Compare(manufacturerCode, "54657374", true) != 0);
        }


        /// <summary>
        /// Culture and default directory of the plug-in, each ending in a separator after SetSource
        /// or SaveAll; BuildRuntimeData and FindFile try pathNameCulture before pathNameDefault,
        /// while HelpFileWithPath uses only pathNameDefault.
        /// </summary>
        protected string pathNameCulture = string.Empty;
        protected string pathNameDefault = string.Empty;

        public string FullPathName
        {
            get
            {
                return pathNameCulture;
            }
            // Assigning sets both paths to the same value and, unlike SetSource, adds no trailing
            // separator.
            set
            {
                pathNameCulture = value;
                pathNameDefault = value;
            }
        }

        public void SetSource(
            string pathCulture,
            string pathDefault,
            DirectoryInfo dirInfo,
            MalClassList classList)
        {
            // Trailing separators are added because callers append file names directly, e.g.
            // pathNameCulture + ConfigurationFile or pathNameCulture + a sub-plug-in's
            // RelativePath.
            if (!pathCulture.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                pathCulture += Path.DirectorySeparatorChar;
            }
            if (!pathDefault.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                pathDefault += Path.DirectorySeparatorChar;
            }
            pathNameCulture = pathCulture;
            pathNameDefault = pathDefault;
            directoryInfo = dirInfo;
            this.malClassList = classList;
        }


        private MalTemplate malMainTemplate = null;

        /// <summary>
        /// Das Haupt-Template.
        /// </summary>
        public MalTemplate MainTemplate
        {
            get
            {
                return malMainTemplate;
            }
        }

        /// <summary>
        /// Die Templates. Nur zum Navigieren im Programm. Benutzt eigene PoolObject-Liste, 
        /// </summary>
        public List<MalTemplate> TemplateList
        {
            get
            {
                return malTemplateList;
            }
        }

        //!!v7
        public MalUiColumnConfigurationSetupTree ColumnConfigurationSetupTree
        {
            get
            {
                // Returns the first child of this type, or null when the description has none;
                // BuildTreeListColumns creates one on demand.
                foreach (ParamObject childObj in ChildList)
                {
                    if (childObj is MalUiColumnConfigurationSetupTree)
                    {
                        return childObj as MalUiColumnConfigurationSetupTree;
                    }
                }

                return null;
            }
        }

        //!!v8
        public MalUiColumnConfigurationChannelGrid ColumnConfigurationChannelGrid
        {
            get
            {
                // First child of this type or null; BuildChannelGridColumns creates it when
                // missing.
                foreach (ParamObject childObj in ChildList)
                {
                    if (childObj is MalUiColumnConfigurationChannelGrid)
                    {
                        return childObj as MalUiColumnConfigurationChannelGrid;
                    }
                }

                return null;
            }
        }

        public MalOptions Options
        {
            get
            {
                // The first MalOptions child is returned; otherwise a new one is attached, so
                // later calls find the same object instead of creating another.
                foreach (ParamObject childObj in ChildList)
                {
                    if (childObj is MalOptions)
                    {
                        return childObj as MalOptions;
                    }
                }

                // .mimz-Dateien enthalten nie eine Options-Section, aber das Feld wird später vor dem Speichern
                // als .mim-Datei benötigt
                MalOptions options = new MalOptions();
                AddChild(options);

                return options;
            }
        }

        public MalOptionsSettings OptionsSettings
        {
            get
            {
                return optionsSettings;
            }
        }

        public Assembly ConfigurationAssembly
        {
            get
            {
                // Null until BuildRuntimeData finds and loads the configuration DLL;
                // CreateMalOptionExtension needs it to create the option extension.
                return configurationAssembly;
            }
        }


        /// <summary>
        /// Templates aus dem Verzeichnis des MAL und seiner Sub-PlugIns laden.
        /// </summary>
        /// <param name="buildRuntimeData"></param>
        /// <returns></returns>
        public bool ReadTemplates(bool buildRuntimeData)
        {
            // Order of steps: templates of the main directory, then of each sub-plug-in, all
            // collected into one list; Init then selects the main template; only with
            // buildRuntimeData do assemblies and options follow, and these need the template list
            // that Init stores.
            bool success = true;
            bool hasOnlyServices = false;
            List<MalTemplate> templateList = new List<MalTemplate>();
            // A failure in the main directory returns before any sub-plug-in is read and before
            // Init, so MainTemplate stays null.
            if (!ReadTemplatesFromPath(directoryInfo, templateList, this))
            {
                return false;
            }

            MalSubPlugIns subPlugIns = this.SubPlugIns;
            if (subPlugIns != null)
            {
                foreach (MalSubPlugIn malSubPlugIn in subPlugIns.ChildList)
                {
                    // Sub-plug-in folders are resolved relative to the culture path; a missing
                    // folder is recorded as a validation error and stops loading.
                    string path = pathNameCulture + malSubPlugIn.RelativePath;
                    if (!Directory.Exists(path))
                    {
                        AddValidationError(MalPoolValidationErrorType.CONTROL_NAME_INVALID, path).SourceName = path;
                        return false;
                    }

                    DirectoryInfo localDirInfo = new DirectoryInfo(path);
                    path += Path.DirectorySeparatorChar;
                    // The sub-plug-in gets its folder plus the application culture as culture path
                    // and the folder itself as default path, the same pair of paths this
                    // description keeps for itself.
                    malSubPlugIn.SetSource(path + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar,
                                           path,
                                           localDirInfo,
                                           malClassList);
                    if (!ReadTemplatesFromPath(localDirInfo, templateList, malSubPlugIn))
                    {
                        return false;
                    }

                    // Set once any sub-plug-in was read; Init then accepts more than one
                    // configuration template instead of failing.
                    hasOnlyServices = true;
                }
            }

            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Communication,
                "MAL", "MAL {0}: Version: V{1} Path:{2}", Caption, Version, directoryInfo.FullName);

            // A failed Init is logged for the user but loading still continues with runtime data
            // and options; only the returned result reports the failure.
            if (!Init(templateList, hasOnlyServices))
            {
                LogMessageHandler.AddMessage(
                    DateTime.Now,
                    MessageType.Error,
                    String.Format(Properties.Resources.MAL_COULD_NOT_BE_LOADED, Caption),
                    Manufacturer);

                success = false;
            }

            if (buildRuntimeData)
            {
                if (!BuildRuntimeData(malClassList))
                {
                    success = false;
                }

                // Options are read from <application data>\MAL\<Manufacturer>\<TypeName>\, the
                // same folder ApplicationDataDirectory returns, but this path is built without
                // creating the folders.
                string pathName = ApplicationSettings.GetApplicationDataDirectory("MAL");
                if (!pathName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    pathName += Path.DirectorySeparatorChar;

                pathName += this.Manufacturer;
                pathName += Path.DirectorySeparatorChar;

                pathName += this.TypeName;
                pathName += Path.DirectorySeparatorChar;

                LoadOptions(pathName);
            }

            return success;
        }

        /// <summary>
        /// Templates aus einem Pfad laden.
        /// </summary>
        /// <returns></returns>
        private bool ReadTemplatesFromPath(DirectoryInfo dirInfo, List<MalTemplate> templateList, IMalAssemblyOwner assemblyOwner)
        {
            string fullFileName = String.Empty;

            XmlModelReader xmlReader;
            bool success = true;

            // Each *.IMT file in the folder is read as one template; Directory.GetFiles does not
            // promise an order, so the order within one folder follows the file system.
            FileInfo[] fi = dirInfo.GetFiles("*.IMT");

            foreach (FileInfo fileInfo in fi)
            {
                try
                {
                    fullFileName = fileInfo.FullName;

                    xmlReader = new XmlModelReader(fullFileName, ModelVersion);
                    // A file whose root object is not a MalTemplate makes the cast throw, which
                    // the catch below records as an invalid file format.
                    MalTemplate aTemplate = (MalTemplate)xmlReader.Read(MalPoolObject.Factory);

                    if (aTemplate != null)
                    {
                        // Records whether the description or a sub-plug-in supplies the assemblies
                        // for this template.
                        aTemplate.AssemblyOwner = assemblyOwner;
                        templateList.Add(aTemplate);
                    }
                    else
                    {
                        // A null result is recorded and traced, but it does not clear success;
                        // only exceptions do.
                        AddValidationError(MalPoolValidationErrorType.INVALID_FILE_FORMAT, fullFileName).SourceName = fullFileName;
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication,
                            "MAL_POOL", "{0} could not be loaded", fileInfo.Name);
                    }
                }
                catch (Exception e)
                {
                    // Reading carries on with the next file, so one broken file is reported while
                    // the others still load, and the method then returns false.
                    AddValidationError(MalPoolValidationErrorType.INVALID_FILE_FORMAT, e.Message).SourceName = fullFileName;

                    success = false;
                }
            }

            return success;
        }


        /// <summary>
        /// UI-Templates aus einem Verzeichnis und den Verzeichnissen der Sub-PlugIns laden.
        /// </summary>
        /// <returns></returns>
        public bool ReadUiTemplates(DirectoryInfo dirInfo, List<MalUiTab> malTemplateUiList)
        {
            // Resets the tab list of this description, while malTemplateUiList is supplied by the
            // caller, kept across calls and filled in dialog order.
            malUiList = new List<MalUiTab>();

            if (!ReadUiTemplatesFromPath(dirInfo, malTemplateUiList))
            {
                return false;
            }

            MalSubPlugIns subPlugIns = this.SubPlugIns;
            if (subPlugIns == null)
            {
                return true;
            }


            foreach (MalSubPlugIn malSubPlugIn in subPlugIns.ChildList)
            {
                // Unlike ReadTemplates, sub-plug-in folders are resolved relative to the given
                // directory, not to pathNameCulture.
                string path = dirInfo.FullName + Path.DirectorySeparatorChar + malSubPlugIn.RelativePath;
                if (!Directory.Exists(path))
                {
                    AddValidationError(MalPoolValidationErrorType.CONTROL_NAME_INVALID, path).SourceName = path;
                    return false;
                }

                DirectoryInfo localDirInfo = new DirectoryInfo(path);
                if (!ReadUiTemplatesFromPath(localDirInfo, malTemplateUiList))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// UI-Templates aus einem Pfad laden.
        /// </summary>
        /// <param name="dirInfo"></param>
        /// <param name="malTemplateUiList"></param>
        /// <returns></returns>
        private bool ReadUiTemplatesFromPath(DirectoryInfo dirInfo, List<MalUiTab> malTemplateUiList)
        {
            FileInfo[] fi = dirInfo.GetFiles("*.IUT");
            foreach (FileInfo fileInfo in fi)
            {
                string fullFileName = fileInfo.FullName;

                try
                {
                    XmlModelReader xmlReader = new XmlModelReader(fullFileName, ModelVersion);

                    MalUiTab tabUi = (MalUiTab)xmlReader.Read(MalPoolObject.Factory);
                    if (tabUi != null)
                    {
                        // The tab's type name is its file name without extension, e.g.
                        // "Channels.IUT" gives "Channels"; Validate later reports two tabs with
                        // the same name.
                        tabUi.TypeName = Path.GetFileNameWithoutExtension(fileInfo.Name);
                        if (malTemplateUiList != null)
                        {
                            // Sorted insertion by LocalTabDialogIndex: the tab goes before the
                            // first existing tab with an equal or larger index. With indices [1,
                            // 3, 5] a new tab with 3 lands at position 1, ahead of the existing 3,
                            // and a tab larger than all goes to the end.
                            int index = 0;
                            for (; index < malTemplateUiList.Count; index++)
                            {
                                MalUiTab existingTab = malTemplateUiList[index];
                                if (tabUi.LocalTabDialogIndex <= existingTab.LocalTabDialogIndex)
                                {
                                    break;
                                }
                            }

                            malTemplateUiList.Insert(index, tabUi);
                        }
                        else
                        {
                            // With no shared list the tab is only traced, yet it is still added to
                            // malUiList below.
                            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication,
                                "MAL_POOL", "{0} could not be loaded", fileInfo.Name);
                        }

                        malUiList.Add(tabUi);
                    }
                }
                catch (Exception e)
                {
                    // Unlike template reading, the first unreadable file ends the scan and the
                    // remaining files of the folder are not read.
                    AddValidationError(MalPoolValidationErrorType.INVALID_FILE_FORMAT, e.Message).SourceName = fullFileName;

                    return false;
                }
            }

            return true;
        }

        public bool Init(List<MalTemplate> templateList, bool allowDuplicateConfigurationTemplate)
        {
            // Returns false when a template fails its own Init, when no configuration template
            // exists or when a second one appears while duplicates are not allowed; the list is
            // stored even on failure.
            bool success = true;

            // kein doppeltes Init
            if (malMainTemplate != null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication,
                    "MAL", "MAL {0} wurde bereits initailisiert", Caption);
                // A repeated call keeps the first template list, ignores the new one and reports
                // success.
                return true;
            }

            // The caller's list is stored by reference, so AddTemplate and RemoveTemplate later
            // change this same list object.
            malTemplateList = templateList;
            malMainTemplate = null;

            // Abhängigkeiten löst die Factory der Poolobjekte auf - auch zwischen verschiedenen
            // Managern mit voneinanderabhängigen Objekten. Danach referenziert das
            // mal das Main-Template, welches in der Managerdefinition angegeben ist.
            // Das Main-Template ist diejenige MALConfiguration, welche nicht als Child definiert ist.
            bool isNoCommunication = false;
            foreach (MalTemplate poolObj in templateList)
            {
                // Each template is initialised against this description before its kind is
                // checked, and a failing template does not stop the others.
                if (!poolObj.Init(this))
                {
                    success = false;
                }

                if (poolObj.IsConfiguration())
                {
                    // The first configuration template in list order becomes the main template;
                    // later ones only trigger a warning and the result then depends on
                    // allowDuplicateConfigurationTemplate.
                    if (this.malMainTemplate != null)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication,
                            "MAL", "MAL {0} besitzt mehrere MalConfiguration-Templates", Caption);

                        success = allowDuplicateConfigurationTemplate;
                    }
                    else
                    {
                        malMainTemplate = poolObj;
                    }
                }
                else if (poolObj.IsService())
                {
                    // A service template anywhere in the list makes every system template receive
                    // its default service child, but only once a main template was found.
                    isNoCommunication = true;
                }
            }

            if (this.malMainTemplate == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication,
                    "MAL", "MAL {0} besitzt kein MalConfiguration-Template", Caption);

                success = false;
            }
            else if (isNoCommunication)
            {
                foreach (MalTemplate template in templateList)
                {
                    if (template.IsSystem())
                    {
                        template.SetDefaultServiceTemplateChild();
                    }
                }
            }

            //MalUiTab mit MalDescription verlinken
            if (malUiList == null)
            {
                return success;
            }

            // Tabs read by ReadUiTemplates get their back-reference here, so UI templates must be
            // read before Init for the link to exist.
            foreach (var malUiTab in malUiList)
            {
                malUiTab.MalDescription = this;
            }           

            return success;
        }

        /// <summary>
        /// Generiert die MAL-Runtime-Class der Templates aus Assembly-Dateien.
        /// </summary>
        /// <returns></returns>
        public bool BuildRuntimeData(MalClassList classList)
        {
            bool success = true;
            // Reset first, so a missing configuration file leaves the assembly null instead of
            // keeping one from an earlier build.
            configurationAssembly = null;
            if (this.ConfigurationFile != String.Empty)
            {
                // The culture folder is tried first and the default folder second; the file name
                // comes from ConfigurationFile, which the CodeNamespace setter derives.
                string fileName = pathNameCulture + this.ConfigurationFile;
                if (!System.IO.File.Exists(fileName))
                {
                    fileName = pathNameDefault + this.ConfigurationFile;
                }

                if (System.IO.File.Exists(fileName))
                {
                    // Errors raised by Assembly.LoadFrom are not caught here and reach the caller
                    // of BuildRuntimeData or ReadTemplates.
                    configurationAssembly = Assembly.LoadFrom(fileName);
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL", "{0}: ConfiguratonFile not available", this.Name);
                }
            }

            MalSubPlugIns subPlugIns = this.SubPlugIns;
            if (subPlugIns != null)
            {
                foreach (MalSubPlugIn subPlugInObject in subPlugIns.ChildList)
                {
                    // Sub-plug-ins and templates are all built even after a failure, so every
                    // problem is reported in one pass.
                    if (!subPlugInObject.BuildRuntimeData())
                    {
                        success = false;
                    }
                }
            }

            foreach (MalTemplate template in malTemplateList)
            {
                if (!template.BuildRuntimeData(classList))
                {
                    success = false;
                }
            }

            return success;
        }

        public static bool IsValidMalTypeId(string malCode)
        {
            // Type ids follow the layout built by GetTypeIdFromCode: five hyphen-separated hex
            // groups with the manufacturer code first, the checksum third and the product code
            // last; any other length is rejected at once.
            if (malCode.Length != 36)
            {
                return false;
            }

            string manuCode = ExtractManufacturerTypeId(malCode);
            if (manuCode == invalidManufacturerTypeId)
            {
                return false;
            }

            // Herstellercodes, die bei <= 4.3.0 gültig waren, müssen bei >= 4.3.1 zurückgewiesen werden
            switch (manuCode)
            {
                // bisher aktiv:
                case "334D5349":
                case "32434C41":
                case "324D4650":
                case "334B4C41":
                case "33572B57":
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication,
                            "MAL", "Manufacturer no longer supported: {0}", manuCode);

                        return false;
                    }
            }

            // The product part is checked before the one-plug-in rule below compares it.
            string productCode = ExtractProductTypeId(malCode);
            if (productCode == invalidProductTypeId)
            {
                return false;
            }

            // Codes whose last two hex digits equal onePlugInOnly may only be combined with the
            // single product part onePlugInOnlyProductTypeId.
            if (String.Compare(manuCode.Substring(6, 2), MalDescription.onePlugInOnly, false) == 0)
            {
                //Für PlugIns ohne Erweiterungsmöglichkeit
                if (productCode != onePlugInOnlyProductTypeId)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication,
                        "MAL", "One plugin only: {0}", manuCode);
                    return false;
                }
            }

            // The checksum of the manufacturer hex text, as four uppercase hex digits, must equal
            // the part ExtractUserTypeId returns; the comparison is case-sensitive, so lowercase
            // hex there fails.
            string checksum = string.Format("{0:X4}", CalcChecksum(manuCode));
            string checkstr = ExtractUserTypeId(malCode);
            if (checksum != checkstr)
            {
                return false;
            }

            return true;
        }

        public void LoadOptions(string pathName)
        {
            // Option settings are stored per plug-in as <pathName><TypeName>.IMO, so pathName must
            // end in a separator.
            string fileName = pathName + TypeName + ".IMO";

            // A missing or unreadable file yields fresh, empty settings; a null read result also
            // ends in the catch, so OptionsSettings is never null after this call.
            if (!File.Exists(fileName))
            {
                optionsSettings = new MalOptionsSettings();
                optionsSettings.MalDescription = this;
            }
            else
            {
                try
                {
                    XmlModelReader xmlReader = new XmlModelReader(fileName, ModelVersion);

                    optionsSettings = (MalOptionsSettings)xmlReader.Read(MalPoolObject.Factory);
                    optionsSettings.MalDescription = this;
                }
                catch (Exception)
                {
                    optionsSettings = new MalOptionsSettings();
                    optionsSettings.MalDescription = this;
                }
            }

            // Templates load their own settings from the same folder; malTemplateList must have
            // been set by Init before this runs.
            foreach (MalTemplate malTemplate in malTemplateList)
            {
                malTemplate.LoadSettings(pathName);
            }
        }

        public void SaveOptions(string pathName)
        {
            if (malMainTemplate == null)
            {
                // Settings können bei unvollständigen .mim-Dateien und bei DeviceNet in malDummy.dll NULL sein
                return;
            }

            // Empty settings write no file, so an older .IMO file in the folder stays as it was.
            if (optionsSettings != null && optionsSettings.ParamList.Count > 0)
            {
                string fileName = pathName + TypeName + ".IMO";
                XmlModelWriter xmlWriter = new XmlModelWriter(fileName, DocumentType.MalOptionSettings, ModelVersion);

                xmlWriter.Write(optionsSettings);
                xmlWriter.Close();
            }

            // Templates save their settings even when the description's own options were not
            // written.
            foreach (MalTemplate malTemplate in malTemplateList)
            {
                malTemplate.SaveSettings(pathName);
            }
        }


        /// <summary>
        /// Ermittelt die Reihenfolge der Templates für den SettingsTree in gleicher Weise
        /// wie der TreeTab im AcquisitionManager.
        /// </summary>
        /// <returns></returns>
        public List<MalTemplate> GetTemplateListForSettings()
        {
            // Returns an empty list when there is no main template or it has no child links.
            List<MalTemplate> result = new List<MalTemplate>();
            if (MainTemplate == null || MainTemplate.TemplateChildList == null)
            {
                return result;
            }

            Dictionary<MalTemplate, MalTemplate> map = new Dictionary<MalTemplate, MalTemplate>();
            AddTemplatesForSettings(MainTemplate.TemplateChildList, result, map);

            return result;
        }

        /// <summary>
        /// Fügt die Templates in der Reihenfolge des SettingsTree in eine Liste ein.
        /// </summary>
        /// <param name="sourceList">Liste der MalTemplateChild-Objekte</param>
        /// <param name="targetList">Ergebnis-Liste</param>
        /// <param name="map">Lookup, um zirkuläre Abhängigkeiten aufzulösen</param>
        private void AddTemplatesForSettings(IEnumerable<MalTemplateChild> sourceList,
                                             List<MalTemplate> targetList,
                                             Dictionary<MalTemplate, MalTemplate> map)
        {
            // Alle Child-Templates mit Settings (DataBlock) hinzufügen
            foreach (MalTemplateChild templateChild in sourceList)
            {
                // All children of one level are handed over before any of them is descended into,
                // so with main children A and B, where A has child C, A and B are handled before
                // C.
                templateChild.AddTemplatesForSettings(targetList, map);
            }

            // Rekursiv alle Child-Templates abarbeiten
            foreach (MalTemplateChild templateChild in sourceList)
            {
                if (templateChild.Template.TemplateChildList != null)
                {
                    AddTemplatesForSettings(templateChild.Template.TemplateChildList, targetList, map);
                }
            }
        }

        /// <summary>
        /// Ermittelt die MalTemplates, die als Kanal-Links importiert werden können.
        /// </summary>
        /// <returns></returns>
        public List<MalTemplate> GetChannelTemplatesForImport()
        {
            List<MalTemplate> result = new List<MalTemplate>();
            foreach (MalTemplate template in TemplateList)
            {
                // A channel template is offered for import unless it is internal or its priority
                // is NotUsed.
                if (template.IsChannel() && !template.Internal && (template.Priority != ConfigurationPriority.NotUsed))
                {
                    result.Add(template);
                }
            }

            return result;
        }

        /// <summary>
        /// Ermittelt die Templates, die beim Import einen Kanal-Link mit dem angegebenen
        /// Kanal-Template referenzieren.
        /// </summary>
        /// <param name="childTemplate">Kanal-Template</param>
        /// <returns></returns>
        public List<MalTemplate> GetParentTemplatesForImport(MalTemplate childTemplate)
        {
            List<MalTemplate> result = new List<MalTemplate>();
            // System templates have no import parents, so the result is empty for them.
            if (childTemplate.IsSystem())
            {
                return result;
            }

            foreach (MalTemplate parentTemplate in TemplateList)
            {
                // Only non-channel templates with child links can be parents; a parent that links
                // the template twice is added twice.
                if (parentTemplate.IsChannel() || parentTemplate.TemplateChildList == null)
                {
                    continue;
                }

                foreach (MalTemplateChild childLink in parentTemplate.TemplateChildList)
                {
                    if (childTemplate == childLink.Template)
                    {
                        result.Add(parentTemplate);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Ermittelt, ob das MAL wenigstens einen optionalen Bestandteil hat, z.B. Module oder Kanäle.
        /// </summary>
        /// <returns></returns>
        public bool HasOptionalComponents()
        {
            foreach (MalTemplate template in TemplateList)
            {
                // Configuration templates, hidden templates and templates without child links are
                // skipped.
                if (template.IsConfiguration() || !template.Visible || template.TemplateChildList == null)
                {
                    continue;
                }

                foreach (MalTemplateChild templateChild in template.TemplateChildList)
                {
                    // A component is optional when a visible link points to a visible non-channel
                    // template and allows more instances than are created by default, e.g.
                    // DefaultCount 0 with MaxCount 4.
                    if (templateChild.Visible && templateChild.Template != null && !templateChild.Template.IsChannel() && templateChild.Template.Visible
                        && (templateChild.DefaultCount < templateChild.MaxCount))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Ermittelt, ob das Modul-Template gebraucht wird oder ob es auch ein PacketModle-Template
        /// sein könnte.
        /// </summary>
        /// <returns></returns>
        public bool IsImportModuleNeeded()
        {
            foreach (MalTemplate template in TemplateList)
            {
                // Any visible packet template means a plain module template is not needed.
                if (template.IsPacket() && template.Visible)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ermittelt den Namen der Hilfe-Datei - falsls ein Name angegeben ist - mit Pfad. Es wird geprüft, ob die Datei existiert.
        /// </summary>
        public string HelpFileWithPath
        {
            get
            {
                // Without a stored file name the default depends on MalDefinition: below 10 it is
                // "IPEmotion M.A.L.-PlugIn <TypeName>.pdf", otherwise "IPEmotion PlugIn
                // <TypeName>.pdf".
                string helpFileName = this.HelpFile;
                if (String.IsNullOrEmpty(helpFileName))
                {
                    if (this.MalDefinition < 10)
                    {
                        helpFileName = String.Format("IPEmotion M.A.L.-PlugIn {0}.pdf", this.TypeName);
                    }
                    else
                    {
                        helpFileName = String.Format("IPEmotion PlugIn {0}.pdf", this.TypeName);
                    }
                }

                // Looked up under the default path only, first in Help\<culture>\ and then in
                // Help\; an empty string means the file exists in neither place.
                string path = pathNameDefault + "Help" + Path.DirectorySeparatorChar + ApplicationSettings.ApplicationCulture
                    + Path.DirectorySeparatorChar + helpFileName;
                if (!System.IO.File.Exists(path))
                {
                    // Im Culture-Verzeichnis ist keine Sprachanpassung vorhanden. Deshalb im Kompatibilitätsverzeichnbis suchen
                    path = pathNameDefault + "Help" + Path.DirectorySeparatorChar + helpFileName;
                }

                if (!System.IO.File.Exists(path))
                {
                    return String.Empty;
                }

                return path;
            }
        }

        /// <summary>
        /// Created lazily by CreateMalOptionExtension and kept afterwards; if creation fails it
        /// stays null and the next call tries again.
        /// </summary>
        IMalOptionExtension optionExtension = null;
        /// <summary>
        /// True only while CallOptionFunction runs; SetOption throws unless it is set, so options
        /// can be changed through SetOption only from inside the extension's CallFunction.
        /// </summary>
        private bool optionChangeAllowed = false;

        /// <summary>
        /// Create the MalOptionExtension class for option handling
        /// </summary>
        private bool CreateMalOptionExtension()
        {
            // Needs the configuration assembly loaded by BuildRuntimeData and a non-empty
            // OptionClass; either missing gives false without an exception.
            if (configurationAssembly == null)
            {
                return false;
            }


            try
            {
                if (String.IsNullOrEmpty(OptionClass))
                {
                    return false;
                }
                // The full type name is ConfigurationNamespace + "." + OptionClass, e.g.
                // "Acme.Config" and "Options" give "Acme.Config.Options"; CreateInstance gives
                // null for an unknown type, and a type that does not implement IMalOptionExtension
                // makes the cast throw, which is traced and reported as false.
                string fullTypeName = ConfigurationNamespace + "." + OptionClass;
                optionExtension = (IMalOptionExtension)configurationAssembly.CreateInstance(fullTypeName);
                if (optionExtension == null)
                {
                    return false;
                }

                // The extension is given this description before its first use.
                optionExtension.MalDescription = this;
                return true;
            }
            catch (Exception error)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication,
                    "MAL_POOL", "Error creating MalOptionExtension {0}-{1}: {2}", this.Name, this.OptionClass, error.Message);
                return false;
            }
        }

        /// <summary>
        /// Rufe eine Funktion im Optionsdialog auf und hole die Ergebnisstring.
        /// </summary>
        /// <param name="functionName">Name der Funktion</param>
        /// <returns></returns>
        public string CallOptionFunction(string functionName)
        {
            try
            {
                if (optionExtension == null)
                {
                    if (!CreateMalOptionExtension())
                    {
                        return Properties.Resources.ERROR_CALLING_MAL;
                    }
                }

                // Opens the window in which SetOption is allowed; the finally block closes it
                // again even when CallFunction throws.
                optionChangeAllowed = true;

                // Any failure, including one inside the extension, returns the ERROR_CALLING_MAL
                // resource text instead of throwing, so callers see it as an ordinary string
                // result.
                return optionExtension.CallFunction(functionName);
            }
            catch (Exception)
            {
                return Properties.Resources.ERROR_CALLING_MAL;
            }
            finally
            {
                optionChangeAllowed = false;
            }
        }


        /// <summary>
        /// Rufe eine Member im Optionsdialog auf und hole den String. NUR TESTMODE.
        /// </summary>
        /// <param name="memberName">Name des Members</param>
        /// <returns></returns>
        public object CallOptionGetter(string memberName)
        {
            // Reads a property of the extension by name through reflection; a missing property or
            // any failure returns the ERROR_CALLING_MAL text as the value.
            try
            {
                if (optionExtension == null)
                {
                    if (!CreateMalOptionExtension())
                    {
                        return Properties.Resources.ERROR_CALLING_MAL;
                    }
                }

                //Wird immer von der IpeMainApplicationDlg verwendet zur CorrectnessCheck vor der Austestung
                return optionExtension.GetType().InvokeMember(memberName,
                                                              BindingFlags.GetProperty,
                                                              null,
                                                              optionExtension,
                                                              null);
            }
            catch (Exception)
            {
                return Properties.Resources.ERROR_CALLING_MAL;
            }
        }

        /// <summary>
        /// Rufe eine Member im Optionsdialog auf und setze den Wert. NUR TESTMODE.
        /// </summary>
        /// <param name="memberName">Name des Members</param>
        /// <returns></returns>
        public void CallOptionSetter(string memberName, object newValue)
        {
            try
            {
                if (optionExtension == null)
                {
                    if (!CreateMalOptionExtension())
                    {
                        return;
                    }
                }

                // Writes a property of the extension by name through reflection; failures are only
                // traced, and without an extension the call does nothing.
                optionExtension.GetType().InvokeMember(memberName, BindingFlags.SetProperty, null, optionExtension, new object[] { newValue });
            }
            catch (Exception error)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication, "MAL", "{0}: CallOptionSetter: {1}", this.Name, error.Message);
            }
        }

        /// <summary>
        /// Ermittle den vollen Dateinamen des angegebenen Scripting-Files
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        /// <returns></returns>
        public string FindFile(string fileName)
        {
            // Search order: the user's scripting folder <Scripting><Manufacturer>\<TypeName>\,
            // then the culture path, then the default path; the first existing file wins and an
            // empty string means none was found.
            string path = ApplicationSettings.GetUserDataDirectory("Scripting") +
                this.Manufacturer + Path.DirectorySeparatorChar +
                this.TypeName + Path.DirectorySeparatorChar + fileName;
            if (File.Exists(path))
            {
                return path;
            }

            path = pathNameCulture + fileName;
            if (File.Exists(path))
            {
                return path;
            }

            path = pathNameDefault + fileName;
            if (File.Exists(path))
            {
                return path;
            }

            return String.Empty;
        }

        public MalSubPlugIns SubPlugIns
        {
            get
            {
                // First MalSubPlugIns child or null; ReadTemplates, ReadUiTemplates and
                // BuildRuntimeData skip sub-plug-ins when it is null.
                foreach (ParamObject childObj in ChildList)
                {
                    if (childObj is MalSubPlugIns)
                    {
                        return childObj as MalSubPlugIns;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Fragt einen Options-Wert ab.
        /// </summary>
        /// <param name="optionName">Name des Optionswertes</param>
        /// <returns>aktueller Wert</returns>
        public object GetOption(string optionName)
        {
            // Unknown option names give null; a known option reads its value from OptionsSettings,
            // which LoadOptions must have created.
            MalOption option = this.Options.FindOption(optionName);
            if (option == null)
            {
                return null;
            }

            return option.GetMemberValue(this.OptionsSettings);
        }

        /// <summary>
        /// Setzt einen Options-Wert. Nur für den Options-Dialog.
        /// </summary>
        /// <param name="optionName">Name des Optionswertes</param>
        /// <param name="newValue">Neuer Wert</param>
        public void SetOption(string optionName, object newValue)
        {
            // Outside CallOptionFunction this throws even for unknown names; inside it an unknown
            // name is ignored.
            if (!optionChangeAllowed)
            {
                throw new InvalidOperationException();
            }

            MalOption option = this.Options.FindOption(optionName);
            if (option == null)
            {
                return;
            }

            option.SetMemberValue(this.OptionsSettings, newValue);
        }


        /// <summary>
        /// Setzt einen Options-Wert vom Tester aus. Notwendig, um direkt auf Änderungen zu reagieren.
        /// </summary>
        /// <param name="optionName">Name des Optionswertes</param>
        /// <param name="newValue">Neuer Wert</param>
        public void SetOptionFromTester(string optionName, object newValue)
        {
            // Unlike SetOption there is no call window to check, and an unknown name throws
            // instead of being ignored.
            MalOption option = this.Options.FindOption(optionName);
            if (option == null)
            {
                throw new InvalidOperationException();
            }

            option.SetMemberValue(this.OptionsSettings, newValue);
        }

        /// <summary>
        /// Formatiert einen Options-Wert. Nur für den Options-Dialog.
        /// </summary>
        /// <param name="optionName">Name des Optionswertes</param>
        /// <param name="value">Aktueller Wert bzw. Altlast</param>
        public string FormatOptionValue(string optionName, object value)
        {
            // Returns null for an unknown option; otherwise the option formats the value passed
            // in, not the stored one.
            MalOption option = this.Options.FindOption(optionName);
            if (option == null)
            {
                return null;
            }

            return option.GetDisplayValue(value);
        }

        /// <summary>
        /// Gibt das Unterverzeichnis für Scripting, SettingsPreview etc. zurück
        /// </summary>
        public string UserDataDirectory
        {
            get
            {
                // Reading this property creates <user data>\MAL\<Manufacturer>\<TypeName>\ on disk
                // when it is missing; the returned path ends in a separator.
                string path = ApplicationSettings.GetUserDataDirectory("MAL");
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path += Path.DirectorySeparatorChar;

                path += this.Manufacturer;
                path += Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                path += this.TypeName;
                path += Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public string ApplicationDataDirectory
        {
            get
            {
                // Same as UserDataDirectory but below the application data folder, which is where
                // ReadTemplates loads the options from.
                string path = ApplicationSettings.GetApplicationDataDirectory("MAL");
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path += Path.DirectorySeparatorChar;

                path += this.Manufacturer;
                path += Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                path += this.TypeName;
                path += Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        /// <summary>
        /// Gibt an, ob der Experten-Modus eingeschaltet ist.
        /// </summary>
        public bool ExpertMode
        {
            get
            {
                return IpeSettings.ExpertMode;
            }
        }

        /// <summary>
        /// Gibt an, ob die erweiterte Ansicht für den Baum (Expertenmodus) eingeschaltet ist.
        /// </summary>
        public bool ExpertModeExtendedTabs
        {
            get
            {
                return IpeSettings.ExtendedTabs;
            }
        }

        /// <summary>
        /// Gibt den Text der Ausgabesprache zurück
        /// </summary>
        public string Culture
        {
            get
            {
                return ApplicationSettings.ApplicationCulture;
            }
        }

        /// <summary>
        /// Gibt die LicenseId zurück
        /// </summary>
        public uint LicenseId //!!v7
        {
            get 
            {
                return GetValue(PARAMETER_LICENSE_ID, defaultLicenseId);
            }
            set
            {
                ChangeValue(PARAMETER_LICENSE_ID, value);
            }
        }

        /// <summary>
        /// Gibt die LicenseInfo zurück
        /// </summary>
        public string LicenseInfo //!!v7
        {
            get
            {
                return GetValue(PARAMETER_LICENSE_INFO, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_LICENSE_INFO, value);
            }
        }

        /// <summary>
        /// Gibt den Lizenzcode für das angegebene PlugIn zurück.
        /// </summary>
        /// <param name="plugInId">Id des PlugIns</param>
        /// <returns>Lizenzcode</returns>
        public uint GetLicenseCode(uint plugInId)
        {
            return IPEmotionLicense.GetPlugInLicenseCode(plugInId);
        }

        /// <summary>
        /// Übergibt die Lizenzinformationen des MAL an die Lizenzverwaltung.
        /// </summary>
        public void SetLicenseInfo()
        {
            // A LicenseId of 0, the default, means the plug-in has no licence information and
            // nothing is passed on.
            uint licenseId = GetValue(PARAMETER_LICENSE_ID, defaultLicenseId);
            if (licenseId == 0)
            {
                return;
            }

            string licenseInfo = GetValue(PARAMETER_LICENSE_INFO, string.Empty);
            // LicenseInfo is split at commas, e.g. "a,b" gives two entries; an empty LicenseInfo
            // still gives one empty entry.
            IPEmotionLicense.SetPlugInLicenseInfo(licenseId, Caption, licenseInfo.Split(','));
        }

        /// <summary>
        /// Gibt zurück, ob der Nutzer die Zentralbibliothek-Dialoge als Lizenzdialog
        /// oder die Standarddialoge nehmen will.
        /// </summary>
        public bool UseStandardDialogs //!!v7
        {
            get
            {
                return IpeSettings.UseStandardDialogs;
            }
        }

        /// <summary>
        /// Gibt den Namen des eingeschalteten Skins zurück.
        /// </summary>
        public string SkinName
        {
            get
            {
                return IpeSettings.ApplicationSkin;
            }
        }

        /// <summary>
        /// Gibt die Einstellung für den Rainflow-Algorithmus zurück.
        /// </summary>
        public int RainflowAlgorithm
        {
            get
            {
                // A missing or non-numeric setting yields 0.
                string key = ApplicationSettings.GetEntry("Acquisition", "RainflowAlgorithm", "0");

                int result;
                if (!Int32.TryParse(key, out result))
                {
                    return 0;
                }
                return result;
            }
        }

        public object GetParameterData(string parameterName)
        {
            // Parameter data is served from the plug-in options, so names that are not options
            // give null.
            return GetOption(parameterName);
        }

        public List<IMalNode> ChildMalNodeList
        {
            get { throw new NotImplementedException(); }
        }

        public IMalNodeIPEmotion ParentNode
        {
            get { throw new NotImplementedException(); }
        }

        public IMalNodeIPEmotion ParentSystem
        {
            get { throw new NotImplementedException(); }
        }

        public IMalNodeIPEmotion ParentModule
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gibt die Default-Einstellung für MALs zurück [in sec].
        /// </summary>
        public double NoValueTimeout
        {
            get { return IpeSettings.NoValueTimeout; }
        }

        /// <summary>
        /// Gibt die Version der Anwendung zurück, z.B. "12.4".
        /// </summary>
        public string ApplicationVersion
        {
            get { return ApplicationSettings.DisplayVersionName; }
        }

        /// <summary>
        /// User option blocks and a GPG key are not kept by this version: no block is found, no key
        /// is set and no file is encrypted.
        /// </summary>
        public object GetSubConfigOptionValue(string subConfigName, string optionName)
        {
            return null;
        }

        public void SetSubConfigOptionValue(string subConfigName, string optionName, object optionValue)
        {
            throw new NotSupportedException();
        }

        public string DefaultGpgKeyFileName
        {
            get { return string.Empty; }
        }

        public bool EncryptFile(string srcFileName, string keyUserId, string dstFileName)
        {
            return false;
        }

        public MemoryStream GetPrivateKeyWithRemovedPassphrase()
        {
            return null;
        }

        #endregion

        #region EditTool-Stuff

        private bool modified = false;
        public bool Modified
        {
            get 
            { 
                return modified; 
            }
            set 
            { 
                modified = value; 
            }
        }

        /// <summary>
        /// Der Herstellerkode im ASCII-Format.
        /// </summary>
        public string ManufacturerTypeId
        {
            get
            {
                // An invalid TypeId gives invalidManufacturerTypeId instead of a part cut from a
                // broken id.
                if (!IsValidTypeId(TypeId))
                {
                    return invalidManufacturerTypeId;
                }

                return ExtractManufacturerTypeId(TypeId);
            }
        }

        /// <summary>
        /// Der Herstellerkode im ASCII-Format.
        /// </summary>
        public string ManufacturerCode
        {
            get
            {
                string typeId = ManufacturerTypeId;
                uint code;
                // The manufacturer part is read as one hex number; text that does not parse gives
                // an empty string.
                if (!uint.TryParse(typeId, System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
                {
                    return String.Empty;
                }

                string s = String.Empty;
                // Bytes are taken from the most significant down, i = 24, 16, 8, 0, each becoming
                // one character, so hex "41424344" gives "ABCD".
                for (int i = 24; i >= 0; i -= 8)
                {
                    byte b = (byte)((code >> i) & 0x000000FF);
                    s += (char)b;
                }

                return s;
            }
        }

        /// <summary>
        /// Der PlugIn-Kode im ASCII-Format.
        /// </summary>
        public string ProductTypeId
        {
            get
            {
                if (!IsValidTypeId(TypeId))
                {
                    return invalidProductTypeId;
                }

                return ExtractProductTypeId(TypeId);
            }
        }

        /// <summary>
        /// Der PlugIn-Kode im ASCII-Format.
        /// </summary>
        public string ProductCode
        {
            get
            {
                string typeId = ProductTypeId;
                // Hyphens are removed first so the product part forms one 16-digit hex number for
                // ulong parsing.
                typeId = typeId.Replace('-'.ToString(), String.Empty);
                ulong code;
                if (!ulong.TryParse(typeId, System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
                {
                    return String.Empty;
                }

                string s = String.Empty;
                // Eight bytes, most significant first with i running from 56 down to 0, become
                // eight characters.
                for (int i = 56; i >= 0; i -= 8)
                {
                    byte b = (byte)((code >> i) & 0x00000000000000FF);
                    s += (char)b;
                }

                return s;
            }
        }

        /// <summary>
        /// Liste der UI-Templates.
        /// </summary>
        public List<MalUiTab> UiList
        {
            get
            {
                return malUiList;
            }
        }

        /// <summary>
        /// Fügt ein neues Template zum MAL hinzu.
        /// </summary>
        /// <param name="newTemplate">neues Template</param>
        /// <returns>Erfolg</returns>
        public bool AddTemplate(MalTemplate newTemplate)
        {
            if (malTemplateList == null)
            {
                malTemplateList = new List<MalTemplate>();
                if (malTemplateList == null)
                {
                    return false;
                }
            }

            // Unter Berücksichtigung des Offsets des Root.Template neues TypeId erzeugen
            ushort number = 1;
            string newTypeId;
            do
            {
                // Candidate ids combine this description's manufacturer and product parts with the
                // new template's class part and a counter: number 1 gives "0001", and the loop
                // counts up until FindTemplate reports the id unused.
                newTypeId = String.Format("{0}-{1}-{2:X4}-{3}",
                        ExtractManufacturerTypeId(TypeId),
                        ExtractClassTypeId(newTemplate.TypeId),
                        number,
                        ExtractProductTypeId(TypeId));

                number++;

            } while (FindTemplate(newTypeId));
            newTemplate.TypeId = newTypeId;

            // The template is initialised against this description before it joins the list.
            newTemplate.Init(this);

            malTemplateList.Add(newTemplate);

            // A system template is also linked as child of the main template, so Init must have
            // set MainTemplate before system templates are added.
            if (newTemplate.IsSystem())
            {
                malMainTemplate.AddNewTemplateChild(newTemplate);
            }

            // Marks the description as changed until SaveAll clears the flag.
            modified = true;
            return true;
        }

        /// <summary>
        /// Löscht ein Template aus dem MAL.
        /// </summary>
        /// <param name="oldTemplate">Zu löschendes Template</param>
        public void RemoveTemplate(MalTemplate oldTemplate)
        {
            // Besides removing the template, each remaining template drops links to it by TypeId
            // ignoring case; only the first matching link per list is removed, and the loops stop
            // right after removing so they do not go on iterating a changed collection.
            malTemplateList.Remove(oldTemplate);

            foreach (MalTemplate theTemplate in this.malTemplateList)
            {
                if (theTemplate.TemplateChildAndGroupList != null)
                {
                    foreach (MalPoolObject childOrGroup in theTemplate.TemplateChildAndGroupList)
                    {
                        if (childOrGroup is MalTemplateChild)
                        {
                            MalTemplateChild templateChild = (MalTemplateChild)childOrGroup;
                            if (String.Compare(templateChild.TypeId, oldTemplate.TypeId, true) == 0)
                            {
                                theTemplate.TemplateChildAndGroupList.RemoveChild(templateChild);
                                break;
                            }
                        }
                    }
                }

                if (theTemplate.TemplateChildList != null)
                {
                    foreach (MalTemplateChild templateChild in theTemplate.TemplateChildList)
                    {
                        if (String.Compare(templateChild.TypeId, oldTemplate.TypeId, true) == 0)
                        {
                            theTemplate.TemplateChildList.Remove(templateChild);
                            break;
                        }
                    }
                }
            }

            modified = true;
        }


        /// <summary>
        /// Löscht Templates mit einem bestimmten ClassType
        /// </summary>
        /// <param name="classType">Der gesuchte ClassType</param>
        public void RemoveClassType(MalClassType classType)
        {
            if (malTemplateList == null)
            {
                return;
            }

            // RemoveTemplate also strips links from the remaining templates, so each removal makes
            // a pass over the whole list.
            for (int i = malTemplateList.Count - 1; i >= 0; i--)
            {
                MalTemplate template = malTemplateList[i];
                if (template.ClassType == classType)
                {
                    // Albernerweise muss die Liste von hinten aus durchgegangen werden
                    // da sonst die Indizes verschoben werden, wenn Einträge gelöscht werden.
                    RemoveTemplate(template);
                }
            }
        }

        /// <summary>
        /// Tausche alle Templates auf einen anderen ClassTyp um.
        /// </summary>
        /// <param name="classTypeBefore">Ursprünglicher ClassType</param>
        /// <param name="classTypeAfter">Neuer ClassType</param>
        public void ChangeClassType(MalClassType classTypeBefore, MalClassType classTypeAfter)
        {
            if (malTemplateList == null)
            {
                return;
            }

            foreach (MalTemplate template in malTemplateList)
            {
                if (template.ClassType == classTypeBefore)
                {
                    //Jetzt kann der neue Classtype für diese Object-Instanz gesetzt werden
                    int newClassType = (ushort)classTypeAfter;
                    // The new class type is written as four uppercase hex digits, e.g. 10 becomes
                    // "000A"; only templates of the old class type change.
                    template.ClassTypeId = newClassType.ToString("X4");
                }
            }
        }


        /// <summary>
        /// Sucht ein Template.
        /// </summary>
        /// <param name="typeId">TypeId des gesuchten Templates.</param>
        /// <returns>true, wenn das Template gefunden wurde.</returns>
        private bool FindTemplate(string typeId)
        {
            if (malTemplateList == null)
            {
                return false;
            }

            foreach (MalTemplate template in malTemplateList)
            {
                // Comparison ignores case, so ids differing only in the case of hex letters count
                // as taken.
                if (String.Compare(typeId, template.TypeId, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fügt ein neues UIX-Template hinzu.
        /// </summary>
        /// <param name="newTemplateUi">neues Template</param>
        /// <returns>Index des Templates; -1, wenn das hinzufügen nicht funktioniert hat</returns>
        public int AddTemplateUi(MalUiTab newTemplateUi)
        {
            if (malUiList == null)
            {
                malUiList = new List<MalUiTab>();
                if (malUiList == null)
                {
                    return -1;
                }
            }

            // Unter Berücksichtigung des Offsets des aktuellen MAL neues TypeId erzeugen
            newTemplateUi.TypeId = TypeId;
            // UI tab ids use the MalUiTab class part with this description's manufacturer and
            // product parts; the counter works as in AddTemplate but checks only the UI list.
            string classId = GetClassTypeIdString(MalClassType.MalUiTab);

            ushort number = 1;
            string newTypeId;
            do
            {
                newTypeId = String.Format("{0}-{1}-{2:X4}-{3}",
                        ExtractManufacturerTypeId(TypeId),
                        classId,
                        number,
                        ExtractProductTypeId(TypeId));

                number++;

            } while (FindTemplateUi(newTypeId));
            newTemplateUi.TypeId = newTypeId;


            malUiList.Add(newTemplateUi);
            modified = true;
            // The new tab is appended, so the returned index is the last position.
            return malUiList.Count - 1;
        }

        /// <summary>
        /// Sucht ein UIT-Template.
        /// </summary>
        /// <param name="typeId">TypeId des gesuchten UIT-Templates.</param>
        /// <returns>true, wenn das UIT-Template gefunden wurde.</returns>
        private bool FindTemplateUi(string typeId)
        {
            if (malUiList == null)
            {
                return false;
            }

            foreach (MalUiTab uiTagTemplate in malUiList)
            {
                if (String.Compare(typeId, uiTagTemplate.TypeId, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Legt die Columns der TreeList an
        /// </summary>
        public void BuildTreeListColumns()
        {
            // Creates the column configuration and its column list when missing, so the method
            // also works on descriptions that had none.
            MalUiColumnConfigurationSetupTree malUiColumnConfiguration = ColumnConfigurationSetupTree;
            if (malUiColumnConfiguration == null)
            {
                malUiColumnConfiguration = new MalUiColumnConfigurationSetupTree();
                AddChild(malUiColumnConfiguration);
            }
            if (malUiColumnConfiguration.UiColumnList == null)
            {
                malUiColumnConfiguration.AddChild(new MalUiColumnList());
            }

            // Names added in this run; a parameter name shared by several templates yields one
            // column, taken from the first template that has it.
            Dictionary<string, string> names = new Dictionary<string, string>();

            // Tree columns come from visible templates that are neither channels nor channel
            // links; parameters with an empty caption get no column.
            foreach (MalTemplate template in malTemplateList)
            {
                if (template.Visible && !template.IsChannel() && !template.IsChannelLink() && template.ParameterList != null)
                {
                    foreach (MalParameter parameter in template.ParameterList)
                    {
                        if (parameter.Caption != String.Empty && !names.ContainsKey(parameter.Name))
                        {
                            MalUiColumn uiColumn = new MalUiColumn();
                            // The column name is "treeColumn" plus the parameter name with its
                            // first letter in upper case, e.g. "sampleRate" gives
                            // "treeColumnSampleRate".
                            uiColumn.Name = "treeColumn" + parameter.Name.Substring(0, 1).ToUpper() + parameter.Name.Substring(1);
                            uiColumn.Caption = parameter.Caption;
                            uiColumn.Description = parameter.Description;
                            uiColumn.Parameter = parameter.Name;

                            // Integer types map to Integer, FLOAT and DOUBLE to Decimal, text,
                            // enum, file and external types to String, BOOLEAN to Boolean with a
                            // check box, and any other type to Object.
                            switch (parameter.ParameterType)
                            {
                                case MalParameterType.INT8:
                                case MalParameterType.UINT8:
                                case MalParameterType.INT16:
                                case MalParameterType.UINT16:
                                case MalParameterType.INT32:
                                case MalParameterType.UINT32:
                                case MalParameterType.UINT64:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Integer;
                                        break;
                                    }
                                case MalParameterType.FLOAT:
                                case MalParameterType.DOUBLE:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Decimal;
                                        break;
                                    }
                                case MalParameterType.STRING:
                                case MalParameterType.ENUM_INT8:
                                case MalParameterType.ENUM_UINT8:
                                case MalParameterType.ENUM_INT16:
                                case MalParameterType.ENUM_UINT16:
                                case MalParameterType.ENUM_INT32:
                                case MalParameterType.ENUM_UINT32:
                                case MalParameterType.FILE:
                                case MalParameterType.EXTERNAL:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.String;
                                        break;
                                    }
                                case MalParameterType.BOOLEAN:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Boolean;
                                        uiColumn.ControlType = ColumnControlType.CheckBox;
                                        break;
                                    }
                                default:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Object;
                                        break;
                                    }
                            }

                            // A value list turns the column into a drop-down, replacing the check
                            // box set for booleans.
                            if (parameter.ValueList != null)
                            {
                                uiColumn.ControlType = ColumnControlType.DropDown;
                            }

                            uiColumn.Width = 150;
                            uiColumn.ReadOnly = parameter.ReadOnly;
                            malUiColumnConfiguration.UiColumnList.AddChild(uiColumn);
                            names.Add(parameter.Name, parameter.Name);

                            modified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Löscht eine Column der TreeView aus dem MAL
        /// </summary>
        /// <param name="column">zu löschende TreeView-Column</param>
        public void RemoveSetupTreeColumn(MalUiColumn column)
        {
            // Expects the setup-tree configuration and its column list to exist, as
            // BuildTreeListColumns creates them.
            ColumnConfigurationSetupTree.UiColumnList.RemoveChild(column);
            modified = true;
        }

        /// <summary>
        /// Löscht eine Column des ChannelGrids aus dem MAL
        /// </summary>
        /// <param name="column">zu löschende ChannelGrid-Column</param>
        public void RemoveChannelGridColumn(MalUiColumn column)
        {
            // Expects the channel-grid configuration and its column list to exist, as
            // BuildChannelGridColumns creates them.
            ColumnConfigurationChannelGrid.UiColumnList.RemoveChild(column);
            modified = true;
        }

        /// <summary>
        /// Legt die Columns des ChannelGrids an
        /// </summary>
        public void BuildChannelGridColumns()
        {
            MalUiColumnConfigurationChannelGrid malUiColumnConfiguration = ColumnConfigurationChannelGrid;
            if (malUiColumnConfiguration == null)
            {
                malUiColumnConfiguration = new MalUiColumnConfigurationChannelGrid();
                AddChild(malUiColumnConfiguration);
            }
            if (malUiColumnConfiguration.UiColumnList == null)
            {
                malUiColumnConfiguration.AddChild(new MalUiColumnList());
            }

            Dictionary<string, string> names = new Dictionary<string, string>();

            foreach (MalTemplate template in malTemplateList)
            {
                // Grid columns come only from visible channel templates; otherwise this follows
                // BuildTreeListColumns with the prefix "gridColumn".
                if (template.Visible && template.IsChannel() && template.ParameterList != null)
                {
                    foreach (MalParameter parameter in template.ParameterList)
                    {
                        if (parameter.Caption != String.Empty && !names.ContainsKey(parameter.Name))
                        {
                            MalUiColumn uiColumn = new MalUiColumn();
                            uiColumn.Name = "gridColumn" + parameter.Name.Substring(0, 1).ToUpper() + parameter.Name.Substring(1);
                            uiColumn.Caption = parameter.Caption;
                            uiColumn.Description = parameter.Description;
                            uiColumn.Parameter = parameter.Name;

                            switch (parameter.ParameterType)
                            {
                                case MalParameterType.INT8:
                                case MalParameterType.UINT8:
                                case MalParameterType.INT16:
                                case MalParameterType.UINT16:
                                case MalParameterType.INT32:
                                case MalParameterType.UINT32:
                                case MalParameterType.UINT64:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Integer;
                                        break;
                                    }
                                case MalParameterType.FLOAT:
                                case MalParameterType.DOUBLE:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Decimal;
                                        break;
                                    }
                                case MalParameterType.STRING:
                                case MalParameterType.ENUM_INT8:
                                case MalParameterType.ENUM_UINT8:
                                case MalParameterType.ENUM_INT16:
                                case MalParameterType.ENUM_UINT16:
                                case MalParameterType.ENUM_INT32:
                                case MalParameterType.ENUM_UINT32:
                                case MalParameterType.FILE:
                                case MalParameterType.EXTERNAL:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.String;
                                        break;
                                    }
                                case MalParameterType.BOOLEAN:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Boolean;
                                        uiColumn.ControlType = ColumnControlType.CheckBox;
                                        break;
                                    }
                                default:
                                    {
                                        uiColumn.ColumnDataType = ColumnDataType.Object;
                                        break;
                                    }
                            }

                            if (parameter.ValueList != null)
                            {
                                uiColumn.ControlType = ColumnControlType.DropDown;
                            }

                            uiColumn.Width = 150;
                            uiColumn.ReadOnly = parameter.ReadOnly;
                            malUiColumnConfiguration.UiColumnList.AddChild(uiColumn);
                            names.Add(parameter.Name, parameter.Name);

                            modified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Löscht ein UIT-Template aus dem MAL.
        /// </summary>
        /// <param name="oldUiTab">Zu löschendes UIT-Template</param>
        public void RemoveUiTab(MalUiTab oldUiTab)
        {
            // Links to the tab are matched by TypeId ignoring case; at most one link per template
            // is removed, and the break stops the loop over the changed list.
            malUiList.Remove(oldUiTab);

            foreach (MalTemplate theTemplate in malTemplateList)
            {
                if (theTemplate.UiLinkList != null)
                {
                    foreach (MalUiTabLink uiLink in theTemplate.UiLinkList)
                    {
                        if (String.Compare(oldUiTab.TypeId, uiLink.TypeId, true) == 0)
                        {
                            theTemplate.UiLinkList.RemoveChild(uiLink);
                            break;
                        }
                    }
                }
            }

            modified = true;
        }

        /// <summary>
        /// Gibt die ParamterMap mit Verweis auf die entsprechenden Parameter-Objekte
        /// </summary>
        public Dictionary<string, MalParameter> ParameterMap
        {
            get
            {
                // Built anew on each read; when several templates define the same parameter name,
                // the first template in TemplateList wins.
                Dictionary<string, MalParameter> parameterMap = new Dictionary<string, MalParameter>();

                if (TemplateList == null)
                {
                    return parameterMap;
                }
                foreach (MalTemplate template in TemplateList)
                {
                    if (template.ParameterList != null)
                    {
                        foreach (MalParameter parameter in template.ParameterList)
                        {
                            if (!parameterMap.ContainsKey(parameter.Name))
                            {
                                parameterMap.Add(parameter.Name, parameter);
                            }
                        }
                    }
                }
                return parameterMap;
            }
        }

        /// <summary>
        /// Prüfung, ob alle Object korrekt initialisiert sind.
        /// </summary>
        /// <returns>true: alle Objekte sind korrekt.</returns>
        public override bool Validate()
        {
            bool success = true;

            // Checks run to the end instead of stopping at the first problem, so all errors are
            // collected in one pass.
            if (!base.Validate())
            {
                success = false;
            }

            if (this.Manufacturer == String.Empty)
            {
                AddValidationError(MalPoolValidationErrorType.MANUFACTURER_NAME_INVALID, this.Manufacturer);
                success = false;
            }

            // Null and an empty array are both reported as an invalid symbol.
            if (this.Symbol == null)
            {
                AddValidationError(MalPoolValidationErrorType.SYMBOL_INVALID, this.TypeName);
                success = false;
            }
            else if (this.Symbol.Length == 0)
            {
                AddValidationError(MalPoolValidationErrorType.SYMBOL_INVALID, this.TypeName);
                success = false;
            }

            if (this.Caption == String.Empty)
            {
                AddValidationError(MalPoolValidationErrorType.CAPTION_INVALID, this.TypeName);
                success = false;
            }

            if (this.Description == String.Empty)
            {
                AddValidationError(MalPoolValidationErrorType.DESCRIPTION_INVALID, this.TypeName);
                success = false;
            }


            MalVersion mv = new MalVersion(this.Version, String.Empty);
            if (!mv.Valid)
            {
                AddValidationError(MalPoolValidationErrorType.VERSION_INVALID, this.TypeName);
            }


            // A configuration DLL needs a namespace, because CreateMalOptionExtension builds type
            // names from ConfigurationNamespace.
            if (this.ConfigurationFile != String.Empty && this.ConfigurationNamespace == String.Empty)
            {
                AddValidationError(MalPoolValidationErrorType.CODE_NAMESPACE_INVALID, TypeName);
                success = false;
            }

            // Repeats the setter's bounds of 1000 to 60000 ms on the stored value.
            if (this.WatchdogTimeout < minWatchdogTimeout)
            {
                AddValidationError(MalPoolValidationErrorType.WATCHDOG_TIMEOUT_LOW, minWatchdogTimeout.ToString());
                success = false;
            }

            if (this.WatchdogTimeout > maxWatchdogTimeout)
            {
                AddValidationError(MalPoolValidationErrorType.WATCHDOG_TIMEOUT_HIGH, maxWatchdogTimeout.ToString());
                success = false;
            }
                       
            // IDs, Namen und Anzahl prüfen
            Dictionary<string, MalTemplate> idMap = new Dictionary<string, MalTemplate>();
            Dictionary<string, MalTemplate> nameMap = new Dictionary<string, MalTemplate>();

            bool hasConfiguration = false;
            bool isNoCommunication = false;

            // Exactly one configuration template and at least one system template are required;
            // duplicate TypeIds and TypeNames are reported on the later template.
            foreach (MalTemplate malTemplate in malTemplateList)
            {
                if (malTemplate.IsConfiguration())
                {
                    if (hasConfiguration)
                    {
                        this.AddValidationError(MalPoolValidationErrorType.MORE_THAN_ONE_CONFIGURATION_TEMPLATE, string.Empty);
                        success = false;
                    }
                    hasConfiguration = true;
                }
                else if (malTemplate.IsSystem())
                {
                    isNoCommunication = true;
                }

                if (!malTemplate.Validate())
                {
                    success = false;
                }

                if (idMap.ContainsKey(malTemplate.TypeId))
                {
                    malTemplate.AddValidationError(MalPoolValidationErrorType.TYPE_ID_MULTIPLE, string.Empty);
                    success = false;
                }
                else
                {
                    idMap.Add(malTemplate.TypeId, malTemplate);
                }

                // ContainsValue skips a template object already registered, so a template listed
                // twice is reported as duplicate id but not as duplicate name.
                if (!nameMap.ContainsValue(malTemplate))
                {
                    if (nameMap.ContainsKey(malTemplate.TypeName))
                    {
                        malTemplate.AddValidationError(MalPoolValidationErrorType.TYPE_NAME_MULTIPLE, nameMap[malTemplate.TypeName].TypeId);
                        success = false;
                    }
                    else
                    {
                        nameMap.Add(malTemplate.TypeName, malTemplate);
                    }
                }
            }

            if (!hasConfiguration)
            {
                this.AddValidationError(MalPoolValidationErrorType.NO_CONFIGURATION_TEMPLATE, string.Empty);
                success = false;
            }

            if (!isNoCommunication)
            {
                this.AddValidationError(MalPoolValidationErrorType.NO_SYSTEM_TEMPLATE, string.Empty);
                success = false;
            }

            
            // Base-Template-Typeid prüfen
            foreach (MalTemplate malTemplate in malTemplateList)
            {
                // Each non-empty base template id must name a template of this description.
                if (malTemplate.BaseTemplateTypeId != string.Empty)
                {
                    if (!idMap.ContainsKey(malTemplate.BaseTemplateTypeId))
                    {
                        malTemplate.AddValidationError(MalPoolValidationErrorType.BASE_CLASS_TYPE_ID_INVALID, malTemplate.BaseClassTypeId);
                        success = false;
                    }
                }
            }

            Dictionary<string, MalUiTab> tabTemplateNameMap = new Dictionary<string, MalUiTab>();
            Dictionary<string, MalUiTab> tabTemplateIdMap = new Dictionary<string, MalUiTab>();
            // Without UI tabs the checks end here with the result of the template checks.
            if (malUiList == null)
                return success;

            // IDs, Namen und Anzahl prüfen
            foreach (MalUiTab uiTabTemplate in malUiList)
            {
                if (!uiTabTemplate.Validate())
                {
                    success = false;
                }

                // UI tabs need unique TypeIds and TypeNames; since ReadUiTemplatesFromPath takes
                // TypeName from the file name, two tab files with the same name in different
                // folders are reported here.
                if (tabTemplateIdMap.ContainsKey(uiTabTemplate.TypeId))
                {
                    uiTabTemplate.AddValidationError(MalPoolValidationErrorType.TYPE_ID_MULTIPLE, string.Empty);
                    success = false;
                }
                else
                {
                    tabTemplateIdMap.Add(uiTabTemplate.TypeId, uiTabTemplate);
                }

                if (tabTemplateNameMap.ContainsKey(uiTabTemplate.TypeName))
                {
                    uiTabTemplate.AddValidationError(MalPoolValidationErrorType.TYPE_NAME_MULTIPLE, tabTemplateNameMap[uiTabTemplate.TypeName].TypeName);
                    success = false;
                }
                else
                {
                    tabTemplateNameMap.Add(uiTabTemplate.TypeName, uiTabTemplate);
                }
            }

            return success;
        }

        /// <summary>
        /// XML-Beschreibungsdateien im Dateisystem speichern und optional als ZIP-Datei zusammenfassen.
        /// </summary>
        /// <param name="newPathName"></param>
        /// <param name="zip"></param>
        /// <returns></returns>
        public bool SaveAll(string newPathName, bool zip)
        {
            // The target path becomes both culture and default path, so later lookups use the
            // saved location.
            if(!newPathName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                newPathName += Path.DirectorySeparatorChar;

            pathNameCulture = pathNameDefault = newPathName;
            DirectoryInfo dirInfo = new DirectoryInfo(newPathName);
            // Old template and tab files are deleted first so files of removed templates do not
            // survive the save.
            FileInfo[] imtFiles = dirInfo.GetFiles("*.IMT");
            foreach (FileInfo fileInfo in imtFiles)
            {
                File.Delete(fileInfo.FullName);
            }
            FileInfo[] iutFiles = dirInfo.GetFiles("*.IUT");
            foreach (FileInfo fileInfo in iutFiles)
            {
                File.Delete(fileInfo.FullName);
            }

            // Each save stamps the current definition level into the description.
            MalDefinition = currentMalDefinition;

            // The description goes to MAL.IMD; templates and UI tabs follow, each saving its own
            // file, and the first failing save returns false with Modified still set.
            XmlModelWriter xmlWriter = new XmlModelWriter(newPathName + "MAL.IMD", DocumentType.MalDescription, ModelVersion);
            xmlWriter.Write(this);
            xmlWriter.Close();

            if (TemplateList != null)
            {
                foreach (MalTemplate malTemplate in TemplateList)
                {
                    if (!malTemplate.Save(newPathName))
                    {
                        return false;
                    }
                }
            }

            if (UiList != null)
            {
                foreach (MalUiTab malUiTAb in UiList)
                {
                    if (!malUiTAb.Save(newPathName))
                    {
                        return false;
                    }
                }
            }

            // Cleared once all files are written, before the optional archive step.
            modified = false;

            if (!zip)
            {
                return true;
            }

            // The archive MAL.IMZ stores its entries uncompressed, with UTF-8 entry names and
            // without Zip64, and the loose files are deleted afterwards so only the archive
            // remains.
            FileStream fs = new FileStream(newPathName + "MAL.IMZ", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            ZipOutputStream zipOutStr = new ZipOutputStream(fs);
            zipOutStr.CompressionLevel = CompressionLevel.None;
            zipOutStr.AlternateEncoding = Encoding.UTF8;
            zipOutStr.AlternateEncodingUsage = ZipOption.Always;
            zipOutStr.EnableZip64 = Zip64Option.Never;
            // The archive password is derived from the first four characters of the type id, the
            // same way the loader derives it.
            zipOutStr.Password = CalcPasswordFromCode(this.TypeId.Substring(0, 4));

            // The password is set before the first entry is added, so it applies to every entry
            // written below.
            zipOutStr.PutNextEntry("MAL.IMD");
            zipOutStr.WriteFile(newPathName + "MAL.IMD");

            // Files are listed again because the template and tab saves created new ones after the
            // first deletion.
            FileInfo[] imtFiles2 = dirInfo.GetFiles("*.IMT");
            foreach (FileInfo fileInfo in imtFiles2)
            {
                zipOutStr.PutNextEntry(fileInfo.Name);
                zipOutStr.WriteFile(fileInfo.FullName);
            }

            FileInfo[] iutFiles2 = dirInfo.GetFiles("*.IUT");
            foreach (FileInfo fileInfo in iutFiles2)
            {
                zipOutStr.PutNextEntry(fileInfo.Name);
                zipOutStr.WriteFile(fileInfo.FullName);
            }

            zipOutStr.Flush();
            zipOutStr.Close();

            // Loose files are removed only after the archive is closed; if writing the archive
            // throws, they stay on disk.
            FileInfo[] imtFiles3 = dirInfo.GetFiles("*.IMT");
            foreach (FileInfo fileInfo in imtFiles3)
            {
                File.Delete(fileInfo.FullName);
            }
            FileInfo[] iutFiles3 = dirInfo.GetFiles("*.IUT");
            foreach (FileInfo fileInfo in iutFiles3)
            {
                File.Delete(fileInfo.FullName);
            }
            File.Delete(newPathName + "MAL.IMD");
            return true;
        }

        /// <summary>
        /// Die TypeId aus den Hersteller- und Produktcode berechnen
        /// </summary>
        /// <param name="manufacturerName">Name des Herstellers [char*8]</param>
        /// <param name="productCode">Kuerzel des Datentraegerherstellers [char*8]</param>
        /// <returns></returns>
        public static string GetTypeIdFromCode(string manufacturerName, string productCode)
        {
            // Names are padded with spaces to 4 characters and only the first 4 used; each
            // character becomes its UTF-16 value in two hex digits, so "AB" gives "41422020",
            // while characters above 0xFF produce more digits and lengthen the id.
            while (manufacturerName.Length < 4)
            {
                manufacturerName += ' ';
            }

            ushort aIntValue;
            string typeId = string.Empty;
            int index;
            for (index = 0; index < 4; index++)
            {
                aIntValue = manufacturerName[index];
                typeId += string.Format("{0:X2}", aIntValue);
            }

            string manufacturerCode = typeId;
            typeId += '-';
            // Group order is manufacturer, class, checksum, then the product code split into its
            // first 2 and next 6 characters; IsValidMalTypeId checks ids of this layout.
            typeId += GetClassTypeIdString(MalClassType.MalDescription);
            typeId += '-';
            typeId += string.Format("{0:X4}", CalcChecksum(manufacturerCode));
            typeId += '-';

            // The product code is padded with spaces to 8 characters and only the first 8 used,
            // giving 4 plus 12 hex digits.
            while (productCode.Length < 8)
            {
                productCode += ' ';
            }

            for (index=0; index<2; index++)
            {
                aIntValue = productCode[index];
                typeId += string.Format("{0:X2}", aIntValue);
            }

            typeId += '-';

            for (index=2; index<8; index++)
            {
                aIntValue = productCode[index];
                typeId += string.Format("{0:X2}", aIntValue);
            }

            return typeId;
        }

        /// <summary>
        /// Berechnung der checksum einer Zeichenkette. Hier kommt eine Addition mit Konstanten-Offset (4951) zum Einsatz.
        /// </summary>
        /// <param name="manufacturerCode">der Hersteller-Kode (8 Zeichen ASCII)</param>
        /// <returns>die checksum</returns>
        public static ushort CalcChecksum(string manufacturerCode)
        {
            // Shorter codes are padded with '0' and only the first 8 characters count. Each
            // character adds its character value, not its hex value, to 4951: "41" becomes
            // "41000000" and sums 4951 + 52 + 49 + 6 × 48 = 5340.
            while (manufacturerCode.Length < 8)
            {
                manufacturerCode += '0';
            }

            ushort checksum = 4951;

            for (int i = 0; i < 8; i++)
            {
                ushort aIntValue = manufacturerCode[i];
                checksum += aIntValue;
            }

            return checksum;
        }


        /// <summary>
        /// Berechnet das Kennwort für den Zip-Export
        /// </summary>
        /// <param name="manufacturerCode"></param>
        /// <returns></returns>
        public static string CalcPasswordFromCode(string manufacturerCode)
        {
            ushort code = CalcChecksum(manufacturerCode);

            string typeId = String.Empty;
            // The password has five characters: the low 4 bits of the checksum plus 105, bits 3 to
            // 6 plus 100, then three digits from bits 0–2, 4–6 and 8–10, each plus 49; the first
            // character thus lies in 'i'..'x', the second in 'd'..'s' and the last three in
            // '1'..'8'.
            byte b = (byte)(((code) & 0x0F) + 105);
            typeId += (char)(b);
            b = (byte)(((code >> 3) & 0x0F) + 100);
            typeId += (char)b;

            for (int i = 0; i < 10; i += 4)
            {
                b = (byte)((code >> i) & 0x07);
                b += 49;
                typeId += (char)(b);
            }

            return typeId;
        }


        /// <summary>
        /// Berechnet das Kennwort für den Zip-Export
        /// </summary>
        /// <param name="manufacturerName"></param>
        /// <returns></returns>
        public static string CalcPasswordFromName(string manufacturerName)
        {
            // Converts the name to hex text as GetTypeIdFromCode does for the manufacturer part,
            // then derives the password from all 8 digits of that text.
            while (manufacturerName.Length < 4)
            {
                manufacturerName += ' ';
            }

            string typeId = string.Empty;

            for (int i = 0; i < 4; i++)
            {
                ushort aIntValue = manufacturerName[i];
                typeId += string.Format("{0:X2}", aIntValue);
            }

            return CalcPasswordFromCode(typeId);
        }


        private static UInt64 VersionFromVersionString(string versionString)
        {
            return 0;
        }


        /// <summary>
        /// Ermittelt alle Templates und UI-Tabs, die von der MalConfiguration aus nicht
        /// erreicht werden können.
        /// </summary>
        /// <param name="unusedImtList"></param>
        /// <param name="unusedIutList"></param>
        public void FindUnusedTemplates(List<MalTemplate> unusedImtList, List<MalUiTab> unusedIutList)
        {
            // Without a main template nothing is reported, and both lists stay as the caller
            // passed them.
            if (malMainTemplate == null)
            {
                return;
            }

            List<MalTemplate> usedImtList = new List<MalTemplate>();

            // Reachability starts at the main template and follows child links and base-template
            // chains.
            AddUsedTemplates(malMainTemplate, usedImtList);

            foreach (MalTemplate malTemplate in this.malTemplateList)
            {
                if (!usedImtList.Contains(malTemplate))
                {
                    unusedImtList.Add(malTemplate);
                }
            }

            // A tab counts as used when any reachable template links it by object reference;
            // UiList must have been loaded before this runs.
            foreach (MalUiTab uiTab in this.UiList)
            {
                bool isUsed = false;
                
                foreach (MalTemplate usedTemplate in usedImtList)
                {
                    if (usedTemplate.UiLinkList != null)
                    {
                        foreach (MalUiTabLink uiLink in usedTemplate.UiLinkList)
                        {
                            if (uiTab == uiLink.UiTab)
                            {
                                isUsed = true;
                                break;
                            }
                        }
                    }
                }

                if (!isUsed)
                {
                    unusedIutList.Add(uiTab);
                }
            }
        }

        /// <summary>
        /// Ermittelt ein einzelnes Template inkl. seiner Childs
        /// </summary>
        /// <param name="parentTemplate"></param>
        /// <param name="usedTemplateList"></param>
        private void AddUsedTemplates(MalTemplate parentTemplate, List<MalTemplate> usedTemplateList)
        {
            // Templates are added before recursing, and recursion stops for templates already
            // seen, so cyclic child links end here.
            if (usedTemplateList.Contains(parentTemplate))
            {
                return;
            }
            usedTemplateList.Add(parentTemplate);

            MalTemplate baseTemplate;
            MalTemplate currentTemplate = parentTemplate;
            // Each base class in the chain is added together with its own children, so a derived
            // template keeps its whole inheritance line in use.
            while ((baseTemplate = currentTemplate.FindBaseClass(currentTemplate.BaseTemplateTypeId, this.malTemplateList)) != null)
            {
                if (!usedTemplateList.Contains(baseTemplate))
                {
                    AddUsedTemplates(baseTemplate, usedTemplateList);
                }

                currentTemplate = baseTemplate;
            }

            List<MalTemplateChild> childList = parentTemplate.TemplateChildList;
            if (childList == null)
            {
                return;
            }

            foreach (MalTemplateChild child in childList)
            {
                // Every child link is followed, including links shared by several parents; the
                // check at the top stops repeats.
                AddUsedTemplates(child.Template, usedTemplateList);
            }
        }

        /// <summary>
        /// Returns true if the Professional version of IPEmotion is installed.
        /// </summary>
        public bool ProfessionalEdition
        {
            get
            {
                // Both the Professional edition and the TS_IPEmotionAsDevice type count as
                // professional.
                return (IPEmotionLicense.VersionType == IPEmotionVersionType.Professional
                     || IPEmotionLicense.VersionType == IPEmotionVersionType.TS_IPEmotionAsDevice);
            }
        }

        #endregion

    }
}
