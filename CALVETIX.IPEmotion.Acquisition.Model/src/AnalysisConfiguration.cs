/*
 * Holds the analysis part of an acquisition configuration. The ID-server constructor adds an FFT
 * child and then a classification child. A classification child is also appended on load for
 * documents older than version number 196608, and created on first read if still absent. The node
 * cannot be deleted, and in VBScript recording it extends its parent's script path.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections.Generic;

  using CALVETIX.IPEmotion.Acquisition.Model.Properties;

  using CALVETIX.Shared;
  using CALVETIX.Shared.Model;

  public class AnalysisConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Relies on the FFT configuration being the first child, as the ID-server constructor adds it
    /// before the classification child; if position 0 holds another type, the as-cast yields null.
    /// </summary>
    public FftConfiguration FftConfiguration
    {
      get
      {
        return this.childList[0] as FftConfiguration;
      }
    }
    /// <summary>
    /// Searches the children for the first classification configuration; if none is found it
    /// creates one with the document ID server and adds it without undo, so reading this property
    /// can change the child list.
    /// </summary>
    public ClassificationConfiguration ClassificationConfiguration
    {
      get
      {
        ClassificationConfiguration localConfig = null;
        foreach (IParamObject obj in base.ChildList)
        {
          if (obj is ClassificationConfiguration)
          {
            localConfig = obj as ClassificationConfiguration;
            break;
          }
        }
        if (localConfig == null)
        {
          localConfig = new ClassificationConfiguration(this.documentIdServer);
          this.AddWithoutUndo(localConfig);
        }

        return localConfig;
      }
    }

    public AnalysisConfiguration()
    : base()
    {
    }

    public AnalysisConfiguration(IDServer idServer)
        : base(idServer)
    {
      // The FFT child must be added first so that FftConfiguration finds it at index 0.
      this.AddFftConfiguration();
      this.AddClassificationConfiguration();
    }

    protected override void PatchAfterLoad(int versionNumber)
    {
      base.PatchAfterLoad(versionNumber);

      // Documents saved below this version number carry no classification child, so one is
      // appended after the base patching has run.
      if (versionNumber < 196608)
      {
        this.AddClassificationConfiguration();
      }
    }
    public void AddFftConfiguration()
    {
      FftConfiguration fftConfig = new FftConfiguration(this.documentIdServer);
      this.AddWithoutUndo(fftConfig);
    }

    public void AddClassificationConfiguration()
    {
      ClassificationConfiguration classificationConfig = new ClassificationConfiguration(this.documentIdServer);
      this.AddWithoutUndo(classificationConfig);
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_ANALYSIS_CONFIGURATION;
      }
    }

    public override string Name
    {
      get
      {
        return Resources.ANALYSIS_CONFIGURATION;
      }
    }

    public override bool CanDelete()
    {
      return false;
    }

    public override int ShownInSetupTree()
    {
      return 11;
    }

    public List<Channel> GetMatchingChannelList()
    {
      List<Channel> localList = new List<Channel>();

      // Builds a new list on each call holding only the global channels whose IsNumber check is
      // true; an empty global array gives an empty list.
      foreach (Channel ch in Configuration.GlobalChannelArray)
      {
        if (ch.IsNumber())
        {
          localList.Add(ch);
        }
      }

      return localList;
    }

    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;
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
              hierString += ".AnalysisConfiguration";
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
  }
}
