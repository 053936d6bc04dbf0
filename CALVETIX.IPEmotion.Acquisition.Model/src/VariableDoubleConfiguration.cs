using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Class VariableDoubleConfiguration is the configuration node of the number variables.
  /// </summary>
  public class VariableDoubleConfiguration : VariableTypeConfiguration
  {
    /// <summary>
    /// Built once per type on first read of KnownProperties and then shared by every instance of
    /// this class.
    /// </summary>
    private static Dictionary<string, string> commands = null;
    private static bool commandListInited = false;

    /// <summary>
    /// Constructor
    /// </summary>
    public VariableDoubleConfiguration() { }

    /// <summary>
    /// Constructor, sets the idServer
    /// </summary>
    /// <param name="idServer">id server to use</param>
    public VariableDoubleConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Gets the name of the variable configuration node, static.
    /// </summary>
    public override string Name
    {
      get
      {
        return Properties.Resources.NUMBER;
      }
    }

    /// <summary>
    /// Returns the acquisition node type.
    /// </summary>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_VARIABLE_DOUBLE_CONFIGURATION;
      }
    }

    /// <summary>
    /// Gets the percent.show in setup tree.
    /// </summary>
    /// <returns></returns>
    public override int ShownInSetupTree()
    {
      return 8;
    }

    /// <summary>
    /// Gets the name of the template.
    /// </summary>
    /// <returns></returns>
    protected override string GetTemplateName()
    {
      return "VariableDouble.xml";
    }

    /// <summary>
    /// Get the collection of known properties for this node
    /// </summary>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The copy of the base dictionary is taken only once, so base entries added after the
        // first read never show up here. The check is not locked, so two threads reading at once
        // may each build a copy.
        if (!commandListInited)
        {
          commands = new Dictionary<string, string>(base.KnownProperties);

          commandListInited = true;
        }
        return commands;
      }
    }

    /// <summary>
    /// Generate the hierarchie for the VBScript
    /// </summary>
    /// <returns></returns>
    public override string HierarchieToScriptCode()
    {
      string hier = string.Empty;
      // A parent that does not implement IParamObject makes this cast throw instead of yielding
      // null.
      IParamObject parent = (IParamObject)Parent;
      if (parent != null)
      {
        // Only VBScript yields a path. For any other recorder language the result stays empty.
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            hier = ((IMacroRecording)parent).HierarchieToScriptCode();
            // An empty parent path means the parent is not reachable from script, so no member
            // name is appended and the result stays empty.
            if (hier.Length > 0)
            {
              hier += ".VariableDoubleConfiguration";
            }
            break;

          default:
            break;
        }
      }
      return hier;
    }
    /// <summary>
    /// Get a script of the command
    /// </summary>
    /// <param name="command">Some command</param>
    /// <param name="parameter">parameter of the command</param>
    /// <param name="hier">Hierachiestring of this object</param>
    /// <returns></returns>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      string ret = string.Empty;

      switch (command)
      {
        case "AddNewVariable":
          // parameter[0] must be the new variable's name as a string. It is inserted between
          // quotes without escaping, so a name containing a double quote yields a broken script
          // line.
          ret = "Set x = " + hier + ".AddNewVariable(\"" + (string)parameter[0] + "\")";
          break;

        case "DeleteVariable":
          // parameter[0] must be a ChannelVariableDouble, otherwise the cast throws. The deleted
          // channel is referenced by its own script path.
          ret = "Call " + hier + ".DeleteVariable(" + ((ChannelVariableDouble)parameter[0]).HierarchieToScriptCode() + ")";
          break;
      }
      return ret;
    }
  }
}
