/*
 * Models one project parameter in a project-settings tree, whether a user-defined parameter or one
 * bound to a property of its parent MalProjectSettings. Its settings live in the node's keyed
 * value store under the PARAMETER_* keys. Setters compare against the current value, write the
 * store, update status and fire a ConfiguredRtInit node change. The parent supplies
 * name-uniqueness checks, the binding-source property name and the template tables. Those tables
 * provide the allowed value list for the parameter and are kept on the matching row when its value
 * changes. CheckValue and SetStatus use the status code 65538 to raise and clear value errors, and
 * KnownProperties and HierarchieToScriptCode serve macro recording.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>A project parameter node.</summary>
    /// <remarks>Can be a configurated parameter or from a data bound system variable.</remarks>
    public class MalProjectParameter : MalNode, IMalProjectParameter
    {
        #region MalProjectParameter members

        /// <summary>
        /// Keys into the node's value store; each property below reads its setting with GetValue
        /// under one of these keys and a default when it is absent.
        /// </summary>
        public const string     PARAMETER_KEY                   = "key";
        public const string     PARAMETER_VALUE                 = "value";
        public const string     PARAMETER_TYPE                  = "parameterType";

        public const string     PARAMETER_SORT                  = "sort";
        public const string     PARAMETER_OVERWRITE_ON_LOADING  = "overwriteOnLoading";
        public const string     PARAMETER_IGNORE_CASE           = "ignoreCase";
        public const string     PARAMETER_TABLE_NAME            = "tableName";

        #endregion

        #region MalProjectParameter attributes

        /// <summary>
        /// Shared by every instance and built once on the first KnownProperties read; all later
        /// reads return this same dictionary.
        /// </summary>
        private static Dictionary<string, string> commands;

        /// <summary>
        /// Set only after commands is fully populated, so a read that throws while filling it
        /// leaves the flag false and the next read rebuilds it.
        /// </summary>
        private static bool commandListInited;

        #endregion

        #region MalProjectParameter constructors

        /// <summary>The empty parameter constructor.</summary>
        public MalProjectParameter()
        { }

        /// <summary>Constructor for project parameter nodes.</summary>
        /// <param name="idServer">The id server for the new node.</param>
        public MalProjectParameter(IDServer idServer)
            : base(idServer)
        { }

        #endregion

        #region MalProjectParameter override functionality

        public override GroupType GetGroup()
        {
            return GroupType.ProjectParameter;
        }

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // An unchanged name returns early, so renaming a parameter to its own name never
                // hits the duplicate check below.
                if (value == Name)
                    return;

                // Only user parameters keep their key in step with their name; other types change
                // only the base name and keep their key.
                if (ParameterType == ProjectParameterType.User)
                {
                    MalProjectSettings projectSettingsNode = parent as MalProjectSettings;

                    // This is important to detect groups of project parameters of the type dyno data.
                    // (Test if projectSettingsNode.IsUpdating is false.)
                    // Otherwise the following mechanism wouldn't be right.
                    if (projectSettingsNode != null && !projectSettingsNode.IsUpdating)
                    {
                        // Checks whether another parameter already uses the name; the check is
                        // skipped while the parent is updating or when the node has no
                        // MalProjectSettings parent.
                        if( projectSettingsNode.FindParameter(value) != null )
                            throw new ParameterValueInvalidException(Resources.NAME_IN_USE);
                    }

                    // The key is written before base.Name, so a user parameter's key always
                    // follows its name.
                    SetOrAddValue(PARAMETER_KEY, value);
                }

                base.Name = value;
            }
        }

        public override bool CanPaste(GroupType group)
        {
            return  group == GroupType.ProjectParameter;
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            MalProjectParameter pSource = sourceNode as MalProjectParameter;
            if (pSource == null)
                return;

            try
            {
                // A user parameter takes over every setting of the source, while other types take
                // only the value, since their remaining settings are fixed.
                if (ParameterType == ProjectParameterType.User)
                {
                    try
                    {
                        // Set a new parameter name if there is an collision with the name of another parameter.
                        Name = pSource.Name;
                    }
                    catch(Exception ex)
                    {
                        // A name collision is only reported and traced; the other settings below
                        // are still copied, so the node keeps its old name but gets the source's
                        // settings.
                        AddStatusInformation(string.Format(Resources.VALUE_NOT_AVAILABALE, Resources.NAME));
                        
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-ParameterName {0}: {1}", Name, ex.ToString());
                    }

                    SetOrAddValue(PARAMETER_VALUE, pSource.ParameterValue);
                    // The source's type is copied as well, so after pasting this node may no
                    // longer be of the User type.
                    SetOrAddValue(PARAMETER_TYPE, (int)pSource.ParameterType);

                    SetOrAddValue(PARAMETER_SORT, pSource.ParameterSort);
                    SetOrAddValue(PARAMETER_OVERWRITE_ON_LOADING, pSource.ParameterOverwriteOnLoading);
                    SetOrAddValue(PARAMETER_IGNORE_CASE, pSource.ParameterIgnoreCase);
                    SetOrAddValue(PARAMETER_TABLE_NAME, pSource.TableName);
                }
                else
                {
                    if (IsDataBound)
                    {
                        AddStatusInformation(Resources.BOUND_PROJECT_PARAMETER_NOT_SETABLE);
                    }
                    else
                    {
                        // The value goes through the ParameterValue setter to get validation,
                        // recording, table sync and status, and CheckValue then checks it against
                        // the table and the earlier siblings.
                        ParameterValue = pSource.ParameterValue;
                        CheckValue();
                    }
                }
            }
            catch(Exception ex)
            {
                // Any other failure during the paste is traced and not rethrown, so a paste can
                // leave the node partly updated.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-ProjectParameter {0}: {1}", Name, ex.ToString());
            }
        }

        public override int ShownInSetupTree()
        {
            return -2;
        }

        public override bool CanDelete()
        {
            // Non-user parameters can be deleted only while they are in an error state.
            return (ConfigurationStatusType == StatusType.STATUS_ERROR) || (ParameterType == ProjectParameterType.User);
        }

        public override void InitAfterCreation()
        {
            MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
            // Skipped while the parent is updating, because the loaded data then supplies the
            // name.
            if (parentProjectSettings != null && !parentProjectSettings.IsUpdating)
            { // Set a new unambiguous name.
                string parameterName;
                int iAmbiguous = 1;

                // Appends a counter starting at 1 to the resource name until the parent finds no
                // parameter with it; if names ending in 1 and 2 exist, the third try with 3 is
                // used.
                do
                {
                    parameterName = Resources.PROJECT_PARAMETER + iAmbiguous++.ToString();
                }
                while(parentProjectSettings.FindParameter(parameterName) != null);

                // ParameterName is assigned first; for a user parameter its setter already writes
                // the key, so the ParameterKey setter then sees an equal value and returns without
                // another node change.
                ParameterKey = ParameterName = parameterName;
            }

            base.InitAfterCreation();
        }

        public override bool IsProjectParameter()
        {
            return true;
        }

        #endregion

        #region MalProjectParameter properties

        #region MalNode overrides

        public string ParameterName
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>The instance name as string known to the API.</summary>
        /// <remarks>Overridden to return the parameter key.</remarks>
        [MalPropertyPublicString(MalPropertyTarget.External)]
        public override string Reference
        {
            get
            {
                // The API refers to the node by its key rather than by its display name.
                return ParameterKey;
            }
        }

        /// <summary>The unique key of the project parameter.</summary>
        [MalPropertyPublicString(MalPropertyTarget.All)]
        public string ParameterKey
        {
            get
            {
                return (string)GetValue(PARAMETER_KEY, string.Empty);
            }
            set
            {
                if (value == ParameterKey)
                    return;

                SetOrAddValue(PARAMETER_KEY, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>The value of the project parameter.</summary>
        [MalPropertyPublicString(MalPropertyTarget.All)]
        public string ParameterValue
        {
            get
            {
                // For a bound parameter the getter reads the parent property live and, through
                // GetDataBoundValue, may also rewrite the stored value, so this read can change
                // state.
                if (IsDataBound)
                    return GetDataBoundValue();

                return (string)GetValue(PARAMETER_VALUE, string.Empty);
            }
            set
            {
                StringComparison comparison;

                // The same case rule is used here, in GetDataBoundValue and in table lookups, so
                // an assignment that differs only in case is a no-op when ParameterIgnoreCase is
                // set.
                if (ParameterIgnoreCase)
                    comparison = StringComparison.CurrentCultureIgnoreCase;
                else
                    comparison = StringComparison.CurrentCulture;

                if (value.Equals(ParameterValue, comparison))
                    return;

                // Ensure writing "ParameterValue" to the scriptfile even when its
                // value is equal to the datavbase.
                // And force writing scriptcode.

                MalProperty prop;
                // With a template, the value is validated, stored as recordable and then notified,
                // in that order, so the notification sees the new stored value.
                if (malTemplate != null)
                {
                    if((prop = malTemplate.FindProperty("ParameterValue")) != null)
                    {
                        prop.Validate(this, value);
                        SetOrAddRecordableValue(PARAMETER_VALUE, value);
                        prop.Notify(this, value);
                    }
                }
                else
                {
                     SetOrAddRecordableValue(PARAMETER_VALUE, value);
                }

                MalProjectSettings parentProjectSettings = parent as MalProjectSettings;

                // Finds the table row whose column named by the key holds the new value and tells
                // the parent to select it; a value found in no row (index below zero) selects
                // nothing.
                if (parentProjectSettings != null && Table != null)
                {
                    int idx = Table.GetIndexOfCellValue(ParameterKey, ParameterValue, ParameterIgnoreCase);

                    if (idx >= 0)
                        parentProjectSettings.OnSelectedTableEntryChanged(Table, idx);
                }

                // Status is refreshed before the node change fires, so listeners see the
                // empty-value error already added or removed.
                SetStatus();

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>The project parameter type.</summary>
        public ProjectParameterType ParameterType
        {
            get
            {
                // An absent type entry reads as User, so a node without stored settings behaves as
                // a user parameter.
                return (ProjectParameterType)GetValue(PARAMETER_TYPE, ProjectParameterType.User);
            }
            set
            {
                if (value == ParameterType)
                    return;

                // Stored as an int, which is why the getter casts the stored value back to the
                // enum.
                SetOrAddValue(PARAMETER_TYPE, (int)value);

                SetStatus();

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public override bool IsVisible()
        {
            // Both dyno types are hidden unless they carry an error or warning, so a problem with
            // one of them still shows up.
            return  (ParameterType != ProjectParameterType.DYNO_POS && ParameterType != ProjectParameterType.DYNO_RPM_UNIT)
                    || 
                    (ConfigurationStatusType == StatusType.STATUS_ERROR || ConfigurationStatusType == StatusType.STATUS_WARNING);
        }

        /// <summary>The project parameter type is NotEmpty or something else.</summary>
        public bool ParameterTypeNotEmpty
        {
            get
            {
                return ParameterType == ProjectParameterType.NotEmpty;
            }
        }

        public bool ParameterReadOnly
        {
            get
            {
                // NoEdit and Auto parameters are both read-only; only Auto also gets the special
                // display text below.
                if (ParameterType == ProjectParameterType.NoEdit || ParameterType == ProjectParameterType.Auto)
                    return true;
   
                return false;
            }
        }

        public bool ParameterSpecialDisplayText
        {
            get
            {
                if (ParameterType == ProjectParameterType.Auto)
                    return true;
   
                return false;
            }
        }

        public string ParameterSpecialDisplayTextValue
        {
            get 
            {
                if (this.ParameterSpecialDisplayText)
                    return Resources.DISPLAY_TEXT_AUTOMATIC_PROJECT_PARAMETER;

                return string.Empty; 
            }
        }

        /// <summary>The flag for sorting the value list of project parameters of the types EMPTY or DYNO_DATA.</summary>
        public bool ParameterSort
        {
            get
            {
                // Read for every parameter type, so the false default stands in when the setting
                // was never written.
                return (bool)GetValue(PARAMETER_SORT, false); // Must be valid for all parameter types
            }
            set
            {
                if (value == ParameterSort)
                    return;

                SetOrAddValue(PARAMETER_SORT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>The flag for KSD local storing project parameters of the types EMPTY or DYNO_DATA.</summary>
        public bool ParameterOverwriteOnLoading
        {
            get
            {
                return (bool)GetValue(PARAMETER_OVERWRITE_ON_LOADING, false); // Must be valid for all parameter types
            }
            set
            {
                if (value == ParameterOverwriteOnLoading)
                    return;

                SetOrAddValue(PARAMETER_OVERWRITE_ON_LOADING, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>The flag for case sensitivity of project parameters of the types EMPTY or DYNO_DATA.</summary>
        public bool ParameterIgnoreCase
        {
            get
            {
                return (bool)GetValue(PARAMETER_IGNORE_CASE, false); // Must be valid for all parameter types
            }
            set
            {
                if (value == ParameterIgnoreCase)
                    return;

                SetOrAddValue(PARAMETER_IGNORE_CASE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>The table for project parameters of the types EMPTY or DYNO_DATA.</summary>
        public string TableName
        {
            get
            {
                return (string)GetValue(PARAMETER_TABLE_NAME, string.Empty);
            }
            set
            {
                if (value == TableName)
                    return;

                SetOrAddValue(PARAMETER_TABLE_NAME, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public bool HasAllowedValueList
        {
            get
            {
                // Builds the full list on every call just to count it; true only if a table was
                // found and its key column has at least one value.
                return AllowedValueList.Count > 0;
            }
        }

        /// <summary>The value list for project parameters of the types EMPTY or DYNO_DATA.</summary>
        /// <value>A list of all values in the related table column, sorted if requested.</value>
        public List<String> AllowedValueList
        {
            get
            {
                // A new list is returned on each read, so callers can change it without affecting
                // the table.
                var returnValue = new List<String>();

                if (Table == null)
                    return returnValue;

                foreach (string value in Table.ValuesInColumn(ParameterKey))
                {
                    returnValue.Add(value);
                }

                // Sorted with the default string comparer, and only when ParameterSort is set;
                // otherwise table order is kept.
                if (ParameterSort)
                    returnValue.Sort();

                return returnValue;
            }
        }

        public CALVETIX.IPEmotion.Project.Model.Table Table
        {
            get
            {
                MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
                if (parentProjectSettings == null)
                    return null;

                // The table is looked up by name on every access, so changing TableName switches
                // tables at once; with no parent the result is null.
                return parentProjectSettings.TemplateTableList.GetTableWithName(TableName);
            }
        }

        private void SetStatus()
        {
            // An empty value is an error only for visible NotEmpty parameters; in every other case
            // the same code 65538 is removed, which also clears errors raised by CheckValue.
            if (ParameterTypeNotEmpty && IsVisible() && string.IsNullOrEmpty(ParameterValue))
            {
                AddStatusErrorInternal(65538, Resources.ERROR_EMPTY_VALUE);
                return;
            }

            RemoveStatusInternal(65538);
        }
        #endregion

        #region Overrides for Data Bound project parameters
        public bool IsDataBound
        {
            get
            {
                // Without a MalProjectSettings parent a parameter never counts as bound.
                MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
                if (parentProjectSettings == null)
                    return false;

                // Bound means that MalProjectSettings has a public property whose name the parent
                // gives for this key; the parameter's value then comes from that property.
                return typeof(MalProjectSettings).GetProperty(BindingSourceProperty) != null;
            }
        }

        public bool IsIndirectDataBound
        {
            get
            {
                // A directly bound parameter is never reported as indirectly bound.
                if (IsDataBound)
                    return false;

                if (Table == null)
                    return false;

                MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
                if (parentProjectSettings == null)
                    return false;

                // True if some parameter in the parent's list shares this table, has a key that
                // names one of the table's columns and is itself bound, so its value drives the
                // selected row.
                foreach (string header in Table.Headers)
                {
                    foreach (ProjectParameter projectParameter in parentProjectSettings.ProjectParameterList)
                    {
                        if (projectParameter.ParameterKey == header && projectParameter.Table == Table && projectParameter.IsDataBound)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        // Gets the current value of the binding source.
        public string GetDataBoundValue()
        {
            MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
            if (parentProjectSettings == null)
                return string.Empty;

            // Reads the parent property by reflection and converts it with ToString, so a
            // non-string property appears in its ToString form.
            PropertyInfo projectPropertyInfo = typeof(MalProjectSettings).GetProperty(BindingSourceProperty);
            string projectPropertyValue = projectPropertyInfo.GetValue(parentProjectSettings, null).ToString();

            string parameterValue = (string)GetValue(PARAMETER_VALUE, string.Empty);

            StringComparison comparison = StringComparison.CurrentCulture;
            if (ParameterIgnoreCase)
                comparison = StringComparison.CurrentCultureIgnoreCase;

            // The stored copy is rewritten only when it differs from the live value under the
            // parameter's case rule.
            if (!projectPropertyValue.Equals(parameterValue, comparison))
            {
                // The undo queue should not be used while loading a project. The restored project
                // settings overwrites everything - so run through the undo queue is unnecessary.
                // However, if no project is loaded (i. e. an auto onset is set to a standard configuration)
                // the undo queue is used without problems because it is not used until
                // IPEsetup's initialisation is finished.
                UpdateWithoutUndo(PARAMETER_VALUE, projectPropertyValue);

                if (Table != null)
                {
                    // Reading ParameterValue here re-enters this method through the getter, but
                    // the stored value now matches, so the nested call returns without writing
                    // again.
                    int idx = Table.GetIndexOfCellValue(ParameterKey, ParameterValue, ParameterIgnoreCase);

                    if (idx >= 0)
                        parentProjectSettings.OnSelectedTableEntryChanged(Table, idx);
                }
            }

            // The live property value is returned, even where it differs only in case from the
            // stored copy.
            return projectPropertyValue;
        }

        public string BindingSourceProperty
        {
            get
            {
                MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
                if (parentProjectSettings == null)
                    return string.Empty;

                return parentProjectSettings.GetBindingSourceProperty(ParameterKey);
                
            }
        }
        #endregion
        #endregion

        #region MalProjectParameter interface

        public void InitFromProjectTemplate(ProjectParameter templateParameter, bool initValue)
        {
            // Key and type are written straight to the store, with no node-change events, and the
            // type comes before the name so the Name setter below already sees the template's
            // type.
            SetOrAddValue(PARAMETER_KEY, templateParameter.ParameterKey);

            ProjectParameterType parameterType = (ProjectParameterType)templateParameter.ParameterType;
            SetOrAddValue(PARAMETER_TYPE, (int)parameterType);

            // Goes through the Name setter, so a user parameter gets the duplicate check (unless
            // the parent is updating) and its key is set to the name.
            ParameterName = templateParameter.ParameterName;

            SetOrAddValue(PARAMETER_SORT, templateParameter.Sort);
            SetOrAddValue(PARAMETER_OVERWRITE_ON_LOADING, templateParameter.OverwriteOnLoading);
            SetOrAddValue(PARAMETER_IGNORE_CASE, templateParameter.CaseInsensitive);
            SetOrAddValue(PARAMETER_TABLE_NAME, templateParameter.TableName);

            // The template value is taken when asked to or when OverwriteOnLoading is set, but an
            // empty template value never replaces an existing one.
            if (initValue || templateParameter.OverwriteOnLoading)
            {
                if(!string.IsNullOrEmpty(templateParameter.ParameterValue))
                    SetOrAddValue(PARAMETER_VALUE, templateParameter.ParameterValue);
            }
        }

        public void UpdateValue()
        {
            // Reading the bound value is enough here, because GetDataBoundValue writes it into the
            // store when it has changed.
            if(IsDataBound)
                GetDataBoundValue();
        }

        public void CheckValue()
        {
            // Bound and hidden parameters are not checked, since their value is not edited here.
            if (IsDataBound || !IsVisible())
                return;

            MalProjectSettings parentProjectSettings = parent as MalProjectSettings;
            if (parentProjectSettings == null)
                return;

            CALVETIX.IPEmotion.Project.Model.Table myTable = parentProjectSettings.TemplateTableList.GetTableWithName(TableName);
            // Without a table only the empty-value rule from SetStatus applies.
            if (myTable == null)
            {
                SetStatus();
                return;
            }

            // When the value is not in the table column, a non-empty value is invalid and an empty
            // one is an error only for NotEmpty types; an empty value of another type goes on to
            // the combination check.
            if (!AllowedValueList.Contains(ParameterValue))
            {
                if (!string.IsNullOrEmpty(ParameterValue))
                {
                    // The parameter is already assigned but it's value is not
                    // not within allowed range.
                    AddStatusErrorInternal(65538, Resources.PARAMETER_VALUE_INVALID);
                    return;
                }
                else if (ParameterTypeNotEmpty)
                {
                    //  The parameter is associated with a category but has no defined value.
                    AddStatusErrorInternal(65538, Resources.ERROR_EMPTY_VALUE);
                    return;
                }
            }

            // Only siblings before this node are compared, so each pair of parameters sharing a
            // table is checked once and any conflict is reported on the later one.
            foreach (MalProjectParameter parameter in parentProjectSettings.ChildList)
            {
                if (parameter == this)
                    break;

                // For a sibling on the same table, ShareIndexOfCellValue is given both key-value
                // pairs with their case rules; a false result marks this node's combination as
                // invalid.
                if (string.Compare(TableName, parameter.TableName) == 0 &&
                    !parameter.Table.ShareIndexOfCellValue(ParameterKey, ParameterValue, ParameterIgnoreCase, parameter.ParameterKey, parameter.ParameterValue, parameter.ParameterIgnoreCase))
                {
                    AddStatusErrorInternal(65538, Resources.PARAMETER_VALUE_COMBINATION);
                    return;
                }
            }
        }
        #endregion

        #region IMacroRecording implementation

        public override bool SupportsSetPropertyValue
        {
            get
            {
                // False, so this node does not take generic property-value setting.
                return false;
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Starts from a copy of the base class's properties, so changes here do not
                    // alter the base dictionary.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands["comment"] = string.Empty;
                    commands[PARAMETER_ACTIVE] = string.Empty;
                    commands[PARAMETER_SAMPLE_RATE] = string.Empty;
                    commands[PARAMETER_VISIBLE] = string.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = string.Empty;
                             
                    // Of the entries set here, only name and value are given a property name
                    // (ParameterName and ParameterValue); every other entry gets an empty string.
                    commands["name"] = "ParameterName";
                    commands.Add(PARAMETER_KEY, ""); // "ParameterKey" is equal to "Reference" and makes confusion here
                    commands.Add(PARAMETER_VALUE, "ParameterValue");
                    commands.Add(PARAMETER_TYPE, "");
                    commands.Add(PARAMETER_SORT, "");
                    commands.Add(PARAMETER_OVERWRITE_ON_LOADING, "");
                    commands.Add(PARAMETER_IGNORE_CASE, "");
                    commands.Add(PARAMETER_TABLE_NAME, "");
                    commandListInited = true;
                }
            
                return commands;
            }
        }

        /// <summary>Generates the code for the specifed node as hierarchical command.</summary>
        /// <returns>The code for the node.</returns>
        public override string HierarchieToScriptCode()
        {
            string scriptCode = string.Empty;
            IParamObject parent = Parent;

            if (parent != null)
            {
                // The node is addressed by its position among its parent's children, not by its
                // name or key.
                int indexInList = parent.GetChildIndex(this);

                switch (ScriptRecorder.Language)
                {
                    // Only VBScript produces code; for any other language the result stays empty.
                    case ScriptLanguage.VBScript:
                        scriptCode = ((IMacroRecording)parent).HierarchieToScriptCode();
                        // Appends the item index only when the parent produced code; with parent
                        // code X and index 3 the result is X.Item(3), and an empty parent result
                        // stays empty.
                        if (scriptCode.Length > 0)
                            scriptCode = scriptCode + ".Item(" + indexInList + ")";
                        break;
                }
            }

            return scriptCode;
        }
        #endregion
    }
}
