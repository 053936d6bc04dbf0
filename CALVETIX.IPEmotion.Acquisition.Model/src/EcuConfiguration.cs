/*
 * Holds the ECU nodes of one bus connector and passes changes to their list through the shared
 * node tree. Ecus are attached through AddEcu and detached through RemoveEcu, which run the ECU's
 * own set-up and tear-down calls around the child-list change. Deleting the last remaining child
 * also deletes this configuration from its bus connector parent. Script recording addresses this
 * node through its parent's bus interface, and each Ecu extends that path with its own item index.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Settings = CALVETIX.IPEmotion.Base.Settings;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public class EcuConfiguration : MalNode, IEcuList, IMalEcuConfiguration
  {
    static Dictionary<string, string> commands;
    static bool commandListInited = false;

    public EcuConfiguration()
      : base()
    {
    }

    public EcuConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_ECU_CONFIGURATION;
      }
    }

    public override int ShownInSetupTree()
    {
      // Returns -2 when protocol configuration is switched off in the settings, and -1 otherwise.
      if (!Settings.ProtocolConfiguration)
        return -2;
      else
        return -1;
    }

    public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
    {
      // Removing the only child of a configuration under a bus connector deletes the configuration
      // itself; the node argument is not used in that branch.
      if ((parent is MalConnectorBus) && childList.Count <= 1)
        ((MalConnectorBus)parent).DeleteChildNode(this);
      else
      {
        base.DeleteChildNode(node, checkCanDelete);
        // After a normal delete, the nearest bus connector ancestor, if any, rechecks its
        // conflicts.
        var connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        if (connector != null) connector.CheckForConflicts();
      }
    }

    /// <summary>
    /// Adds an Ecu to the current Ecu Configuration
    /// </summary>
    /// <param name="ecuToAdd">Ecu to be added</param>
    public void AddEcu(IEcu ecuToAdd)
    {
      // The parent is set before InitAfterCreation so the new ECU can already see this
      // configuration; Created fires only after AddChild.
      ecuToAdd.Parent = this;
      ((Ecu)ecuToAdd).InitAfterCreation();
      AddChild(ecuToAdd);
      ((Ecu)ecuToAdd).FireNodeChange(ConfigurationActions.Created);
    }

    /// <summary>
    /// Removes an Ecu from the current Ecu Configuration
    /// </summary>
    /// <param name="ecuToRemove">Ecu to be removed</param>
    public void RemoveEcu(IEcu ecuToRemove)
    {
      ((Ecu)ecuToRemove).PrepareRemove();
      // PrepareRemove runs while the ECU is still a child.
      RemoveChild(ecuToRemove);
    }

    public List<IMalEcu> EcuList
    {
      get
      {
        var result = new List<IMalEcu>();
        // Only direct children are scanned, and a new list is built on each read.
        foreach (AcquisitionNode node in childList)
        {
          if (node is Ecu)
          {
            result.Add((IMalEcu)(node as Ecu));
          }
        }
        return result;
      }
    }

    #region KnownProperties, Recording
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // Copied once from the base and cached in static fields for all instances; every entry
          // here uses the indexer, so keys already present are overwritten.
          commands = new Dictionary<string, string>(base.KnownProperties);

          commands["name"] = string.Empty;
          commands["comment"] = string.Empty;
          commands[PARAMETER_ACTIVE] = string.Empty;
          commands[PARAMETER_SAMPLE_RATE] = string.Empty;
          commands[PARAMETER_VISIBLE] = string.Empty;
          commands[PARAMETER_EXTENSION_DATA] = string.Empty;


          commandListInited = true;
        }
        return commands;
      }
    }


    public override string HierarchieToScriptCode()
    {
      string result = string.Empty;
      IParamObject parentNode = Parent;
      if (parentNode != null)
      {
        ScriptLanguage language = ScriptRecorder.Language;
        if (language == ScriptLanguage.VBScript)
        {
          result = ((IMacroRecording)parentNode).HierarchieToScriptCode();
          if (result.Length > 0)
          {
            // Example: a parent path "B" gives "B.GetInterface("IMalConnectorBus")", and an Ecu
            // child then appends ".Ecus.Item(0)".
            result += ".GetInterface(\"IMalConnectorBus\")";
          }
        }
      }
      return result;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // Passes straight through to the base recording.
      return base.CommandToVBScriptCode(command, parameter, hier);
    }
    #endregion KnownProperties, Recording
  }
}
