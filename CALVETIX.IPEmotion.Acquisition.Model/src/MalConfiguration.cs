/*
 * Holds one acquisition configuration node and the systems beneath it. It imports a system either
 * from a password-protected ZIP archive, by pulling the ISF entry into a temporary file for
 * XmlModelReader, or from a plain XML file. It adds, replaces and deletes child systems within the
 * limit set by its template. Block operations are forwarded to handlers stored by
 * RegisterBlockOperations, so they do nothing until that method has been called. Other members
 * report versions, selection, formula pool elements and net drives from the connection, the parent
 * HardwareConfiguration and the workspace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ConfigurationChangeArguments = CALVETIX.IPEmotion.Acquisition.MalApiEx.MalConfigurationChangeEventArgs;

using Ionic.Zip;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public partial class MalConfiguration : MalNode, CALVETIX.IPEmotion.Acquisition.MalApiEx.IMalConfigurationEx
  {
    #region MOD_2021-08-04_ipe532_20210721_General_subsystem_for_workspaces
    /// <summary>
    /// Entry names looked up inside an imported archive; the ISF entry holds the system model and
    /// the IBF entry an optional essential file.
    /// </summary>
    public const string isfFileName = "IPEmotion.isf";
    public const string irfFileName = "IPEmotion.irf";
    /// <summary>
    /// Set on each ZipFile before its entries are indexed, so that encrypted entries can be
    /// extracted.
    /// </summary>
    public const string isfFilePassword = "<ISF_FILE_PASSWORD>";
    public const string ibfFileName = "IPEmotion.ibf";
    #endregion

    /// <summary>
    /// A single handler of each kind is kept; a later RegisterBlockOperations call replaces both,
    /// and null disables the matching Begin/End calls.
    /// </summary>
    private MalConfigurationChangingEventHandler changingHandler;
    private MalConfigurationChangedEventHandler changedHandler;

    #region Version
    /// <summary>
    /// Parses the model version stored on this node, falling back to the connection's VersionModel
    /// when the attribute is absent; the revision comes from VersionPrivate. With no connection or
    /// an unparsable string, all three outputs are 0 and the result is false.
    /// </summary>
    public bool GetModelVersion(out int versionMajor, out int versionMinor, out int versionRevision)
    {
      if (MalConnection == null)
      {
        versionMajor = 0;
        versionMinor = 0;
        versionRevision = 0;
        return false;
      }

      string versionModel = this.GetAttribute ("versionModel", MalConnection.VersionModel).ToString();

      MalVersion malVersion = new MalVersion(versionModel);
      if (!malVersion.Valid)
      {
        versionMajor = 0;
        versionMinor = 0;
        versionRevision = 0;
        return false;
      }
      else
      {
        versionMajor = malVersion.VersionMajor;
        versionMinor = malVersion.VersionMinor;
        versionRevision = malVersion.VersionPrivate;
        return true;
      }
    }
    #endregion Version

    #region Load And Save
    #region IMalConfigurationEx

    /// <summary>
    /// Returns null for a missing file. A file that is a ZIP archive is read through its ISF entry;
    /// any other file is handed to XmlModelReader as it is.
    /// </summary>
    public IMalNode ImportSystem(string sourceFileName, bool suppressInit)
    {
      #region MOD_2021-08-04_ipe532_20210721_General_subsystem_for_workspaces
      if (File.Exists (sourceFileName) == false)
      {
        return null;
      }

      XmlModelReader modelReader = null;
      if (ZipFile.IsZipFile(sourceFileName) == true)
      {
        ZipFile zipFile = new ZipFile(sourceFileName);
        zipFile.Password = isfFilePassword;
        ZipEntry zeIsf = zipFile[isfFileName];

        // Read ISF file

        string tempFileName = Path.GetTempFileName();
        FileStream stream = File.Create (tempFileName);
        zeIsf.Extract (stream);
        stream.Close();

        modelReader = new XmlModelReader (tempFileName, AcquisitionConfiguration.ModelVersion);

        // The temporary file is removed only after the reader has been constructed from it.
        File.Delete (tempFileName);

        // Read IBF-File to extract essential file.
        ZipEntry zeIbf = zipFile[ibfFileName];
        // An archive without an IBF entry skips this step.
        if (zeIbf != null)
        {
          // File.Create overwrites any earlier essential file at this path in the application data
          // folder.
          string essentialFile = ApplicationSettings.ApplicationDataPath + ibfFileName;
          stream = File.Create (essentialFile);
          zeIbf.Extract (stream);
          stream.Close();
        }

        zipFile.Dispose();
      }
      else
      {
        modelReader = new XmlModelReader(sourceFileName, AcquisitionConfiguration.ModelVersion);
      }
      #endregion

      // The root read from the model is handed to DoImportChild, then selected, cleared of its
      // status attribute and given the caller's suppressInit flag.
      MalSystem systemRoot = (MalSystem)modelReader.Read(AcquisitionConfiguration.Factory);
      DoImportChild (systemRoot);

      systemRoot.Selected = true;
      systemRoot.RemoveStatusAttribute();
      systemRoot.SuppressInit = suppressInit;

      return systemRoot;
    }
    #endregion

    #region ToSubSystemImporter
    /// <summary>
    /// Same extraction as ImportSystem without the IBF step. It then checks the version and imports
    /// only if this configuration's template has a child template for the system's TypeId. On
    /// success the call is recorded for scripting with the file name.
    /// </summary>
    public MalSystem ImportSystemFromIsf(string fileName)
    {
      try
      {
        XmlModelReader modelReader = null;
        if (ZipFile.IsZipFile(fileName) == true)
        {
          ZipFile zipFile = new ZipFile(fileName);
          zipFile.Password = isfFilePassword;
          ZipEntry zeIsf = zipFile[isfFileName];

          // Read ISF file

          string tempFileName = System.IO.Path.GetTempFileName();
          FileStream stream = File.Create (tempFileName);
          zeIsf.Extract (stream);
          zipFile.Dispose();
          stream.Close();

          modelReader = new XmlModelReader (tempFileName, AcquisitionConfiguration.ModelVersion);

          File.Delete (tempFileName);
        }
        else
        {
          modelReader = new XmlModelReader (fileName, AcquisitionConfiguration.ModelVersion);
        }

        #region MOD_2024_11_15_renesultchecker_acquisitionversioncheck
        MalSystem result = (MalSystem)modelReader.Read (AcquisitionConfiguration.Factory);
        // A reader that yields nothing returns null rather than throwing.
        if (result == null)
        {
          return null;
        }

        // CheckVersion receives the stored versionModel attribute, or an empty string when the
        // attribute is absent.
        CheckVersion (result.GetAttribute("versionModel", string.Empty).ToString());

        MalTemplateChild mtc = malTemplate.FindTemplateChild(result.TypeId);
        if (mtc != null
          && mtc.Template != null)
        {
          DoImportChild (result);
          object[] parameter = {fileName};
          RecordCommand("ImportSystemFromIsf", parameter);
          return result;
        }
        #endregion
      }
      catch (IncompatibleMalVersionException ime)
      {
        // The two version exceptions pass through unchanged so callers can tell them apart. Any
        // other failure becomes an InvalidOperationException that carries only the original
        // message.
        throw ime;
      }
      catch (IncompatibleVersionException ive)
      {
        throw ive;
      }
      catch (Exception e)
      {
        throw new InvalidOperationException (e.Message);
      }

      // Reached when no template child matches the system type, or the match has no Template.
      throw new InvalidOperationException(Properties.Resources.NO_SUITABLE_MAL_FOR_SYSTEM_FOUND);
    }
    #endregion

    #endregion Load And Save

    /// <summary>
    /// Unlike GetModelVersion, these read the MAL description's version and throw instead of
    /// returning zeros. Each access parses the string again.
    /// </summary>
    public int MajorVersion
    {
      get
      {
        if (MalConnection == null
          || MalConnection.MalDescription == null)
        {
          throw new InvalidOperationException(Properties.Resources.NO_SUITABLE_MAL_FOR_SYSTEM_FOUND);
        }

        MalVersion mv = new MalVersion(MalConnection.MalDescription.Version);
        return mv.VersionMajor;
      }
    }

    public int MinorVersion
    {
      get
      {
        if (MalConnection == null
          || MalConnection.MalDescription == null)
        {
          throw new InvalidOperationException(Properties.Resources.NO_SUITABLE_MAL_FOR_SYSTEM_FOUND);
        }

        MalVersion mv = new MalVersion(MalConnection.MalDescription.Version);
        return mv.VersionMinor;
      }
    }

    /// <summary>
    /// The revision is taken from VersionPrivate, as in GetModelVersion.
    /// </summary>
    public int RevisionNumber
    {
      get
      {
        if (MalConnection == null
          || MalConnection.MalDescription == null)
        {
          throw new InvalidOperationException(Properties.Resources.NO_SUITABLE_MAL_FOR_SYSTEM_FOUND);
        }

        MalVersion mv = new MalVersion(MalConnection.MalDescription.Version);
        return mv.VersionPrivate;
      }
    }

    /// <summary>
    /// Yields an empty list, never null, unless this is the configuration currently selected in its
    /// parent HardwareConfiguration.
    /// </summary>
    public List<MalNode> GetSelectedMalNodes()
    {
      List<MalNode> result = new List<MalNode>();
      HardwareConfiguration hc = Parent as HardwareConfiguration;
      if (hc == null
        || hc.GetSelectedMalConfiguration() != this)
      {
        return result;
      }

      AddSelectedMalNodes(result);
      return result;
    }

    public List<Channel> GetSelectedChannels()
    {
      List<Channel> result = new List<Channel>();
      HardwareConfiguration hc = Parent as HardwareConfiguration;
      if (hc == null
        || hc.GetSelectedMalConfiguration() != this)
      {
        return result;
      }

      // Of the Channel children returned, only those with Selected set are kept.
      IParamObjectList ipl = GetChildListWithType (typeof(Channel), true);
      foreach (Channel ch in ipl)
      {
        if (ch.Selected)
        {
          result.Add (ch);
        }
      }

      return result;
    }
    #region IMalConfigurationEx

    #region Extended Functionality

    /// <summary>
    /// True when any link from Configuration through Workspace to ApplicationData is missing.
    /// </summary>
    public bool Temporary
    {
      get
      {
        return Configuration == null || Configuration.Workspace == null || Configuration.Workspace.ApplicationData == null;
      }
    }

    public void RegisterBlockOperations (MalConfigurationChangingEventHandler changingHandler, MalConfigurationChangedEventHandler changedHandler)
    {
      this.changingHandler = changingHandler;
      this.changedHandler = changedHandler;
    }

    #region ConfigurationChanging

    /// <summary>
    /// The handler is called without a try block, so its exceptions reach the caller, unlike in
    /// EndBlockOperation.
    /// </summary>
    public void BeginBlockOperation (MalConfigurationAction action, string parameter, object value, IMalNode malNode)
    {
      if (changingHandler != null)
      {
        changingHandler (this, new ConfigurationChangeArguments (action, parameter, value, malNode));
      }
    }

    public void BeginBlockOperation (MalConfigurationAction action, string parameter, object value, System.Collections.IList malNodeList)
    {
      if (changingHandler != null)
      {
        changingHandler (this, new ConfigurationChangeArguments (action, parameter, value, malNodeList));
      }
    }

    #endregion ConfigurationChanging

    #region ConfigurationChanged

    public void EndBlockOperation (MalConfigurationAction action, string parameter, object value, IMalNode malNode)
    {
      if (changedHandler == null)
      {
        return;
      }

      // Script recording is switched off while the handler runs so that changes it makes are not
      // recorded. The finally restores the earlier state, which may already have been off, even
      // when the handler throws.
      bool recorderActive = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        changedHandler (this, new ConfigurationChangeArguments (action, parameter, value, malNode));
      }
      catch (Exception e)
      {
        // Handler failures are traced and swallowed, so the caller's operation still completes.
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "MAL", "ResumeConfigurationChange-{0}: {1}", this.Name, e);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }
    }

    public void EndBlockOperation (MalConfigurationAction action, string parameter, object value, System.Collections.IList malNodeList)
    {
      if (changedHandler == null)
      {
        return;
      }

      bool recorderActive = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        changedHandler (this, new ConfigurationChangeArguments (action, parameter, value, malNodeList));
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "MAL", "ResumeConfigurationChange-{0}: {1}", this.Name, e);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }
    }

    #endregion ConfigurationChanged

    #endregion Extended Functionality

    #region Information

    #region FormulaEditor

    /// <summary>
    /// Expects Configuration and its Workspace to be set. Indices are requested from 0 upward until
    /// GetChannelPoolElement returns false; with three elements, calls for 0, 1 and 2 succeed, 3
    /// ends the loop, and three entries result. The ref variables keep the previous values going
    /// into each call.
    /// </summary>
    public List<IMalPoolElement> FormulaPoolElementList
    {
      get
      {
        List<IMalPoolElement> result = new List<IMalPoolElement>();

        int i = 0;
        string poolElementGroup = null;
        for(string poolElementName = null, sensorName = null;
          Configuration.Workspace.GetChannelPoolElement(i, ref poolElementGroup, ref poolElementName, ref sensorName);
          i++)
        {
          result.Add(new MalPoolElement (poolElementGroup, poolElementName, sensorName));
        }
        return result;
      }
    }
    #endregion FormulaEditor

    #region CalculationSettings

    /// <summary>
    /// Builds a new wrapper list on every access from the cloud settings' net drives; it expects
    /// Configuration.ApplicationData to be set.
    /// </summary>
    public List <IMalNetDrive> NetDriveList
    {
      get
      {
        List <IMalNetDrive> result = new List<IMalNetDrive>();
        foreach (CALVETIX.IPEmotion.Base.NetDrive nd in Configuration.ApplicationData.CloudSettings.NetDrives)
        {
          result.Add (new MalNetDrive (nd));
        }

        return result;
      }
    }
    #endregion
    #endregion Information

    #region Configuration
    #region Select
    /// <summary>
    /// Returns -1 without a Configuration. Otherwise the setup tree selection is cleared first, and
    /// StatusChanged fires only if this node was still unselected afterwards. The result is 1 in
    /// both cases.
    /// </summary>
    public override int SelectNode ()
    {
      if (Configuration == null)
      {
        return -1;
      }
      Configuration.HardwareConfiguration.UnselectInSetupTree();

      if (Selected)
      {
        return 1;
      }

      Selected = true;
      FireNodeChange(ConfigurationActions.StatusChanged);

      return 1;
    }

    #endregion Select
    #region MalSystem

    public System.Collections.IList MalSystemArray
    {
      // Returns the live child list itself, so callers see, and can alter, later changes.
      get { return childList; }
    }

    #region AddSystem

    /// <summary>
    /// Remaining slots are MaxSubSystemCount minus existing children. For example, a limit of 4
    /// with 3 children leaves 1 and gives true; with 4 children it gives false.
    /// </summary>
    public bool CanAddSystem()
    {
      if (malTemplate == null)
      {
        return false;
      }

      int count = malTemplate.MaxSubSystemCount;
      if (childList != null)
      {
        count -= childList.Count;
      }

      return count > 0;
    }

    /// <summary>
    /// A node from CreateFromDefault is used as it is. Otherwise one is built from the template,
    /// numbered childList.Count + 1 (3 when two systems exist), and every non-channel node is
    /// unselected so the new system is the only one selected. Recording is off during creation, so
    /// only this single AddSystem command is recorded; an early null return records nothing.
    /// </summary>
    public MalNode AddSystem (MalTemplate systemTemplate)
    {
      if (!CanAddSystem())
      {
        return null;
      }
      bool recorderActive = ScriptRecorder.RecorderActive;
      MalNode newSystem;
      try
      {
        ScriptRecorder.RecorderActive = false;
        newSystem = CreateFromDefault(systemTemplate);
        if (newSystem == null)
        {
          newSystem = MalNode.CreateFromMalTemplate(systemTemplate, childList.Count + 1, documentIdServer);
          if (newSystem == null)
          {
            return null;
          }

          List<AcquisitionNode> list = new List<AcquisitionNode>();
          GetNonChannelMalNodes (list);

          foreach (AcquisitionNode node in list)
          {
            node.Selected = false;
          }

          // Parent, id and template are set before base.AddChild, so the node is complete when it
          // joins the list.
          newSystem.Parent = this;
          newSystem.Selected = true;

          newSystem.InitId(documentIdServer);
          newSystem.TryAssignMalTemplate (malTemplate);
          newSystem.InitAfterCreation();
          base.AddChild(newSystem);

          // A new empty container that may hold subsystems gets the selection again after the
          // setup tree has been cleared.
          if (newSystem.IsChannel() == false
            && newSystem.ChildList.Count == 0
            && newSystem.MalTemplate != null
            && newSystem.MalTemplate.MaxSubSystemCount > 0)
          {
            UnselectInSetupTree();
            newSystem.Selected = true;
          }
        }

        FireNodeChange(ConfigurationActions.Created);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }

      object[] parameter = { systemTemplate };
      RecordCommand ("AddSystem", parameter);

      return newSystem;
    }

    /// <summary>
    /// Looks up the child template by type name; returns null when there is no template or no
    /// match.
    /// </summary>
    public IMalNode AddSystem(string typeName)
    {
      if (malTemplate == null)
      {
        return null;
      }

      MalTemplate mt = malTemplate.FindChild (typeName);
      if (mt == null)
      {
        return null;
      }

      return AddSystem (mt);
    }

    #endregion AddSystem

    #region ReplaceSystem
    /// <summary>
    /// Assumes every child is a MalSystem and matches by reference. The new system takes the old
    /// one's index, and ConfiguredRtInit is fired on the removed system. If no child matches,
    /// nothing changes.
    /// </summary>
    public void ReplaceSystem(MalSystem systemOld, MalSystem systemNew)
    {
      for (int i = 0; i < childList.Count; ++i)
      {
        MalSystem system = (MalSystem)childList[i];
        if (system == systemOld)
        {
          RemoveChildAt(i);
          InsertChildAt(i, systemNew);
          system.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
          return;
        }
      }
    }
    #endregion ReplaceSystem
    #region DeleteSystem

    public void RemoveSystem (IMalNode childSystem)
    {
      // Anything that is not a MalNode is passed on as null.
      DeleteChildNode(childSystem as MalNode);
    }

    /// <summary>
    /// Under a HardwareConfiguration with one child and no template, the whole configuration is
    /// deleted through the parent instead; the node and checkCanDelete arguments are not used in
    /// that case.
    /// </summary>
    public override void DeleteChildNode (MalNode node, bool checkCanDelete = true)
    {
      if (!(this.parent is HardwareConfiguration)
        || childList.Count > 1
        || malTemplate != null)
      {
        base.DeleteChildNode (node, checkCanDelete);
      }
      else
      {
        ((HardwareConfiguration)this.parent).DeleteMalConfiguration (this);
      }
    }

    #endregion DeleteSystem
    #endregion MalSystem
    #endregion Configuration
    #endregion IMalConfigurationEx

    public bool IsLE
    {
      // Reports the byte order of the host process, not of any device.
      get { return BitConverter.IsLittleEndian; }
    }

    /// <summary>
    /// The configuration extensions of the sub plug-in systems.
    /// </summary>
    public List<IMalConfigurationExtension> SubPlugInList
    {
      get
      {
        List<IMalConfigurationExtension> list = new List<IMalConfigurationExtension>();
        // Only children that are MalSubPlugInSystem and whose Extension implements
        // IMalConfigurationExtension are returned; a new list is built on each access.
        foreach (object child in childList)
        {
          MalSubPlugInSystem system = child as MalSubPlugInSystem;
          if (system != null && system.Extension is IMalConfigurationExtension)
            list.Add((IMalConfigurationExtension)system.Extension);
        }
        return list;
      }
    }

    public string CurrentWorkspaceFileName
    {
      // Comes from the application settings rather than from this node's Configuration.
      get { return ApplicationSettings.WorkspaceFile; }
    }

    public MalAcquisitionMode CurrentMalAcquisitionMode
    {
      // Undefined without a Configuration; otherwise the configuration's mode is cast directly to
      // MalAcquisitionMode.
      get { return Configuration == null ? MalAcquisitionMode.ACQUISITION_MODE_UNDEFINED : (MalAcquisitionMode)Configuration.AcquisitionMode; }
    }
  }
}
