using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Configuration node of the text variables, recorded in scripts as VariableTextConfiguration.
  /// </summary>
  public class VariableTextConfiguration : VariableTypeConfiguration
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
    public VariableTextConfiguration() { }

    /// <summary>
    /// Constructor, sets the idServer
    /// </summary>
    /// <param name="idServer">id server to use</param>
    public VariableTextConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Gets the name of the text configuration node, static.
    /// </summary>
    public override string Name
    {
      get
      {
        return Properties.Resources.TEXT;
      }
    }

    /// <summary>
    /// Returns the acquisition node type.
    /// </summary>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_VARIABLE_TEXT_CONFIGURATION;
      }
    }

    /// <summary>
    /// Gets the percent.show in setup tree.
    /// </summary>
    /// <returns></returns>
    public override int ShownInSetupTree()
    {
      return 10;
    }

    /// <summary>
    /// Gets the name of the template.
    /// </summary>
    /// <returns></returns>
    protected override string GetTemplateName()
    {
      return "VariableText.xml";
    }

    /// <summary>
    /// Get the collection of known properties for this node
    /// </summary>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The base dictionary is copied only on the first read, so later base changes are not
        // reflected. The check is not locked.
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
      IParamObject parent = Parent;
      if (parent != null)
      {
        // Only VBScript produces a path. Other recorder languages return an empty string.
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            hier = ((IMacroRecording)parent).HierarchieToScriptCode();
            // An empty parent path is passed through unchanged, so nothing is appended.
            if (hier.Length > 0)
            {
              hier += ".VariableTextConfiguration";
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
          // parameter[0] must be the variable name as a string. It is quoted without escaping, so
          // a name containing a double quote breaks the script line.
          ret = "Set x = " + hier + ".AddNewVariable(\"" + (string)parameter[0] + "\")";
          break;

        case "DeleteVariable":
          // parameter[0] must be a ChannelVariableText, otherwise the cast throws.
          ret = "Call " + hier + ".DeleteVariable(" + ((ChannelVariableText)parameter[0]).HierarchieToScriptCode() + ")";
          break;
      }
      return ret;
    }
  }
}
