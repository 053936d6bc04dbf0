using System;
using System.Collections.Generic;
using System.Xml;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// List of Groups of a node.
    /// </summary>
    public class IpeMotionNodePropertySet
    {
        /// <summary>
        /// Name of the property set.
        /// </summary>
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// If true, the property set can be pasted over the node.
        /// </summary>
        public bool AllowPaste
        {
            get; set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">IntenalName of the property set</param>
        public IpeMotionNodePropertySet(string name)
        {
            Name = name;
            groupList = new List<IpeMotionNodePropertyGroup>();
        }

        /// <summary>
        /// Adds a Group to the property set.
        /// </summary>
        /// <param name="group">Group to add.</param>
        public void AddGroup(IpeMotionNodePropertyGroup group)
        {
            groupList.Add(group);
        }

        /// <summary>
        /// List of groups into the property set.
        /// </summary>
        public List<IpeMotionNodePropertyGroup> GroupList
        {
            get
            {
                return groupList;
            }
        }

        /// <summary>
        /// Initializes the property set with de informations of the data file.
        /// </summary>
        public void Init()
        {
            try
            {
                // Name and .xml are appended without a separator. For a set named Channel, the
                // file is the returned path followed directly by Channel.xml.
                string fileName = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
                fileName += Name;
                fileName += ".xml";

                // Any failure is swallowed, and the properties keep their values from code.
                ReadFromFile(fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the settings of the property sets from the data file.
        /// </summary>
        /// <param name="fileName">File name of the data file.</param>
        public void ReadFromFile(string fileName)
        {
            try
            {
                // Without a file, the groups keep the values given in code.
                if (!System.IO.File.Exists(fileName))
                    return;

                CommonSettings settings = new CommonSettings();
                settings.Load(fileName);

                foreach (IpeMotionNodePropertyGroup group in groupList)
                {
                    foreach (IpeMotionNodeProperty property in group.NodeList)
                    {
                        // Entries are looked up by the property's Name, and a missing hidden entry
                        // keeps the current value. Because the readOnly default passed is true,
                        // Setable comes out false when that entry is missing.
                        property.Hidden = settings.GetBoolEntry(property.Name,
                                                                "hidden",
                                                                property.Hidden);
                        // Ist die property als setzbar gesetzt ?
                        property.Setable = !settings.GetBoolEntry(property.Name,
                                                                  "readOnly",
                                                                  true);
                    }
                }

                // AllowPaste changes only when the root attribute exists. string.Compare is
                // case-sensitive, so only the exact text True, as produced by bool.ToString,
                // enables it.
                XmlAttribute attribute = settings.SettingsRootNode.Attributes["allowPaste"];

                if (attribute != null)
                {
                    AllowPaste = (string.Compare(attribute.InnerText,
                                                 true.ToString()) == 0);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown. Properties read before the error keep their
                // new values.
                IpeTrace.Trace(IpeTrace.Severity.Error,
                               IpeTrace.Filter.Error,
                               "IO",
                               "Error reding file {0}: {1}",
                               fileName,
                               ex.ToString());
            }
        }

        /// <summary>
        /// Writes the settings of the property sets into the data file.
        /// </summary>
        /// <param name="fileName">File name of the data file.</param>
        public void WriteToFile(String fileName)
        {
            // Unlike ReadFromFile, this method catches no failures, so they reach the caller.
            CommonSettings settings = new CommonSettings();

            foreach (IpeMotionNodePropertyGroup group in groupList)
            {
                foreach (IpeMotionNodeProperty property in group.NodeList)
                {
                    // Schreiben ob Feld hidden ist
                    settings.MakeEntry(property.Name,
                                       "hidden",
                                       property.Hidden);

                    // Ist die property setzbar?
                    if (property is IpeMotionNodePropertySetable)
                    {
                        settings.MakeEntry(property.Name,
                                           "readOnly",
                                           !property.Setable);
                    }

                    // Schreiben der Beschreibung
                    if (!String.IsNullOrEmpty(property.Description))
                    {
                        // An empty or null description writes no entry.
                        settings.MakeEntry(property.Name,
                                           "description",
                                           property.Description);
                    }

                }
            }

            // propertySetVersion is passed to Save as the version of the file format.
            settings.Save(fileName, propertySetVersion);
        }

        public const int propertySetVersion = 1;

        private List<IpeMotionNodePropertyGroup> groupList;
    }
}
