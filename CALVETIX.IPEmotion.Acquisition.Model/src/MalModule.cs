/*
 * Defines a MAL node that reports itself as a module node and otherwise keeps its base behaviour:
 * script paths and VBScript commands go straight to the base class, and its property table is a
 * copy of the base table.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections.Generic;
  using CALVETIX.Acquisition.Model;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Model;

  public class MalModule : MalNode
  {
    private static Dictionary<string, string> commands = null;
    private static bool commandListInited = false;

    public MalModule()
      : base()
    {
    }

    public MalModule(IDServer idServer)
      : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_MAL_MODULE; }
    }

    public override int ShownInSetupTree()
    {
      return 8;
    }

    /// <summary>
    /// A null template, or one without a column configuration, gives false.
    /// </summary>
    public override bool HasMalDefinedGrid()
    {
      return this.malTemplate != null && this.malTemplate.ColumnConfiguration != null;
    }

    /// <summary>
    /// Built on first read and then cached in static fields, so every MalModule shares one
    /// dictionary and later changes to the base table are not picked up.
    /// </summary>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (commandListInited == false)
        {
          commands = new Dictionary<string, string>(base.KnownProperties);

          commandListInited = true;
        }

        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      return base.HierarchieToScriptCode();
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return base.CommandToVBScriptCode(command, parameter, hier);
    }
  }
}
