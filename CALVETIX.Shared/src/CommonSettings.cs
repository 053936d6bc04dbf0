//==============================================================================
//	CommonSettings.cs
//
//	The class "CommonSettings" manages a xml settings file and provides a number
//	of get and set functions for the entries stored in the xml file.
//==============================================================================

using System;
using System.Xml;
using System.Globalization;

namespace CALVETIX.Shared
{
    #region Event definitions

    /// <summary>
    /// Represents changed settings
    /// </summary>
    public class SettingsChangedEventArgs : EventArgs
    {
        #region Variables

        /// <summary>
        ///  GroupName of Changed Settings
        /// </summary>
        public string GroupName
        {
            get
            {
                return groupName;
            }
        }

        /// <summary>
        /// Tagname of changed settings
        /// </summary>
        public string TagName
        {
            get
            {
                return tagName;
            }

            set
            {
                tagName = value;
            }
        }

        private readonly string groupName = string.Empty;
        private string tagName = string.Empty;
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Leaves both names empty, not null. TagName can be set afterwards, but GroupName is fixed
        /// once the object is built.
        /// </summary>
        public SettingsChangedEventArgs()
        {
        }

        public SettingsChangedEventArgs (string groupName, string tagName)
        {
            this.groupName = groupName;
            this.tagName = tagName;
        }

	    #endregion Constructors
    }

    #endregion Event definitions

    /// <summary>
    /// The class "CommonSettings" manages a xml settings file and provides a number
    /// of get and set functions for the entries stored in the xml file.
    /// </summary>
    public class CommonSettings
    {
        #region Constants

        private const string VERSION_ATTRIBUTE = "Version";
        /// <summary>
        /// int.MaxValue marks a missing or unreadable version, so a caller comparing "stored
        /// version &lt; current version" never treats an unknown file as out of date.
        /// </summary>
        private const int VERSION_UNKNOWN = int.MaxValue;

        /// <summary>
        /// Name of xml block with settings
        /// </summary>
        public const string NODE_NAME_SETTINGS = "Settings";

        #endregion Constants

        #region Public properties

        /// <summary>
        /// Null until Load finds a "Settings" root element, or until MakeEntry or MakeGroupNode
        /// (with a null parent) creates an empty document. Every reader checks it and falls back to
        /// a default, null or false.
        /// </summary>
        public XmlNode SettingsRootNode
        {
            get
            {
                return settingsRootNode;
            }
        }
        //---------------------------------------------------------
        #endregion Public properties

		#region Variables

		private XmlNode settingsRootNode;											// The master settings block
		private XmlDocument settingsFile;											// The xml settings file
		//---------------------------------------------------------
		#endregion Variables

		#region File functions
		
		/// <summary>
		/// Loads the xml settings file
		/// </summary>
		/// <param name="fileName">The complete filenam incl. path of the settings file</param>
		public void Load(string fileName)
		{
			settingsFile = new XmlDocument();
			// With no resolver the document does not fetch external DTDs or entities while the
			// file is loaded.
			settingsFile.XmlResolver = null;
			settingsFile.Load (fileName);
			// SelectSingleNode on the document only matches a top-level element named "Settings".
			// A file with any other root loads without error but leaves settingsRootNode null, so
			// all later reads return their defaults.
			settingsRootNode = settingsFile.SelectSingleNode (NODE_NAME_SETTINGS);
		}
		//---------------------------------------------------------

        public void Save(string fileName, int version)
        {
            // Nothing has been loaded or created, so there is nothing to write and the file on
            // disk is left untouched.
            if (settingsRootNode == null)
            {
                return;
            }

            // The version is kept as an attribute on the root element, for example <Settings
            // Version="3">. It is added the first time and overwritten on later saves.
            XmlNode versionNode = settingsRootNode.Attributes.GetNamedItem(VERSION_ATTRIBUTE);
            if (versionNode == null)
            {
                versionNode = settingsFile.CreateNode(XmlNodeType.Attribute, VERSION_ATTRIBUTE, string.Empty);
                settingsRootNode.Attributes.SetNamedItem(versionNode);
            }

            versionNode.InnerText = version.ToString();

            settingsFile.Save(fileName);
        }
        //---------------------------------------------------------

        /// <summary>
        /// Writes the settings file with the given formatting; the version attribute is left as it is.
        /// </summary>
        public void Save(string fileName, Formatting formatting)
        {
            if (settingsRootNode == null)
            {
                return;
            }

            using (XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8) { Formatting = formatting })
            {
                settingsFile.Save(writer);
            }
        }
        //---------------------------------------------------------

        public int GetVersion()
        {
            if (settingsRootNode == null)
            {
                return VERSION_UNKNOWN;
            }

            XmlNode versionNode = settingsRootNode.Attributes.GetNamedItem(VERSION_ATTRIBUTE);
            if (versionNode == null)
            {
                return VERSION_UNKNOWN;
            }

            try
            {
                // Convert.ToInt32 uses the current culture and throws on text such as "abc" or on
                // a value outside the int range. Any such failure is reported as VERSION_UNKNOWN,
                // not thrown.
                return Convert.ToInt32(versionNode.InnerText);
            }
            catch (Exception)
            {
                return VERSION_UNKNOWN;
            }
        }
        //---------------------------------------------------------

        #endregion File functions

        #region Empty functions

        /// <summary>
		/// Returns true if the given group extists
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <returns>true = group exists, false = group unknown</returns>
		public bool HasGroup(string groupName)
		{
			if (settingsRootNode == null)
			{
				return false;
			}
			// groupName is an XPath expression relative to the root, not a literal element name,
			// so a value like "A/B" matches a nested element. Only the first match counts.
			if(settingsRootNode.SelectSingleNode(groupName) == null)
			{
				return false;
			}

			return true;
		}
		//---------------------------------------------------------

		/// <summary>
		/// Returns true if the given settings entry exists in the file
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <returns>true = entry exists, false = entry unknown</returns>
		public bool HasEntry(string groupName, string tagName)
		{
			if (settingsRootNode == null)
			{
				return false;
			}
			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return false;
			}
			// Like groupName, tagName is an XPath expression, here evaluated relative to the group
			// element.
			groupNode = groupNode.SelectSingleNode(tagName);
			if (groupNode == null)
			{
				return false;
			}

			return true;
		}
		//---------------------------------------------------------

		#endregion Empty functions

		#region Node functions

		/// <summary>
		/// Returns the requested Settings Group node as an XML node
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <returns>Xml group node if exists, null if not</returns>
		public XmlNode GetGroupNode(string groupName)
		{
			if (settingsRootNode == null)
			{
				return null;
			}

            // Returns only the first matching element when several groups share a name.
            return settingsRootNode.SelectSingleNode(groupName);
		}
		//---------------------------------------------------------

        /// <summary>
        /// Returns a group of nodes using XPath notation
        /// </summary>
        /// <param name="parentNode">Parent node of the subgroup to be retrieved</param>
        /// <param name="subGroupName">Name of the sub group using XPath notation</param>
        /// <returns>Xml node list</returns>
        public XmlNodeList GetSubGroups(XmlNode parentNode, string subGroupName)
        {
            if ((settingsRootNode == null) || (parentNode == null))
            {
                return null;
            }

            // Unlike GetEntry, this returns null rather than an empty list when nothing is loaded
            // or the parent is missing. Callers must check for null before they enumerate.
            return parentNode.SelectNodes(subGroupName);
        }
        //---------------------------------------------------------

        /// <summary>
        /// Returns a group of nodes using XPath notation
        /// </summary>
        /// <param name="groupName">Settings group of the parent node</param>
        /// <param name="subGroupName">Name of the sub group using XPath notation</param>
        /// <returns>Xml node list</returns>
        public XmlNodeList GetSubGroups(string groupName, string subGroupName)
        {
            if (settingsRootNode == null)
            {
                return null;
            }

            XmlNode parentNode = settingsRootNode.SelectSingleNode(groupName);
            if (parentNode == null)
            {
                return null;
            }

            return parentNode.SelectNodes(subGroupName);
        }
        //---------------------------------------------------------

        /// <summary>
		/// Deletes the given settings entry
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		public void DeleteEntry(string groupName, string tagName)
		{
			if (settingsRootNode == null)
			{
				return;
			}
			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return;
			}
			XmlNode valueNode = groupNode.SelectSingleNode(tagName);
			if (valueNode == null)
			{
				return;
			}

			// Only the first matching entry is removed. Duplicates with the same tag name stay in
			// the file.
			groupNode.RemoveChild(valueNode);
		}
		//---------------------------------------------------------

		#endregion Node functions

        #region Get functions

        /// <summary>
		/// Returns the settings entry for the given group and tag along
		/// with a default value. If the entry was not found the default value
		/// is returned
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <param name="defaultValue">Value to be returned if the entry does not exist</param>
		/// <returns>The settings value if it exists else the default value</returns>
		public string GetEntry(string groupName, string tagName, string defaultValue)
		{
			if (settingsRootNode == null)
			{
				return defaultValue;
			}

			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return defaultValue;
			}

            XmlNode valueNode = groupNode.SelectSingleNode(tagName);
            if (valueNode == null)
            {
				return defaultValue;
			}

			// InnerText joins the text of all child nodes, so an entry that holds child elements
			// returns their combined text.
			return valueNode.InnerText;
		}
		//---------------------------------------------------------

		/// <summary>
		/// Returns the settings entry for the given group node and tag along
		/// with a default value. If the entry was not found the default value
		/// is returned
		/// </summary>
		/// <param name="groupNode">Xml settings node</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <param name="defaultValue">Value to be returned if the entry does not exist</param>
		/// <returns>The settings value if it exists else the default value</returns>
		public string GetEntry(XmlNode groupNode, string tagName, string defaultValue)
		{
			if (groupNode == null)
			{
				return defaultValue;
			}

			XmlNode valueNode = groupNode.SelectSingleNode(tagName);
			if (valueNode == null)
			{
				return defaultValue;
			}

			return valueNode.InnerText;
		}
		//---------------------------------------------------------

		/// <summary>
		/// Returns the settings integer value for the given group and tag along
		/// with a default value. If the entry was not found the default value
		/// is returned
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <param name="defaultValue">Value to be returned if the entry does not exist</param>
		/// <returns>The settings value if it exists else the default value</returns>
		public int GetIntEntry(string groupName, string tagName, int defaultValue)
		{
			if (settingsRootNode == null)
			{
				return defaultValue;
			}

			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return defaultValue;
			}

			XmlNode valueNode = groupNode.SelectSingleNode(tagName);
			if (valueNode == null)
			{
				return defaultValue;
			}

			// A missing entry gives the default, but an entry whose text is not a valid
			// invariant-culture integer throws FormatException or OverflowException. For example
			// "1,5" throws, while "15" gives 15.
			return Convert.ToInt32(valueNode.InnerText, CultureInfo.InvariantCulture);
		}
		//---------------------------------------------------------

		/// <summary>
		/// Returns the settings boolean value for the given group and tag along
		/// with a default value. If the entry was not found the default value
		/// is returned
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <param name="defaultValue">Value to be returned if the entry does not exist</param>
		/// <returns>The settings value if it exists else the default value</returns>
		public bool GetBoolEntry(string groupName, string tagName, bool defaultValue)
		{
			if (settingsRootNode == null)
			{
				return defaultValue;
			}

			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return defaultValue;
			}

			XmlNode valueNode = groupNode.SelectSingleNode(tagName);
			if (valueNode == null)
			{
				return defaultValue;
			}

			// Only "True" or "False" (case-insensitive, surrounding whitespace allowed) parse.
			// Text such as "1" or "yes" throws FormatException instead of returning the default.
			return Convert.ToBoolean(valueNode.InnerText, CultureInfo.InvariantCulture);
		}
		//---------------------------------------------------------

		/// <summary>
		/// Returns the settings double value for the given group and tag along
		/// with a default value. If the entry was not found the default value
		/// is returned
		/// </summary>
		/// <param name="groupName">Name of the settings group</param>
		/// <param name="tagName">Name of the settings entry</param>
		/// <param name="defaultValue">Value to be returned if the entry does not exist</param>
		/// <returns>The settings value if it exists else the default value</returns>
		public double GetDoubleEntry(string groupName, string tagName, double defaultValue)
		{
			if (settingsRootNode == null)
			{
				return defaultValue;
			}
            
			XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
			if (groupNode == null)
			{
				return defaultValue;
			}

			XmlNode valueNode = groupNode.SelectSingleNode(tagName);
			if (valueNode == null)
			{
				return defaultValue;
			}

			// The invariant culture keeps "." as the decimal separator, so "2.5" reads as 2.5 on
			// every machine and matches what MakeEntry writes.
			return Convert.ToDouble(valueNode.InnerText, CultureInfo.InvariantCulture);
		}
        //---------------------------------------------------------

        #endregion Get functions

        #region Set functions

        /// <summary>
        /// Creates a settings entry within the specific group and tag node
        /// </summary>
        /// <param name="groupName">Name of the settings group</param>
        /// <param name="tagName">Name of the settings entry</param>
        /// <param name="entryValue">Value of the entry</param>
        public void MakeEntry(string groupName, string tagName, object entryValue)
        {
            if (settingsRootNode == null)
            {
                // Lets values be written before any file has been loaded. The new document starts
                // with an empty <Settings> root that a later Save writes out.
                const string rootNode = @"<?xml version=""1.0"" encoding=""utf-16"" ?>"
                + @"<Settings>"
                + @"</Settings>";

                settingsFile = new XmlDocument();
                settingsFile.LoadXml(rootNode);
                settingsRootNode = settingsFile.SelectSingleNode(NODE_NAME_SETTINGS);
            }

            // Stays as a guard even after the root has just been created, matching the checks in
            // every other method.
            if (settingsRootNode == null)
            {
                return;
            }

            XmlNode groupNode = settingsRootNode.SelectSingleNode (groupName);
            if (groupNode == null)
            {
                // Names are used literally when creating a node, but as XPath when searching for
                // one. A groupName such as "A/B" is found as a nested path yet created as a single
                // element, and CreateNode throws on that name.
                groupNode = settingsRootNode.AppendChild(settingsFile.CreateNode(XmlNodeType.Element, groupName, string.Empty));
                if (groupNode == null)
                {
                    return;
                }
            }

            XmlNode valueNode = groupNode.SelectSingleNode (tagName);
            if (valueNode == null)
            {
                valueNode = groupNode.AppendChild (settingsFile.CreateNode (XmlNodeType.Element, tagName, string.Empty));
                if (valueNode == null)
                {
                    return;
                }
            }

            // IFormattable values (numbers, DateTime and similar) are written in the invariant
            // culture so the typed getters can read them back. For example 2.5 is stored as "2.5",
            // never "2,5".
            if (entryValue is IFormattable)
            {
                valueNode.InnerText = (entryValue as IFormattable).ToString(null, CultureInfo.InvariantCulture);
            }
            else
            {
                // Throws NullReferenceException when entryValue is null.
                valueNode.InnerText = entryValue.ToString ();
            }
        }
        //-------------------------------------------------------

        /// <summary>
        /// Creates a settings entry within the specific group and tag node
        /// </summary>
        /// <param name="parentNode">Parent Xml node</param>
        /// <param name="tagName">Name of the settings entry</param>
        /// <param name="entryValue">Value of the entry</param>
        public void MakeEntry(XmlNode parentNode, string tagName, object entryValue)
        {
            // Unlike the group-name overload, there is no null check here. parentNode must be
            // non-null and belong to settingsFile, and settingsFile must already exist, otherwise
            // CreateNode or AppendChild throws.
            XmlNode valueNode = parentNode.SelectSingleNode(tagName);
            if (valueNode == null)
            {
                valueNode = parentNode.AppendChild(settingsFile.CreateNode(XmlNodeType.Element, tagName, string.Empty));
                if (valueNode == null)
                {
                    return;
                }
            }

            if (entryValue is IFormattable)
            {
                valueNode.InnerText = (entryValue as IFormattable).ToString(null, CultureInfo.InvariantCulture);
            }
            else
            {
                valueNode.InnerText = entryValue.ToString();
            }
        }
        //-------------------------------------------------------

        /// <summary>
        /// Creates a new settings group node
        /// </summary>
        /// <param name="parentNode">Parent Xml node. If null the settings root node is used as parent</param>
        /// <param name="groupName">Name of the settings group</param>
        /// <returns>The Xml settings node</returns>
        public XmlNode MakeGroupNode(XmlNode parentNode, string groupName)
        {
            if (parentNode == null)
            {
                if (settingsRootNode == null)
                {
                    const string rootNode = @"<?xml version=""1.0"" encoding=""utf-16"" ?>"
                    + @"<Settings>"
                    + @"</Settings>";

                    settingsFile = new XmlDocument();
                    settingsFile.LoadXml(rootNode);
                    settingsRootNode = settingsFile.SelectSingleNode(NODE_NAME_SETTINGS);
                }

                if (settingsRootNode == null)
                {
                    return null;
                }

                parentNode = settingsRootNode;
            }

            // Always appends a new element, even if a group with the same name already exists.
            // Calling this twice gives duplicate groups, and lookups by name find only the first
            // of them.
            return parentNode.AppendChild(settingsFile.CreateNode(XmlNodeType.Element, groupName, string.Empty));
        }
        //-------------------------------------------------------

        #endregion Set functions
    }
}
	//==============================================================================
	//	End of CommonSettings.cs
	//------------------------------------------------------------------------------
