/*
 * Holds a configuration's monitoring setup as one limit configuration child and one range
 * configuration child. Both are created by the IDServer constructor, by Initialize, or by
 * PatchAfterLoad for older files. Clearing, pasting, unregistering events and listing monitors are
 * all delegated to these two children. The node cannot be deleted, has a fixed resource name, and
 * appends .MonitoringConfiguration to its parent's VBScript path.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections;
  using System.Collections.Generic;
  using CALVETIX.IPEmotion.Acquisition.Base;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;

  public class MonitoringConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Monitors removed since the last acquisition leave the limit map here.
    /// </summary>
    public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
    {
      MonitoringNode.limitCallbackMap.Clear();
      base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
    }

    public LimitConfiguration LimitConfiguration
    {
      // Finds the limit configuration among the children. Gives null when there is none.
      get { return this.GetChildWithType(typeof(LimitConfiguration)) as LimitConfiguration; }
    }

    /// <summary>
    /// Unlike LimitConfiguration, this never gives null. The first RangeConfiguration child is
    /// returned, and if there is none a new one is created with the document's IDServer and added
    /// without undo, so a plain read can change the child list.
    /// </summary>
    public RangeConfiguration RangeConfiguration
    {
      get
      {
        foreach (IParamObject childObject in this.ChildList)
        {
          if (childObject is RangeConfiguration)
          {
            return childObject as RangeConfiguration;
          }
        }

        RangeConfiguration foundRangeConfiguration = new RangeConfiguration(this.documentIdServer);
        this.AddWithoutUndo(foundRangeConfiguration);
        return foundRangeConfiguration;
      }
    }

    /// <summary>
    /// A new list is built on each read with all limits first and then all ranges, so a monitor's
    /// index in the result depends on that order.
    /// </summary>
    public ArrayList MonitoringNodeArray
    {
      get
      {
        ArrayList symbolArray = new ArrayList();

        // add Limits
        if (this.LimitConfiguration.LimitArray.Count > 0)
        {
          symbolArray.AddRange(this.LimitConfiguration.LimitArray);
        }

        // add Ranges
        if (this.RangeConfiguration.RangeArray.Count > 0)
        {
          symbolArray.AddRange(this.RangeConfiguration.RangeArray);
        }

        return symbolArray;
      }
    }

    /// <summary>
    /// Adds no children, unlike the IDServer constructor.
    /// </summary>
    public MonitoringConfiguration() : base() { }

    public MonitoringConfiguration(IDServer idServer) : base(idServer)
    {
      this.AddLimitConfiguration();
      this.AddRangeConfiguration();
    }

    /// <summary>
    /// Uses the parameterless constructors, so these children are created without the document's
    /// IDServer.
    /// </summary>
    public void Initialize()
    {
      this.AddWithoutUndo(new LimitConfiguration());
      this.AddWithoutUndo(new RangeConfiguration());
    }

    /// <summary>
    /// The base patch runs first. Then, only for version numbers below 0x20000, whichever child is
    /// missing is added, and only a missing limit configuration is traced as a warning.
    /// </summary>
    protected override void PatchAfterLoad(int versionNumber)
    {
      base.PatchAfterLoad(versionNumber);

      if (versionNumber >= 0x20000)
      {
        return;
      }

      if (this.GetChildWithType(typeof(LimitConfiguration)) == null)
      {
        this.AddLimitConfiguration();
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Patching:MonitoringConfiguration: LimitConfiguration missing");
      }

      if (this.GetChildWithType(typeof(RangeConfiguration)) == null)
      {
        this.AddRangeConfiguration();
      }
    }

    public void AddRangeConfiguration()
    {
      RangeConfiguration range = new RangeConfiguration(this.documentIdServer);
      this.AddWithoutUndo(range);
    }

    public void AddLimitConfiguration()
    {
      LimitConfiguration limit = new LimitConfiguration(this.documentIdServer);
      this.AddWithoutUndo(limit);
    }

    //---------------------------------------------------------------------
    // Overrides
    //---------------------------------------------------------------------

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_MONITORING_CONFIGURATION; }
    }

    public override string Name
    {
      get { return Properties.Resources.MONITORING_CONFIGURATION; }
    }

    public override bool CanDelete()
    {
      return false;
    }

    public override int ShownInSetupTree()
    {
      return 4;
    }

    public override void EditClear()
    {
      this.LimitConfiguration.EditClear();
      this.RangeConfiguration.EditClear();
    }

    /// <summary>
    /// A limit or range source gets a new entry at insertIndex in the matching child, and the
    /// source is then pasted into that entry with index -1; sources of any other group are ignored.
    /// </summary>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      switch (sourceNode.GetGroup())
      {
        case GroupType.Limit:
          Limit insertedLimit = this.LimitConfiguration.InsertNewLimit(insertIndex);
          insertedLimit.EditPaste(sourceNode, -1);
          break;

        case GroupType.Range:
          Range insertedRange = this.RangeConfiguration.InsertNewRange(insertIndex);
          insertedRange.EditPaste(sourceNode, -1);
          break;
      }
    }

    public void UnregisterEvents()
    {
      this.LimitConfiguration.UnregisterEvents();
      this.RangeConfiguration.UnregisterEvents();
    }

    private static Dictionary<string, string> commands = null;
    private static bool commandListInited = false;

    /// <summary>
    /// Cached once in static fields for all instances; it holds only the name key, mapped to an
    /// empty string.
    /// </summary>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (commandListInited == false)
        {
          commands = new Dictionary<string, string>();
          commands.Add("name", "");
          commandListInited = true;
        }

        return commands;
      }
    }

    /// <summary>
    /// Only VBScript gets a path: the parent's path plus .MonitoringConfiguration. An empty parent
    /// path, no parent or another language gives an empty string.
    /// </summary>
    public override string HierarchieToScriptCode()
    {
      string strCode = string.Empty;
      IParamObject parent = this.Parent;
      if (parent != null)
      {
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            strCode = ((IMacroRecording)parent).HierarchieToScriptCode();
            if (strCode.Length > 0)
            {
              strCode += ".MonitoringConfiguration";
            }

            break;
        }
      }

      return strCode;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }
  }
}
