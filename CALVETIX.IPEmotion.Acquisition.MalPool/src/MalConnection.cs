/*
 * Links an installed module description to its saved connection settings. Values such as type id,
 * file, active and selected flags, versions, license code and watchdog timeout are kept in the
 * ParamObject's named parameter store. Caption, paths, symbols, templates and version details are
 * read through the linked MalDescription whenever one is set, and otherwise fall back to stored
 * values, empty strings, null or an empty list. OptionSettings creates its child settings object
 * on first use, and UpdateOptionSettings refills that object from the description's current option
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalConnection : ParamObject
    {
        #region Parameter Names / Default

        /// <summary>
        /// Keys for the parameter store; the same strings name the XML attributes of the properties
        /// below.
        /// </summary>
        public const string PARAMETER_FILE = "file";
        public const string PARAMETER_ACTIVE = "active";
        public const string PARAMETER_SELECTED = "selected";
        public const string PARAMETER_PREFERRED_VERSION = "preferredVersion";
        public const string PARAMETER_LICENSE_CODE = "licenseCode";

        /// <summary>
        /// Returned by LicenseCode while no license code has been stored.
        /// </summary>
        const uint defaultLicenseCode = 0;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Leaves malDescription null, so the delegating getters return stored parameters or empty
        /// values until MalDescription is assigned.
        /// </summary>
        public MalConnection()
        {
        }

        #endregion

        #region Properties / Methods

        public MalConnection(MalDescription description, bool activateNewMals)
        {
            // The description must be stored first: FullPathName and FileName read it and would
            // yield empty strings before this assignment, leaving FileWithPathName empty.
            malDescription = description;
            TypeId = malDescription.TypeId;
            FileWithPathName = FullPathName + FileName;
            // Set after the description so that the Active setter can load the description's
            // templates when new modules start active and no main template has been read yet.
            Active = activateNewMals;
            Selected = false;
            Version = description.Version;
            description.Created = true;
        }

        /// <summary>
        /// Source for the delegating getters below; it may be null, and those getters check for
        /// that before using it.
        /// </summary>
        MalDescription malDescription;

        #endregion

        #region Zugriff auf Elemente / Eigenschaften

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public MalDescription MalDescription
        {
            get { return malDescription; }
            set { malDescription = value; }
        }

        [TypeConverter(typeof(GuidConverter))]
        [Browsable(false)]
        [XmlAttribute("typeId")]
        public string TypeId
        {
            get { return (string)GetValue( "typeId"); }
            set { SetOrAddValue("typeId", value); }
        }

        [Browsable(false)]
        public string TagName
        {
            // Builds the tag from the type id with its hyphens removed, e.g. a TypeId of
            // "a1b2-c3d4" gives "MAL_a1b2c3d4".
            get { return "MAL_" + TypeId.Replace("-",""); }
        }   

        [DisplayName("File")]
        [ReadOnly(true)]
        [XmlAttribute(PARAMETER_FILE)]
        public string FileWithPathName
        {
            get { return (string)GetValue(PARAMETER_FILE); }
            set { SetOrAddValue(PARAMETER_FILE, value); }
        }

        [XmlAttribute("watchdogTimeout")]
        public int WatchdogTimeout
        {
            // Falls back to the description class's default timeout while no value has been stored
            // for this connection.
            get { return (int)GetValue("watchdogTimeout", MalDescription.defaultWatchdogTimeout); }
            set { SetOrAddValue("watchdogTimeout", value); }
        }

        [XmlAttribute(PARAMETER_LICENSE_CODE)]
        public uint LicenseCode
        {
            get { return (uint)GetValue(PARAMETER_LICENSE_CODE, defaultLicenseCode); }
            set { SetOrAddValue(PARAMETER_LICENSE_CODE, value); }
        }

        [DisplayName("Active")]
        [XmlAttribute(PARAMETER_ACTIVE)]
        public bool Active
        {
            get { return (bool)GetValue(PARAMETER_ACTIVE); }
            set 
            { 
                SetOrAddValue(PARAMETER_ACTIVE, value);

                // Templates are read lazily, only when switching on with a description attached
                // whose MainTemplate is still null, so activating again does not read them again.
                if (value && (malDescription != null) && (malDescription.MainTemplate == null))
                {
                    malDescription.ReadTemplates(true);
                }
            }
        }

        [DisplayName("Selected")]
        [XmlAttribute(PARAMETER_SELECTED)]
        public bool Selected
        {
            get { return (bool)GetValue(PARAMETER_SELECTED); }
            set { SetOrAddValue(PARAMETER_SELECTED, value); }
        }

        [DisplayName("Installed Version")]
        [ReadOnly(true)]
        public string VersionInfo
        {
            get 
            {
                // Prefers the description's version text; without a description it returns the
                // stored "version" parameter, so it then matches Version.
                if (malDescription != null)
                {
                    return malDescription.VersionInfo;
                }

                return (string)GetValue( "version", "00.00.00.0000");
            }
        }

        [DisplayName("Version")]
        [ReadOnly(true)]
        [TypeConverter(typeof(VersionConverter))]
        [XmlAttribute("version")]
        public string Version
        {
            get { return (string)GetValue( "version", "00.00.00.0000"); }
            set { SetOrAddValue("version", value); }
        }

        [DisplayName("Preferred Version")]
        [ReadOnly(false)]
        [TypeConverter(typeof(VersionMatchingCriteriaConverter))]
        [XmlAttribute(PARAMETER_PREFERRED_VERSION)]
        public string PreferredVersion
        {
            get { return (string)GetValue(PARAMETER_PREFERRED_VERSION, string.Empty); }
            set 
            {
                // A value without '=' counts as unset: the parameter is removed and the getter
                // returns an empty string, while any value containing '=' is stored unchanged.
                if (!value.Contains("="))
                {
                    // We operate with optional parameters here.
                    // A parameter that is not set simply does not exist.
                    RemoveValue(PARAMETER_PREFERRED_VERSION);
                }
                else
                {
                    SetOrAddValue(PARAMETER_PREFERRED_VERSION, value);
                }
            }
        }

        [Browsable(false)]
        public override string Name
        {
            get
            {
                // A linked description's caption takes precedence; the setter still writes the
                // base name, which is returned only while no description is linked.
                if (malDescription != null)
                {
                    return malDescription.Caption;
                }
                return base.Name;
            }
            set { base.Name = value; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public string FullPathName
        {
            get 
            { 
                if (malDescription != null)
                {
                    return malDescription.FullPathName;
                }
                return String.Empty;
            
            }
            
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public string FileName
        {
            get
            {
                if (malDescription != null)
                {
                    return malDescription.AcquisitionFile;
                }
                return String.Empty;

            }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public string VersionModel
        {
            get 
            {
                if (malDescription != null)
                {
                    return malDescription.VersionModel;
                }

                return String.Empty;
            }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public string VersionModelCheck
        {
            get
            {
                if (malDescription != null)
                {
                    return malDescription.VersionModelCheck;
                }

                return String.Empty;
            }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public Bitmap SmallSymbol
        {
            get { return (malDescription == null) ? null : malDescription.SmallSymbol; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public Bitmap LargeSymbol
        {
            get { return (malDescription == null) ? null : malDescription.LargeSymbol; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        public List<MalTemplate> TemplateList
        {
            get 
            {
                // Yields a new empty list instead of null so callers can enumerate without checks;
                // anything added to that list is not kept.
                if ((malDescription == null) || (malDescription.TemplateList == null))
                {
                    return new List<MalTemplate>();
                }

                return malDescription.TemplateList;
            }
        }

        [IPEmotionVisible(false)]
        [DisplayName("Module Options")]
        [XmlElementAttribute(Type = typeof(Object), ElementName = "MalOptionsSettings")]
        public MalOptionsSettings OptionSettings
        {
            get 
            {
                // The first MalOptionsSettings child found is returned, so repeated reads reuse
                // the same object.
                foreach (ParamObject param in ChildList)
                {
                    if (param is MalOptionsSettings)
                    {
                        return param as MalOptionsSettings;
                    }
                }

                // When no such child exists yet, reading the property creates one, links it to the
                // current description and adds it to the children, so this getter changes the
                // child list.
                MalOptionsSettings options = new MalOptionsSettings();
                options.MalDescription = this.MalDescription;
                childList.Add(options);
                return options;
            }
        }

        [IPEmotionVisible(false)]
        public void UpdateOptionSettings()
        {
            // Cleared first so that options absent from the current description do not remain; if
            // the description's option data is missing, the settings are left empty.
            OptionSettings.ClearChildList();

            if ((malDescription.Options.OptionList == null) || (malDescription.OptionsSettings == null))
            {
                return;
            }

            foreach (MalOption malOption in malDescription.Options.OptionList)
            {
                try
                {
                    // Each option's value is read from the description's settings object and
                    // stored under the option's name; a failure is traced with the connection and
                    // option names, and the loop goes on with the next option.
                    OptionSettings.SetOrAddValue(malOption.Name, malOption.GetMemberValue(malDescription.OptionsSettings));
                }
                catch (Exception ex)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: UpdateOption {1}: {2}", Name, malOption.Name, ex.Message);
                }
            }
        }

        [IPEmotionVisible(false)]
        [Browsable(false)]
        public bool UiInit { get; set; }

        #endregion
    }
}
