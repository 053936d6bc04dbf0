/*
 * Holds a plugin description: its metadata lives as named parameter values, and it loads, edits
 * and checks the class templates (*.IMT) and dialog tab templates (*.IUT) read from the plugin
 * directory. Loading runs through ReadTemplates. That method parses every class template file and
 * calls Init to bind the templates and pick one configuration template. If asked, it then loads
 * the code and configuration assemblies, builds each template's runtime data and reads the
 * per-user option settings. The editing members give added templates and tabs fresh unique type
 * ids, strip references to removed ones and set Modified, while Validate records errors for
 * missing metadata and inconsistent templates. File paths are joined by plain string concatenation
 * onto pathNameCulture and pathNameDefault, which FullPathName sets together.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model.Plugins.Interfaces;
using CALVETIX.IPEmotion.Model.Script;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.BaseToolbox;
using CALVETIX.Shared.Licensing;
using CALVETIX.Shared.UploadService;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.RDB2;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Values, TypeId, TypeName and the validation error list come from PluginObjectWithType. Each
    /// metadata property below reads one stored value by key and supplies a default when the value
    /// is absent.
    /// </summary>
    public abstract class PluginDescription : PluginObjectWithType, IPluginAssemblyOwner
    {
        #region Komnstanten

        /// <summary>
        /// Passed as the format version to every XmlModelReader and XmlModelWriter created here:
        /// class templates, UI tabs and option settings all use it.
        /// </summary>
        public const int ModelVersion = 1;

        /// <summary>
        /// Keys of the stored values behind the metadata properties. MalDefinition and
        /// InterfaceVersion each read the other's key as their fallback, so the two names stay
        /// interchangeable when reading.
        /// </summary>
        public const string PARAMETER_MAL_DEFINITION = "malDefinition"; // deprecated since interface version 18
        public const string PARAMETER_INTERFACE_VERSION = "interfaceVersion";
        public const string PARAMETER_MANUFACTURER = "manufacturer";
        public const string PARAMETER_SYMBOL = "symbol";
        public const string PARAMETER_CAPTION = "caption";
        public const string PARAMETER_DESCRIPTION = "description";
        public const string PARAMETER_HINT = "hint";
        public const string PARAMETER_VERSION = "version";
        public const string PARAMETER_VERSION_MODEL = "versionModel";
        public const string PARAMETER_CODE_NAMESPACE = "codeNamespace";
        public const string PARAMETER_CONFIGURATION_NAMESPACE = "configurationNamespace";
        public const string PARAMETER_ACQUISITION_FILE = "acquisitionFile";
        public const string PARAMETER_CONFIGURATION_FILE = "configurationFile";
        public const string PARAMETER_CODE_FILE = "codeFile";
        public const string PARAMETER_WATCHDOG_TIMEOUT = "watchdogTimeout";
        public const string PARAMETER_HELP_FILE = "helpFile";
        public const string PARAMETER_OPTION_CLASS = "optionClass";
        public const string PARAMETER_LICENSE_ID = "licenseId";
        public const string PARAMETER_LICENSE_INFO = "licenseInfo";

        public const string PARAMETER_CAN_MAP = "canMap";

        /// <summary>
        /// Bounds for WatchdogTimeout. The setter throws outside [1000, 60000], Validate reports
        /// stored values outside it, and 5000 is returned when nothing is stored.
        /// </summary>
        public const int minWatchdogTimeout = 1000;
        public const int defaultWatchdogTimeout = 5000;
        public const int maxWatchdogTimeout = 60000;
        /// <summary>
        /// Returned by LicenseId when no license id value is stored.
        /// </summary>
        public const uint defaultLicenseId = 0u;

        #endregion Konstanten

        #region Members

        /// <summary>
        /// Folder prefixes for file lookups: pathNameCulture is tried first and pathNameDefault
        /// second. FullPathName writes the same value into both, and file names are appended
        /// without a separator, so the value needs its trailing separator.
        /// </summary>
        protected string pathNameCulture = string.Empty;
        protected string pathNameDefault = string.Empty;
        /// <summary>
        /// Set by Init to the caller's list and lazily created by AddTemplate. LoadOptions,
        /// SaveOptions, BuildRuntimeData, Validate and RemoveTemplate iterate it without a null
        /// check, so it must be set before they run.
        /// </summary>
        protected List<PluginTemplate> malTemplateList = null;
        /// <summary>
        /// Replaced by ReadUiTemplates. Init gives the tabs their back-reference only when this
        /// list is non-null.
        /// </summary>
        protected List<PluginUiTab> malUiList = null;
        protected PluginClassList malClassList = null;
        protected DirectoryInfo directoryInfo = null;
        /// <summary>
        /// A separate field from the MainTemplate auto-property. SaveOptions, AddTemplate and
        /// FindUnusedTemplates read this field, while GetTemplateListForSettings reads the
        /// property.
        /// </summary>
        protected PluginTemplate malMainTemplate = null;
        /// <summary>
        /// Null or empty means PreferredVersion falls back to the first entry of _versionList or to
        /// Version.
        /// </summary>
        protected string _preferredVersion = null;
        /// <summary>
        /// Read by PreferredVersion and VersionInfo. The VersionList property reads and writes the
        /// separate versionList field, so assigning VersionList does not change what these two
        /// properties see.
        /// </summary>
        protected PluginVersionList _versionList = null;
        /// <summary>
        /// Init sets this to the first configuration template it finds. A non-null value also makes
        /// any later Init call return at once.
        /// </summary>
        protected PluginTemplate _mainConfigurationTemplate = null;
        protected bool active = false;
        protected Assembly configurationAssembly = null;
        protected Assembly _codeAssembly = null;
        protected PluginDescriptionSettings optionsSettings = null;
        protected PluginVersionList versionList = null;
        /// <summary>
        /// Set only when Init succeeds with malUiList present. Together with
        /// _mainConfigurationTemplate it makes later Init calls return early.
        /// </summary>
        bool _initialised = false;
        /// <summary>
        /// Backing field of Modified. AddTemplate, RemoveTemplate, AddTemplateUi and RemoveUiTab
        /// set it to true.
        /// </summary>
        bool modified = false;

        #endregion

        #region Abstracts/virtuals

        /// <summary>
        /// Search pattern passed to DirectoryInfo.GetFiles when reading dialog tab templates; a
        /// derived class can override it to read other files.
        /// </summary>
        protected virtual string UiTemplateFilePattern()
        {
            return "*.IUT"; // Dialog-Templates
        }

        /// <summary>
        /// Search pattern passed to DirectoryInfo.GetFiles by ReadTemplatesFromPath for the class
        /// template files.
        /// </summary>
        protected virtual string ClassTemplateFilePattern()
        {
            return "*.IMT"; // MAL-Templates
        }

        /// <summary>
        /// Appended to TypeName to name the option settings file in LoadOptions and SaveOptions. It
        /// includes the leading dot.
        /// </summary>
        protected virtual string OptionFileExtension()
        {
            return ".IMO";
        }

        /// <summary>
        /// Subfolder requested from ApplicationSettings for the option settings path in
        /// ReadTemplates and for UserDataDirectory and ApplicationDataDirectory.
        /// </summary>
        protected virtual string UserDataPluginSubDirectory()
        {
            return "MAL";
        }

        /// <summary>
        /// When true, Init fails if none of the templates is a configuration template.
        /// </summary>
        public virtual bool MustHaveConfigurationTemplate()
        {
            return true;
        }

        /// <summary>
        /// Fallback for MalDefinition and InterfaceVersion when neither key is stored.
        /// </summary>
        public virtual int CurrentInterfaceVersion()
        {
            return 26;
        }

        #endregion

        #region Eigenschaften

        public bool Active { get; set; }
        public bool Created { get; set; }

        public virtual int MalDefinition
        {
            get
            {
                // Falls back to interfaceVersion, then to CurrentInterfaceVersion. For example,
                // with only interfaceVersion = 18 stored this returns 18, and with neither key
                // stored it returns 26. The (int) cast unboxes, so a stored value of another type
                // throws InvalidCastException.
                int malDefinition = (int)GetValue(PARAMETER_MAL_DEFINITION, GetValue(PARAMETER_INTERFACE_VERSION, CurrentInterfaceVersion()));
                return malDefinition;
            }
            set
            {
                SetOrAddValue(PARAMETER_MAL_DEFINITION, value);
            }
        }

        public virtual int InterfaceVersion
        {
            get
            {
                // Mirror of MalDefinition: malDefinition is read when interfaceVersion is missing.
                // The setter writes only its own key, so after setting one of them the two can
                // differ.
                int interfaceVersion = (int)GetValue(PARAMETER_INTERFACE_VERSION, GetValue(PARAMETER_MAL_DEFINITION, CurrentInterfaceVersion()));
                return interfaceVersion;
            }
            set
            {
                SetOrAddValue(PARAMETER_INTERFACE_VERSION, value);
            }
        }

        /// <summary>
        /// Gibt den Namen des Herstellers an.
        /// </summary>
        public string Manufacturer
        {
            get
            {
                string manufacturer = (string)GetValue(PARAMETER_MANUFACTURER, string.Empty);
                return manufacturer;
            }
            set
            {
                ChangeValue(PARAMETER_MANUFACTURER, value);
            }
        }

        /// <summary>
        /// Gibt das Icon der MAL-Beschreibung an.
        /// </summary>
        public byte[] Symbol
        {
            get
            {
                byte[] symbol = (byte[])GetValue(PARAMETER_SYMBOL, null);
                return symbol;
            }
            set
            {
                ChangeValue(PARAMETER_SYMBOL, value);
            }
        }

        /// <summary>
        /// Base64 view of Symbol, empty when Symbol is null. Setting null makes
        /// Convert.FromBase64String throw ArgumentNullException. Setting an empty string stores a
        /// zero-length array, which Validate reports as an invalid symbol.
        /// </summary>
        public string SymbolString
        {
            get
            {
                if (Symbol == null)
                    return string.Empty;
                return Convert.ToBase64String(Symbol);
            }
            set
            {
                Symbol = Convert.FromBase64String(value);
            }
        }

        public Bitmap SmallSymbol
        {
            // Passes the raw symbol bytes to PluginHelper.GetStretchedGlyph with 16 as the size;
            // LargeSymbol does the same with 32.
            get { return PluginHelper.GetStretchedGlyph(Symbol, 16); }
        }

        public Bitmap LargeSymbol
        {
            get { return PluginHelper.GetStretchedGlyph(Symbol, 32); }
        }

        /// <summary>
        /// Gibt die eigentliche Bezeichnung für den Typ der MAL-Beschreibung an. Diese wird für die Anzeige benutzt.
        /// </summary>
        public string Caption
        {
            get
            {
                string caption = (string)GetValue(PARAMETER_CAPTION, string.Empty);
                return caption;
            }
            set
            {
                ChangeValue(PARAMETER_CAPTION, value);
            }
        }

        /// <summary>
        /// Gibt eine genauere Beschreibung der MAL-Beschreibung an (kann auch die Hersteller-Bezeichnung enthalten).
        /// </summary>
        public string Description
        {
            get
            {
                return (string)GetValue(PARAMETER_DESCRIPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_DESCRIPTION, value);
            }
        }

        /// <summary>
        /// Gibt einen kurzen Hilfetext auf die MAL-Beschreibung an.
        /// </summary>
        public string Hint
        {
            get
            {
                // Falls back to Description, which itself falls back to an empty string.
                string hint = (string)GetValue(PARAMETER_HINT, Description);
                return hint;
            }
            set
            {
                ChangeValue(PARAMETER_HINT, value);
            }
        }

        /// <summary>
        /// Gibt die Versionsnummer der MAL-Beschreibung an.
        /// </summary>
        public string Version
        {
            get
            {
                // Used whenever no version is stored. VersionModel and VersionModelCheck both
                // derive from this value.
                string version = (string)GetValue(PARAMETER_VERSION, "00.00.00.0000");
                return version;
            }
            set
            {
                ChangeValue(PARAMETER_VERSION, value);
            }
        }

        /// <summary>
        /// Version mit Release-Beta-Kommentar
        /// </summary>
        public string VersionInfo
        {
            get
            {
                // Works on PreferredVersion, not Version. When the text contains "Release", the
                // last dot-separated part is cut off and a trailing "=" is kept. For example
                // "V1.2.Release.5" gives "V1.2.Release" and "V1.2.Release.5=" gives
                // "V1.2.Release=". Such a string needs at least one dot for the Substring calls.
                string internalVersion = PreferredVersion;

                if (internalVersion.Contains("Release"))
                {
                    if (internalVersion.Substring(internalVersion.Length - 1, 1) == "=")
                    {
                        return internalVersion.Substring(0, internalVersion.LastIndexOf(".")) + "=";
                    }
                    return internalVersion.Substring(0, internalVersion.LastIndexOf("."));
                }

                return internalVersion;
            }
            set
            {
                // The setter maps a display string back to a version: the first entry of
                // _versionList whose VersionInfo equals value supplies its VersionName as the
                // preferred version. With no match, or no list, nothing changes.
                if (_versionList == null)
                    return;

                int count = _versionList.GetVersionCount();
                for (int i = 0; i < count; i++)
                {
                    string versionName = _versionList.GetVersion(i).VersionInfo;
                    if (versionName == value)
                    {
                        _preferredVersion = _versionList.GetVersion(i).VersionName;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gibt die Versionsnummer des Modells/Signaturlistenformats der MAL-Beschreibung an. 
        /// 
        /// </summary>
        public string VersionModel
        {
            get
            {
                // Falls back to Version when no model version is stored.
                string version = (string)GetValue(PARAMETER_VERSION_MODEL, Version);
                return version;
            }
            set
            {
                ChangeValue(PARAMETER_VERSION_MODEL, value);
            }
        }

        /// <summary>
        /// Gibt die Versionsnummer des Modells/Signaturlistenformats bzw. die reduzierte Gerätesymbolversion/-revision
        /// an, wenn keine Modellversion angegeben wurde.
        /// </summary>
        public string VersionModelCheck
        {
            get
            {
                // A stored model version is returned as is. Otherwise a version with four or more
                // dot-separated parts gets its third part replaced by 99, for example
                // "02.03.05.0123" becomes "02.03.99.0123". A version with fewer parts is returned
                // unchanged.
                if (HasValue(PARAMETER_VERSION_MODEL))
                    return (string)GetValue(PARAMETER_VERSION_MODEL);

                string[] versionPart = Version.Split('.');
                if (versionPart.Length < 4)
                    return Version;

                return string.Format("{0}.{1}.99.{2}", versionPart[0], versionPart[1], versionPart[3]);
            }
        }

        public PluginVersionList VersionList
        {
            get { return versionList; }
            set { versionList = value; }
        }

        /// <summary>
        /// Versionsbezeichnung, die für das Hochladen benutzt wird.
        /// </summary>
        public string PreferredVersion
        {
            get
            {
                // Order of choice: an explicitly set value, then the VersionName of the first
                // entry in _versionList, then Version.
                if (string.IsNullOrEmpty(_preferredVersion))
                {
                    if (_versionList != null && _versionList.GetVersionCount() > 0)
                        return _versionList.GetVersion(0).VersionName;
                    return Version;
                }
                return _preferredVersion;
            }
            set
            {
                _preferredVersion = value;
            }
        }

        /// <summary>
        /// Tells an explicitly set preferred version apart from one PreferredVersion only derived
        /// from the list or from Version.
        /// </summary>
        public bool IsPreferredVersionSet()
        {
            return !string.IsNullOrEmpty(_preferredVersion);
        }

        /// <summary>
        /// Gibt den relativen Pfadnamen der Datei für die Hilfe der MAL-Beschreibung an.
        /// </summary>
        public string HelpFile
        {
            get
            {
                string helpFile = (string)GetValue(PARAMETER_HELP_FILE, string.Empty);
                return helpFile;
            }
            set
            {
                ChangeValue(PARAMETER_HELP_FILE, value);
            }
        }

        public string HelpFileWithPath
        {
            get
            {
                // With no stored help file the name is built from TypeName. The culture subfolder
                // under Help is tried first, then Help itself, and an empty string means neither
                // file exists.
                string helpFile = HelpFile;
                if (string.IsNullOrEmpty(helpFile))
                {
                    helpFile = $"IPEmotion PlugIn {TypeName}.pdf";
                }

                // Example: pathNameDefault "C:\Plugins\X\", culture "de" and help file "h.pdf"
                // first try "C:\Plugins\X\Help\de\h.pdf", then "C:\Plugins\X\Help\h.pdf".
                string fullFilename = $"{pathNameDefault}Help{Path.DirectorySeparatorChar}{ApplicationSettings.ApplicationCulture}{Path.DirectorySeparatorChar}{helpFile}";
                if (!File.Exists(fullFilename))
                {
                    fullFilename = $"{pathNameDefault}Help{Path.DirectorySeparatorChar}{helpFile}";
                }
                if (!File.Exists(fullFilename))
                {
                    return string.Empty;
                }
                return fullFilename;
            }
        }

        /// <summary>
        /// Gibt das Haupttemplate der MAL-Beschreibung an.
        /// </summary>
        public PluginTemplate MainTemplate { get; set; }

        public List<PluginTemplate> TemplateList
        {
            get { return malTemplateList; }
        }

        /// <summary>
        /// Gibt die Datei für die Konfigurationseigenschaften der MAL-Beschreibung an.
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                string configurationFile = (string)GetValue(PARAMETER_CONFIGURATION_FILE, string.Empty);
                return configurationFile;
            }
            set
            {
                // An empty value removes the stored entry instead of storing "", so the getter
                // then falls back to its own empty default. CodeFile behaves the same way.
                if (string.IsNullOrEmpty(value))
                    RemoveValue(PARAMETER_CONFIGURATION_FILE);
                else
                    ChangeValue(PARAMETER_CONFIGURATION_FILE, value);
            }
        }

        public virtual Assembly ConfigurationAssembly
        {
            // Null until BuildRuntimeData loads it. It can be the same assembly as CodeAssembly
            // when the configuration file was not found.
            get { return configurationAssembly; }
        }

        public Assembly CodeAssembly
        {
            get { return _codeAssembly; }
        }

        /// <summary>
        /// Gibt die Datei für die Codekomponente der MAL-Beschreibung an.
        /// </summary>
        public string CodeFile
        {
            get
            {
                string codeFile = (string)GetValue(PARAMETER_CODE_FILE, string.Empty);
                return codeFile;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    RemoveValue(PARAMETER_CODE_FILE);
                else
                    ChangeValue(PARAMETER_CODE_FILE, value);
            }
        }

        /// <summary>
        /// Gibt den Namespace für die Codekomponente der MAL-Beschreibung an, der innerhalb der Datei benutzt wird.
        /// </summary>
        public string CodeNamespace
        {
            get
            {
                string codeNamespace = (string)GetValue(PARAMETER_CODE_NAMESPACE, string.Empty);
                return codeNamespace;
            }
            set
            {
                ChangeValue(PARAMETER_CODE_NAMESPACE, value);
            }
        }

        public string ConfigurationNamespace
        {
            get
            {
                // Falls back to CodeNamespace. Validate requires a non-empty result whenever
                // ConfigurationFile is set.
                string configurationNamespace = (string)GetValue(PARAMETER_CONFIGURATION_NAMESPACE, CodeNamespace);
                return configurationNamespace;
            }
            set
            {
                ChangeValue(PARAMETER_CONFIGURATION_NAMESPACE, value);
            }
        }

        /// <summary>
        /// Gibt die Datei für die Signalliste der MAL-Beschreibung an.
        /// </summary>
        public string AcquisitionFile { get; set; }

        /// <summary>
        /// Name der .IMO-Klasse
        /// </summary>
        public string OptionClass { get; set; }

        public int WatchdogTimeout
        {
            get
            {
                // Returns 5000 when nothing is stored. The (int) cast unboxes, so the stored value
                // must be an int.
                int aliveTimerInterval = (int)GetValue(PARAMETER_WATCHDOG_TIMEOUT, defaultWatchdogTimeout);
                return aliveTimerInterval;
            }
            set
            {
                // Values outside the bounds throw ParameterValueInvalidException with the range in
                // the message and leave the stored value unchanged; both bounds themselves are
                // accepted.
                if ((value < minWatchdogTimeout) || (value > maxWatchdogTimeout))
                {
                    string comment = string.Format(CALVETIX.IPEmotion.Model.Properties.Resources.VALUE_OUT_OF_RANGE, minWatchdogTimeout, maxWatchdogTimeout);
                    throw new ParameterValueInvalidException(comment);
                }
                ChangeValue(PARAMETER_WATCHDOG_TIMEOUT, value);
            }
        }

        public virtual bool IsNonRelease(out bool beta)
        {
            // Both checks are case-sensitive and look at PreferredVersion. "Beta" returns true
            // with beta set, while "RC" returns true with beta false. Anything else counts as a
            // release.
            if (PreferredVersion.Contains("Beta"))
            {
                beta = true;
                return true;
            }
            beta = false;
            return PreferredVersion.Contains("RC");
        }

        /// <summary>
        /// Both of these defaults are virtual; derived descriptions override them to force
        /// registration or to block the plugin.
        /// </summary>
        public virtual bool IsRegistrationForced()
        {
            return false;
        }

        public virtual bool IsPlugInAllowed()
        {
            return true;
        }

        public string FullPathName
        {
            // The getter returns the culture path. The setter makes both lookup prefixes equal, so
            // the culture-then-default lookups in BuildRuntimeData and FindFile try the same path
            // twice.
            get { return pathNameCulture; }
            set 
            {
                pathNameCulture = value;
                pathNameDefault = value;
            }
        }

        #endregion Eigenschaften - Ende

        #region Initialisierung

        /// <summary>
        /// Lernt das Template.
        /// </summary>
        /// <returns>True, wenn das Template gelernt werden konnte</returns>
        public bool Init(List<PluginTemplate> templateList, bool allowDuplicateConfigurationTemplate)
        {
            // Binds the loaded templates to this description and returns false when a template
            // fails its Init, when configuration templates are duplicated without allowance, or
            // when a required configuration template is missing.
            var ok = true;
            // Calling Init again after a successful run, or after a configuration template was
            // found, logs the fact and reports success without touching the templates.
            if (_initialised || _mainConfigurationTemplate != null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "UIP", "Plugin '{0}' wurde bereits initialisiert", Caption);
                return true;
            }

            // The caller's list instance is kept, so later AddTemplate and RemoveTemplate calls
            // change that same list.
            malTemplateList = templateList;

            _mainConfigurationTemplate = null;
            foreach (PluginTemplate createdIMT in templateList)
            {
                // Every template is initialised even after an earlier one failed, so each one
                // records its own errors.
                if (!createdIMT.Init(this))
                    ok = false;

                if (createdIMT.IsConfiguration())
                {
                    //Gibt es schon ein Konfigurations-Template?
                    if (_mainConfigurationTemplate != null)
                    {
                        // The first configuration template stays the main one. Here ok is
                        // assigned, not combined, so it ends up equal to
                        // allowDuplicateConfigurationTemplate.
                        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "UIP", "Plugin '{0}' besitzt mehrere Konfigurations-Templates", Caption);
                        ok = allowDuplicateConfigurationTemplate;
                    }
                    else
                    {
                        _mainConfigurationTemplate = createdIMT;
                    }
                }
            }

            if (MustHaveConfigurationTemplate() && _mainConfigurationTemplate == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "UIP", "Plugin '{0}' besitzt kein Konfigurations-Template", Caption);
                ok = false;
            }

            // With no UI list the result is returned before _initialised is set, and no tab gets a
            // back-reference.
            if (malUiList == null)
                return ok;

            foreach (PluginUiTab createdIUT in malUiList)
            {
                // Each tab gets a reference back to this description.
                createdIUT.MalDescription = this;
            }

            if (ok)
                _initialised = true;

            return ok;
        }

        #endregion

        #region ToolIntegration

        #region Helper-Methoden

        public PluginOptions Options
        {
            // Returns the first PluginOptions child. If there is none, the getter creates one and
            // adds it as a child, so reading this property can change ChildList.
            get
            {
                PluginOptions childPluginOptions;

                foreach (ParamObject paramObject in ChildList)
                {
                    if (paramObject is PluginOptions)
                    {
                        childPluginOptions = paramObject as PluginOptions;
                        return childPluginOptions;
                    }
                }

                childPluginOptions = new PluginOptions();
                AddChild(childPluginOptions);
                return childPluginOptions;
            }
        }

        public PluginDescriptionSettings OptionsSettings
        {
            get { return optionsSettings; }
        }

        /// <summary>
        /// Die Fabrik zum Erzeugen der Objekte des Model-Assemblies.
        /// </summary>
        public virtual IPEmotionFactory Factory
        {
            // Used by every XmlModelReader.Read call here to create the model objects. Derived
            // classes can supply another factory.
            get { return PluginFactory.Instance; }
        }

        #endregion Helper-Methoden - Ende

        #region Laden der Vorlagen

        /// <summary>
        /// Liest die Vorlagen und erzeugt die Vorlagen-Liste sowie den Vorlagen-Baum.
        /// </summary>
        public bool ReadTemplates(bool buildRuntimeData)
        {
            // Loading sequence: read the class template files, Init them, then, when
            // buildRuntimeData is true, build runtime data and load the options. Duplicate
            // configuration templates are never allowed on this path.
            bool ok = true;
            bool allowDuplicateConfigurationTemplate = false;

            List<PluginTemplate> templateList = new List<PluginTemplate>();
            // Returns false at once only when a template file threw while being read. Files that
            // merely produced no template still go on to Init.
            if (!ReadTemplatesFromPath(directoryInfo, templateList, this))
                return false;

            // nun gibt es ein MAL-Objekt, das mit Hilfe der geladenen Sources erstellt wurde
            IpeTrace.Trace(IpeTrace.Severity.Verbose, IpeTrace.Filter.Success, "UIP", "Plugin '{0}': Version: V{1} Path: {2}", Caption, Version, directoryInfo.FullName);

            // A failed Init is logged to the message handler and makes the result false, but
            // loading continues.
            if (!Init(templateList, allowDuplicateConfigurationTemplate))
            {
                LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, string.Format(CALVETIX.IPEmotion.Model.Properties.Resources.DESCRIPTION_COULD_NOT_BE_LOADED, Caption), Manufacturer);
                ok = false;
            }

            if (!buildRuntimeData)
                return ok;

            // Uses malClassList, so that field has to be set before this call for the templates to
            // get their class list.
            if (!BuildRuntimeData(malClassList))
                ok = false;

            // Example: data directory "D:\Data\MAL" gets a separator and then "Maker\TypeA\",
            // giving "D:\Data\MAL\Maker\TypeA\". LoadOptions then appends TypeName and the option
            // extension.
            string optionPathName = ApplicationSettings.GetApplicationDataDirectory(UserDataPluginSubDirectory());
            if (!optionPathName.EndsWith(string.Empty + Path.DirectorySeparatorChar))
                optionPathName += Path.DirectorySeparatorChar;

            optionPathName += Manufacturer + Path.DirectorySeparatorChar + TypeName + Path.DirectorySeparatorChar;

            LoadOptions(optionPathName);

            return ok;
        }


        /// <summary>
        /// Liest die im angegebenen Verzeichnis vorhandenen MAL-Templates und erzeugt die Vorlagen-Liste sowie den Vorlagen-Baum.
        /// </summary>
        private bool ReadTemplatesFromPath(DirectoryInfo dirInfo, List<PluginTemplate> templateList, IPluginAssemblyOwner assemblyOwner)
        {
            string pathName = string.Empty;
            bool ok = true;

            // Only the given directory is searched, not its subdirectories.
            FileInfo[] fileInfos = dirInfo.GetFiles(ClassTemplateFilePattern());

            foreach (FileInfo file in fileInfos)
            {
                try
                {
                    pathName = file.FullName;
                    XmlModelReader reader = new XmlModelReader(pathName, ModelVersion);
                    // A file whose root object is not a PluginTemplate makes the cast throw; the
                    // catch below records that as an invalid file format.
                    PluginTemplate template = (PluginTemplate)reader.Read(Factory);

                    if (template != null)
                    {
                        // Each template gets this description as its assembly owner.
                        template.AssemblyOwner = assemblyOwner;
                        templateList.Add(template);
                    }
                    else
                    {
                        // A reader that returns null records a validation error and a trace, but
                        // does not make the result false.
                        ValidationError error = AddValidationError(PluginValidationErrorType.INVALID_FILE_FORMAT, pathName);
                        error.SourceName = pathName;
                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "PLUGIN", "{0} could not be loaded", file.Name);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception records an invalid-format error named after the file and makes
                    // the result false. The loop continues with the next file.
                    ValidationError error = AddValidationError(PluginValidationErrorType.INVALID_FILE_FORMAT, ex.Message);
                    error.SourceName = pathName;
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Liest die im angegebenen Verzeichnis vorhandenen MAL-UI-Tab-Templates und erzeugt die Vorlagen-Liste sowie den Vorlagen-Baum.
        /// </summary>
        public bool ReadUiTemplates(DirectoryInfo dirInfo, List<PluginUiTab> malTemplateUiList)
        {
            // malUiList is always replaced with a new list, while the caller's list only gets new
            // tabs added.
            malUiList = new List<PluginUiTab>();

            if (!ReadUiTemplatesFromPath(dirInfo, malTemplateUiList))
                return false;

            // Reads the SubPlugIns property; the result is not used further.
            PluginSubPlugIns subPlugIns = SubPlugIns;
            return true;
        }

        private bool ReadUiTemplatesFromPath(DirectoryInfo dirInfo, List<PluginUiTab> malTemplateUiList)
        {
            FileInfo[] fileInfos = dirInfo.GetFiles(UiTemplateFilePattern());

            foreach (FileInfo file in fileInfos)
            {
                string pathName = file.FullName;
                try
                {
                    XmlModelReader reader = new XmlModelReader(pathName, ModelVersion);
                    PluginUiTab template = (PluginUiTab)reader.Read(Factory);
                    if (template != null)
                    {
                        // A tab's TypeName is its file name without the extension.
                        template.TypeName = Path.GetFileNameWithoutExtension(file.Name);
                        if (malTemplateUiList != null)
                        {
                            int pos;
                            // Inserts the tab before the first entry whose LocalTabDialogIndex is
                            // equal or higher, keeping the list sorted. Example: indices [1, 3, 5]
                            // and a new 3 give position 1, so the new tab lands before the
                            // existing 3.
                            for (pos = 0; pos < malTemplateUiList.Count; pos++)
                            {
                                PluginUiTab readTemplate = malTemplateUiList[pos];
                                if (template.LocalTabDialogIndex <= readTemplate.LocalTabDialogIndex)
                                    break;
                            }
                            malTemplateUiList.Insert(pos, template);
                        }
                        else
                        {
                            // Without a caller list only a warning is traced, but the tab is still
                            // added to malUiList.
                            IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "UIP", "Template '{0}' could not be loaded", file.Name);
                        }
                        malUiList.Add(template);
                    }
                }
                catch (Exception ex)
                {
                    // The first file that throws stops the scan and returns false. Tabs read
                    // before it stay in both lists.
                    ValidationError error = AddValidationError(PluginValidationErrorType.INVALID_FILE_FORMAT, ex.Message);
                    error.SourceName = pathName;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Erstellt den Inhalt der Template-Liste und den Vorlagen-Baum.
        /// </summary>
        public virtual bool BuildRuntimeData(PluginClassList classList)
        {
            // Loads the code assembly and then the configuration assembly, and builds every
            // template's runtime data against classList. Missing files are only traced; only a
            // template failure makes the result false.
            bool ok = true;
            // The assembly fields are reset first, so a call with no file set leaves them null.
            _codeAssembly = null;
            if (CodeFile != string.Empty)
            {
                // The culture path is tried first, then the default path; the file name is
                // appended directly to each prefix.
                string pathName = pathNameCulture + CodeFile;
                if (!File.Exists(pathName))
                    pathName = pathNameDefault + CodeFile;

                if (File.Exists(pathName))
                {
                    _codeAssembly = Assembly.LoadFrom(pathName);
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "PLUGIN", "{0}: CodeFile not available", Name);
                }
            }

            configurationAssembly = null;
            if (ConfigurationFile != string.Empty)
            {
                string pathName = pathNameCulture + ConfigurationFile;
                if (!File.Exists(pathName))
                    pathName = pathNameDefault + ConfigurationFile;

                // When the configuration file is missing but a code assembly was loaded, that
                // assembly is used for configuration and ConfigurationFile is rewritten to
                // CodeFile.
                if (File.Exists(pathName))
                {
                    configurationAssembly = Assembly.LoadFrom(pathName);
                }
                else if (_codeAssembly != null)
                {
                    configurationAssembly = _codeAssembly;
                    ConfigurationFile = CodeFile;
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "PLUGIN", "{0}: ConfigurationFile not available", Name);
                }
            }

            #region Build template_parameter

            // Every template is built even after one fails, so all failures show.
            foreach (PluginTemplate template in malTemplateList)
            {
                if (!template.BuildRuntimeData(classList))
                    ok = false;
            }

            #endregion Build template_parameter - Ende

            return ok;
        }

        #region Settings

        /// <summary>
        /// Erstellt den Inhalt der Template-Liste und den Vorlagen-Baum.
        /// </summary>
        public virtual void LoadOptions(string pathName)
        {
            // A missing or unreadable settings file gives fresh empty settings. Either way the
            // settings point back to this description, and each template then loads its own
            // settings from the same folder.
            string fileName = pathName + TypeName + OptionFileExtension();

            if (!File.Exists(fileName))
            {
                optionsSettings = new PluginDescriptionSettings();
                optionsSettings.MalDescription = this;
            }
            else
            {
                try
                {
                    XmlModelReader reader = new XmlModelReader(fileName, ModelVersion);
                    optionsSettings = (PluginDescriptionSettings)reader.Read(Factory);
                    optionsSettings.MalDescription = this;
                }
                catch (Exception)
                {
                    optionsSettings = new PluginDescriptionSettings();
                    optionsSettings.MalDescription = this;
                }
            }

            foreach (PluginTemplate template in malTemplateList)
            {
                template.LoadSettings(pathName);
            }
        }

        public virtual void SaveOptions(string pathName)
        {
            // Nothing is written, not even template settings, unless malMainTemplate is set.
            if (malMainTemplate == null)
                return;

            // Description-level settings are written only when they hold at least one parameter.
            // Each template then saves its own settings into the same folder.
            if ((optionsSettings != null) && (optionsSettings.ParamList.Count > 0))
            {
                string fileName = pathName + TypeName + OptionFileExtension();
                XmlModelWriter writer = new XmlModelWriter(fileName, DocumentType.MalOptionSettings, ModelVersion);
                writer.Write(optionsSettings);
            }

            foreach (PluginTemplate template in malTemplateList)
            {
                template.SaveSettings(pathName);
            }
        }

        #endregion

        #region helper methods

        public List<PluginTemplate> GetTemplateListForSettings()
        {
            // Returns an empty list when MainTemplate or its child list is missing. The map is
            // shared across the whole recursive walk and is handed to each child's
            // AddTemplatesForSettings.
            List<PluginTemplate> settingsList = new List<PluginTemplate>();
            if ((MainTemplate == null) || (MainTemplate.TemplateChildList == null))
                return settingsList;

            Dictionary<PluginTemplate, PluginTemplate> map = new Dictionary<PluginTemplate, PluginTemplate>();
            AddTemplatesForSettings(MainTemplate.TemplateChildList, settingsList, map);

            return settingsList;
        }

        /// <summary>
        /// Walks level by level: first every child at this level adds its templates, then the walk
        /// descends into each child template's own children. Templates at a level therefore come
        /// before those nested below them.
        /// </summary>
        private static void AddTemplatesForSettings(IEnumerable<PluginTemplateChild> sourceList, List<PluginTemplate> targetList, Dictionary<PluginTemplate, PluginTemplate> map)
        {
            foreach (PluginTemplateChild templateChild in sourceList)
            {
                templateChild.AddTemplatesForSettings(targetList, map);
            }

            foreach (PluginTemplateChild templateChild in sourceList)
            {
                if (templateChild.Template.TemplateChildList != null)
                    AddTemplatesForSettings(templateChild.Template.TemplateChildList, targetList, map);
            }
        }


        public List<PluginTemplate> GetChannelTemplatesForImport()
        {
            List<PluginTemplate> templateList = new List<PluginTemplate>();

            foreach (PluginTemplate template in TemplateList)
            {
                // Only visible-to-import channel templates are kept: not internal and not marked
                // NotUsed.
                if (template.IsChannel() && !template.Internal && template.Priority != ConfigurationPriority.NotUsed)
                    templateList.Add(template);
            }

            return templateList;
        }

        public List<PluginTemplate> GetParentTemplatesForImport(PluginTemplate childTemplate)
        {
            List<PluginTemplate> templateList = new List<PluginTemplate>();
            // System templates have no parents to offer, so the result is empty for them.
            if (childTemplate.IsSystem())
                return templateList;

            foreach (PluginTemplate template in TemplateList)
            {
                if (!template.IsChannel() && template.TemplateChildList != null)
                {
                    foreach (PluginTemplateChild templateChild in template.TemplateChildList)
                    {
                        // Matches by reference. A template that lists the same child more than
                        // once is added once per entry.
                        if (childTemplate == templateChild.Template)
                            templateList.Add(template);
                    }
                }
            }

            return templateList;
        }

        /// <summary>
        /// True when some non-configuration, visible template has a visible, non-channel child that
        /// can be added beyond its default count. For example DefaultCount 1 and MaxCount 4 count
        /// as optional, while 4 and 4 do not.
        /// </summary>
        public bool HasOptionalComponents()
        {
            foreach (PluginTemplate template in TemplateList)
            {
                if (template.IsConfiguration() || !template.Visible || template.TemplateChildList == null)
                    continue;

                foreach (PluginTemplateChild templateChild in template.TemplateChildList)
                {
                    if (!templateChild.Visible || templateChild.Template == null || templateChild.Template.IsChannel() || !templateChild.Template.Visible)
                        continue;

                    if (templateChild.DefaultCount < templateChild.MaxCount)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when no template is both a packet template and visible; the first visible
        /// packet template makes it false.
        /// </summary>
        public bool IsImportModuleNeeded()
        {
            foreach (PluginTemplate template in TemplateList)
            {
                if (template.IsPacket() && template.Visible)
                    return false;
            }
            return true;
        }


        #endregion helper methods - Ende


        private bool CreateMalOptionExtension()
        {
            return false;
        }

        public string CallOptionFunction(string functionName)
        {
            return string.Empty;
        }

        public virtual object CallOptionGetter(string memberName)
        {
            return null;
        }

        public virtual void CallOptionSetter(string memberName, object newValue)
        {
        }

        /// <summary>
        /// Sucht die angegebene Datei im User-Data-Verzeichnis, im Exe-Verzeichnis und im Install-Verzeichnis. Rückgabe ist der gefundene Dateiname oder bei Misserfolg eine leere Zeichenkette.
        /// </summary>
        /// <param name="fileName">angegebener Dateiname</param>
        /// <returns>gefundener Dateiname oder Leerstring</returns>
        public string FindFile(string fileName)
        {
            // Search order: the user's Scripting folder under Manufacturer and TypeName, then the
            // culture path, then the default path. The Scripting directory string is used as
            // returned, so it needs a trailing separator for this join to work.
            string resultFileName = ApplicationSettings.GetUserDataDirectory("Scripting") + Manufacturer + Path.DirectorySeparatorChar + TypeName + Path.DirectorySeparatorChar + fileName;
            if (File.Exists(resultFileName))
                return resultFileName;

            resultFileName = pathNameCulture + fileName;
            if (File.Exists(resultFileName))
                return resultFileName;

            resultFileName = pathNameDefault + fileName;
            if (File.Exists(resultFileName))
                return resultFileName;

            return string.Empty;
        }

        public PluginSubPlugIns SubPlugIns
        {
            // Unlike Options, this never creates a child and returns null when there is no
            // PluginSubPlugIns child.
            get
            {
                foreach (ParamObject paramObject in ChildList)
                {
                    if (paramObject is PluginSubPlugIns)
                    {
                        PluginSubPlugIns childPluginSubPlugIns = paramObject as PluginSubPlugIns;
                        return childPluginSubPlugIns;
                    }
                }
                return null;
            }
        }

        public object GetOption(string optionName)
        {
            // Unknown names give null. A known option reads its value from OptionsSettings, so
            // LoadOptions must have run first for that.
            PluginOption option = Options.FindOption(optionName);
            if (option == null)
                return null;

            return option.GetMemberValue(OptionsSettings); // returns null if failed
        }

        public void SetOption(string optionName, object newValue)
        {
        }

        public void SetOptionFromTester(string optionName, object newValue)
        {
            // Unlike GetOption, an unknown name throws InvalidOperationException instead of being
            // ignored.
            PluginOption option = Options.FindOption(optionName);
            if (option == null)
                throw new InvalidOperationException();

            option.SetMemberValue(OptionsSettings, newValue);
        }

        public string FormatOptionValue(string optionName, object value)
        {
            // Returns null for unknown names; otherwise the option formats value for display.
            PluginOption option = Options.FindOption(optionName);
            if (option == null)
                return null;

            return option.GetDisplayValue(value);
        }

        #endregion Laden der Vorlagen - Ende

        /// <summary>
        /// Pfad in dem User-Dateien dieser MAL-Beschreibung liegen.
        /// </summary>
        public string UserDataDirectory
        {
            get
            {
                // Builds <user data>\<subdir>\Manufacturer\TypeName\ and creates each missing
                // folder, so reading this property can touch the file system. An empty
                // Manufacturer collapses that level into a bare separator.
                string directory = ApplicationSettings.GetUserDataDirectory(UserDataPluginSubDirectory());
                if (!directory.EndsWith(string.Empty + Path.DirectorySeparatorChar))
                    directory += Path.DirectorySeparatorChar;

                directory += Manufacturer;
                directory += Path.DirectorySeparatorChar;

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                directory += TypeName;
                directory += Path.DirectorySeparatorChar;

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                return directory;
            }
        }

        /// <summary>
        /// Pfad in dem Applikations-Dateien dieser MAL-Beschreibung liegen.
        /// </summary>
        public string ApplicationDataDirectory
        {
            get
            {
                // Same layout under the application data directory. This is the folder
                // ReadTemplates hands to LoadOptions, but this property also creates the folders.
                string directory = ApplicationSettings.GetApplicationDataDirectory(UserDataPluginSubDirectory());
                if (!directory.EndsWith(string.Empty + Path.DirectorySeparatorChar))
                    directory += Path.DirectorySeparatorChar;

                directory += Manufacturer;
                directory += Path.DirectorySeparatorChar;

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                directory += TypeName;
                directory += Path.DirectorySeparatorChar;

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                return directory;
            }
        }

        public bool ExpertMode
        {
            get
            {
                return Settings.ExpertMode;
            }
        }

        public bool ExpertModeExtendedTabs
        {
            get
            {
                return Settings.ExtendedTabs;
            }
        }

        public string Culture
        {
            get { return ApplicationSettings.ApplicationCulture; }
        }

        public uint LicenseId
        {
            get
            {
                // The (uint) cast unboxes, so a stored value must be a uint; 0 is returned when
                // nothing is stored.
                uint licenseId = (uint)GetValue(PARAMETER_LICENSE_ID, defaultLicenseId);
                return licenseId;
            }

            set
            {
                ChangeValue(PARAMETER_LICENSE_ID, value);
            }
        }

        public string LicenseInfo
        {
            get
            {
                string licenseInfoHint = (string)GetValue(PARAMETER_LICENSE_INFO, string.Empty);
                return licenseInfoHint;
            }

            set
            {
                ChangeValue(PARAMETER_LICENSE_INFO, value);
            }
        }

        /// <summary>
        /// The base throws NotImplementedException; every derived description that is asked for a
        /// license code or license info must override these.
        /// </summary>
        public virtual uint GetLicenseCode(uint plugInId)
        {
            throw new NotImplementedException("Muss in der Ableitung passieren!");
        }

        public virtual void SetLicenseInfo()
        {
            throw new NotImplementedException("Muss in der Ableitung passieren!");
        }

        public bool UseStandardDialogs
        {
            get
            {
                return Settings.UseStandardDialogs;
            }
        }

        public string SkinName
        {
            get
            {
                return Settings.ApplicationSkin;
            }
        }

        public int RainflowAlgorithm
        {
            get
            {
                // A missing entry gives "0". Any text that does not parse as an integer also gives
                // 0, while parsed values are returned without a range check.
                string configValue = ApplicationSettings.GetEntry("Acquisition", "RainflowAlgorithm", "0");
                if (!int.TryParse(configValue, out int algorithm))
                {
                    return 0; //default: classic
                }
                else
                {
                    return algorithm;
                }
            }
        }

        public object GetParameterData(string parameterName)
        {
            // Same lookup as GetOption, so unknown names give null.
            return GetOption(parameterName);
        }

        public IPluginNodeIPEmotion ParentNode
        {
            get { throw new NotImplementedException(); }
        }

        public IPluginNodeIPEmotion ParentSystem
        {
            get { throw new NotImplementedException(); }
        }

        public IPluginNodeIPEmotion ParentModule
        {
            get { throw new NotImplementedException(); }
        }

        #endregion ToolIntegration - Ende
        #region Beschreibung-Editor

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        #region Identifizierung

        public string ManufacturerTypeId
        {
            get 
            {
                // A TypeId that is not valid for a description class type yields the base's
                // placeholder value instead of an extracted part.
                if (!PluginHelper.IsValidTypeId(TypeId, typeof(PluginClassType)))
                    return invalidManufacturerTypeId; // Kennung des noch ungültigen Herstellers
                return ExtractManufacturerTypeId(TypeId); 
            }
        }

        public string ManufacturerCode
        {
            get
            {
                var manufacturerTypeId = ManufacturerTypeId;
                // The manufacturer part is read as a hex number and its four bytes are turned into
                // characters, most significant first. For example "41424344" gives 0x41, 0x42,
                // 0x43, 0x44, that is "ABCD". Text that is not hex, including the placeholder,
                // gives an empty string.
                if (!UInt32.TryParse(manufacturerTypeId, System.Globalization.NumberStyles.AllowHexSpecifier, null, out var typeId))
                {
                    return string.Empty;
                }

                var ascii = string.Empty;
                for (int i = 4; i >= 1; i--)
                {
                    byte code = (byte)((typeId >> ((i - 1) * 8)) & 0xFF);
                    ascii += (char)code;
                }
                return ascii;
            }
        }

        public string ProductTypeId
        {
            get 
            {
                if (!PluginHelper.IsValidTypeId(TypeId, typeof(PluginClassType)))
                    return invalidProductTypeId; // Kennung des noch ungültigen Produktes
                return ExtractProductTypeId(TypeId);
            }
        }

        public string ProductCode
        {
            get
            {
                // Dashes are removed first, then eight bytes are turned into characters, most
                // significant first. For example "5031-202020202020" becomes "5031202020202020",
                // giving "P1" followed by six spaces.
                var productTypeId = ProductTypeId.Replace("" + '-', string.Empty);
                if (!UInt64.TryParse(productTypeId, System.Globalization.NumberStyles.AllowHexSpecifier, null, out var typeId))
                {
                    return string.Empty;
                }

                var ascii = string.Empty;
                for (int i = 8; i >= 1; i--)
                {
                    byte code = (byte)((typeId >> ((i - 1) * 8)) & 0xFF);
                    ascii += (char)code;
                }
                return ascii;
            }
        }

        #endregion Identifizierung - Ende

        #region Editieren

        public List<PluginUiTab> UiList
        {
            get { return malUiList; }
        }

        /// <summary>
        /// Picks the first free type id made of the description's manufacturer and product parts
        /// around the new template's class part and a four-digit hex counter. It then initialises
        /// the template, appends it, hooks system templates under the main template and marks the
        /// description modified.
        /// </summary>
        public bool AddTemplate(PluginTemplate newTemplate)
        {
            if (malTemplateList == null)
            {
                malTemplateList = new List<PluginTemplate>();
                if (malTemplateList == null)
                    return false;
            }

            // Durchschauen der vorhandenen Vorlagen ab 1
            ushort i = 1;
            string variableTypeId;
            do
            {
                // Example: with counters 0001 and 0002 already taken for that class part, the loop
                // builds ...-0001-..., ...-0002-..., ...-0003-... and stops at 0003. FindTemplate
                // compares without regard to case.
                variableTypeId = ExtractManufacturerTypeId(TypeId) + '-' + ExtractClassTypeId(newTemplate.TypeId) + '-' + i.ToString("X4") + '-' + ExtractProductTypeId(TypeId);
                i++;
            } while (FindTemplate(variableTypeId));

            newTemplate.TypeId = variableTypeId;
            newTemplate.Init(this);
            malTemplateList.Add(newTemplate);

            // System templates also become children of malMainTemplate, which therefore has to be
            // set for them.
            if (newTemplate.IsSystem())
                malMainTemplate.AddNewTemplateChild(newTemplate);

            modified = true;
            return true;
        }

        public void RemoveTemplate(PluginTemplate oldTemplate)
        {
            // The template is removed by reference first. After that, references to its TypeId are
            // removed from every other template's child-and-group list and its child list,
            // compared without regard to case.
            malTemplateList.Remove(oldTemplate);

            // Suchen und Entfernen aller Verweise im gesamten UIP
            foreach (PluginTemplate checkTemplate in malTemplateList)
            {
                if (checkTemplate.TemplateChildAndGroupList != null)
                {
                    foreach (PluginObject currObject in checkTemplate.TemplateChildAndGroupList)
                    {
                        if (currObject is PluginTemplateChild)
                        {
                            PluginTemplateChild currTemplate = (PluginTemplateChild)currObject;
                            if (string.Compare(currTemplate.TypeId, oldTemplate.TypeId, true) == 0)
                            {
                                checkTemplate.TemplateChildAndGroupList.RemoveChild(currTemplate);
                                // Only the first match per list is removed. Leaving the loop right
                                // after the removal also avoids continuing to enumerate a
                                // collection that has just changed.
                                break;
                            }
                        }
                    }
                }
                if (checkTemplate.TemplateChildList != null)
                {
                    foreach (PluginTemplateChild currTemplate in checkTemplate.TemplateChildList)
                    {
                        if (string.Compare(currTemplate.TypeId, oldTemplate.TypeId, true) == 0)
                        {
                            checkTemplate.TemplateChildList.Remove(currTemplate);
                            break;
                        }
                    }
                }
            }

            modified = true;
        }

        public void RemoveClassType(PluginClassType classType)
        {
            if (malTemplateList == null)
                return;

            // Walks backwards so that removing an entry does not shift the entries still to be
            // checked.
            for (int pos = malTemplateList.Count - 1; pos >= 0; pos--)
            {
                PluginTemplate template = malTemplateList[pos];
                if (template.ClassType == classType)
                    RemoveTemplate(template);
            }
        }

        public void ChangeClassType(PluginClassType classTypeBefore, PluginClassType classTypeAfter)
        {
            if (malTemplateList == null)
                return;

            foreach (PluginTemplate template in malTemplateList)
            {
                if (template.ClassType == classTypeBefore)
                {
                    // The new class type's numeric value is stored as a four-digit hex class type
                    // id. Other parts of the type id are not touched, and Modified is not set
                    // here.
                    ushort newValue = (ushort)classTypeAfter;
                    template.ClassTypeId = newValue.ToString("X4");
                }
            }
        }

        private bool FindTemplate(string typeId)
        {
            if (malTemplateList == null)
                return false;

            foreach (PluginTemplate template in malTemplateList)
            {
                // Case-insensitive comparison, matching how AddTemplate treats ids that differ
                // only in case as taken.
                if (string.Compare(typeId, template.TypeId, true) == 0)
                    return true;
            }

            return false;
        }

        public int AddTemplateUi(PluginUiTab newTemplateUi)
        {
            if (malUiList == null)
            {
                malUiList = new List<PluginUiTab>();
                if (malUiList == null)
                    return -1;
            }

            // All tabs use the MalUiTab class part. A counter starting at 1 is raised until the id
            // is unused, as in AddTemplate. The value returned is the new tab's index in UiList.
            newTemplateUi.TypeId = TypeId;

            string currClassTypeId = GetClassTypeIdString(PluginClassType.MalUiTab);

            // Durchschauen der vorhandenen Vorlagen ab 1
            ushort i = 1;
            string variableTypeId;
            do
            {
                variableTypeId = ExtractManufacturerTypeId(TypeId) + '-' + currClassTypeId + '-' + i.ToString("X4") + '-' + ExtractProductTypeId(TypeId);
                i++;
            } while (FindTemplateUi(variableTypeId));

            newTemplateUi.TypeId = variableTypeId;

            malUiList.Add(newTemplateUi);

            modified = true;
            return malUiList.Count - 1;
        }

        private bool FindTemplateUi(string typeId)
        {
            if (malUiList == null)
                return false;

            foreach (PluginUiTab template in malUiList)
            {
                if (string.Compare(typeId, template.TypeId, true) == 0)
                    return true;
            }

            return false;
        }

        public void RemoveUiTab(PluginUiTab oldUiTab)
        {
            // The tab is removed by reference, then the first link with its TypeId, compared
            // without regard to case, is removed from each template's UiLinkList. The break stops
            // enumerating a list that has just changed.
            malUiList.Remove(oldUiTab);

            // Suchen und Entfernen aller Verweise im gesamten UIP
            foreach (PluginTemplate checkTemplate in malTemplateList)
            {
                if (checkTemplate.UiLinkList != null)
                {
                    foreach (PluginUiTabLink checkUiLink in checkTemplate.UiLinkList)
                    {
                        if (string.Compare(oldUiTab.TypeId, checkUiLink.TypeId, true) == 0)
                        {
                            checkTemplate.UiLinkList.RemoveChild(checkUiLink);
                            break;
                        }
                    }
                }
            }

            modified = true;
        }

        public Dictionary<string, PluginParameter> ParameterMap
        {
            get
            {
                // Collects the parameters of all templates by name. When a name occurs in several
                // templates, the first template in TemplateList wins, and names are compared
                // case-sensitively.
                var parameterMap = new Dictionary<string, PluginParameter>();
                if (TemplateList == null)
                {
                    return parameterMap;
                }
                foreach (var template in TemplateList)
                {
                    if (template.ParameterList == null)
                    {
                        continue;
                    }
                    foreach (var parameter in template.ParameterList)
                    {
                        if (!parameterMap.ContainsKey(parameter.Name))
                        {
                            parameterMap.Add(parameter.Name, parameter);
                        }
                    }
                }
                return parameterMap;
            }
        }

        #endregion editieren - Ende

        #region Beschreibung-Editor

        /// <summary>
        /// Überprüft die MAL-Beschreibung nach Abschluss des Ladens rein formal auf korrekte Parameter.
        /// </summary>
        public override bool Validate()
        {
            // Prüfung aller wichtigen Angaben der Beschreibung auf Vorhandensein und interne Konsistenz
            bool ok = base.Validate();

            #region Description

            // Adds a validation error for each failed check and keeps checking, so every problem
            // is recorded at once. The result is false if any check that affects it failed,
            // including base.Validate.
            if (Manufacturer == string.Empty)
            {
                AddValidationError(PluginValidationErrorType.MANUFACTURER_NAME_INVALID, Manufacturer);
                ok = false;
            }

            // Both a missing symbol and a zero-length symbol count as invalid.
            if (Symbol == null)
            {
                AddValidationError(PluginValidationErrorType.SYMBOL_INVALID, TypeName);
                ok = false;
            }
            else if (Symbol.Length == 0)
            {
                AddValidationError(PluginValidationErrorType.SYMBOL_INVALID, TypeName);
                ok = false;
            }

            if (Caption == string.Empty)
            {
                AddValidationError(PluginValidationErrorType.CAPTION_INVALID, TypeName);
                ok = false;
            }

            if (Description == string.Empty)
            {
                AddValidationError(PluginValidationErrorType.DESCRIPTION_INVALID, TypeName);
                ok = false;
            }

            // An invalid version string adds an error but does not make the result false.
            PluginVersion version = new PluginVersion(Version, string.Empty);
            if (!version.Valid)
            {
                AddValidationError(PluginValidationErrorType.VERSION_INVALID, TypeName);
            }

            // A configuration file needs a namespace. ConfigurationNamespace falls back to
            // CodeNamespace, so setting only the code namespace is enough.
            if ((ConfigurationFile != string.Empty) && ConfigurationNamespace == string.Empty)
            {
                AddValidationError(PluginValidationErrorType.CODE_NAMESPACE_INVALID, TypeName);
                ok = false;
            }

            // Repeats the setter's range check for values that were stored without going through
            // the setter.
            if (WatchdogTimeout < minWatchdogTimeout)
            {
                AddValidationError(PluginValidationErrorType.WATCHDOG_TIMEOUT_LOW, minWatchdogTimeout.ToString());
                ok = false;
            }
            if (WatchdogTimeout > maxWatchdogTimeout)
            {
                AddValidationError(PluginValidationErrorType.WATCHDOG_TIMEOUT_HIGH, maxWatchdogTimeout.ToString());
                ok = false;
            }

            #endregion Description - Ende

            #region Template
            {
                // The maps track ids and names already seen. Only the second and later templates
                // with a duplicate id or name get the error, and the name error carries the first
                // template's TypeId.
                Dictionary<string, PluginTemplate> typeIdMap = new Dictionary<string, PluginTemplate>();
                Dictionary<string, PluginTemplate> typeNameMap = new Dictionary<string, PluginTemplate>();
                bool hasConfigurationTemplate = false;
                bool hasSystemTemplate = false;
                foreach (PluginTemplate template in malTemplateList)
                {
                    if (template.IsConfiguration())
                    {
                        // The second and every further configuration template each add an error.
                        if (hasConfigurationTemplate)
                        {
                            AddValidationError(PluginValidationErrorType.MORE_THAN_ONE_CONFIGURATION_TEMPLATE, string.Empty);
                            ok = false;
                        }
                        hasConfigurationTemplate = true;
                    }
                    else if (template.IsSystem())
                    {
                        hasSystemTemplate = true;
                    }

                    if (!template.Validate())
                        ok = false;

                    if (typeIdMap.ContainsKey(template.TypeId))
                    {
                        //Schlüssel schon vorhanden.
                        template.AddValidationError(PluginValidationErrorType.TYPE_ID_MULTIPLE, string.Empty);

                        ok = false;
                    }
                    else
                        typeIdMap.Add(template.TypeId, template);

                    // The ContainsValue check skips a template already recorded under its name, so
                    // the same instance listed twice is not reported as a name clash.
                    if (!typeNameMap.ContainsValue(template))
                    {
                        if (typeNameMap.ContainsKey(template.TypeName))
                        {
                            //Schlüssel schon vorhanden.
                            template.AddValidationError(PluginValidationErrorType.TYPE_NAME_MULTIPLE, typeNameMap[template.TypeName].TypeId);
                            ok = false;
                        }
                        else
                            typeNameMap.Add(template.TypeName, template);
                    }

                }

                // A valid description needs at least one configuration template and at least one
                // system template.
                if (!hasConfigurationTemplate)
                {
                    AddValidationError(PluginValidationErrorType.NO_CONFIGURATION_TEMPLATE, string.Empty);
                    ok = false;
                }

                if (!hasSystemTemplate)
                {
                    AddValidationError(PluginValidationErrorType.NO_SYSTEM_TEMPLATE, string.Empty);
                    ok = false;
                }

                // Prüfung des Tabellenwertes BaseTemplateTypeId auf Gültigkeit
                // Alle verwendeten BaseTemplateTypeId müssen als TemplateTypeId existieren. Wenn nicht, gilt die Beschreibung als ungültig.
                foreach (PluginTemplate checkTemplate in malTemplateList)
                {
                    // Every non-empty BaseTemplateTypeId must match the TypeId of a template in
                    // this description; the map compares case-sensitively.
                    if (checkTemplate.BaseTemplateTypeId == string.Empty)
                        continue;

                    if (!typeIdMap.ContainsKey(checkTemplate.BaseTemplateTypeId))
                    {
                        //Schlüssel ist nicht vorhanden.
                        checkTemplate.AddValidationError(PluginValidationErrorType.BASE_CLASS_TYPE_ID_INVALID, checkTemplate.BaseClassTypeId);
                        ok = false;
                    }
                }
            }
            #endregion Template - Ende

            #region UI-Tabs
            {
                Dictionary<string, PluginUiTab> typeIdMap = new Dictionary<string, PluginUiTab>();
                Dictionary<string, PluginUiTab> typeNameMap = new Dictionary<string, PluginUiTab>();
                // Without a UI list the tab checks are skipped and the template result is
                // returned.
                if (malUiList == null)
                    return ok;

                foreach (PluginUiTab checkTemplate in malUiList)
                {
                    if (!checkTemplate.Validate())
                        ok = false;

                    if (typeIdMap.ContainsKey(checkTemplate.TypeId))
                    {
                        //Schlüssel schon vorhanden.
                        checkTemplate.AddValidationError(PluginValidationErrorType.TYPE_ID_MULTIPLE, string.Empty);

                        ok = false;
                    }
                    else
                        typeIdMap.Add(checkTemplate.TypeId, checkTemplate);

                    // For tabs, a duplicate name error carries the first tab's TypeName rather
                    // than its TypeId.
                    if (typeNameMap.ContainsKey(checkTemplate.TypeName))
                    {
                        //Schlüssel schon vorhanden.
                        checkTemplate.AddValidationError(PluginValidationErrorType.TYPE_NAME_MULTIPLE, typeNameMap[checkTemplate.TypeName].TypeName);
                        ok = false;
                    }
                    else
                        typeNameMap.Add(checkTemplate.TypeName, checkTemplate);
                }
            }
            #endregion UI-Tabs - Ende

            return ok;
        }
        #endregion Beschreibung-Editor - Ende

        #region Dateioperationen

        /// <summary>
        /// Zu überschreiben, wenn die aktuell geöffneten Dateien gespeichert werden sollen.
        /// </summary>
        /// <param name="newPathName">Verzeichnis, in dem das UIP liegt.</param>
        /// <param name="zip">Temporäre Dateien in ein Archiv packen.</param>
        /// <returns>Erfolgsstatus</returns>
        public virtual bool SaveAll(string newPathName, bool zip)
        {
            // The base saves nothing and reports success; derived editors override it to write
            // their open files to newPathName.
            return true;
        }

        #endregion Dateioperationen - Ende
        #endregion

        #region statische Methoden

        public static string GetTypeIdFromCode(string manufacturerName, string productCode)
        {
            // Names shorter than four characters are padded with spaces, and only the first four
            // characters are used. Each character becomes at least two hex digits, so a code above
            // 0xFF produces more.
            while (manufacturerName.Length < 4)
                manufacturerName += ' ';

            ushort ch;
            string typeIdString = string.Empty;

            int i;
            for (i = 0; i < 4; i++)
            {
                ch = manufacturerName[i];
                typeIdString += string.Format("{0:X2}", ch);
            }
            string manufacturerCode = typeIdString;

            // Rest des Strings
            typeIdString += '-';
            // Layout: manufacturer hex, description class part, checksum of the manufacturer hex,
            // the first two product characters in hex, and the next six in hex. Example: "AB" and
            // "P1" give "41422020-<class>-14E6-5031-202020202020".
            typeIdString += GetClassTypeIdString(PluginClassType.MalDescription);
            typeIdString += '-';

            // The checksum is taken over the hex text, not over the name itself.
            typeIdString += string.Format("{0:X4}", CalcChecksum(manufacturerCode));
            typeIdString += '-';

            while (productCode.Length < 8)
                productCode += ' ';

            for (i = 0; i < 2; i++)
            {
                ch = productCode[i];
                typeIdString += string.Format("{0:X2}", ch);
            }
            typeIdString += '-';

            for (i = 2; i < 8; i++)
            {
                ch = productCode[i];
                typeIdString += string.Format("{0:X2}", ch);
            }

            return typeIdString;
        }

        /// <param name="manufacturerCode">Die ersten 8 ASCII-Zeichen der Typkennung bilden den Code.</param>
        public static ushort CalcChecksum(string manufacturerCode)
        {
            // The text is padded with '0' to eight characters, and characters beyond eight are
            // ignored. The checksum starts at 0x1357 and adds each character code, wrapping at 16
            // bits in an unchecked context. Example: "41422020" has codes adding up to 399, and
            // 4951 + 399 = 5350 = 0x14E6.
            while (manufacturerCode.Length < 8)
                manufacturerCode = manufacturerCode + '0';

            ushort result = 0x1357;

            for (int i = 0; i < 8; i++)
            {
                ushort ch = manufacturerCode[i];
                result += ch;
            }
            return result;
        }

        public static string CalcPasswordFromCode(string manufacturerCode)
        {
            // Builds a five-character string from the checksum of the manufacturer code. The first
            // character comes from bits 0-3 and the second from bits 3-6, each plus a fixed
            // offset. The loop adds three more characters from bits 0-2, 4-6 and 8-10, each plus
            // another fixed offset.
            ushort checksum = CalcChecksum(manufacturerCode);

            string password = string.Empty;
            byte ch = (byte)((checksum & 0x0F) + 105);
            password += (char)ch;
            ch = (byte)(((checksum >> 3) & 0x0F) + 100);
            password += (char)ch;

            for (int i = 0; i < 9; i = i + 4)
            {
                ch = (byte)((checksum >> i) & 0x07);
                ch += 49;
                password += (char)ch;
            }
            return password;
        }

        public static string CalcPasswordFromName(string manufacturerName)
        {
            // Uses the same padding and hex encoding as GetTypeIdFromCode, so a name gives the
            // same result as its manufacturer code passed to CalcPasswordFromCode.
            while (manufacturerName.Length < 4)
                manufacturerName += ' ';

            string manufacturerCode = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                ushort ch = manufacturerName[i];
                manufacturerCode += string.Format("{0:X2}", ch);
            }
            return CalcPasswordFromCode(manufacturerCode);
        }

        #endregion statische Methoden - Ende
        
        public void FindUnusedTemplates(List<PluginTemplate> unusedImtList, List<PluginUiTab> unusedIutList)
        {
            // Reachability starts from malMainTemplate; without it both output lists stay
            // untouched. Results are appended to the caller's lists, which are not cleared first.
            if (malMainTemplate == null)
                return;

            List<PluginTemplate> usedTemplateList = new List<PluginTemplate>();
            AddUsedTemplates(malMainTemplate, usedTemplateList);

            foreach (PluginTemplate template in malTemplateList)
            {
                if (!usedTemplateList.Contains(template))
                    unusedImtList.Add(template);
            }

            // UiList must be non-null here. A tab counts as used when any reachable template links
            // to it by reference.
            foreach (PluginUiTab uiTab in UiList)
            {
                bool isUsed = false;
                foreach (PluginTemplate usedTemplate in usedTemplateList)
                {
                    if (usedTemplate.UiLinkList != null)
                    {
                        foreach (PluginUiTabLink uiLink in usedTemplate.UiLinkList)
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
                    unusedIutList.Add(uiTab);
            }
        }

        private void AddUsedTemplates(PluginTemplate parentTemplate, List<PluginTemplate> usedTemplateList)
        {
            // Adds parentTemplate, then its chain of base templates found through FindBaseClass,
            // then recurses into each child template. The Contains check keeps each template in
            // the list only once.
            if (!usedTemplateList.Contains(parentTemplate))
                usedTemplateList.Add(parentTemplate);

            PluginTemplate baseTemplate = parentTemplate;
            // Each base template found is added and walked recursively, so its own children count
            // as used too.
            while ((baseTemplate = baseTemplate.FindBaseClass(baseTemplate.BaseTemplateTypeId, malTemplateList)) != null)
            {
                if (!usedTemplateList.Contains(baseTemplate))
                    usedTemplateList.Add(baseTemplate);

                AddUsedTemplates(baseTemplate, usedTemplateList);
            }

            List<PluginTemplateChild> childList = parentTemplate.TemplateChildList;
            if (childList == null)
                return;

            foreach (PluginTemplateChild childTemplate in childList)
            {
                AddUsedTemplates(childTemplate.Template, usedTemplateList);
            }
        }

    }
}
