using System.Collections;
using System.Collections.Generic;

using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Summary for SequenceControlStepArray
  /// </summary>
  public class SequenceControlStepArray : AcquisitionNode
  {
    /// <summary>
    /// Initializes a new instance of the SequenceControlStepArray class
    /// </summary>
    public SequenceControlStepArray()
    {
    }

    /// <summary>
    /// Initializes a new instance of the SequenceControlStepArray class with the specified ID server.
    /// </summary>
    /// <param name="idServer"></param>
    public SequenceControlStepArray(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Returns shallow copy of all steps.
    /// </summary>
    /// <remarks>Special case for profile generator files, which have also the SequenceControlStepReferenceValues as steps.</remarks>
    public IList StepList
    {
      get
      {
        // Profile generator files also store reference values as children; they are filtered out
        // so callers see only steps. In every other case the live child list itself is returned,
        // not a copy.
        if (this.parent is ProfileGeneratorFile)
        {
          ArrayList list = new ArrayList();
          foreach (object o in this.childList)
          {
            // only accept valid entries
            if (!(o is SequenceControlStepReferenceValue))
              list.Add(o);
          }
          return list;
        }
        return this.childList;
      }
    }

    public override IEnumerator GetEnumerator()
    {
      // Enumerating this node goes through StepList, so profile generator files never enumerate
      // reference values.
      return this.StepList.GetEnumerator();
    }


    #region Commands
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // No recordable properties; callers must handle null here.
        return null;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string hier = string.Empty;

      IParamObject parent = this.Parent;
      if (parent == null)
        return hier;

      switch (ScriptRecorder.Language)
      {
        case ScriptLanguage.VBScript:
          // Has no path segment of its own; steps are addressed through the parent's path.
          hier = ((IMacroRecording)parent).HierarchieToScriptCode();
          break;
      }

      return hier;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      string line = string.Empty;

      return line;
    }
    #endregion
  }
}
