using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Project.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Parameter of a project to connect it to a pool template.
	/// This specifies the project configuration. It corresponds to:
	/// Objects_-1_-1_ipe_objects_-1_-1_2_-16|ProjectSettings_-1_-1_ipe_configparambase_-1_-1_3_2.
	/// </summary>
	public class MalProjectSettings : MalNode, IMalProjectSettings
	{
		#region members

		/// <summary>
		/// Name of the parameter for the absolute path of the selected template.
		/// </summary>
		public const String PARAMETER_ABSOLUTE_PATH = "absolutePath";

		/// <summary>
		/// Name of the parameter for the relative path of the selected template.
		/// </summary>
		public const String PARAMETER_RELATIVE_PATH = "relativePath";

		/// <summary>
		/// Name of the project parameters file
		/// </summary>
		public const String PARAMETER_FILE = "projectPar.xml";

		/// <summary>
		/// Name of the project data file
		/// </summary>
		public const String DATA_FILE = "projectData.xml";

		/// <summary>
		/// project parameters taken from the selected template.
		/// </summary>
		private ProjectParameterList templateProjectParameters;

		/// <summary>
		/// tables taken from the selected template.
		/// </summary>
		private TableList templateTableList;

		/// <summary>
		/// Known properties of this class.
		/// </summary>
		private static Dictionary<string, string> commands;

		/// <summary>
		/// Indicates whether the known properties have been created.
		/// </summary>
		private static bool commandListInited;

		/// <summary>
		/// Maps parameter keys to the source properties of data bound values.
		/// </summary>
		private Dictionary<string, string> dataBindingMap = new Dictionary<string, string>();

		#endregion

		#region construction / copy

		/// <summary>
		/// Initializes a new instance of the <see cref="MalProjectSettings"/> class.
		/// </summary>
		public MalProjectSettings()
			: base()
		{
			// Both template lists start empty, so ProjectParameterList and TemplateTableList are
			// never null before a template has been loaded.
			templateProjectParameters = new ProjectParameterList();
			templateTableList = new TableList();

			// Keys are parameter keys and values are property names of this class (UserLogin,
			// ApplicationVersion, ConfigurationFile, ConfigurationFileCreation). Adding a key
			// twice throws, so each key appears once.
			dataBindingMap.Add("UserLogin", "UserLogin");
			dataBindingMap.Add("Configuration application", "ApplicationVersion");
			dataBindingMap.Add("ConfigurationFile", "ConfigurationFile");
			dataBindingMap.Add("ConfigurationFileCreation", "ConfigurationFileCreation");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MalProjectSettings"/> class.
		/// </summary>
		/// <param name="idServer"> The object that provides new IDs for IPE.emotion model objects. </param>
		public MalProjectSettings(IDServer idServer)
			: base (idServer)
		{
			// Same set-up as the parameterless constructor. Keep both in step when a mapping is
			// added.
			templateProjectParameters = new ProjectParameterList();
			templateTableList = new TableList();

			dataBindingMap.Add("UserLogin", "UserLogin");
			dataBindingMap.Add("Configuration application", "ApplicationVersion");
			dataBindingMap.Add("ConfigurationFile", "ConfigurationFile");
			dataBindingMap.Add("ConfigurationFileCreation", "ConfigurationFileCreation");
		}

		/// <summary>
		/// assigns a template.
		/// </summary>
		/// <param name="template">The template.</param> 
		internal override void AssignMalTemplate(MalTemplate template)
		{
			// The base must store the template first, because SyncWithProjectTemplate creates
			// missing parameters from malTemplate.TemplateChildList[0].
			base.AssignMalTemplate(template);
			SyncWithProjectTemplate();
		}

		#endregion

		#region overrides

		/// <summary>
		/// Auswerten, wenn man diesen Knoten kopiert und an einer anderen Stelle einfuegt.
		/// </summary>
		/// <returns> Gruppe der einzufuegenden Knoten. </returns>
		public override GroupType GetGroup()
		{
			return GroupType.ProjectSettings;
		}

		/// <summary>
		/// Auswerten, ob die Gruppe des einzufuegenden Knotens beim einkopieren beruecksichtigt werden sollte.
		/// </summary>
		/// <param name="group"> Gruppe der einzufuegenden Knoten. </param>
		/// <returns> <c>true</c>, falls man die Gruppe beruecksichtigen sollte. </returns>
		public override bool CanPaste(GroupType group)
		{
			return group == GroupType.ProjectSettings;
		}

		/// <summary>
		/// Copy attributes form a knoten
		/// </summary>
		/// <param name="sourceNode">source node containing attributes to copy from</param>
		/// <param name="insertIndex">insert index</param>
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);

			// Only another MalProjectSettings carries a template path. Other nodes get just the
			// base paste.
			MalProjectSettings sourceProjectSettings = sourceNode as MalProjectSettings;
			if (sourceProjectSettings == null)
			{
                return;
            }

			try
			{
				// The path is taken only if the source folder still holds both template files.
				// Otherwise the current path stays, and no sync is started.
				if (Directory.Exists(sourceProjectSettings.TemplatePathAbsolute) &&
                    File.Exists(Path.Combine(sourceProjectSettings.TemplatePathAbsolute, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(sourceProjectSettings.TemplatePathAbsolute, DATA_FILE)))
				{
					// Going through the setter recomputes the relative path, resyncs the
					// parameters and fires a change.
					TemplatePathAbsolute = sourceProjectSettings.TemplatePathAbsolute;
				}
			}
			catch (Exception ex)
			{
				// A failed path check is only traced, so a paste never aborts on file system
				// errors.
				IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-ProjectSettings {0}: {1}", Name, ex.ToString());
			}
		}

        /// <summary>
        /// Gibt an, ob dieser Konfigurationspunkt im SetupTree angezeigt wird.
        /// </summary>
        /// <returns>
        /// &gt;=0, falls der Konfigurationsknoten im SetupTree angezeigt wird; &lt;0 sonst.
        /// 20 => Parameters are shown just with no icon.
        /// </returns>
        public override int ShownInSetupTree()
        {
            return 25;
        }

        /// <summary>
        /// Indicates whether the object has project paramaters
        /// </summary>
        /// <returns>true: parameters</returns>
        public override bool HasProjectParameter()
        {
            return true;
        }

		#endregion

		#region properties

		/// <summary>
		/// Gets the path from the project settings.
		/// </summary>
		/// <value>
		/// The path from the project settings. This is a folder path within the user folder (the first folder under
        /// "application settings") that contains the project parameter file.
		/// </value>
		public String TemplatePathAbsolute
		{
			get
			{
				return (String)GetValue(PARAMETER_ABSOLUTE_PATH, String.Empty);
			}
			set
			{
				// Setting the same path again does nothing, which avoids a needless reload and
				// change event.
				if (value == TemplatePathAbsolute) return;


				SetOrAddValue(PARAMETER_ABSOLUTE_PATH, value);

				// The relative path is stored only when one can be derived, so a path outside the
				// template folder keeps the old relative value.
				String relativePath = ConvertTool.GetRelativePath(value, ApplicationSettings.GetUserDataDirectory("ProjectTemplate"));
				if (!String.IsNullOrEmpty(relativePath))
				{
					TemplatePathRelative = relativePath;
				}

                // The sync has to run after both path values are stored, because BestTemplatePath
                // reads them.
                SyncWithProjectTemplate();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Gets the path from the project settings relative to the "User application data" folder.
		/// </summary>
		/// <value>The path from the project settings.</value>
		private String TemplatePathRelative
		{
			get
			{
				return (String)GetValue(PARAMETER_RELATIVE_PATH, String.Empty);
			}
			set
			{
				SetOrAddValue(PARAMETER_RELATIVE_PATH, value);
			}
		}

		/// <summary>
		/// project parameters of chosen project.
		/// </summary>
		public ProjectParameterList ProjectParameterList
		{
			get
			{
				return templateProjectParameters;
			}
		}

		/// <summary>
		/// tables of chosen project.
		/// </summary>
		public TableList TemplateTableList
		{
			get
			{
				return templateTableList;
			}
		}

		/// <summary>
		/// finds a good folder to load the parameters and data from.
		/// </summary>
		private String BestTemplatePath
		{
			get
			{
				// full path?
				String path = TemplatePathAbsolute;
				// Candidates are tried in a fixed order: the absolute path; the relative path
				// under the user folder, with and then without the culture folder; the relative
				// path under the application folder with the culture folder; then the bare user
				// folders with and without culture; and last the installation culture folder. The
				// first folder that holds both files wins.
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				// relative 
				path =  Path.GetFullPath(ApplicationSettings.GetUserDataDirectory("ProjectTemplate") + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar + TemplatePathRelative);
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				// relative 2
				path =  Path.GetFullPath(ApplicationSettings.GetUserDataDirectory("ProjectTemplate") + TemplatePathRelative);
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				// relative 3
				path = Path.GetFullPath(ApplicationSettings.GetApplicationDataDirectory("ProjectTemplate") + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar + TemplatePathRelative);
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}
	
				// These last fallbacks ignore the stored paths, so a project still gets a default
				// template when its own folder has gone.
				path = ApplicationSettings.GetUserDataDirectory("ProjectTemplate") +
				       ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar; // first, user and region
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				path = ApplicationSettings.GetUserDataDirectory("ProjectTemplate"); // then, user
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				path = ApplicationSettings.GetApplicationDataDirectory("ProjectTemplate") +
				       ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar; // last, installation.
				if (Directory.Exists(path) &&
                    File.Exists(Path.Combine(path, PARAMETER_FILE)) &&
                    File.Exists(Path.Combine(path, DATA_FILE)))
				{
					return path;
				}

				// An empty result tells LoadTemplates to clear both lists.
				return String.Empty;
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// loads project parameters of the template.
		/// </summary>
		private void LoadTemplates()
		{
			String selectedPath = BestTemplatePath;

			if (String.IsNullOrEmpty(selectedPath))
			{
				// With no template found, both lists are emptied. All existing parameters then
				// count as missing during the sync.
				templateProjectParameters.Clear();
				templateTableList.Clear();
				return;
			}

			try
			{
				// If no reader can be created, the lists loaded before are left unchanged.
				XmlModelReader reader = XmlModelReader.CreateCompatibleModelReader(Path.Combine(selectedPath, PARAMETER_FILE));
				if (reader != null)
				{
					// The parameters and tables are replaced by new objects rather than refilled,
					// so any reference held to the old lists goes stale.
					templateProjectParameters = (ProjectParameterList)reader.Read(ProjectConfiguration.Factory);
					templateTableList = TableList.Read(Path.Combine(selectedPath, DATA_FILE));
				}
			}
			catch (Exception ex)
			{
				// On a read error both lists are cleared, so no half-loaded template stays in use.
				templateProjectParameters.Clear();
				templateTableList.Clear();
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "IO", "LoadTemplates:" + ex.Message);
			}
		}

		/// <summary>
		/// synchronizes the chosen project template with the current project.
		/// </summary>
		public void SyncWithProjectTemplate()
		{
			try
			{
				LoadTemplates();

				// The current children are indexed by key. When keys repeat, only the first one
				// takes part in the sync and the others are only traced.
				Dictionary<string, MalProjectParameter> uncheckedProjectParameterList = new Dictionary<string, MalProjectParameter>();
				foreach (MalProjectParameter projectParameter in childList)
				{
					if (!uncheckedProjectParameterList.ContainsKey(projectParameter.ParameterKey))
					{
						uncheckedProjectParameterList.Add(projectParameter.ParameterKey, projectParameter);
					}
					else
					{
						IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "SyncProjectParameter-DuplicateKey {0}: {1}", Name, projectParameter.ParameterKey);
					}
				}

                List<MalProjectParameter> checkList = new List<MalProjectParameter>();
				foreach (ProjectParameter projectParameter in templateProjectParameters)
				{
                    MalProjectParameter newMalProjectParameter, checkedParameter;
					if (!uncheckedProjectParameterList.ContainsKey(projectParameter.ParameterKey))
					{
                        // A new child is built from the first template child and appended at the
                        // end of ChildList.
                        newMalProjectParameter = (MalProjectParameter)CreateSubSystem(malTemplate.TemplateChildList[0].Template, ChildList.Count, false, true);

                        newMalProjectParameter.InitFromProjectTemplate(projectParameter, true);

                        checkList.Add(newMalProjectParameter);
					}
					else if (uncheckedProjectParameterList.TryGetValue(projectParameter.ParameterKey, out checkedParameter))
					{
						// An existing parameter keeps its value (false), while a new one takes the
						// template default (true). Its earlier not-existing warning (status 65537)
						// is removed.
						checkedParameter.InitFromProjectTemplate(projectParameter, false);
						checkedParameter.RemoveStatusInternal(65537);

                        checkList.Add(checkedParameter);
						// Removing the key here means that afterwards the dictionary holds only
						// parameters the template no longer has.
						uncheckedProjectParameterList.Remove(projectParameter.ParameterKey);
					}
				}

                // All values are updated before any check runs, so checks see every parameter
                // already refreshed.
                foreach (MalProjectParameter malProjectParameter in checkList)
                {
                    malProjectParameter.UpdateValue();
                }
                foreach (MalProjectParameter malProjectParameter in checkList)
                {
                    malProjectParameter.CheckValue();
                }

                foreach (MalProjectParameter malProjectParameter in uncheckedProjectParameterList.Values)
                {
                    // Data-bound parameters get their values from this class's properties and not
                    // from the template, so they are never flagged as missing.
                    if (malProjectParameter.ParameterType != ProjectParameterType.Auto)
                    {
                        // The same status code 65537 is removed again on the next sync when the
                        // key reappears.
                        malProjectParameter.AddStatusWarningInternal(65537, Resources.PROJECT_PARAMETER_NOT_EXISTING);
                    }
                }
			}
			catch (Exception ex)
			{
				// Any failure is only traced, so a partly done sync can remain.
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "SyncProjectParameter {0}: {1}", Name, ex.ToString());
			}
        }

		/// <summary>
		/// Find a project parameter using the key name.
		/// </summary>
		/// <param name="keyName">
		/// Name of MalProjectParameter.ParameterKey.
		/// </param>
		/// <returns>
		/// the project parameter or null if none was found.
		/// </returns>
		public MalProjectParameter FindParameter(string keyName)
		{
			foreach (MalProjectParameter projectParameter in childList)
			{
				// The comparison is case-sensitive and culture-based. The first match wins when
				// keys repeat.
				if (String.Compare(projectParameter.ParameterKey, keyName) == 0)
				{
					return projectParameter;
				}
			}

			return null;
		}

		#endregion

		#region SubPlugInNode

        /// <summary>
        /// Returns the source property name of values for the data binding mapping.
        /// </summary>
        /// <param name="paramKey">The parameter key.</param>
        /// <returns>
        /// Source property name or empty string.
        /// </returns>
        internal string GetBindingSourceProperty(string paramKey)
        {
            // Unknown keys return an empty string rather than null.
            if (dataBindingMap.ContainsKey(paramKey))
            {
                return dataBindingMap[paramKey];
            }

            return string.Empty;
        }

        #endregion

        #region IMalProjectSettings Members

        /// <summary>
        /// Gets login of project creator.
        /// </summary>
        /// <value>
        /// Login of project creator.
        /// </value>
        public string UserLogin
        {
            get
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// Gets configuration application.
        /// </summary>
        /// <value>
        /// Configuration application.
        /// </value>
        public string ApplicationVersion
        {
            get
            {
                return ApplicationSettings.DisplayVersionName;
            }
        }

        /// <summary>
        /// Gets path of the project.
        /// </summary>
        /// <value>
        /// Path of the project.
        /// </value>
        public string ConfigurationFile
        {
            get
            {
                if (Configuration == null || Configuration.ProjectConfiguration == null)
                {
                    return String.Empty;
                }

                return Configuration.ProjectConfiguration.ConfigurationFile;
            }
        }

        /// <summary>
        /// Gets date of project creation.
        /// </summary>
        /// <value>
        /// Date of project creation.
        /// </value>
        public string ConfigurationFileCreation
        {
            get
            {
                if (Configuration == null || Configuration.ProjectConfiguration == null)
                {
                    return String.Empty;
                }

                return Configuration.ProjectConfiguration.ConfigurationFileCreation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is updating.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is updating; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdating
        {
            get { return isUpdating; }
        }
        private bool isUpdating;

        /// <summary>
        /// Called when [selected table entry changed].
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="index">The index.</param>
        internal void OnSelectedTableEntryChanged(Table table, int index)
        {
            // The flag stops reentry: setting ParameterValue below can raise this event again.
            if (isUpdating) return;

            try
            {
                isUpdating = true;

                List<MalProjectParameter> childsWithTheSameTable = new List<MalProjectParameter>();
                int newIndexFromFirstBindedParameter = -1;

                bool newIndexFound = false;
                // Parameters are gathered in the order of the table headers. The first data-bound
                // one found decides the row.
                foreach (string header in table.Headers)
                {
                    foreach (MalProjectParameter parameter in childList)
                    {
                        if (parameter.ParameterKey == header && parameter.Table == table)
                        {
                            childsWithTheSameTable.Add(parameter);

                            if (parameter.IsDataBound && !newIndexFound)
                            {
                                // The row is searched for by the bound parameter's current value
                                // and overrides the index passed in. It may give a negative index.
                                newIndexFromFirstBindedParameter = table.GetIndexOfCellValue(
                                    parameter.ParameterKey, 
                                    parameter.ParameterValue, 
                                    parameter.ParameterIgnoreCase);
                                newIndexFound = true;
                            }
                        }
                    }
                }

                if (newIndexFound)
                {
                    index = newIndexFromFirstBindedParameter;
                }

                foreach (MalProjectParameter parameter in childsWithTheSameTable)
                {
                    // A negative index, whether passed in or not found, leaves every value
                    // unchanged.
                    if (index >= 0)
                    {
                        parameter.ParameterValue = table.GetCellValue(index, parameter.ParameterKey);
                    }
                }
            }
            finally
            {
                isUpdating = false;
            }
        }



        /// <summary>
        /// Specifies whether a value can be set by invoking the method SetPropertyValue.
        /// </summary>
        /// <value>
        ///   <c>true</c> (the default value) if the method SetPropertyValue can be used to change a property value; otherwise, <c>false</c>.
        /// </value>
        public override Boolean SupportsSetPropertyValue
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Contains all known method calls for all sub classes.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The list is built once and shared by all instances, since both fields are
                // static.
                if (!commandListInited)
                {
                    // Add old keywords from base class and new keywords of this class.
                    commands = new Dictionary<string, string>(base.KnownProperties);
					// Indexer assignment overwrites entries inherited from the base. Add is used
					// only for keys that the base must not contain, and a duplicate there would
					// throw.
					commands["comment"] = "";
                    commands[MalProjectSettings.PARAMETER_ACTIVE] = "";
                    commands[MalProjectSettings.PARAMETER_SAMPLE_RATE] = "";
                    commands[MalProjectSettings.PARAMETER_VISIBLE] = "";
                    commands[MalProjectSettings.PARAMETER_EXTENSION_DATA] = "";
					commands["name"] = "ParameterName";
					commands.Add(MalProjectSettings.PARAMETER_ABSOLUTE_PATH, "");
					commands.Add(MalProjectSettings.PARAMETER_RELATIVE_PATH, "");

					commands.Add(MalProjectSettings.PARAMETER_FILE, "");
					commands.Add(MalProjectSettings.DATA_FILE, "");

                    commandListInited = true;
                }

                return commands;
            }
        }

		/// <summary>
		/// Synchronisiert den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode fuer die Skripte.
		/// </summary>
		/// <returns>Die Zeichenkette, die den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode repraesentiert.</returns> 
		public override string HierarchieToScriptCode()
		{
			string parentCode = String.Empty;
			IParamObject parentObject = Parent;
			if (parentObject != null)
			{
				int idx = parentObject.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                // Only VB recording gets a path, made of the parent's path plus ".Parameters".
                // Other languages and a missing parent give an empty string.
                if (language == ScriptLanguage.VBScript)
				{
					parentCode = parentObject.HierarchieToScriptCode();
					if (parentCode.Length > 0)
					{
						parentCode += ".Parameters";
					}
				}
			}
			return parentCode;
		}

		/// <summary>
		/// Synchronisiert den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode fuer die Skripte. Ist dabei das Ergebnis ungueltig fuer ein CALVETIX.IPEmotion.Base.SubPlugIn, wird in Abhaengigkeit zum CALVETIX.IPEmotion.Acquisition.Model.MalNodeBase
		/// dessen Hierarchiepfad auf den einer CALVETIX.IPEmotion.Base.SubPlugIn angepasst.
		/// </summary>
		/// <returns>Die Zeichenkette, die den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode fuer SubPlugIns repraesentiert.</returns> 
		public override string MalNodeHierarchieToScriptCode()
		{
			return HierarchieToScriptCode();
		}

		/// <summary>
		/// converts a command with its parameters to script code.
		/// </summary>
		/// <param name="command">command</param>
		/// <param name="parameter">array with arbitrary objects</param>
		/// <param name="hier">hierarchy path</param>
		/// <returns>script code or empty string</returns>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			string code = string.Empty;

			switch (command)
			{
				case "CreateSubSystem":
					// The type is checked before the length, so an empty parameter array throws
					// here instead of returning empty.
					if (!((MalPoolObjectWithType)parameter[0]).TypeName.Equals("ProjectParameter") || parameter.Length <= 1)
					{
						return string.Empty;
					}
					MalProjectParameter projectPara = parameter[1] as MalProjectParameter;
					if (projectPara == null || string.IsNullOrEmpty(projectPara.ParameterKey))
					{
						return String.Empty;
					}
					// The key and name are put into the quotes as they are, with no escaping.
					code = "Set x = " + hier + ".AddParameter(\"" + projectPara.ParameterKey + "\", \"" + projectPara.ParameterName + "\")";
					break;

				case "DeleteSubSystem":
					MalProjectParameter firstParameter = parameter[0] as MalProjectParameter;
					if (firstParameter != null)
					{
						code = "Call " + hier + ".RemoveParameter(" + firstParameter.HierarchieToScriptCode() + ")";
					}
					break;
			}

			return code;
		}

		#endregion


		public event ProjectTemplateChangedEventHandler ProjectTemplateChanged;
	}
}
