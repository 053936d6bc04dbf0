/*
 * Loads the option declarations of one import or export format plugin and keeps the user's chosen
 * values per named profile in an XML settings file. The constructor asks the DataIOManager for the
 * plugin's declaration and settings file names, picks a culture-specific declaration file if one
 * exists, and then loads the Default profile. ReadOptionsSettings rebuilds the Options list from
 * the declaration file and then overlays the values stored under a profile. SaveOptions and
 * SaveSpecialOptions write values back, and DeleteOptions and DeleteSpecialOption remove entries.
 * Most settings operations reload the file into a fresh XmlDocument through GetOptionProfileNode
 * and rewrite the whole file through SaveXmlSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using System.Globalization;
using System.Linq;

namespace CALVETIX.IPEmotion.DataIO
{
    /// <summary>
    /// One instance serves one format id and one direction. The Options list is shared by the read
    /// and save methods, so the values set on the options between ReadOptionsSettings and
    /// SaveOptions are what gets persisted.
    /// </summary>
    public class DataPluginInfo
    {
        #region fields

        /// <summary>
        /// Filled only by ReadOptionsDeclaration. ReadOptionsSettings clears it first, so repeated
        /// reads do not duplicate entries.
        /// </summary>
        private List<FormatOption> options = new List<FormatOption>();
        /// <summary>
        /// Resolved path of the declaration file chosen in the constructor; it is empty when the
        /// plugin gave no declaration file name.
        /// </summary>
        private string optionDeclarationsFile = string.Empty;
        /// <summary>
        /// Path of the XML file that holds the option profiles. The public settings methods return
        /// early or skip their file work when it is empty.
        /// </summary>
        private string optionSettingsFile = string.Empty;
        private string formatName = string.Empty;

        private string formatId;

        /// <summary>
        /// Replacing the list through the setter means SaveOptions writes the new list, but the
        /// next ReadOptionsSettings call clears and refills whichever list is currently set.
        /// </summary>
        public List<FormatOption> Options
        {
            get { return options; }
            set { options = value; }
        }

        private DataPluginType type;
        public DataPluginType DataPluginType
        {
            get {
                return this.type;
            }
        }

        #endregion

        #region constructores

        // region initialize setting file from DataIO plugins
        public DataPluginInfo(string formatId, DataIOManager dataIO, DataPluginType type)
        {
            this.formatId = formatId;
            string optionsFile = string.Empty;
            this.type = type;
            // Export and Import read the same three values from the exporter or importer
            // registered under formatId. Any other value leaves both file names empty, so no
            // options are loaded and the settings methods skip file access.
            switch (type)
            {
                case DataPluginType.Export:
                    optionsFile = dataIO.GetExporter(formatId).OptionsDeclarationFilename;
                    optionSettingsFile = dataIO.GetExporter(formatId).OptionConfigurationFilename;
                    formatName = dataIO.GetExportTypeName(formatId);
                    break;
                case DataPluginType.Import:
                    optionsFile = dataIO.GetImporter(formatId).OptionsDeclarationFilename;
                    optionSettingsFile = dataIO.GetImporter(formatId).OptionConfigurationFilename;
                    formatName = dataIO.GetImportTypeName(formatId);
                    break;
                default:
                    break;
            }

            // The declaration file is looked up in three places and the first hit wins:
            // ApplicationPath + ApplicationCulture + separator + name + .iof, then an en-US folder
            // beside the given file, then the given folder with the extension changed to .iof. If
            // none exists, the path from the plugin is kept unchanged. For example, a given
            // dir/Options.CSV.ext under culture de-DE tries ApplicationPath +
            // de-DE/Options.CSV.iof, then dir/en-US/Options.CSV.iof, then dir/Options.CSV.iof.
            if (optionsFile != string.Empty)
            {
                // suche in der obereren culture (local$en)
                string cultureOptionsFile =
                      ApplicationSettings.ApplicationPath + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar +
                      Path.GetFileNameWithoutExtension(optionsFile) + OPTIONS_DECLARATION_EXT;
                if (File.Exists(cultureOptionsFile))
                    optionsFile = cultureOptionsFile;
                else
                {
                    // suche in der EN culture
                    cultureOptionsFile =
                        Path.GetDirectoryName(optionsFile) + Path.DirectorySeparatorChar + "en-US" + Path.DirectorySeparatorChar +
                           Path.GetFileNameWithoutExtension(optionsFile) +
                           OPTIONS_DECLARATION_EXT;
                    if (File.Exists(cultureOptionsFile))
                        optionsFile = cultureOptionsFile;
                    else
                    {
                        // übernimm die Datei im ebenen Verzeichnis
                        cultureOptionsFile = Path.GetDirectoryName(optionsFile) + Path.DirectorySeparatorChar +
                          Path.GetFileNameWithoutExtension(optionsFile) + OPTIONS_DECLARATION_EXT;
                        if (File.Exists(cultureOptionsFile))
                            optionsFile = cultureOptionsFile;
                    }
                }
            }
            this.optionDeclarationsFile = optionsFile;

            // Loads the declarations and the Default profile so that Options is populated right
            // after construction.
            ReadOptionsSettings("Default");
        }

        #endregion

        #region public methods

        public string FormatId
        {
            get { return formatId; }
        }

        public string FormatName
        {
            get { return formatName; }
        }

        // read definition of available format options
        private void ReadOptionsDeclaration()
        {
            if (this.optionDeclarationsFile != string.Empty)
            {
                if (File.Exists(this.optionDeclarationsFile))
                {
                    try
                    {
                        XmlDocument optionDeclarationsXmlFile = new XmlDocument();

                        // FNE 812 (CSV Einstellungen im Designer sind äquivalent zur Vorschau im Design)
                        // ein Whitespace können durch XmlWriterSettings.IndentChars = "  " hinzufügt werden
                        // das data-Attribut vom ListBox-Item wird in der Xml-Datei als Text angezeigt und ein Whitespace
                        // wird dabei am Anfang hinzugefügt
                        // Entfernung des Whitespaces: PreserveWhitespace ist default false
                        // Löschen des Whitespaces am Anfang: string.Trim()
                        optionDeclarationsXmlFile.PreserveWhitespace = true;

                        optionDeclarationsXmlFile.Load(this.optionDeclarationsFile);

                        // The expected root element is the file name without extension with every
                        // "Options." removed. For example, Options.CSV.iof gives the root element
                        // CSV.
                        string optionToken = Path.GetFileNameWithoutExtension(this.optionDeclarationsFile).Replace("Options.", null);
                        XmlNode optionsNode = optionDeclarationsXmlFile.SelectSingleNode(optionToken);
                        if (optionsNode != null)
                        {
                            XmlNode optionArrayNode = optionsNode.SelectSingleNode(TAG_OPTION_ARRAY);
                            if (optionArrayNode != null)
                            {
                                XmlNodeList optionNodeList = optionArrayNode.SelectNodes(TAG_OPTION);
                                foreach (XmlNode optionNode in optionNodeList)
                                {
                                    FormatOption option = new FormatOption();
                                    // Only options whose Read returns true are kept; the others
                                    // are skipped silently.
                                    if (option.Read(optionNode))
                                    {
                                        options.Add(option);
                                    }
                                }
                            }
                            else
                            {
                                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "FormOptions", "DataPluginInfo::ReadOptionsDeclaration(): Formatfehler: XmlKnoten {0} nicht in Datei {1} gefunden.", TAG_OPTION_ARRAY, optionDeclarationsFile);
                            }
                        }
                        else
                        {
                            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "FormOptions", "DataPluginInfo::ReadOptionsDeclaration(): Formatfehler: XmlKnoten {0} nicht in Datei {1} gefunden.", optionToken, optionDeclarationsFile);
                        }
                    }
                    catch (Exception e)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "FormOptions", "DataPluginInfo::ReadOptionsDeclaration(): Formatfehler: Exception beim Einlesen der Datei {0}: {1}", optionDeclarationsFile, e.ToString());
                    }
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "FormOptions", "DataPluginInfo::ReadOptionsDeclaration(): Die Datei {0} existiert nicht.", this.optionDeclarationsFile);
                }
            }
        }

        // read current format option values
        public void ReadOptionsSettings(string profile)
        {
            // read definition of available format options
            options.Clear();
            // Clearing and re-reading the declaration rebuilds every option from the file, so any
            // changes that were not yet saved are lost.
            this.ReadOptionsDeclaration();

            if (this.optionSettingsFile != string.Empty && File.Exists(this.optionSettingsFile))
            {
                XmlDocument optionSettingsXmlFile = new XmlDocument();
                try
                {
                    // The profile node is looked up without creating it. Any failure here,
                    // including a profile that is not in the file, ends in the catch, and the
                    // options keep the values from the declaration.
                    XmlNode settingsProfileNode = GetOptionProfileNode(profile, optionSettingsXmlFile, false);
                    foreach (FormatOption option in options)
                    {
                        XmlNode parameterSettingsParameterNode = settingsProfileNode.SelectSingleNode(option.Name);
                        if (parameterSettingsParameterNode != null)
                        {
                            // Stored values override declared ones by matching the option's Name
                            // against a child element of the profile. Options without such an
                            // element keep their declared value.
                            option.Value = option.ParseValue(parameterSettingsParameterNode.InnerText);
                        }
                    }
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::ReadOptionsSettings(): Formatfehler: Exception beim Laden des Profils {2} der Datei {0}: {1}", optionSettingsFile, e.ToString(), profile);
                }
            }

            // When no settings file exists yet (File.Exists is also false for an empty path), the
            // CSV separators follow the installed UI culture instead of the declaration. For
            // example, a system whose culture uses ';' as list separator and ',' as decimal
            // separator gets those values.
            if (this.formatId.Equals("CSV") && !File.Exists(this.optionSettingsFile) && options != null && options.Count > 0)
            {
                foreach (FormatOption option in options)
                {
                    if (option.Name == "SeparatorCharacterColumn" || option.Name == "SeparatorCharacter")
                    {
                        option.Value = System.Globalization.CultureInfo.InstalledUICulture.TextInfo.ListSeparator;
                    }
                    if (option.Name == "SeparatorCharacterDecimal")
                    {
                        option.Value = System.Globalization.CultureInfo.InstalledUICulture.NumberFormat.NumberDecimalSeparator;
                    }
                }
            }
        }

        public void DeleteOptions(string profile)
        {
            // The Default profile is protected from deletion, and the comparison ignores case, so
            // "default" is kept as well.
            if (profile.Equals("Default", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            if (this.optionSettingsFile == string.Empty)
            {
                return;
            }
            if (!File.Exists(this.optionSettingsFile))
            {
                return;
            }

            XmlDocument xmlFile = new XmlDocument();

            try
            {
                // FNE 812 (CSV Einstellungen im Designer sind äquivalent zur Vorschau im Design)
                // ein Whitespace können durch XmlWriterSettings.IndentChars = "  " hinzufügt werden
                // das data-Attribut vom ListBox-Item wird in der Xml-Datei als Text angezeigt und ein Whitespace
                // wird dabei am Anfang hinzugefügt
                // Entfernung des Whitespaces: PreserveWhitespace ist default false
                // Löschen des Whitespaces am Anfang: string.Trim()
                xmlFile.PreserveWhitespace = true;
                xmlFile.Load(this.optionSettingsFile);


                // The root element name is derived from the settings file name the same way as for
                // the declaration file.
                string optionToken = Path.GetFileNameWithoutExtension(this.optionSettingsFile).Replace("Options.", null);
                XmlNode dataPluginNode = xmlFile.SelectSingleNode(optionToken);
                if (dataPluginNode != null)
                {
                    XmlNode optionProfilesNode = dataPluginNode.SelectSingleNode(TAG_OPTION_PROFILES);
                    if (optionProfilesNode != null)
                    {
                        XmlNode deletingProfileNode = optionProfilesNode.SelectSingleNode(profile);
                        // An unknown profile returns before SaveXmlSettings and leaves the file
                        // untouched. A missing root or OptionProfiles element still leads to a
                        // rewrite of the unchanged document.
                        if (deletingProfileNode == null)
                        {
                            return;
                        }

                        optionProfilesNode.RemoveChild(deletingProfileNode);
                    }
                }
                SaveXmlSettings(xmlFile);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::DeleteOptions(): Formatfehler: Exception beim Löschen des Profils {2} der Datei {0}: {1}", optionSettingsFile, e.ToString(), profile);
            }
        }

        /// <summary>
        /// Loads the settings file into the caller's document, which the caller later edits and
        /// passes to SaveXmlSettings, so the returned node belongs to that document. Returns null
        /// when the root or OptionProfiles element is missing, or when the profile is missing and
        /// createProfileNode is false. The profile name is used both as an XPath expression and as
        /// an element name, so it must be a valid XML name.
        /// </summary>
        private XmlNode GetOptionProfileNode(string profile, XmlDocument settingsXmlFile, bool createProfileNode)
        {
            if (settingsXmlFile == null)
            {
                return null;
            }

            // FNE 812 (CSV Einstellungen im Designer sind äquivalent zur Vorschau im Design)
            // ein Whitespace können durch XmlWriterSettings.IndentChars = "  " hinzufügt werden
            // das data-Attribut vom ListBox-Item wird in der Xml-Datei als Text angezeigt und ein Whitespace
            // wird dabei am Anfang hinzugefügt
            // Entfernung des Whitespaces: PreserveWhitespace ist default false
            // Löschen des Whitespaces am Anfang: string.Trim()
            settingsXmlFile.PreserveWhitespace = true;

            settingsXmlFile.Load(this.optionSettingsFile);

            string optionToken = Path.GetFileNameWithoutExtension(this.optionSettingsFile).Replace("Options.", null);
            XmlNode dataPluginNode = settingsXmlFile.SelectSingleNode(optionToken);
            if (dataPluginNode != null)
            {
                XmlNode optionProfilesNode = dataPluginNode.SelectSingleNode(TAG_OPTION_PROFILES);
                if (optionProfilesNode != null)
                {
                    XmlNode profileNode = optionProfilesNode.SelectSingleNode(profile);
                    if (profileNode == null && createProfileNode == true)
                    {
                        profileNode = CreateSubNode(profile, settingsXmlFile, optionProfilesNode);
                    }
                    return profileNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends a new empty element with no namespace as the last child of node and returns it
        /// so the caller can fill it.
        /// </summary>
        private XmlNode CreateSubNode(string subNodeName, XmlDocument settingsXmlFile, XmlNode node)
        {
            XmlNode newNode = settingsXmlFile.CreateNode(XmlNodeType.Element, subNodeName, null);
            node.AppendChild(newNode);
            return newNode;
        }

        // write current format option values back to file
        public void SaveOptions(string profile)
        {
            if (this.optionSettingsFile == string.Empty)
                return;
            if (!File.Exists(this.optionSettingsFile))
                this.CreateOptionSettingFile();

            XmlDocument optionSettingsXmlFile = new XmlDocument();
            try
            {
                XmlNode settingsProfileNode = GetOptionProfileNode(profile, optionSettingsXmlFile, true);

                foreach (FormatOption option in options)
                {
                    XmlNode settingsFormatSettingNode = settingsProfileNode.SelectSingleNode(option.Name);
                    if (settingsFormatSettingNode == null)
                        settingsFormatSettingNode = this.CreateSubNode(option.Name, optionSettingsXmlFile, settingsProfileNode);

                    // Options equal to their default are removed instead of written, so a profile
                    // stores only deviations. For example, an option with default ',' and value
                    // ',' leaves no element, and reading it back keeps whatever value the
                    // declaration gave.
                    if (option.DefaultValue.Equals(option.Value))
                    {
                        settingsProfileNode.RemoveChild(settingsFormatSettingNode);
                    }
                    else
                    {
                        // ReadOptionsSettings turns this text back into a value with ParseValue,
                        // so ToString and ParseValue must round-trip.
                        settingsFormatSettingNode.InnerText = option.Value.ToString();
                    }
                }

                SaveXmlSettings(optionSettingsXmlFile);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::SaveOptionsSettings(): Formatfehler: Exception beim Einlesen der Datei {0}: {1}", optionSettingsFile, e.ToString());
            }
        }

        // write current special format option values back to file
        public void SaveSpecialOptions(string profile, string specialField, string optionName, string optionValue)
        {
            if (this.optionSettingsFile == string.Empty)
                return;
            if (!File.Exists(this.optionSettingsFile))
                this.CreateOptionSettingFile();

            XmlDocument optionSettingsXmlFile = new XmlDocument();
            try
            {
                XmlNode settingsProfileNode = GetOptionProfileNode(profile, optionSettingsXmlFile, true);
                if (settingsProfileNode != null)
                {
                    XmlNode parentNode = settingsProfileNode.SelectSingleNode(specialField);
                    if (parentNode == null)
                    {
                        parentNode = this.CreateSubNode(specialField, optionSettingsXmlFile, settingsProfileNode);
                    }
                    XmlNode settingsFormatSettingNode = parentNode.SelectSingleNode(optionName);
                    if (settingsFormatSettingNode == null)
                    {
                        settingsFormatSettingNode = this.CreateSubNode(optionName, optionSettingsXmlFile, parentNode);
                    }

                    settingsFormatSettingNode.InnerText = optionValue;
                }

                // The document is saved even when the profile node was not found; in that case it
                // is written back unchanged.
                SaveXmlSettings(optionSettingsXmlFile);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::SaveSpecialOptions(): Formatfehler: Exception beim Einlesen der Datei {0}: {1}", optionSettingsFile, e.ToString());
            }
        }

        /// <summary>
        /// Returns every child of profile/specialField, keyed by node Name, with its InnerText. A
        /// missing file, a missing field or a failure yields an empty dictionary. Duplicate child
        /// names make ToDictionary throw, which also ends in the empty result.
        /// </summary>
        public Dictionary<string, string> ReadSpecialOptions(string profile, string specialField)
        {
            if (this.optionSettingsFile != string.Empty && File.Exists(this.optionSettingsFile))
            {
                XmlDocument optionSettingsXmlFile = new XmlDocument();
                try
                {
                    XmlNode settingsProfileNode = GetOptionProfileNode(profile, optionSettingsXmlFile, false);
                    XmlNode dataparameterNode = settingsProfileNode.SelectSingleNode(specialField);
                    if (dataparameterNode != null)
                    {
                        return dataparameterNode.ChildNodes.Cast<XmlNode>().ToDictionary(node => node.Name, node => node.InnerText);
                    }
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::ReadSpecialOptions(): Formatfehler: Exception beim Laden des Profils {2} der Datei {0}: {1}", optionSettingsFile, e.ToString(), profile);
                }
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Removes one entry written by SaveSpecialOptions. An absent option returns without
        /// writing, while an absent special field still rewrites the file.
        /// </summary>
        public void DeleteSpecialOption(string profile, string specialField, string optionName)
        {

            if (this.optionSettingsFile != string.Empty && File.Exists(this.optionSettingsFile))
            {
                XmlDocument optionSettingsXmlFile = new XmlDocument();
                try
                {
                    XmlNode settingsProfileNode = GetOptionProfileNode(profile, optionSettingsXmlFile, false);
                    XmlNode dataparameterNode = settingsProfileNode.SelectSingleNode(specialField);
                    if (dataparameterNode != null)
                    {
                        XmlNode optionNode = dataparameterNode.SelectSingleNode(optionName);
                        if (optionNode == null)
                            return;

                        dataparameterNode.RemoveChild(optionNode);

                    }
                    SaveXmlSettings(optionSettingsXmlFile);
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATAPLUGININFO", "DataPluginInfo::DeleteSpecialOption(): Formatfehler: Exception beim Laden des Profils {2} der Datei {0}: {1}", optionSettingsFile, e.ToString(), profile);
                }
            }
        }

        #endregion
        #region private methods

        // write given XML document to file
        private void SaveXmlSettings(XmlDocument settingsXmlFile)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.CloseOutput = true;
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.OmitXmlDeclaration = false;

            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(this.optionSettingsFile, settings);
                settingsXmlFile.Save(writer);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Writes a skeleton that GetOptionProfileNode can navigate: a root element named after the
        /// file token that holds an empty OptionProfiles element. For example, Options.CSV.ext
        /// gives &lt;CSV&gt;&lt;OptionProfiles /&gt;&lt;/CSV&gt;. Does nothing when the path is
        /// empty or the file already exists.
        /// </summary>
        private void CreateOptionSettingFile()
        {
            if (this.optionSettingsFile == string.Empty) 
                return;
            if (!File.Exists(this.optionSettingsFile))
            {
                string optionToken = Path.GetFileNameWithoutExtension(this.optionSettingsFile).Replace("Options.", null);
                XmlDocument xmlFile = new XmlDocument();
                xmlFile.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + "<" + optionToken + ">" + "</" + optionToken + ">");
                XmlNode dataPluginNode = xmlFile.DocumentElement;
                XmlNode optionProfilesNode = xmlFile.CreateNode(XmlNodeType.Element, TAG_OPTION_PROFILES, null);
                dataPluginNode.AppendChild(optionProfilesNode);

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "  ";
                settings.NewLineOnAttributes = false;
                settings.OmitXmlDeclaration = false;
                XmlWriter writer = null;
                try
                {
                    writer = XmlWriter.Create(this.optionSettingsFile, settings);
                    xmlFile.Save(writer);
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Extension given to every culture candidate in the constructor, whatever extension the
        /// plugin's declaration file name had.
        /// </summary>
        private const string OPTIONS_DECLARATION_EXT = ".iof";

        /// <summary>
        /// Element names of the declaration layout (OptionArray holding Option elements) and of the
        /// settings layout (OptionProfiles holding one element per profile).
        /// </summary>
        private const string TAG_OPTION = "Option";
        private const string TAG_OPTION_ARRAY = "OptionArray";
        private const string TAG_OPTION_PROFILES = "OptionProfiles";

        #endregion
    }
}
