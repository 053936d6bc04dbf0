/*
 * Two container nodes in the acquisition configuration tree, one holding Range children and one
 * holding Limit children, that mirror each other almost line for line. Each creates children from
 * an XML template file in the template path, gives each new child a unique generated name and
 * makes it the only selected one. Deleting a child first clears its formulas and events, then
 * detaches it. Adding and deleting are recorded through the script recorder and turned into
 * VBScript calls by HierarchieToScriptCode and CommandToVBScriptCode. Undo and redo notifications
 * are passed to the affected child, and every path then fires an OnlineView change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Limit Logik Kanal
    /// </summary>
    public class RangeConfiguration : AcquisitionNode
    {
      /// <summary>
      /// Static, so all RangeConfiguration instances share one dictionary; KnownProperties builds
      /// it on first read and never rebuilds it.
      /// </summary>
      private static Dictionary<string, string> commands;
      private static bool commandListInited;

      /// <summary>
      /// Returns the base child list itself, not a copy; InsertNewRange, DeleteRange and FindRange
      /// iterate it and cast each entry to Range.
      /// </summary>
      public ArrayList RangeArray
      {
        get
        {
          return childList;
        }
      }

      /// <summary>
      /// Returns all selected instances, the result can be empty
      /// </summary>
      public List<Range> GetSelectedRanges()
      {
        List<Range> arList = new List<Range>();

        // Only children whose Selected flag is set are copied, so with no selected ranges the
        // result is an empty list rather than null.
        IParamObjectList childList = GetChildListWithType(typeof(Range), false);
        foreach (Range range in childList)
        {
          if (range.Selected)
          {
            arList.Add(range);
          }
        }
        return arList;
      }

      /// <summary>
      /// constructor
      /// </summary>
      public RangeConfiguration()
      {

      }

      /// <summary>
      /// This constructor should be used by factories creating a new instance.
      /// It sets up the documentIdServer for a new. 
      /// </summary>
      /// <param name="idServer"></param>
      public RangeConfiguration(IDServer idServer)
        : base(idServer)
      {
      }

      /// <summary>
      /// Only the Range group is accepted for pasting into this container.
      /// </summary>
      public override bool CanPaste(GroupType group)
      {
        if (GroupType.Range == group)
          return true;
        return false;
      }

      public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
      {

        // Sources of any other group are ignored silently; otherwise a fresh template-based Range
        // is inserted at insertIndex and the source content is pasted into it.
        GroupType groupType = sourceNode.GetGroup();
        if (groupType != GroupType.Range)
        {
          return;
        }

        Range newRange = InsertNewRange(insertIndex);
        newRange.EditPaste(sourceNode, -1);

      }

      public override void EditClear()
      {
        // Runs backwards because DeleteRange removes the child at its index; a forward loop would
        // shift later entries down and skip every other one.
        for (int i = childList.Count - 1; i >= 0; i--)
          DeleteRange(childList[i] as Range);
      }


      #region IpeMotionNode-Members

      public override AcquisitionNodeType AcquisitionNodeType
      {
        get { return AcquisitionNodeType.NODE_TYPE_RANGE_CONFIGURATION; }
      }

      public override string Name
      {
        get { return Resources.RANGE_CONFIGURATION; }
      }


      /// <summary>
      /// Is it allowed to delete this node ?
      /// </summary>
      /// <returns></returns>
      public override bool CanDelete()
      {
        // The container itself is permanent in the tree; only its children are removed, through
        // DeleteRange.
        return false;
      }

      public override int ShownInSetupTree()
      {
        return 6;
      }
      #endregion

      public Range AddNewRange()
      {
        // Appending is insertion at the current child count, after the last range.
        return InsertNewRange(childList.Count);
      }

      public Range InsertNewRange(int insertIndex)
      {
        // Returns null when the Range.xml template is missing, so callers of AddNewRange and
        // InsertNewRange must handle null.
        string templateName = ApplicationSettings.TemplatePath + "Range.xml";
        if (!File.Exists(templateName))
          return null;

        XmlModelReader modelReader = new XmlModelReader(templateName, AcquisitionConfiguration.ModelVersion);
        Range lc = (Range)modelReader.Read(AcquisitionConfiguration.Factory);

        // Recording is paused while the new child is set up, so the selection, parent and name
        // changes are not recorded as separate steps; the finally block restores the previous
        // state even on an exception.
        bool oldRecorderActive = ScriptRecorder.RecorderActive;
        try
        {
          ScriptRecorder.RecorderActive = false;

          lc.InitId(documentIdServer);

          // new objects should be selected
          Selected = true;
          // The new range is not yet in RangeArray, so the following deselect loop clears only the
          // existing ranges and leaves it as the only selected one.
          lc.Selected = true;
          lc.Parent = this;

          // be sure, that the new object is the only is selected object of all the other mappings
          foreach (Range range in RangeArray)
            range.Selected = false;

          base.InsertChildAt(insertIndex, lc);

          // The search starts at the child count after insertion and counts up until no child, the
          // new one included, has that name. Example: with two existing ranges, count is 3 and
          // "<RANGE>-3" is tried first; if that name is taken, "<RANGE>-4" is tried next.
          int count = RangeArray.Count;
          string name;
          do
          {
            name = string.Format("{0}-{1}", Resources.RANGE, count);
            count++;
          } while (FindRange(name) != null);
          lc.Name = name;

          // weitere Initialisierungen
          lc.InitAfterLoad();

          // Fired after naming and InitAfterLoad, so listeners see the finished range.
          lc.FireNodeChange(ConfigurationActions.Created);
        }
        finally
        {
          ScriptRecorder.RecorderActive = oldRecorderActive;
        }
        object[] parameters = new object[] { lc };
        // Recorded after the recorder state is restored, as a single AddNewRange step;
        // CommandToVBScriptCode reads the range's final name from this parameter.
        RecordCommand("AddNewRange", parameters);
        return lc;
      }

      public void DeleteRange(Range deleteRange)
      {
        // Matches by reference; a range that is not a child here produces no recording and no
        // notifications.
        for (int i = 0; i < RangeArray.Count; i++)
        {
          Range r = (Range)RangeArray[i];
          if (deleteRange == r)
          {
            // formulas are send messages to the formula engine. close this messages to avoid problems in the formula engine.
            Configuration.RemoveInvalidVariableFormula(r.ComparisonFormulaTop);
            Configuration.RemoveInvalidVariableFormula(r.ComparisonFormulaBottom);
            // events must removed befor deleting the object
            r.UnregisterEvents();
            object[] parameters = new object[] { r };
            // Recording and the child's Deleted event happen before RemoveChildAt, while the range
            // is still in the list; the container then fires its own Deleted with the removed
            // range as argument.
            RecordCommand("DeleteRange", parameters);
            deleteRange.FireNodeChange(ConfigurationActions.Deleted);
            base.RemoveChildAt(i);
            FireNodeChange(ConfigurationActions.Deleted, deleteRange);
            // notify status change if the object influences the setup status
            if (deleteRange.ConfigurationStatusType > StatusType.STATUS_OK)
              FireNodeChange(ConfigurationActions.StatusChanged);

            // Stops after the first match, so at most one entry is removed.
            return;
          }
        }
      }

      private Range FindRange(string name)
      {
        foreach (Range range in RangeArray)
        {
          // string.Compare(string, string) is case-sensitive and culture-aware; the first matching
          // range is returned, or null if there is none.
          if (string.Compare(name, range.Name) == 0)
            return range;
        }
        return null;
      }

      public override void NotifyUndoRedo(ICommand command)
      {
        // Configure actions only trigger an OnlineView refresh; other commands are also forwarded
        // to their source object when it is a Range, and then the same refresh follows.
        base.NotifyUndoRedo(command);

        // Do the normal notification
        if (command.GetActionType() == CommandActionType.Configure)
        {
          FireNodeChange(ConfigurationActions.OnlineView);
          return;
        }
        else
        {
          Range range = command.GetSourceObject() as Range;
          if (range != null)
            range.NotifyUndoRedo(command);
        }
        FireNodeChange(ConfigurationActions.OnlineView);
      }

      public void UnregisterEvents()
      {
        foreach (Range limit in RangeArray)
        {
          limit.UnregisterEvents();
        }
      }

      #region IMacroRecording

      public override Dictionary<string, string> KnownProperties
      {
        get
        {
          if (!commandListInited)
          {
            // "name" is the only scriptable property listed, with an empty value.
            commands = new Dictionary<string, string>();
            commands.Add("name", "");
            commandListInited = true;
          }

          return commands;
        }

      }

      public override string HierarchieToScriptCode()
      {
        // Only VBScript produces a path: the parent's path plus ".LimitRangeConfiguration".
        // Example: parent path "A.B" gives "A.B.LimitRangeConfiguration". Without a parent, for
        // another language, or when the parent's path is empty, the result is empty.
        string retVal = string.Empty;
        IParamObject parent = Parent;
        if (parent != null)
        {
          switch (ScriptRecorder.Language)
          {
            case ScriptLanguage.VBScript:
              retVal = parent.HierarchieToScriptCode();
              if (retVal.Length > 0)
              {
                retVal += ".LimitRangeConfiguration";
              }
              break;
          }
        }
        return retVal;
      }

      protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
      {
        string retVal = string.Empty;
        switch (command)
        {
          case "AddNewRange":
            Range range = (Range)parameter[0];
            // Embedded quotes are doubled as VBScript string literals require, and a null name
            // becomes empty; for example the name My"R yields CreateLimitRange("My""R"). The
            // result is assigned to x.
            retVal = "Set x = " + hier + ".CreateLimitRange(\"" + (range.Name ?? string.Empty).Replace("\"", "\"\"") + "\")";
            break;
          case "DeleteRange":
            // The range to delete is passed as its own script path expression.
            retVal = "Call " + hier + ".DeleteLimitRange(" + ((Range)parameter[0]).HierarchieToScriptCode() + ")";
            break;
        }
        // Any other command name yields an empty string.
        return retVal;
      }
      #endregion

    }

  /// <summary>
  /// Limit Logik Kanal
  /// </summary>
  public class LimitConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Separate static fields from RangeConfiguration, shared by all LimitConfiguration instances
    /// and filled lazily by KnownProperties.
    /// </summary>
    private static Dictionary<string, string> commands;
    private static bool commandListInited;

    /// <summary>
    /// The live base child list, not a copy; every member of this class that iterates it casts each
    /// entry to Limit.
    /// </summary>
    public ArrayList LimitArray
    {
      get
      {
        return childList;
      }
    }

    /// <summary>
    /// Returns all selected instances, the result can be empty
    /// </summary>
    public List<Limit> GetSelectedLimits()
    {
      List<Limit> arList = new List<Limit>();

      IParamObjectList childList = GetChildListWithType(typeof(Limit), false);
      foreach (Limit limit in childList)
      {
        if (limit.Selected)
        {
          arList.Add(limit);
        }
      }
      return arList;
    }

    /// <summary>
    /// constructor
    /// </summary>
    public LimitConfiguration()
    {
      
    }

    /// <summary>
    /// This constructor should be used by factories creating a new instance.
    /// It sets up the documentIdServer for a new. 
    /// </summary>
    /// <param name="idServer"></param>
    public LimitConfiguration (IDServer idServer) 
			: base(idServer)
		{
		}

    /// <summary>
    /// Only the Limit group may be pasted here.
    /// </summary>
    public override bool CanPaste(GroupType group)
    {
      if (GroupType.Limit == group)
        return true;
      return false;
    }

    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {

      // Pastes of other groups are ignored; otherwise a new template-based Limit is inserted at
      // insertIndex and the source content is pasted into it.
      GroupType groupType = sourceNode.GetGroup();
      if (groupType != GroupType.Limit)
      {
        return;
      }

      Limit newLimit = InsertNewLimit(insertIndex);
      newLimit.EditPaste(sourceNode, -1);

    }

    public override void EditClear()
    {
      // Backwards for the same reason as RangeConfiguration.EditClear: each deletion shifts later
      // indices down.
      for (int i = childList.Count - 1; i >= 0; i--)
        DeleteLimit(childList[i] as Limit);
    }


    #region IpeMotionNode-Members

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_LIMIT_CONFIGURATION; }
    }

    public override string Name
    {
      get { return Resources.LIMIT_CONFIGURATION; }
    }

    
    /// <summary>
    /// Is it allowed to delete this node ?
    /// </summary>
    /// <returns></returns>
    public override bool CanDelete()
    {
      return false;
    }

    public override int ShownInSetupTree()
    {
      return 5;
    }
    #endregion
 
    public Limit AddNewLimit()
    {
      // Appends after the last limit.
      return InsertNewLimit(childList.Count);
    }

    public Limit InsertNewLimit(int insertIndex)
    {
      // Returns null if the Limit.xml template file does not exist.
      string templateName = ApplicationSettings.TemplatePath + "Limit.xml";
      if (!File.Exists(templateName))
        return null;

      XmlModelReader modelReader = new XmlModelReader(templateName, AcquisitionConfiguration.ModelVersion);
      Limit lc = (Limit)modelReader.Read(AcquisitionConfiguration.Factory);

      // Recording is paused during setup and restored in finally, so only the single AddNewLimit
      // command below is recorded.
      bool oldRecorderActive = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;

        lc.InitId(documentIdServer);

        // new objects should be selected
        Selected = true;
        // The new limit is set before the deselect loop and is not yet a child, so it stays the
        // only selected limit.
        lc.Selected = true;
        lc.Parent = this;

        // be sure, that the new object is the only is selected object of all the other mappings
        foreach (Limit limit in LimitArray)
          limit.Selected = false;

        base.InsertChildAt(insertIndex, lc);

        // Same naming scheme as for ranges: start at the count after insertion and increment until
        // FindLimit finds no limit with the name.
        int count = LimitArray.Count;
        string name;
        do
        {
          name = string.Format("{0}-{1}", Resources.LIMIT, count);
          count++;
        } while (FindLimit(name) != null);
        lc.Name = name;

        // weitere Initialisierungen
        lc.InitAfterLoad();

        lc.FireNodeChange(ConfigurationActions.Created);
      }
      finally
      {
        ScriptRecorder.RecorderActive = oldRecorderActive;
      }
      object[] parameters = new object[] { lc };
      // Recorded after the recorder state is restored, with the finished limit as the parameter.
      RecordCommand("AddNewLimit", parameters);
      return lc;
    }

    public void DeleteLimit(Limit deleteLimit)
    {
      // Matches by reference; an unknown limit is ignored.
      for (int i = 0; i < LimitArray.Count; i++)
      {
        Limit l = (Limit)LimitArray[i];
        if (deleteLimit == l)
        {
          // formulas are send messages to the formula engine. close this messages to avoid problems in the formula engine.
          Configuration.RemoveInvalidVariableFormula(l.ComparisonFormula);
          // events must removed befor deleting the object
          l.UnregisterEvents();
          // The command and the child's Deleted event come before removal; a container-level
          // StatusChanged follows only if the limit's status was worse than STATUS_OK.
          object[] parameters = new object[] { l };
          RecordCommand("DeleteLimit", parameters);
          deleteLimit.FireNodeChange(ConfigurationActions.Deleted);
          base.RemoveChildAt(i);
          FireNodeChange(ConfigurationActions.Deleted, deleteLimit);
          // notify status change if the object influences the setup status
          if (deleteLimit.ConfigurationStatusType > StatusType.STATUS_OK)
            FireNodeChange(ConfigurationActions.StatusChanged);

          return;
        }
      }
    }

    /// <summary>
    /// sucht limit mit dem angegebenen Namen
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Limit FindLimit(string name)
    {
      // Public, unlike FindRange; the comparison is case-sensitive, and the first match or null is
      // returned.
      foreach (Limit limit in LimitArray)
      {
        if (string.Compare(name, limit.Name) == 0)
          return limit;
      }
      return null;
    }

    public override void NotifyUndoRedo(ICommand command)
    {
      // Configure actions only refresh the online view; others are also passed to the source Limit
      // when the source is one.
      base.NotifyUndoRedo(command);

      // Do the normal notification
      if (command.GetActionType() == CommandActionType.Configure)
      {
        FireNodeChange(ConfigurationActions.OnlineView);
        return;
      }
      else
      {
        Limit limit = command.GetSourceObject() as Limit;
        if (limit != null) 
          limit.NotifyUndoRedo(command);
      }
      FireNodeChange(ConfigurationActions.OnlineView);
    }

    public void UnregisterEvents()
    {
      foreach (Limit limit in LimitArray)
      {
        limit.UnregisterEvents();
      }
    }

    #region IMacroRecording

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // Lists "name" as the only known property.
          commands = new Dictionary<string, string>();
          commands.Add("name", "");
          commandListInited = true;
        }

        return commands;
      }

    }

    public override string HierarchieToScriptCode()
    {
      string retVal = string.Empty;
      IParamObject parent = Parent;
      if (parent != null)
      {
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            retVal = parent.HierarchieToScriptCode();
            if (retVal.Length > 0)
            { 
              // Suffix appended to the parent's VBScript path; empty without a parent, for another
              // language, or when the parent's path is empty.
              retVal += ".LimitConfiguration"; 
            }
            break;
        }
      }
      return retVal;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      string retVal = string.Empty;
      switch (command)
      {
        case "AddNewLimit":
          Limit Limit = (Limit)parameter[0];
          // Quotes in the name are doubled for VBScript and a null name becomes empty; the created
          // object is assigned to x.
          retVal = "Set x = " + hier + ".CreateLimit(\"" + (Limit.Name ?? string.Empty).Replace("\"", "\"\"") + "\")";
          break;
        case "DeleteLimit":
          // The limit to delete is passed as its script path; any other command yields an empty
          // string.
          retVal = "Call " + hier + ".DeleteLimit(" + ((Limit)parameter[0]).HierarchieToScriptCode() + ")";
          break;
      }
      return retVal;
    }
    #endregion
  }
}
