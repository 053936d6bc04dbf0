using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CALVETIX.IPEmotion.Project.Model
{
  /// <summary>
  /// Configuration object.
  /// </summary>
  public class ProjectConfiguration : ProjectNode
  {
    #region Constants

    // a version number for the configuration model
    public const int ModelVersion = 65536;

    #endregion

    #region Private members

    private bool modified;

    /// <summary>
    /// Replaced wholesale by LoadTemplates; the config's own parameters live in the
    /// ProjectParameterList child, not here.
    /// </summary>
    private ProjectParameterList templateProjectParameters = new ProjectParameterList();

    private TableList templateTableList = new TableList();

    /// <summary>
    /// Global switch read by GetBindingSourceProperty; when false no parameter counts as data
    /// bound.
    /// </summary>
    private bool useDataBinding = true;

    // this dictionary determines, which Project Parameters are synchronized with the ProjectConfiguration
    private Dictionary<string, string> dataBindingMap = new Dictionary<string, string>();

    string configurationFile = string.Empty;
    string configurationFileCreation = string.Empty;

    bool configurationChangedEventsSuspended;
    /// <summary>
    /// Nesting depth of SuspendConfigurationChange; events resume only when it returns to zero.
    /// </summary>
    int suspendedStackCounter;
    bool blockReentry;

    protected UndoManager undoManager;

    #endregion


    #region children

    /// <summary>
    /// Returns the parameter list that is a child of this node.
    /// </summary>
    /// <value>The parameters.</value>
    public ProjectParameterList Parameters
    {
      // Returns the first ProjectParameterList child; Init adds one, so this is null only if that
      // child was removed.
      get
      {
        foreach (IParamObject child in childList)
        {
          if (child is ProjectParameterList)
            return child as ProjectParameterList;
        }
        return null;
      }
    }

    /// <summary>
    /// A ProjectPropertyList containing all visable Parameters
    /// </summary>
    public ProjectPropertyList FilteredParameters
    {
      get
      {
        ProjectPropertyList plist = new ProjectPropertyList();
        // Leaves out secret parameters; the resulting indexes are the ones recorded scripts use,
        // so the order here must match the script object's Parameters collection.
        foreach (ProjectParameter p in Parameters)
        {
          if (p.ParameterType != ParameterType.secret)
            plist.Add(p);
        }
        return plist;
      }
    }
    #endregion
    
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectConfiguration"/> class.
    /// </summary>
    public ProjectConfiguration()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectConfiguration"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public ProjectConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    private static IPEmotionFactory factory;

    /// <summary>
    /// Returns a common factory.
    /// </summary>
    /// <value>The factory.</value>
    public static IPEmotionFactory Factory
    {
      get
      {
        // Created lazily on first use and kept for the process; this check is not thread-safe.
        if (factory == null)
        {
          factory = new IPEmotionFactory();
          // Constructing a throwaway instance runs Init, which builds a child list just to get the
          // type.
          Type thisType = (new ProjectConfiguration()).GetType();
          // Registers both the empty prefix and this namespace so XML element names resolve with
          // or without the namespace.
          factory.AddPrefix(string.Empty, thisType.Assembly);
          factory.AddPrefix(thisType.Namespace, thisType.Assembly);
        }
        return factory;
      }
    }


    /// <summary>
    /// Initialize member ProjectParameterList.
    /// </summary>
    public override void Init()
    {
      // set DataBinding DataBinding
      dataBindingMap.Add("UserLogin", "UserLogin");
      // Keys are parameter keys from the template, values are property names on this class looked
      // up by reflection; the parameter key "Configuration application" maps to
      // ApplicationVersion.
      dataBindingMap.Add("Configuration application", "ApplicationVersion");
      dataBindingMap.Add("ConfigurationFile", "ConfigurationFile");
      dataBindingMap.Add("ConfigurationFileCreation", "ConfigurationFileCreation");

      // Init runs from the base constructor, so these map entries are added before this class's
      // constructor body runs.
      base.Init();
      AddChild(new ProjectParameterList());
    }

    /// <summary>
    /// Initializes the specified id server.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public override void Initialize(IDServer idServer)
    {
      // process default parameter list
      LoadTemplates();
      // Templates load first so parameters created from them receive ids in the tree walk that
      // follows.
      base.Initialize(idServer);
    }

    #endregion

    #region Document Access

    public override UndoManager UndoManager
    {
      get
      {
        return undoManager;
      }
      set
      {
        undoManager = value;
      }
    }

    public TableList TemplateTableList
    {
      get { return templateTableList; }
    }

    /// <summary>
    /// Returns the global template project parameter list.
    /// </summary>
    public ProjectParameterList TemplateParameters
    {
      get { return templateProjectParameters; }
    }

    /// <summary>
    /// Returns the default / client parameter list. .
    /// </summary>
    public string TemplateParameterFile
    {
      get { return GetTemplateFile("globalPar.xml"); }
    }

    /// <summary>
    /// Returns the template file containng the measuring positions, sensors used, dimmings and transformations.
    /// </summary>
    public string TemplateDataFile
    {
      get { return GetTemplateFile("globalData.xml"); }
    }

    private string GetTemplateFile(string filename)
    {
      // Lookup order: user directory with culture subfolder, then user directory without culture,
      // then application directory with culture. The last path is returned even if it does not
      // exist, so callers must check File.Exists.
      string dir = ApplicationSettings.GetUserDataDirectory("ProjectTemplate") + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar;
      string template = Path.Combine(dir, filename);

      if (!File.Exists(template))
      {
        dir = ApplicationSettings.GetUserDataDirectory("ProjectTemplate");
        template = Path.Combine(dir, filename);

        if (!File.Exists(template))
        {
          dir = ApplicationSettings.GetApplicationDataDirectory("ProjectTemplate") + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar;
          template = Path.Combine(dir, filename);
        }
      }
      return template;
    }

    /// <summary>
    /// Returns the id server.
    /// </summary>
    /// <value>The id server.</value>
    public IDServer IDServer
    {
      get { return documentIdServer; }
    }

    /// <summary>
    /// Loads the templates.
    /// </summary>
    public void LoadTemplates()
    {
      string filename = GetTemplateFile("globalPar.xml");
      if (File.Exists(filename))
      {
        try
        {
          XmlModelReader mreader = XmlModelReader.CreateCompatibleModelReader(filename);
          // A null reader leaves the previous template parameters in place without reporting an
          // error.
          if (mreader != null)
            templateProjectParameters = (ProjectParameterList)mreader.Read(Factory);

          //read table/CSV file
          if (File.Exists(TemplateDataFile))
            templateTableList = TableList.Read(TemplateDataFile);
        }
        catch (Exception ex)
        {
          // On any read failure both template collections are emptied so the configuration is
          // adjusted against nothing rather than against a half-read template.
          templateProjectParameters.Clear();
          TemplateTableList.Clear();
          // Runs again after the catch block, so on failure the adjustment happens twice.
          AdjustWithTemplates();
          Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error,
            Shared.Base.ErrorHandling.IpeTrace.Filter.Error, "",
            Properties.Resources.ERROR_LOADING_PROJECTTEMPLATES + ":" + ex.Message);
          // add an error message
          LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error, Properties.Resources.ERROR_LOADING_PROJECTTEMPLATES + " " +
            ex.Message, ApplicationSettings.ApplicationName);
        }
      }
      else
        // add an error message
        LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error, Properties.Resources.ERROR_LOADING_PROJECTTEMPLATES, ApplicationSettings.ApplicationName);

      // manage differenced between config and templates
      AdjustWithTemplates();
    }

    // template integration: adjust to changes in templates
    public void AdjustWithTemplates()
    {
      // Groups every change below into one undo record and one ConfigurationChanged event at the
      // end.
      SuspendConfigurationChange();
      try
      {
        // check for new entries
        foreach (ProjectParameter tparam in templateProjectParameters)
        {
          if (!Parameters.ContainsParameter(tparam))
          {
            // Adding template parameters must not make a freshly loaded configuration look edited,
            // so the flag is saved and restored.
            bool isModifiedSave = Modified;
            Parameters.CreateParameter(tparam);
            Modified = isModifiedSave;
          }
        }

        // regular or forced value updates, attributes updates
        foreach (ProjectParameter tparam in templateProjectParameters)
        {
          // Looked up by key; a config parameter missing from the template is left alone here.
          ProjectParameter cparam = Parameters[tparam.ParameterKey];
          if (cparam != null)
          {
            // verify, if parameter name has been changed
            cparam.ParameterName = tparam.ParameterName;

            // verify parameter type and table and sort change
            bool isModifiedSave = Modified;
            // Template attributes always win over the stored ones and never count as a user
            // change.
            cparam.ParameterType = tparam.ParameterType;
            cparam.OverwriteOnLoading = tparam.OverwriteOnLoading;
            cparam.Sort = tparam.Sort;
            cparam.CaseInsensitive = tparam.CaseInsensitive;
            cparam.TableName = tparam.TableName;
            Modified = isModifiedSave;

            // force update, if required
            if (tparam.OverwriteOnLoading)
            {
              // Overwrites keep the modified mark unless the parameter is bound directly or
              // through its table, because those values are recomputed anyway.
              cparam.ParameterValue = tparam.ParameterValue;
              if (cparam.IsDataBound || cparam.IsIndirectDataBound)
                Modified = isModifiedSave;
            }
          }
        }

        // update databinding values
        foreach (ProjectParameter param in Parameters)
        {
          if (param.IsDataBound)
          {
            bool isModifiedSave = Modified;
            // Forces a refresh even when unchanged so table-linked parameters follow the bound
            // value, e.g. the current user login.
            param.GetDataBoundValue(true);
            Modified = isModifiedSave;
          }
        }


      }
      finally
      {
        ResumeConfigurationChange();
      }
    }

    #endregion

    #region Configuration Manager

    /// <summary>
    /// Occurs when anything changes in the configuration. This means that all attached 
    /// views get notified.
    /// </summary>
    public event ProjectConfigurationChangedEventHandler ConfigurationChanged;

    public override void FireConfigurationChange(bool markAsModified)
    {
      // Modified is set even while events are suspended, so suspended changes are not lost for
      // saving.
      if (markAsModified)
        Modified = true;   // this event sets the modified flag directly

      if (configurationChangedEventsSuspended)
        return;

      if (ConfigurationChanged != null && !blockReentry)
      {
        // prevent reentry
        blockReentry = true;
        try
        {
          // A new args object is created on each raise, unlike NodeChanged.
          ConfigurationChanged(this, new ProjectConfigurationChangedEventArgs());
        }
        finally
        {
          blockReentry = false;
        }
      }
    }

    public override void SuspendConfigurationChange()
    {
      configurationChangedEventsSuspended = true;
      ++suspendedStackCounter;

      // Every suspend opens an undo record; the matching resume must close it or the undo manager
      // stays recording.
      if (undoManager != null)
        undoManager.StartRecord();
    }

    public override void ResumeConfigurationChange()
    {
      // StopRecord runs on every resume, including nested ones, so each undo record matches
      // exactly one suspend.
      if (undoManager != null)
        undoManager.StopRecord();

      --suspendedStackCounter;

      if (!configurationChangedEventsSuspended || suspendedStackCounter > 0)
        return;

      configurationChangedEventsSuspended = false;

      if (ConfigurationChanged != null && !blockReentry)
      {
        // prevent reentry
        blockReentry = true;
        try
        {
          ConfigurationChanged(this, new ProjectConfigurationChangedEventArgs());
        }
        finally
        {
          blockReentry = false;
        }
      }
    }
    #endregion

    #region Project Configuration

    public bool Modified
    {
      get { return modified; }
      set { modified = value; }
    }


    // takes table information for all possibly dependent parameters
    static bool recursiveBlock = false;
    /// <summary>
    /// Moves every parameter sharing this table to the same row; setting their values calls back
    /// here, which the static flag ignores.
    /// </summary>
    internal void OnSelectedTableEntryChanged(Table table, int index)
    {
      // table dependencies can occur immediately
      if (recursiveBlock)
        return;

      try
      {
        recursiveBlock = true;

        List<ProjectParameter> paramsInTable = new List<ProjectParameter>();
        int switchedRecordIndex = -1;

        // get a list of all cells
        bool switchEventReceived = false;
        foreach (string colHeader in table.Headers)
        {
          // correlate cell with parameter by key
          foreach (ProjectParameter parameter in Parameters)
          {
            if (((parameter.ParameterKey == colHeader) && (parameter.Table == table)))
            {
              // parameter is in table
              paramsInTable.Add(parameter);

              // if databinding value is found in that table, updates to all fields are only done once
              if (parameter.IsDataBound && !switchEventReceived)
              {
                // The first data-bound column in the table decides the row, overriding the index
                // passed in. If its value is not in the table the index becomes -1 and no
                // parameter is updated.
                switchedRecordIndex = table.GetIndexOfCellValue(parameter.ParameterKey, parameter.ParameterValue,
                                                                parameter.CaseInsensitive);
                switchEventReceived = true;
              }
            }
          }
        }

        if (switchEventReceived)
          index = switchedRecordIndex;

        // update all parameters in that table
        foreach (ProjectParameter parameter in paramsInTable)
        {
          // A negative index leaves all values unchanged.
          if (index >= 0)
            parameter.ParameterValue = table.GetCellValue(index, parameter.ParameterKey);
        }
      }
      finally
      {
        recursiveBlock = false;
      }
    }

    #endregion


    /// <summary>
    /// Returns the UserLogin property.
    /// </summary>
    /// <value>The user login.</value>
    public string UserLogin { get { return Environment.UserName; } }

    /// <summary>
    /// Returns the ApplicationVersion property.
    /// </summary>
    /// <value>The application version.</value>
    public string ApplicationVersion { get { return ApplicationSettings.DisplayVersionName; } }

    /// <summary>
    /// Gets or sets the configuration file.
    /// </summary>
    /// <value>The configuration file.</value>
    public string ConfigurationFile
    {
      get
      {
        return configurationFile;
      }
      set
      {
        // Throws NullReferenceException if the field was ever set to null; it starts as an empty
        // string.
        if (!(configurationFile.Equals(value, StringComparison.Ordinal)))
        {
          configurationFile = value;
          // File name changes notify without marking the configuration modified.
          FireConfigurationChange(false);
        }
      }
    }

    /// <summary>
    /// Gets or sets the configuration file creation date.
    /// </summary>
    /// <value>The configuration file creation.</value>
    public string ConfigurationFileCreation
    {
      get
      {
        return configurationFileCreation;
      }
      set
      {
        if (configurationFileCreation != value)
        {
          configurationFileCreation = value;
          FireConfigurationChange(false);
        }
      }
    }

    //used in bindingable's binding manger to globally decide if data - binding should be used or not
    public bool UseDataBinding
    {
      get { return useDataBinding; }
      set { useDataBinding = value; }
    }

    // activates display of current values.
    public void UpdateDataBoundParameterValues()
    {
      // Reading ParameterValue of a bound parameter pulls the current source value and updates its
      // table row as a side effect.
      foreach (ProjectParameter param in Parameters)
      {
        if (param.IsDataBound)
        {
          string value = param.ParameterValue;
        }
      }
    }

    internal string GetBindingSourceProperty(string paramKey)
    {
      // Returns an empty string when binding is off or the key is unmapped, which makes
      // IsDataBound false.
      if (useDataBinding && dataBindingMap.ContainsKey(paramKey))
        return dataBindingMap[paramKey];
      return string.Empty;
    }

    /// <summary>
    /// Checks all parameters with a non empty attribute and produces a statusinfo.
    /// </summary>
    public void SetStatusMessages()
    {
      foreach (ProjectParameter param in Parameters)
      {
        // Only visible parameters with type notEmpty and an empty value get a warning; existing
        // warnings are not cleared here.
        if (param.ParameterTypeNotEmpty
           && param.ParameterValue == string.Empty
           && param.IsVisible)
        {
          param.SetConfigurationStatusInfo(
            new ConfigurationStatusInfo(
            StatusType.STATUS_WARNING,
            param.ParameterName,
            Properties.Resources.WARNING_EMPTY_VALUE, param));
        }
      }
    }

    #region Script Recording
    public override Dictionary<string, string> KnownProperties { get { return null; } }
    public override string HierarchieToScriptCode()
    {
      string hierarchie = string.Empty;

      ScriptLanguage lang = ScriptRecorder.Language;
      // assume VBScript command syntax
      if (lang == ScriptLanguage.VBScript)
        hierarchie = "AcquisitionWorkspace.ProjectConfiguration";
      return hierarchie;
    }
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }
    #endregion
  }

}
