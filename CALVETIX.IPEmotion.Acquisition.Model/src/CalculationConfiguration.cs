/*
 * Groups the calculation settings under one node with two children at fixed positions: the formula
 * configuration first and the scaling configuration second, in the order Initialize adds them.
 * Documents older than version number 196864 get a scaling configuration appended during load
 * patching. The node also reports its own type and resource name, collects global channels into a
 * fresh calculation channel list, and in VBScript recording extends its parent's script path.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections;
  using System.Collections.Generic;

  using CALVETIX.IPEmotion.Acquisition.Model.Properties;

  using CALVETIX.Shared;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.Types;

  /// <summary>
  /// Containerclass for the calculation configurction
  /// </summary>
  public class CalculationConfiguration : AcquisitionNode
  {
    #region public properties
    public FormulaConfiguration FormulaConfiguration
    {
      get
      {
        // Position 0 is expected to hold the formula configuration; if it holds another type, the
        // as-cast returns null.
        return this.childList[0] as FormulaConfiguration;
      }
    }

    public ScalingConfiguration ScalingConfiguration
    {
      get
      {
        // Position 1 is expected to hold the scaling configuration, which Initialize adds second
        // and load patching appends for older documents.
        return this.childList[1] as ScalingConfiguration;
      }
    }
    #endregion public properties

    #region public methods
    /// <summary>
    /// Must run before FormulaConfiguration or ScalingConfiguration is read, and its add order
    /// fixes their child indexes at 0 and 1.
    /// </summary>
    public void Initialize()
    {
      // register formula configuration as child node
      this.AddWithoutUndo(new FormulaConfiguration());

      // register scaling configuration as child node
      this.AddWithoutUndo(new ScalingConfiguration());
    }

    protected override void PatchAfterLoad(int versionNumber)
    {
      base.PatchAfterLoad(versionNumber);
      if (versionNumber < 196864)
      {
        /* ScalingConfiguration nachträglich einfügen */
        ScalingConfiguration scalingConfig = new ScalingConfiguration(this.documentIdServer);
        this.AddWithoutUndo(scalingConfig);
      }
    }
    #endregion

    #region interface overrides
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_CALCULATION_CONFIGURATION;
      }
    }

    public override string Name
    {
      get
      {
        return Resources.CALCULATION_CONFIGURATION;
      }
    }

    public override int ShownInSetupTree()
    {
      return 0;
    }

    /// <summary>
    /// Get a list of global channels
    /// </summary>
    public override IList GlobalChannelArray
    {
      get
      {
        // Builds and fills a new list on every read, so each access repeats the collection through
        // GetGlobalChannels.
        ChannelCalculationList localList = new ChannelCalculationList();

        this.GetGlobalChannels(localList);

        return localList;
      }
    }
    #endregion interface overrides

    #region Macros
    private static Dictionary<string, string> commands = null;
    private static bool commandListInited = false;
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // Built once on first read and then shared by all instances; only the name property is
        // listed.
        if (commandListInited == false)
        {
          commands = new Dictionary<string, string>();
          commands.Add("name", "");
          commandListInited = true;
        }
        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string hierString = string.Empty;
      IParamObject parent = this.Parent;
      if (parent != null)
      {
        // Only VBScript yields a path; a missing parent or an empty parent path gives an empty
        // string.
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            hierString = ((IMacroRecording)parent).HierarchieToScriptCode();
            if (hierString.Length > 0)
            {
              hierString += ".CalculationConfiguration";
            }
            break;
        }
      }
      return hierString;
    }
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }
    #endregion
  }
}
