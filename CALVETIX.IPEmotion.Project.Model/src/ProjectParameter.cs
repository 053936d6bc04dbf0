/*
 * Keeps a project parameter's key, name, value, table name and flags as named values on the node,
 * and each setter fires a configuration change only when the value really differs. A parameter
 * whose key appears in the configuration's binding map is data-bound: reading its value pulls the
 * matching ProjectConfiguration property through reflection and can refresh the stored value.
 * Setting a value updates the empty-value warning, stores the value and, if the parameter belongs
 * to a template table, copies the matching row into the other parameters of that table through
 * OnSelectedTableEntryChanged. All of this runs between SuspendConfigurationChange and
 * ResumeConfigurationChange, so listeners get one event.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CALVETIX.IPEmotion.Project.Model
{
  /// <summary>
  /// ProjectParameter.
  /// </summary>
  public class ProjectParameter : ProjectNode, IProjectProperty
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectParameter"/> class.
    /// </summary>
    public ProjectParameter()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectParameter"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public ProjectParameter(IDServer idServer)
      : base(idServer)
    {
    }

    public override void Init()
    {
      base.Init();
    }

    #endregion

    #region Node

    public bool Selected { get; set; }

    /// <summary>
    /// Expects the node to sit under a ProjectConfiguration, because it walks
    /// Configuration.Parameters. It clears Selected on every sibling so that at most one parameter
    /// is selected. It fires the change without marking the configuration modified.
    /// </summary>
    public override int SelectNode()
    {
      foreach (ProjectParameter p in Configuration.Parameters)
        p.Selected = false;

      Selected = true;

      FireConfigurationChange(false);

      return 0; // No command has been executed
    }
    #endregion

    #region Properties

    public const string PARAMETER_KEY = "paramKey";
    /// <summary>
    /// The key is used as the lookup in the configuration's binding map and as the column header in
    /// the parameter's table. A missing entry reads as an empty string. Setting an equal value
    /// fires no event.
    /// </summary>
    public string ParameterKey
    {
      get
      {
        return (string)GetValue(PARAMETER_KEY, string.Empty);
      }
      set
      {
        if (ParameterKey != value)
        {
          SetOrAddValue(PARAMETER_KEY, value);

          FireConfigurationChange(true);
        }
      }
    }

    public const string PARAMETER_NAME = "paramName";
    public string ParameterName
    {
      get
      {
        return (string)GetValue(PARAMETER_NAME, string.Empty);
      }
      set
      {
        if (ParameterName != value)
        {
          SetOrAddValue(PARAMETER_NAME, value);

          FireConfigurationChange(true);
        }
      }
    }

    public const string PARAMETER_VALUE = "paramValue";
    public string ParameterValue
    {
      // For a bound parameter, reading goes through GetDataBoundValue(false), which may overwrite
      // the stored value and change table selections as a side effect of the read.
      get
      {
        // value might by "bound" to a projectconfiguration data structure
        if (IsDataBound)
          return GetDataBoundValue();

        return (string)GetValue(PARAMETER_VALUE, string.Empty);
      }
      set
      {
        // With CaseInsensitive set, "Abc" compared with a current value of "abc" counts as equal,
        // so the setter does nothing. The comparison uses the getter, so a bound parameter is
        // compared with the configuration property.
        StringComparison se = StringComparison.CurrentCulture;
        if (CaseInsensitive)
          se = StringComparison.CurrentCultureIgnoreCase;

        if (!value.Equals(ParameterValue, se))
        {
          // The status update, the table propagation and FireConfigurationChange each raise
          // changes. Suspending collapses them into one ConfigurationChanged event and groups the
          // undo recording.
          SuspendConfigurationChange();

          try
          {
            if (ParameterTypeNotEmpty)
            {
              // Only notEmpty parameters get a warning, and only when the new value is empty;
              // otherwise null is passed in place of the warning.
              SetConfigurationStatusInfo(value == string.Empty ?
                new ConfigurationStatusInfo(
                StatusType.STATUS_WARNING,
                ParameterName,
                Properties.Resources.WARNING_EMPTY_VALUE, this) : null);
            }

            // The value is stored before the table lookup below, because that lookup reads
            // ParameterValue and must see the new value.
            SetOrAddRecordableValue(PARAMETER_VALUE, value);

            // the next four functions belong together. please don't change!
            // they are neccessary for correct forwarding of project parameter selections
            // to allied views (scanpath, datalist)
            // 1. don't record any command
            // 2. call parameter update
            // 3. update view links
            // 4. store command to script recorder
            bool recordSave = ScriptRecorder.RecorderActive;
            try
            {
              ScriptRecorder.RecorderActive = false;

              if (Configuration != null && Table != null)
              {
                // Finds the row whose ParameterKey column matches the new value. For example, at
                // row 2 every parameter whose key is a header of this table takes its cell from
                // row 2. A result of -1 leaves the other parameters untouched. Those assignments
                // come back into this setter, and the static recursiveBlock in
                // OnSelectedTableEntryChanged stops a second round of propagation.
                int rowIndex = Table.GetIndexOfCellValue(ParameterKey, ParameterValue, CaseInsensitive);
                if (rowIndex >= 0)
                  Configuration.OnSelectedTableEntryChanged(Table, rowIndex);
              }

              FireConfigurationChange(true);
            }
            finally
            {
              // Restores the recorder's earlier state even if propagation throws.
              ScriptRecorder.RecorderActive = recordSave;
            }
          }
          finally
          {
            // Only the outermost resume raises the event, once the suspend counter is back to
            // zero.
            ResumeConfigurationChange();
          }
        }
      }
    }

    public bool IsReadOnly
    {
      get
      {
        // noEdit and auto parameters are read-only.
        if ((ParameterType == ParameterType.noEdit) || (ParameterType == ParameterType.auto))
          return true;
        return false;
      }
    }


    #region Project params as named lists
    // generalized values for all table columns that probably are relevant for a parameter (filter)
    public bool HasAllowedValueList
    {
      get
      {
        // Builds the whole list on every call just to test its count.
        return AllowedValueList.Count > 0;
      }
    }
    public List<string> AllowedValueList
    {
      get
      {
        // Holds the values of this parameter's column in its table, so the list is empty when
        // there is no table. When Sort is set, it is ordered with
        // StringSortingHelper.CompareNaturally.
        List<string> newValueList = new List<string>();
        if (Table != null)
          newValueList.AddRange(Table.ValuesInColumn(ParameterKey));
        if (Sort)
          newValueList.Sort(StringSortingHelper.CompareNaturally);
        return newValueList;
      }
    }

    #endregion

    public const string PARAMETER_TABLE = "table";
    public string TableName
    {
      get
      {
        return (string)GetValue(PARAMETER_TABLE, string.Empty);
      }
      set
      {
        if (TableName != value)
        {
          SetOrAddValue(PARAMETER_TABLE, value);

          FireConfigurationChange(true);
        }
      }
    }
    public Table Table
    {
      get
      {
        // Looked up by name in the configuration's TemplateTableList on each access. It is null
        // while the node has no Configuration.
        Table table = null;
        if (Configuration != null)
          table = Configuration.TemplateTableList.GetTableWithName(TableName);
        return table;
      }
      set
      {
        // Only the name is stored, so a later TemplateTableList replacement is picked up by name.
        TableName = value.Name;
      }
    }

    public const string PARAMETER_SORT = "sort";
    public bool Sort
    {
      get
      {
        return (bool)GetValue(PARAMETER_SORT, false);
      }
      set
      {
        if (Sort != value)
        {
          SetOrAddValue(PARAMETER_SORT, value);

          FireConfigurationChange(true);
        }
      }
    }

    public const string PARAMETER_OVERWRITEONLOADING = "overwriteOnLoading";
    public bool OverwriteOnLoading
    {
      get
      {
        return (bool)GetValue(PARAMETER_OVERWRITEONLOADING, false);
      }
      set
      {
        if (OverwriteOnLoading != value)
        {
          SetOrAddValue(PARAMETER_OVERWRITEONLOADING, value);

          FireConfigurationChange(true);
        }
      }
    }

    public const string PARAMETER_CASEINSENSITIVE = "ignoreCase";
    public bool CaseInsensitive
    {
      get
      {
        return (bool)GetValue(PARAMETER_CASEINSENSITIVE, false);
      }
      set
      {
        if (CaseInsensitive != value)
        {
          SetOrAddValue(PARAMETER_CASEINSENSITIVE, value);

          FireConfigurationChange(true);
        }
      }
    }

    // DataBinding administration
    public bool IsDataBound
    {
      get
      {
        bool isDataBound = false;
        // Bound when the mapped name is a public property of ProjectConfiguration. For example,
        // key "Configuration application" maps to ApplicationVersion. With UseDataBinding false
        // the map lookup yields an empty string, so no parameter is bound.
        if (Configuration != null)
          isDataBound = typeof(ProjectConfiguration).GetProperty(BindingSourceProperty) != null;
        return isDataBound;
      }
    }
    public bool IsIndirectDataBound
    {
      get
      {
        // True only for an unbound parameter that shares its table with a bound parameter whose
        // key is one of that table's headers. AdjustWithTemplates uses it to keep Modified
        // unchanged.
        if (IsDataBound)
          return false;

        // is an indirect databinding parameter (containing bound values) defined in the same table?
        if (Table == null)
          return false;
        foreach (string keyInTable in this.Table.Headers)
        {
          // Configuration is non-null here, because Table is null without a configuration.
          foreach (ProjectParameter param in Configuration.Parameters)
          {
            if ((param.ParameterKey == keyInTable) && (param.Table == Table))
              if (param.IsDataBound)
                return true;
          }
        }
        return false;
      }
    }

    public string GetDataBoundValue()
    {
      return GetDataBoundValue(false);
    }
    /// <summary>
    /// Reads the bound configuration property and compares it with the raw stored value. When they
    /// differ, or when forceRefresh is set, it stores the property value and reselects the matching
    /// table row. Callers in this code check IsDataBound first, since the reflection lookup needs a
    /// mapped property.
    /// </summary>
    public string GetDataBoundValue(bool forceRefresh)
    {
      // update the value from the project configuration
      string cString = string.Empty;
      PropertyInfo cPropertyInfo;
      if (Configuration != null)
      {
        cPropertyInfo = typeof(ProjectConfiguration).GetProperty(BindingSourceProperty);
        cString = cPropertyInfo.GetValue(Configuration, null).ToString();
      }

      // Read raw through GetValue, because ParameterValue would call back into this method for a
      // bound parameter.
      string pString = (string)GetValue(PARAMETER_VALUE, string.Empty);

      StringComparison se = StringComparison.CurrentCulture;
      if (CaseInsensitive)
        se = StringComparison.CurrentCultureIgnoreCase;

      // if new value, update and fire project change
      if ((!cString.Equals(pString, se)) || forceRefresh)
      {
        // Written through UpdateWithoutUndo rather than the setter, so the setter's status, event
        // and recording steps are skipped.
        UpdateWithoutUndo(PARAMETER_VALUE, cString);

        if (Configuration != null && Table != null)
        {
          // ParameterValue calls back into GetDataBoundValue(false). The stored value now equals
          // cString, so that inner call makes no further update and the recursion stops.
          int index = Table.GetIndexOfCellValue(ParameterKey, ParameterValue, CaseInsensitive);
          if (index >= 0)
            Configuration.OnSelectedTableEntryChanged(Table, index);
        }
      }

      return cString;
    }
    public string BindingSourceProperty
    {
      get
      {
        string bindingSourceProperty = string.Empty;
        if (Configuration != null)
          bindingSourceProperty = Configuration.GetBindingSourceProperty(ParameterKey);
        return bindingSourceProperty;
      }
    }

    // parameter access mode in user interface:
    public const string PARAMETER_TYPE = "paramType";
    public ParameterType ParameterType
    {
      get
      {
        // A parameter without a stored type counts as optional.
        return (ParameterType)GetValue(PARAMETER_TYPE, ParameterType.optional);
      }
      set
      {
        if (ParameterType != value)
        {
          // Runs only while the current type is notEmpty and the parameter is visible. Because the
          // new type differs, the call passes null, clearing the warning as the parameter leaves
          // notEmpty.
          if (ParameterTypeNotEmpty && IsVisible)
          {
            SetConfigurationStatusInfo(value == ParameterType.notEmpty ?
              new ConfigurationStatusInfo(
                              StatusType.STATUS_WARNING,
                              ParameterName,
                              Properties.Resources.WARNING_EMPTY_VALUE, this) : null);
          }

          SetOrAddValue(PARAMETER_TYPE, value);

          FireConfigurationChange(true);
        }
      }
    }
    public bool ParameterTypeNotEmpty
    {
      get
      {
        return ParameterType == ParameterType.notEmpty;
      }
    }
    public ParameterDataType DataType
    {
      get
      {
        // dummy
        return ParameterDataType.String;
      }
    }

    // visibility in user interface:
    public bool IsVisible
    {
      get
      {
        // Secret and invisible parameters, and any parameter not in the configuration's template
        // list, are hidden.
        if ((ParameterType == ParameterType.secret) || (ParameterType == ParameterType.invisible) || (!IsInTemplate))
          return false;
        return true;
      }
    }
    public bool IsInTemplate
    {
      get
      {
        bool isInTemplate = false;
        // Membership is decided by TemplateParameters.ContainsParameter, the same check
        // AdjustWithTemplates uses to add missing parameters.
        if ((Configuration != null) && (Configuration.TemplateParameters.ContainsParameter(this)))
          isInTemplate = true;
        return isInTemplate;
      }
    }

    // special response for auto and noAction access mode
    public bool HasSpecialDisplayText
    {
      get
      {
        // Only auto parameters show the fixed automatic text in place of their value.
        if (ParameterType == ParameterType.auto)
          return true;
        return false;
      }
    }
    public string SpecialDisplayText
    {
      get
      {
        string outputStr = string.Empty;
        if (ParameterType == ParameterType.auto)
          outputStr = Properties.Resources.DISPLAYTEXT_AUTOMATIC_PROJECTPARAM;
        return outputStr;
      }
    }

    #endregion

    #region Script Recording
    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The static dictionary is filled on first access and shared by all instances. Only
        // PARAMETER_VALUE maps to a non-empty script name.
        if (!commandListInited)
        {
          commands = new Dictionary<string, string>();
          commands.Add(PARAMETER_KEY, "");
          commands.Add(PARAMETER_NAME, "");
          commands.Add(PARAMETER_VALUE, "ParameterValue");
          commands.Add(PARAMETER_SORT, "");
          commands.Add(PARAMETER_TABLE, "");
          commands.Add(PARAMETER_TYPE, "");
          commands.Add(PARAMETER_CASEINSENSITIVE, "");
          commands.Add(PARAMETER_OVERWRITEONLOADING, "");
          commandListInited = true;
        }
        return commands;
      }
    }
    public override string HierarchieToScriptCode()
    {
      string hierarchie = string.Empty;

      // A script path exists only for a parameter under a ProjectParameterList whose parent is a
      // ProjectConfiguration.
      ProjectParameterList parentNode = this.Parent as ProjectParameterList;
      if (parentNode == null)
        return string.Empty;

      ProjectConfiguration projectNode = parentNode.Parent as ProjectConfiguration;
      if (projectNode == null)
        return string.Empty;

      // The index counts within FilteredParameters, which leaves out secret parameters. For
      // example, the third non-secret parameter gives ".Parameters.Item(2)" appended to the list's
      // path.
      int idx = projectNode.FilteredParameters.IndexOf(this);

      ScriptLanguage lang = ScriptRecorder.Language;
      // assume VBScript command syntax
      if (lang == ScriptLanguage.VBScript)
      {
        hierarchie = ((IMacroRecording)Parent).HierarchieToScriptCode();
        if (hierarchie.Length > 0)
          hierarchie = hierarchie + ".Parameters.Item(" + idx.ToString() + ")";
      }
      return hierarchie;
    }
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }
    #endregion

  }

}
