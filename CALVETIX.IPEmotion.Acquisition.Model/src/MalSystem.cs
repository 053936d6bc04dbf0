namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.IO;
  using System.Text;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.IPEmotion.Base;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;

  /// <summary>
  /// Class to hold the connection services and the configured measure points.
  /// </summary>
  public class MalSystem : MalNode, IMalSystemEx
  {
    /// <summary>
    /// Name of the timeout parameter.
    /// </summary>
    public const string PARAMETER_DATA_TIMEOUT = "dataTimeout";

    /// <summary>
    /// Name of the suppress init attribute.
    /// </summary>
    public const string ATTRIBUTE_SUPPRESS_INIT = "suppressInit";

    /// <summary>
    /// Default value of the data timeout.
    /// </summary>
    private const uint defaultDataTimeout = 3000;
    
    /// <summary>
    /// Created on demand for online devices only while auto administration is enabled; null means
    /// no sample rate administration is active.
    /// </summary>
    private MalServiceAutoAdministration autoAdministration = null;

    /// <summary>
    /// Command list of this node.
    /// </summary>
    private static Dictionary<string, string> commands = null;

    /// <summary>
    /// Indicates the inited state of the commmand dictionary.
    /// </summary>
    private static bool commandListInited = false;
    
    #region Constructor(s)
    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystem"/> class for serialization purpose only.
    /// </summary>
    public MalSystem()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystem"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public MalSystem(IDServer idServer)
      : base(idServer)
    {
    }
    /// <summary>
    /// Destructor of this instance.
    /// </summary>
    ~MalSystem()
    {
      // The handler is only attached in AssignMalTemplate when the template has a default service
      // child, so detaching is tied to the same condition.
      if (malTemplate != null && malTemplate.DefaultServiceTemplateChild != null)
      {
        Settings.SettingsChanged -= new SettingsChangedEventHandler(Settings_SettingsChanged);
      }
    }
    #endregion
    #region Public properties (AcquisitionNode inherited)
    /// <summary>
    /// Gets the source of this node.
    /// </summary>
    /// <value>The name of this node.</value>
    public override string Source
    {
      get
      {
        return Name;
      }
    }

    /// <summary>
    /// Gets the node type.
    /// </summary>
    /// <value>The type of the node.</value>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM;
      }
    }

    /// <summary>
    /// Gets the node group.
    /// </summary>
    /// <value>The node group.</value>
    public override AcquisitionNodeGroups AcquisitionNodeGroup
    {
      get
      {
        return AcquisitionNodeGroups.MalSystem;
      }
    }
    #endregion
    #region Public methods (IParamObject inherited)
    /// <summary>
    /// Gets the group.
    /// </summary>
    /// <returns>Always <code>GroupType.System</code>.</returns>
    public override GroupType GetGroup()
    {
      return GroupType.System;
    }

    /// <summary>
    /// Checks if clipboard content can be pasted to this instance.
    /// </summary>
    /// <param name="group">The group of the copied instance.</param>
    /// <returns>True if the copy can be pasted to this instance.</returns>
    public override bool CanPaste(GroupType group)
    {
      if (base.CanPaste(group) == true)
      {
        return true;
      }
      else
      {
        return group == GroupType.System;
      }
    }

    /// <summary>
    /// Deletes this node.
    /// </summary>
    public override void EditDelete()
    {
      // Detach before the base delete so a removed system no longer reacts to configuration
      // changes.
      Configuration.ConfigurationChangedPre -= new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
      base.EditDelete();
    }

    /// <summary>
    /// Gets or sets a value indicating whether this object is selected.
    /// </summary>
    /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
    public override bool Selected
    {
      get
      {
        if (HasValue("selected") == true)
        {
          return (bool)GetValue("selected");
        }
        else
        {
          // Without a stored "selected" value, a system directly under a MalConfiguration counts
          // as selected and any other parent does not.
          return parent is MalConfiguration;
        }
      }
      set
      {
        base.Selected = value;
      }
    }
    #endregion
    #region Public methods (AcquisitionNode inherited)
    /// <summary>
    /// Depict this node to show up in config tree.
    /// </summary>
    /// <returns>1 Show this node up in config tree</returns>
    public override int ShownInSetupTree()
    {
      return 1;
    }
    /// <summary>
    /// Gets or sets a value indicating that the suppress init of the target can be set.
    /// </summary>
    /// <value><c>true</c> if the suppress init of the target can be set; otherwise, <c>false</c>.</value>
    private bool CanSuppressInit
    {
      get;
      set;
    }
    /// <summary>
    /// Copies the configuration.
    /// </summary>
    /// <param name="targetNode">The target node.</param>
    /// <param name="canAddChild">if set to <c>true</c> the target node could create the child.</param>
    /// <returns><c>true</c> if the original node is found, <c>false</c> if the original node is not found and all childs are inactive.</returns>
    public override bool Syncronize(AcquisitionNode targetNode, bool canAddChild)
    {
      ((MalSystem)targetNode).CanSuppressInit = false;
      // CanSuppressInit is cleared first and only set again when the base finds the original node,
      // so a system without a match always gets a full init.
      if (base.Syncronize(targetNode, canAddChild) == true)
      {
        ((MalSystem)targetNode).CanSuppressInit = true;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Prepare the target for acquisition.
    /// </summary>
    /// <param name="onlineDataMmf">The online data MMF.</param>
    /// <param name="onlineDataMmfSize">size of the online data MMF.</param>
    public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
    {
      // The base init runs first; SuppressInit is set afterwards from the result of the last
      // Syncronize call.
      base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
      // init needed only if configuration is not suppressed by configuration dialog
      SuppressInit = CanSuppressInit;
    }
    #endregion
    #region Serialization (AcquisitionNode inherited)
    /// <summary>
    /// Writes the attribute list for serialization.
    /// </summary>
    /// <param name="attributeList">The attribute list to be written.</param>
    protected override void WriteAttributeList(out Hashtable attributeList)
    {
      // Stored before the base call so the suppress flag is part of the serialized attribute list.
      this.attributeList[ATTRIBUTE_SUPPRESS_INIT] = SuppressInit;
      base.WriteAttributeList(out attributeList);
    }
    #endregion 
    #region Initialize
    /// <summary>
    /// Assigns the template.
    /// </summary>
    /// <param name="template">The template.</param>
    internal override void AssignMalTemplate(MalTemplate template)
    {
      base.AssignMalTemplate(template);
      if (autoAdministration == null)
      {
        if (malTemplate != null && malTemplate.DefaultServiceTemplateChild != null) // only for online devices
        {
          // Detaching before attaching keeps the handler registered only once when a template is
          // assigned more than once.
          Settings.SettingsChanged -= new SettingsChangedEventHandler(Settings_SettingsChanged);
          Settings.SettingsChanged += new SettingsChangedEventHandler(Settings_SettingsChanged);
          if (Settings.AutoAdministration == true)
          {
            // Runs the first administration straight away, then listens for later changes before
            // they are applied.
            DoAutoAdministration();
            Configuration.ConfigurationChangedPre += new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
          }
        }
      }
    }

    /// <summary>
    /// Handles the SettingsChanged event of the Settings control.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="CALVETIX.Shared.SettingsChangedEventArgs"/> instance containing the event data.</param>
    private void Settings_SettingsChanged(object sender, SettingsChangedEventArgs e)
    {
      // Only the auto administration setting matters, and only while the system belongs to a
      // configuration.
      if (e.TagName == "autoAdministration" && Configuration != null)
      {
        if (Settings.AutoAdministration == true)
        {
          DoAutoAdministration();
          Configuration.ConfigurationChangedPre += new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
        }
        else
        {
          Configuration.ConfigurationChangedPre -= new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
          // Dropping the instance makes the next DoAutoAdministration build it again from the
          // current services.
          autoAdministration = null;
        }
      }
    }
    /// <summary>
    /// Handles the ConfigurationChanged event of the Configuration control.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="AcquisitionConfigurationChangedEventArgs"/> instance containing the event data.</param>
    private void Configuration_ConfigurationChanged(object sender, AcquisitionConfigurationChangedEventArgs e)
    {
      // With channels unaffected, only a sample rate change calls for administration.
      if ((e.AffectedGroups & AcquisitionNodeGroups.Channel) == 0)  // channel configuration is not affected
      {
        if ((e.ExecutedActions & ConfigurationActions.SampleRateChanged) == ConfigurationActions.SampleRateChanged)  // if sample rate is changed
        { // there has to be made an auto administration of sample rates
          DoAutoAdministration();
        }
      }
      else
      { // channels are affected
        // if activity has changed all relevant nodes will change their status
        if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged 
          || (e.ExecutedActions & ConfigurationActions.SampleRateChanged) == ConfigurationActions.SampleRateChanged 
          || (e.ExecutedActions & ConfigurationActions.Created) == ConfigurationActions.Created)
        {
          // Activating a channel, changing its rate or creating it can change the rates the
          // services need.
          DoAutoAdministration();
        }
      }
    }

    /// <summary>
    /// Adds the service to the auto administration.
    /// </summary>
    /// <param name="service">The service.</param>
    public void AddAutoService(MalService service)
    {
      if (autoAdministration != null)
      {
        autoAdministration.AddService(service);
      }
    }
    /// <summary>
    /// Does the automatic administration of the services of this MAL connection.
    /// </summary>
    private void DoAutoAdministration()
    {
      // The recorder is switched off so automatic rate changes are not recorded as user actions;
      // the finally block restores the previous state even on failure.
      bool wasActive = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        if (autoAdministration != null)
        {
          autoAdministration.DoAutoAdministration();
        }
        else
        {
          MalNode mal;
          // Follows the default service chain until the first MalService is found, which becomes
          // the leading service; all other services are added to it.
          for (mal = GetDefaultServiceObject(); mal != null; mal = mal.GetDefaultServiceObject())
          { // should only run once, analysis network is excluded
            if (mal is MalService)
            {
              autoAdministration = new MalServiceAutoAdministration(mal as MalService);
              IParamObjectList malList = GetChildListWithType(typeof(MalService), true);
              foreach (MalService malService in malList)
              {
                if (malService != mal)
                {
                  autoAdministration.AddService(malService);
                }
              }
              autoAdministration.DoAutoAdministration();
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are only traced so a failed administration never interrupts the event that caused
        // it.
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL_POOL", "{0}: DoAutoAdministration: {1}", Name, ex.ToString());
      }
      finally
      {
        ScriptRecorder.RecorderActive = wasActive;
      }
    }
    #endregion
    #region Properties
    /// <summary>
    /// The initialization needed flag.
    /// </summary>
    /// <value><c>true</c> if init is suppressed; otherwise, <c>false</c>.</value>
    public bool SuppressInit
    {
      get;
      set;
    }
    /// <summary>
    /// Gets or sets the init needed flag (not suppress init flag).
    /// </summary>
    /// <value><c>true</c> if init is needed; otherwise, <c>false</c>.</value>
    public bool InitNeeded
    {
      get
      {
        // InitNeeded is simply the inverse of SuppressInit; both share one value.
        return SuppressInit == false;
      }
      set
      {
        SuppressInit = value == false;
      }
    }
    #endregion

    #region Implementation of MalSystem
    /// <summary>
    /// Reads the MAL system from file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public void ReadFromFile(string fileName)
    {
      XmlModelReader xmReader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);
      // The system read from file takes this instance's place in the parent configuration; this
      // instance is not updated.
      MalSystem mb = (MalSystem)xmReader.Read(AcquisitionConfiguration.Factory);
      ((MalConfiguration)parent).ReplaceSystem(this, mb);
      mb.RemoveStatusAttribute();        
    }

    /// <summary>
    /// Gets the project property list of the configuration.
    /// </summary>
    /// <value>The project property list; <c>null</c> if there is no configuration.</value>
    public IProjectPropertyList ProjectPropertyList
    {
      get
      {
        if (Configuration == null)
        {
          return null;
        }
        return Configuration.ProjectPropertyList;
      }
    }

    /// <summary>
    /// Gets or sets the data timeout.
    /// </summary>
    /// <value>The data timeout.</value>
    public uint DataTimeout
    {
      get
      {
        // 3000 is returned when no timeout has been stored.
        return (uint)GetValue(PARAMETER_DATA_TIMEOUT, defaultDataTimeout);
      }
      set
      {
        // Setting an equal value does nothing, so no recorded value and no change event.
        if (value == DataTimeout)
        {
          return;
        }
        SetOrAddRecordableValue(PARAMETER_DATA_TIMEOUT, value);
        // A changed timeout needs a runtime init of the device.
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Exports the MAL in zipped file format
    /// </summary>
    public void ExportSystem(string targetFileName, bool complete, bool protect)
    {
      // save mal as temporary isf (IPEmotion system file)
      string ipeMalFileName = Path.GetTempPath() + "IPEmotion.isf";
      // The temp file names are fixed, so two exports running at the same time would write over
      // each other's files.
      WriteToFile(ipeMalFileName);
      // create zip and add isf System; a new archive, which Save writes over an existing file
      Ionic.Zip.ZipFile exportFile = new Ionic.Zip.ZipFile();
      if (protect == true)
      {
        exportFile.Password = "<ZIP_PASSWORD>";
      }
      // An empty directory path puts the file at the root of the archive.
      exportFile.AddFile(ipeMalFileName, string.Empty);
      // complete: add also measure point plan and configuration
      if (complete == true)
      {
        string ipeWorkspaceFileName = Path.GetTempPath() + "IPEmotion.ibf";
        Configuration.ApplicationData.SaveWorkspace(ipeWorkspaceFileName);
        exportFile.AddFile(ipeWorkspaceFileName, string.Empty);
        // Save comes before deleting the temp files because the zip reads them while saving.
        exportFile.Save(targetFileName);
        File.Delete(ipeWorkspaceFileName);
      }
      else
      { // export only single file
        exportFile.Save(targetFileName);
      }
      File.Delete(ipeMalFileName); // clean up
    }

    /// <summary>
    /// Exports the MAL in zipped file format for RT (video) purpose.
    /// </summary>
    public void ExportSystemRt(string targetFileName, double onlineRate)
    {
      // save mal as temporary isf (IPEmotion system file)
      string ipeMalFileName = Path.GetTempPath() + "IPEmotion.isf";
      WriteToFile(ipeMalFileName);
      // create a temporary configuration for XmlModelWriter
      string ipeConfigFileName = Path.GetTempPath() + "IPEmotion.irf";
      // Child list, online rate and storage columns of the live configuration are changed for
      // writing and restored afterwards; an exception between these steps would leave them
      // changed.
      AcquisitionConfiguration cfg = Configuration;
      ArrayList tmpChildList = new ArrayList();
      Dictionary<MalNode, MalNode> safeMapping = new Dictionary<MalNode, MalNode>();
      List<MalSubPlugInNode> malSubPlugInNodes = new List<MalSubPlugInNode>();
      // prepare sub plug-in creation
      if (malTemplate.SubPlugInDefinition != null)
      {
        foreach (MalSubPlugInMapping mapping in malTemplate.SubPlugInDefinition.SubPlugInMappingList)
        {
          // Each sub plug-in node records the nodes it mirrors in safeMapping.
          malSubPlugInNodes.Add(new MalSubPlugInNode(mapping, this, safeMapping));
          // sub plugin node creates the internal mirror groups by its own constructor
        }
        // sub plugin node instances references the template plugin node they are created from; thus supported composition of mirror groups
        // the relationship is saved in safeMapping, but it is still necessary to assign the appropriate sub plug-in to each corresponding node 
        foreach (MalNode malNode in safeMapping.Values)
        {
          if (malNode != null)
          {
            foreach (MalSubPlugInNode subPlugInNode in malSubPlugInNodes)
            {
              // Each node goes to the first sub plug-in that accepts it and to no other.
              if (subPlugInNode.AddMalNode(malNode) == true)
              {
                break; // method call AddMalNode returns true as soon as the appropriate sub plug-in is found
              }
            }
          }
        }
        // dump the sub plugins to the configuration (not to the original nodes); child list references will bubbled up to the containing configuration by the SubPlugInMirrorGroup constructor
        // if no sub plugin could be created no nodes will inserted to the ConfigurationNodeCollection
        foreach (MalSubPlugInNode subPlugInNode in malSubPlugInNodes)
        {
          // The created nodes go into tmpChildList, which replaces the hardware child list only
          // while the configuration is written.
          subPlugInNode.CreateMalNode(documentIdServer, tmpChildList);
        }
      }
      // save temporary current system child list
      ArrayList oldMalList = cfg.HardwareConfiguration.ChildList;
      // If the template has no sub plug-in definition, tmpChildList stays empty and the
      // configuration is written without hardware nodes.
      cfg.HardwareConfiguration.ChildList = tmpChildList;
      // save current online rate and set given
      double oldOnlineRate = cfg.HardwareConfiguration.OnlineRate;
      cfg.HardwareConfiguration.OnlineRate = onlineRate;
      // fix project parameter columns for recorder bin file version 1 (device does not yet support project parameters = PostProcessing)
      foreach (StorageGroup sg in cfg.StorageConfiguration.StorageGroupArray)
      {
        if (sg.Active == true)
        {
          // Project parameter columns are added only to active storage groups and removed again
          // the same way after writing.
          sg.AddProjectParameters();
        }
      }
      // the preparation is done (fix columns/ insert preparated mirror channels); save temporary configuration
      // zip with xml export (do not use binary formatter because of storage parameters)
      XmlModelWriter xmWriter = new XmlModelWriter(ipeConfigFileName, DocumentType.AcquisitionConfiguration, AcquisitionConfiguration.ModelVersion);
      xmWriter.Write(cfg);
      xmWriter.Close();
      // remove temporary fixed columns in bin file recorder
      foreach (StorageGroup sg in cfg.StorageConfiguration.StorageGroupArray)
      {
        if (sg.Active == true)
        {
          sg.RemoveProjectParameters();
        }
      }
      // reload original child list for hardware configuration
      cfg.HardwareConfiguration.ChildList = oldMalList;
      // reload original online rate from configuration
      cfg.HardwareConfiguration.OnlineRate = oldOnlineRate;
      // create zip and add isf System and ifg Configuration; a new archive, which Save writes over an existing file
      Ionic.Zip.ZipFile exportFile = new Ionic.Zip.ZipFile();
      exportFile.AddFile(ipeMalFileName, string.Empty);
      exportFile.AddFile(ipeConfigFileName, string.Empty);
      // update the list of action param files and add possible missing files
      List<ExternalFile> filter = new List<ExternalFile>();
      Configuration.GetRtFiles(filter);
      foreach (ExternalFile param in filter)
      {
        // Files already in the archive under the same entry name are skipped, because adding a
        // duplicate entry fails.
        if (exportFile.ContainsEntry(param.GetEntryName()) == false)
        {
          // No directory path is passed here, so these entries keep the directory path of their
          // file.
          exportFile.AddFile(param.FileName);
        }
      }
      // add the current workspace to the rt-dataset
      string ipeWorkspaceFileName = Path.GetTempPath() + "IPEmotion.ibf";
      Configuration.ApplicationData.SaveWorkspace(ipeWorkspaceFileName);
      exportFile.AddFile(ipeWorkspaceFileName, string.Empty);
      // save mal during export with rt data
      exportFile.Save(targetFileName);
      File.Delete(ipeWorkspaceFileName); // clean up
      File.Delete(ipeConfigFileName); // clean up
      File.Delete(ipeMalFileName); // clean up
    }
    #endregion
    #region IMacroRecording
    /// <summary>
    /// Gets the known properties of the MAL node.
    /// </summary>
    /// <value>The known properties.</value>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (commandListInited == false)
        {
          // The dictionary is built once and shared by every instance, since the fields are
          // static.
          commands = new Dictionary<string, string>(base.KnownProperties);
          commandListInited = true;
        }
        return commands;
      }
    }
    /// <summary>
    /// Hierarchies to script code.
    /// </summary>
    /// <returns></returns>
    public override string HierarchieToScriptCode()
    {
      string baseName = string.Empty;
      IParamObject parent = Parent;
      if (parent != null)
      {
        // The VBScript path uses the index of this system among its parent's children.
        int index = parent.GetChildIndex(this);
        ScriptLanguage lang = ScriptRecorder.Language;
        switch (lang)
        {
          case ScriptLanguage.VBScript:
            baseName = parent.HierarchieToScriptCode();
            // With an empty parent path no reference is built and an empty string is returned.
            if (baseName.Length > 0)
            {
              baseName += ".MalSystems.Item(" + index + ")";   // use .Item() because of .NET4.0 / ReadOnly
            }
            break;
          default:
            break;
        }
      }
      return baseName;
    }

    /// <summary>
    /// Gets the MALs the node hierarchie to scripting code.
    /// </summary>
    /// <returns></returns>
    public override string MalNodeHierarchieToScriptCode()
    {
      return HierarchieToScriptCode();
    }

    /// <summary>
    /// Converts a command call to a VBScript code string.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="hier">The hierarchie.</param>
    /// <returns>VBScript code string.</returns>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return base.CommandToVBScriptCode(command, parameter, hier);
    }
    #endregion

    public int ResetHardwareMode
    {
      get { return (int)GetValue("resetHardwareMode", 0); }
    }

    /// <summary>
    /// Exports the runtime system at the hardware's current online rate.
    /// </summary>
    public void ExportSystemRt(string targetFileName, bool preserveWhitespace)
    {
      ExportSystemRt(targetFileName, Configuration.HardwareConfiguration.OnlineRate);
    }

    /// <summary>
    /// Takes the system out of a runtime file made by ExportSystemRt.
    /// </summary>
    public void ImportSystemRt(string sourceFileName)
    {
      string ipeMalFileName = Path.GetTempPath() + "IPEmotion.isf";
      using (Ionic.Zip.ZipFile importFile = Ionic.Zip.ZipFile.Read(sourceFileName))
      {
        importFile["IPEmotion.isf"].Extract(Path.GetTempPath(), Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
      }
      ReadFromFile(ipeMalFileName);
      File.Delete(ipeMalFileName);
    }
  }
}
