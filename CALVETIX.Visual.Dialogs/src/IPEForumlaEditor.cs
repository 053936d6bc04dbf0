/*
 * Implements a modal dialog for editing one formula string. The user builds the formula from a
 * grid of operands and a grid of operators, by double-click or drag-and-drop, and each insertion
 * lands at the caret with spacing handled automatically. A help pane shows an HTML page or the
 * description of the focused row, and OK passes the text to an optional validation callback.
 * Dialog size, splitter positions and both grid layouts are written to an XML file in the
 * user-settings folder on closing and read back on Shown. During that restore, the serializable
 * properties only park values in fields, which LoadSettings then applies. Shown also adds
 * read-only columns built from the operands' additional properties.
 */
namespace CALVETIX.Visual.Dialogs
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.IO;
	using System.Drawing;
	using DevExpress.Utils.Serializing;
	using DevExpress.Utils;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using CALVETIX.Visual.Controls;
	using System.ComponentModel;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraTreeList;
	using CALVETIX.Shared;
	using CALVETIX.Shared.Base;

	#endregion

	/// <summary>
	///  Dialog for formula editing.
	/// </summary>
	public class IPEForumlaEditor : IPEForm
	{
		#region Members

		#region Control Members

		IPEMemoEdit memoEditFormula;
		IPEGrid gridControlVariables;
		IPEGridView gridViewVariables;
		DevExpress.XtraGrid.Columns.GridColumn gridColumnVariableName;
		DevExpress.XtraGrid.Columns.GridColumn gridColumnVariableDescription;
		IPEButton simpleButtonCancel;
		IPEButton simpleButtonOK;
		IPEHelpEdit ipeHelpEdit1;
		IPELayout ipeLayout1;
		DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		IPEGrid gridControlOperators;
		IPEGridView gridViewOperators;
		DevExpress.XtraGrid.Columns.GridColumn gridColumnOperatorName;
		DevExpress.XtraGrid.Columns.GridColumn gridColumnOPeratorDescription;
		private IPEButton ipeButtonPool;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		/// <summary>
		/// The help splitter stacks the formula/grid splitter above the help edit, splitter 1
		/// stacks the formula memo above splitter 2, and splitter 2 puts the variables grid beside
		/// the operators grid.
		/// </summary>
		private IPESplitContainer ipeHelpSplitContainerControl;
		private IPESplitContainer ipeSplitContainerControl1;
		private IPESplitContainer ipeSplitContainerControl2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private System.ComponentModel.IContainer components = null;

		//} Control Members

		#endregion

		#region Variable Members

		private const string DefaultFormulaEditDialogLayoutFileName = "FormulaEditLayout.xml";

		/// <summary>
		/// The Pool button is enabled only when this array is non-null and non-empty, and the
		/// selection dialog receives it unchanged.
		/// </summary>
		readonly FormulaPoolElement[] poolFormulas;
		/// <summary>
		/// Data source of the operators grid; row handles are turned into indexes into this list
		/// through GetDataSourceRowIndex, so its order must match what the grid was bound to.
		/// </summary>
		readonly IList<FormulaElement> ops;
		/// <summary>
		/// Data source of the variables grid, indexed the same way as the operators list, and also
		/// the source of the unbound additional-property columns.
		/// </summary>
		readonly IList<FormulaOperand> varsAndConsts;
		private readonly OptionsLayoutGrid gridLayoutOptions = new OptionsLayoutGrid();
		/// <summary>
		/// These receive values from the serializable property setters while the layout is
		/// deserialized; LoadSettings copies them onto the form and splitters afterwards.
		/// </summary>
		int formWidth;
		int formHeight;
		int spliter1Position;
		int spliter2Position;
		int helpSpliterPosition;
		/// <summary>
		/// Set after the first layout pass with a window handle, so button sizes are frozen and the
		/// minimum dialog size is computed only once.
		/// </summary>
		bool initialLayoutDone;
		/// <summary>
		/// Shared by both grids: the last single click in either grid, used as the origin for
		/// starting a drag.
		/// </summary>
		GridHitInfo hitInfo;
		/// <summary>
		/// Caption and tooltip for an additional-property column, registered through
		/// AddAdditionalPropertyDescription.
		/// </summary>
		class PropertyDescription
		{
			public PropertyDescription(string cap, string hel) { this.Caption = cap; this.HelpText = hel; }
			public string Caption { get; private set; }
			public string HelpText { get; private set; }
		};

		//} VariableMembers

		#endregion

		#region Property / Event Members

		protected string appName = string.Empty;
		/// <summary>
		/// Optional; when null, OK always closes the dialog without validation.
		/// </summary>
		private event FormulaValidateEventHandler FormulaValidateHandler = null;
		string varPrefix = string.Empty;
		string varPostfix = string.Empty;
		/// <summary>
		/// Used to skip separators when placing the cursor and when deciding on spacing around
		/// inserted text.
		/// </summary>
		char paramSeperator = ';';

		/// <summary>
		/// Keyed by property name; only entries added before Shown run produce columns.
		/// </summary>
		readonly Dictionary<string, PropertyDescription> additionalPropertyDescriptions = new Dictionary<string, PropertyDescription>();
		/// <summary>
		/// Initial fallback only, replaced by GetMinDialogSize on the first layout and applied as
		/// MinimumSize in Shown.
		/// </summary>
		Size minDlgSize = new Size(400, 280);

		#endregion

		#endregion

		#region Create/Dispose

		/// <summary>
		/// Creates a new instance of class <see cref="IPEForumlaEditor"/>.
		/// </summary>
		/// <param name="operators"></param>
		/// <param name="operands"></param>
		/// <param name="pool"></param>
		/// <param name="validateHandler"></param>
		public IPEForumlaEditor(IList<FormulaElement> operators, IList<FormulaOperand> operands,
			FormulaPoolElement[] pool, FormulaValidateEventHandler validateHandler)
		{
			// Callers may replace the file name through the property before Shown, which is when
			// the layout is first loaded.
			this.FormulaEditDialogLayoutFileName = DefaultFormulaEditDialogLayoutFileName;
			// Makes the XML layout hold appearance, data settings and column layout of both grids,
			// adding columns missing from the file and dropping stale ones.
			gridLayoutOptions.StoreAppearance = true;
			gridLayoutOptions.StoreDataSettings = true;
			gridLayoutOptions.StoreVisualOptions = true;
			gridLayoutOptions.Columns.StoreAppearance = true;
			gridLayoutOptions.Columns.StoreLayout = true;
			gridLayoutOptions.Columns.AddNewColumns = true;
			gridLayoutOptions.Columns.RemoveOldColumns = true;

			// The grids exist only after this call, so the data sources can be assigned only
			// afterwards.
			InitializeComponent();

			ops = operators;
			varsAndConsts = operands;
			this.poolFormulas = pool;
			this.FormulaValidateHandler = validateHandler;
			gridControlOperators.DataSource = ops;
			gridControlVariables.DataSource = varsAndConsts;
			// Pool content replaces the whole formula, so the button is useless without entries.
			ipeButtonPool.Enabled = poolFormulas != null && poolFormulas.Length != 0;

			// The form stays invisible until Shown has added the columns and restored the layout,
			// so the user never sees the intermediate state.
			this.Opacity = 0.0;
		}

		private void IPEForumlaEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Saving on every close, including Cancel, keeps the layout in sync with what
			// LoadSettings reads in Shown.
			string persistentdataPath = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			SaveSettings(persistentdataPath);
		}

		//} Create/Dispose

		#endregion

		#region Public Methods

		/// <summary>
		/// Loads the form layout from the specified folder.
		/// </summary>
		/// <param name="path">Layout file folder.</param>
		public void LoadSettings(string path)
		{
			// The folder and file name are joined directly, so path must already end with a
			// directory separator.
			string layoutFile = path + this.FormulaEditDialogLayoutFileName;
			if (!File.Exists(layoutFile))
				return;

			try
			{
				// Seeds the field with the current position so a file without this value leaves
				// the help splitter where it is.
				helpSpliterPosition = ipeHelpSplitContainerControl.SplitterPosition;
				var restoreLayoutFromXmlStream =
					new XmlXtraSerializer();

				// Code for loading layout stream from xml file.
				var gridViewInfo = new XtraObjectInfo("gridViewVariables", gridViewVariables);
				var gridViewInfo2 = new XtraObjectInfo("gridViewOperators", gridViewOperators);
				var dlg = new XtraObjectInfo("FormulaEditDialog", this);
				XtraObjectInfo[] gridViews = { gridViewInfo, gridViewInfo2, dlg };

				// Hideable columns start hidden, so only those stored as visible come back; the
				// name column cannot be hidden and stays.
				foreach (GridColumn col in gridViewVariables.Columns)
				{
					// Make sure necessary columns are visible after restore.
					if (col.OptionsColumn.AllowShowHide)
						col.Visible = false;
				}
				// Deserializing sets the XtraSerializableProperty members of the form, whose
				// setters only store into fields, together with both grid layouts.
				restoreLayoutFromXmlStream.DeserializeObjects(gridViews,
					layoutFile, "IPEmotion", gridLayoutOptions);

				// Applies the parked values only after all of them have been read, so splitters
				// are positioned for the restored form size.
				this.Width = formWidth;
				this.Height = formHeight;
				ipeHelpSplitContainerControl.SplitterPosition = helpSpliterPosition;
				ipeSplitContainerControl1.SplitterPosition = spliter1Position;
				ipeSplitContainerControl2.SplitterPosition = spliter2Position;
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Saves the forms layout into the folder.
		/// </summary>
		/// <param name="path">Layout file fodler.</param>
		public void SaveSettings(string path)
		{
			// Filters and search text are cleared so they are not stored in the layout file and a
			// reopened dialog shows all rows.
			gridViewVariables.ActiveFilter.Clear();
			gridViewVariables.MRUFilters.Clear();
			gridViewOperators.ActiveFilter.Clear();
			gridViewOperators.MRUFilters.Clear();
			gridViewVariables.FindFilterText = string.Empty;
			gridViewOperators.FindFilterText = string.Empty;
			// Auto width and the fixed name column are switched off before saving; Shown sets both
			// again after loading.
			gridViewVariables.OptionsView.ColumnAutoWidth = false;
			gridColumnVariableName.Fixed = FixedStyle.None;
			var saveLayoutToXmlStream =
				new XmlXtraSerializer();
			// Code for saving layout stream to xml file.
			var gridViewInfo = new XtraObjectInfo("gridViewVariables", gridViewVariables);
			var gridViewInfo2 = new XtraObjectInfo("gridViewOperators", gridViewOperators);
			var dlg = new XtraObjectInfo("FormulaEditDialog", this);
			XtraObjectInfo[] gridViews = { gridViewInfo, gridViewInfo2, dlg }; ;
			string layoutFile = path + FormulaEditDialogLayoutFileName;
			// Serialization reads the property getters, which return live control values rather
			// than the parked fields.
			saveLayoutToXmlStream.SerializeObjects(gridViews,
				layoutFile, "IPEmotion", gridLayoutOptions);
		}

		/// <summary>
		/// Gets or sets the dialog width.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public int FormWidth
		{
			// The getter reports the live width for saving; the setter only stores into formWidth,
			// which LoadSettings applies.
			get { return this.Width; }
			set { formWidth = value; }
		}

		/// <summary>
		/// Gets or sets the dialog height.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public int FormHeight
		{
			get { return this.Height; }
			set { formHeight = value; }
		}

		/// <summary>
		/// Gets or sets the spliter 1 position.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public int  Spliter1Position
		{
			get { return ipeSplitContainerControl1.SplitterPosition; }
			set { spliter1Position = value; }
		}
		/// <summary>
		/// Gets or sets the spliter 2 position.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public int Spliter2Position
		{
			get { return ipeSplitContainerControl2.SplitterPosition; }
			set { spliter2Position = value; }
		}

		/// <summary>
		/// Gets or sets whether the help panel is visible.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public bool HelpVisible
		{
			// Unlike the size and splitter properties, this one is applied to the control at once
			// during deserialization.
			get { return !ipeHelpSplitContainerControl.Collapsed; }
			set { ipeHelpSplitContainerControl.Collapsed = !value; }
		}

		/// <summary>
		/// Gets or sets the help splitter spliter position.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			XtraSerializableProperty]
		public int HelpSpliterPosition
		{
			get { return ipeHelpSplitContainerControl.SplitterPosition; }
			set { helpSpliterPosition = value; }
		}

		/// <summary>
		/// The application name of the calling application.
		/// This name will be shown in message box and frame title.
		/// </summary>
		public string ApplicationName
		{
			set { appName = value; }
		}

		/// <summary>
		/// sets the variable prefix.
		/// </summary>
		public string VariablePrefix
		{
			set { varPrefix = value; }
		}

		/// <summary>
		/// sets the variable postfix.
		/// </summary>
		public string VariablePostfix
		{
			set { varPostfix = value; }
		}

		/// <summary>
		/// sets the parameter seperator.
		/// </summary>
		public char ParameterSeperator
		{
			set { paramSeperator = value; }
		}

		/// <summary>
		/// Gets or sets the formula.
		/// </summary>
		public string Formula
		{
			get { return memoEditFormula.Text; }
			set { memoEditFormula.Text = value; }
		}

		/// <summary>
		/// Gets or sets the help files path.
		/// </summary>
		public string HelpFilesPath { get; set; }

		/// <summary>
		/// Gets or sets the formula edit dialog layout filename.
		/// </summary>
		public string FormulaEditDialogLayoutFileName { get; set; }

		/// <summary>
		/// Adds a property description entry to the dialog.
		/// </summary>
		/// <param name="propertyName">property name</param>
		/// <param name="caption">shown caption</param>
		/// <param name="helpText">shown tooltip</param>
		public void AddAdditionalPropertyDescription(string propertyName, string caption, string helpText)
		{
			// Dictionary.Add throws for a property name that was already added.
			additionalPropertyDescriptions.Add(propertyName, new PropertyDescription(caption, helpText));
		}

		//} Public Methods

		#endregion

		#region private Methods

		protected override void OnLayout(LayoutEventArgs e)
		{
			// The base layout runs first so the button sizes read below are the laid-out ones.
			base.OnLayout(e);

			// The first pass needs a window handle because sizes measured before it exist may not
			// be final.
			if (!initialLayoutDone && IsHandleCreated)
			{
				//Initial layout has not been performed yet
				try
				{
					simpleButtonCancel.MinimumSize = simpleButtonCancel.Size;
					simpleButtonCancel.MaximumSize = simpleButtonCancel.Size;
					simpleButtonOK.MinimumSize = simpleButtonOK.Size;
					simpleButtonOK.MaximumSize = simpleButtonOK.Size;
					ipeButtonPool.MinimumSize = ipeButtonPool.Size;
					ipeButtonPool.MaximumSize = ipeButtonPool.Size;
					// Pinning each button's minimum and maximum to its current size keeps the
					// layout control from stretching them.
					minDlgSize = GetMinDialogSize();
				}
				finally
				{
					// Set in finally so a failure while measuring is not retried on every later
					// layout pass.
					initialLayoutDone = true;
				}
			}
			else if (IsHandleCreated)
			{
				//Ensure proper emptyspace item size
				layoutControlItem3.Size = new Size(ipeButtonPool.Width + layoutControlItem3.Padding.Width,
					layoutControlItem3.Size.Height);
				// Each button item is resized to its button width plus padding, so the empty space
				// item takes up any extra width.
				layoutControlItem4.Size = new Size(simpleButtonOK.Width + layoutControlItem4.Padding.Width,
					layoutControlItem4.Size.Height);
				layoutControlItem5.Size = new Size(simpleButtonCancel.Width + layoutControlItem5.Padding.Width,
					layoutControlItem5.Size.Height);
			}
		}

		private Size GetMinDialogSize()
		{
			// The formula needs two text lines in the dialog's minimum height, but its splitter
			// panel may shrink to one line.
			int formulaEditMinHeight = memoEditFormula.CalculateMinimumMemoEditHeight(2);
			ipeSplitContainerControl1.Panel1.MinSize =
				memoEditFormula.CalculateMinimumMemoEditHeight(1);
			int variableMinHeight = gridViewVariables.CalculateMinGridViewHeight(3);
			ipeSplitContainerControl1.Panel2.MinSize = variableMinHeight;
			int involvedMinWidth = gridViewVariables.CalculateMinimumGridViewWidth(5);
			ipeSplitContainerControl2.Panel1.MinSize = involvedMinWidth;
			ipeSplitContainerControl2.Panel2.MinSize = involvedMinWidth;
			// In touch mode DevExpress enlarges controls; for example a scale factor of 1.5 makes
			// the splitter Ceiling(6 × 1.5) = 9 pixels.
			float factor = DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True
				? DevExpress.XtraEditors.WindowsFormsSettings.TouchScaleFactor : 1;
			int splitterheight = (int)Math.Ceiling(6 * factor);
			int minPanel1Height =
				variableMinHeight +
				formulaEditMinHeight +
				ipeSplitContainerControl1.Margin.Top + ipeSplitContainerControl1.Margin.Bottom +
				ipeSplitContainerControl1.Padding.Vertical + splitterheight;
			int minPanel2Height =
				ipeHelpEdit1.MinimumSize.Height +
				ipeHelpSplitContainerControl.Margin.Top + ipeHelpSplitContainerControl.Margin.Bottom +
				ipeHelpSplitContainerControl.Padding.Vertical + splitterheight;
			ipeHelpSplitContainerControl.Panel1.MinSize = minPanel1Height;
			ipeHelpSplitContainerControl.Panel2.MinSize = minPanel2Height;
			// Non-client height (title bar and borders) plus the form's padding and margin, added
			// to the layout's preferred height.
			int armHeight = this.Size.Height - ClientSize.Height + Padding.Size.Height + Margin.Size.Height;
			// For example an 82-pixel Cancel button gives 328, so the width floor of 400 wins.
			int minWidth = Math.Max(simpleButtonCancel.Size.Width * 4, 400);
			int minHeight = ipeLayout1.PreferredSize.Height + armHeight;
			return new Size(minWidth, minHeight);
		}

		private void FormulaEditorDialog_Shown(object sender, EventArgs e)
		{
			// Applied here rather than in OnLayout so the size limit exists before the stored size
			// is restored.
			this.MinimumSize = minDlgSize;
			Dictionary<string, bool> allPropertyNames = new Dictionary<string, bool>();
			// Collects every additional-property key of all operands; a key is boolean only if
			// every operand that has it stores a bool there.
			foreach (FormulaOperand op in varsAndConsts)
			{
				foreach (string key in op.AdditionalProperties.Keys)
				{
					if (!allPropertyNames.ContainsKey(key))
					{
						bool isBool = op.AdditionalProperties[key] is bool;
						allPropertyNames.Add(key, isBool);
					}
					else
					{
						// For example a "Unit" key holding true in one operand and "m" in another
						// becomes a string column.
						if (!(op.AdditionalProperties[key] is bool)) allPropertyNames[key] = false;
					}
				}
			}
			// Described properties that no operand carries still get a column, of string type.
			foreach (string key in additionalPropertyDescriptions.Keys)
			{
				if (!allPropertyNames.ContainsKey(key))
					allPropertyNames.Add(key, false);
			}

			foreach (string column in allPropertyNames.Keys)
			{
				// These unbound columns get their cell values from
				// gridViewVariables_CustomUnboundColumnData.
				GridColumn col = gridViewVariables.Columns.AddField(column);
				col.Caption = additionalPropertyDescriptions.ContainsKey(column) ?
					additionalPropertyDescriptions[column].Caption : column;
				col.ToolTip = additionalPropertyDescriptions.ContainsKey(column) ?
					additionalPropertyDescriptions[column].HelpText : string.Empty;
				col.UnboundType = allPropertyNames[column] ? DevExpress.Data.UnboundColumnType.Boolean :
					DevExpress.Data.UnboundColumnType.String;
				if (col.UnboundType == DevExpress.Data.UnboundColumnType.String)
					col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
				col.OptionsColumn.AllowEdit = false;
				col.OptionsColumn.AllowFocus = false;
				col.OptionsColumn.ReadOnly = true;
				col.OptionsColumn.TabStop = false;
				col.Visible = true;
			}
			string persistentdataPath = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			LoadSettings(persistentdataPath);
			// Auto width is kept only when no extra columns exist; with more than one extra column
			// the name column is pinned left for horizontal scrolling.
			gridViewVariables.OptionsView.ColumnAutoWidth = allPropertyNames.Count < 1;
			if (allPropertyNames.Count > 1)
				gridColumnVariableName.Fixed = FixedStyle.Left;
			memoEditFormula.Focus();
			memoEditFormula.Select();
			// Revealing the form last ends the hidden phase begun in the constructor.
			this.Opacity = 1.0;
		}

		private void simpleButtonOK_Click(object sender, EventArgs e)
		{
			bool success = true;

			// The callback reports success with a negative ErrorPosition; otherwise that value is
			// the character offset of the error in the formula.
			if (FormulaValidateHandler != null)
			{
				FormulaValidateEventArgs args = new FormulaValidateEventArgs(memoEditFormula.Text);
				FormulaValidateHandler(this, args);
				success = args.ErrorPosition < 0;
				if (!success)
				{
					if (args.ErrorDescription.Length > 0)
					{
						string intro =
							args.ErrorDescription;
						IPEMessageBox.Show(intro, appName.Length > 0 ? appName :
							" ", MessageBoxButtons.OK);
					}
					// The caret is moved to the error offset so the user can correct the formula
					// in place.
					memoEditFormula.Select(args.ErrorPosition, 0);
					memoEditFormula.Focus();
				}
			}
			// None overrides the button's designer-set OK result, so the dialog stays open after a
			// failed validation.
			this.DialogResult = success ? DialogResult.OK : DialogResult.None;
		}

		private void gridViewOperators_DoubleClick(object sender, System.EventArgs e)
		{
			int[] ri = gridViewOperators.GetSelectedRows();
			// int.MinValue marks no selection; the auto-filter row and new-item row are not data
			// rows and are ignored as well.
			int handle = ri.Length != 0 ? ri[0] : int.MinValue;
			if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
				handle == GridControl.NewItemRowHandle)
				return;

			// Row handles follow the grid's sort and filter, so they are mapped back to list
			// indexes before indexing ops.
			int itemHandle = gridViewOperators.GetDataSourceRowIndex(handle);
			string val = ops[itemHandle].Name;
			ReplaceFormulaSelectionWithText(val);
		}

		private void gridViewVariables_DoubleClick(object sender, System.EventArgs e)
		{
			int[] ri = gridViewVariables.GetSelectedRows();
			int handle = ri.Length != 0 ? ri[0] : int.MinValue;
			if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
				handle == GridControl.NewItemRowHandle)
				return;

			int itemHandle = gridViewVariables.GetDataSourceRowIndex(handle);
			// The inserted text is built from the operand name with the configured prefix and
			// postfix.
			string val = varsAndConsts[itemHandle].GetOperandName(varPrefix, varPostfix);
			ReplaceFormulaSelectionWithText(val);
		}

		private void gridViewVariables_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{
			if (e.IsGetData)
			{
				FormulaOperand op = varsAndConsts[e.ListSourceRowIndex];
				if (op != null)
				{
					// An operand without the column's key shows an empty string; a null operand
					// leaves the cell value unset.
					e.Value = op.AdditionalProperties.ContainsKey(e.Column.FieldName) ?
						op.AdditionalProperties[e.Column.FieldName] : string.Empty;
				}
			}
		}

		/// <summary>
		/// Returns the cursor offset for special cases:
		/// Inserting functions, constants, objects.
		/// </summary>
		/// <param name="text"></param>
		/// <returns>offset == text.length means no special case</returns>
		private int CursorOffset(string text)
		{
			// Returns where the caret goes within inserted text: "SIN()" gives 4, between the
			// brackets; "MAX(;)" skips back over ';' to the '(' and gives 4; "ABC" gives 3, the
			// end.
			int nOffset = text.Length;
			if (text.EndsWith("()"))
			{
				// function
				return nOffset - 1;
			}
			else if (nOffset > 3 && text.EndsWith(")"))
			{
				// object
				nOffset--;
				// Separators between the closing bracket and '(' are skipped, so the caret lands
				// before the first parameter slot.
				while (nOffset > 0 && text[nOffset - 1] == paramSeperator)
					nOffset--;
				if (nOffset > 0 && text[nOffset - 1] == '(')
				{
					// position the cursor inside the brackets
					return nOffset;
				}
			}
			return text.Length;
		}

		private void ReplaceFormulaSelectionWithText(string value)
		{
			// A lone "(" never gets a trailing space, so the caret stays right behind it for the
			// bracket contents.
			bool noSpaces = value.Equals("(");
			int startpos = memoEditFormula.SelectionStart;
			string head = startpos < memoEditFormula.Text.Length ?
				memoEditFormula.Text.Remove(startpos) : memoEditFormula.Text;
			int endpos = startpos + memoEditFormula.SelectionLength;
			string tail = endpos < memoEditFormula.Text.Length ?
				memoEditFormula.Text.Remove(0, endpos) : String.Empty;
			if (value.Length > 0)
			{
				char[] cs = { ' ' };
				head = head.TrimEnd(cs);
				// Equivalent to startpos = head.Length, the insertion point after the trailing
				// spaces are trimmed away.
				startpos += head.Length - startpos;
				tail = tail.TrimStart(cs);

				// A space goes before the value unless it starts the text, follows '(' or is
				// itself ')'.
				if (head.Length > 0 && !head.EndsWith("(") && !value.Equals(")"))
					value = " " + value;

				// A space goes after the value unless the rest starts with ')' or the separator,
				// or the value is "(".
				if (tail.Length > 0 &&
					!tail.StartsWith(")") && !tail.StartsWith(paramSeperator + "") && !noSpaces)
					value = value + " ";
			}
			memoEditFormula.Text = head + value + tail;
			// Example: text "x" with caret at 1 and value "y" gives " y", text "x y", offset 2 and
			// caret 3.
			int offset = CursorOffset(value);
			int newpos = startpos + offset;
			// When text fills an empty slot, such as "a" inserted into "MAX(" + ";1)", the caret
			// moves past the following separator: text "MAX(a;1)", caret 6 instead of 5.
			if (offset == value.Length &&
				(tail.Length > 0 && !noSpaces && (head.EndsWith("(") || head.EndsWith(paramSeperator + "")) &&
				(tail.StartsWith(")") || tail.StartsWith(paramSeperator + ""))))
			{
				newpos++;
			}

			memoEditFormula.Select(newpos, 0);
			memoEditFormula.Focus();
		}

		private void memoEditFormula_DragEnter(object sender, DragEventArgs e)
		{
			// Only string data is accepted; the grids' drags supply operand and operator names as
			// strings.
			if (e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = e.AllowedEffect;
				memoEditFormula.Focus();
			}
		}

		private void memoEditFormula_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string)))
			{
				string s = (string)e.Data.GetData(typeof(string));
				ReplaceFormulaSelectionWithText(s);
			}
		}

		private void gridControlOperators_MouseDown(object sender, MouseEventArgs e)
		{
			// Only single clicks record a drag origin, so double-clicks keep their insert
			// behaviour.
			if (e.Clicks == 1)
			{
				hitInfo = gridViewOperators.CalcHitInfo(new Point(e.X, e.Y));
			}
		}

		private void gridControlOperators_MouseMove(object sender, MouseEventArgs e)
		{
			if (hitInfo == null)
				return;

			if (e.Button != MouseButtons.Left)
				return;

			// Fetch the row handle from the hit coordinates
			Rectangle rect = new Rectangle(
				new Point(hitInfo.HitPoint.X - SystemInformation.DragSize.Width / 2,
				hitInfo.HitPoint.Y - SystemInformation.DragSize.Height / 2),
				SystemInformation.DragSize);
			// A drag starts once the pointer leaves the system drag rectangle centred on the
			// recorded click point.
			if (!rect.Contains(new Point(e.X, e.Y)))
			{
				if (hitInfo.InRow)
				{
					int[] ri = gridViewOperators.GetSelectedRows();
					// Unlike double-click, a drag needs exactly one selected row.
					int handle = ri.Length == 1 ? ri[0] : int.MinValue;
					if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
						handle == GridControl.NewItemRowHandle)
						return;

					int itemHandle = gridViewOperators.GetDataSourceRowIndex(handle);
					string val = ops[itemHandle].Name;
					gridControlOperators.DoDragDrop(val, DragDropEffects.Copy);
				}
			}
		}

		private void gridControlVariables_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Clicks == 1)
			{
				hitInfo = gridViewVariables.CalcHitInfo(new Point(e.X, e.Y));
			}
		}

		private void gridControlVariables_MouseMove(object sender, MouseEventArgs e)
		{
			if (hitInfo == null)
				return;

			if (e.Button != MouseButtons.Left)
				return;

			// Fetch the row handle from the hit coordinates
			Rectangle rect = new Rectangle(
				new Point(hitInfo.HitPoint.X - SystemInformation.DragSize.Width / 2,
				hitInfo.HitPoint.Y - SystemInformation.DragSize.Height / 2),
				SystemInformation.DragSize);
			if (!rect.Contains(new Point(e.X, e.Y)))
			{
				if (hitInfo.InRow)
				{
					int[] ri = gridViewVariables.GetSelectedRows();
					int handle = ri.Length == 1 ? ri[0] : int.MinValue;
					if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
						handle == GridControl.NewItemRowHandle)
						return;

					int itemHandle = gridViewVariables.GetDataSourceRowIndex(handle);
					string val = varsAndConsts[itemHandle].GetOperandName(varPrefix, varPostfix);
					gridControlVariables.DoDragDrop(val, DragDropEffects.Copy);
				}
			}
		}

		private void IPEForumlaEditor_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			ipeHelpSplitContainerControl.Collapsed = !ipeHelpSplitContainerControl.Collapsed;
			e.Cancel = true;
		}

		/// <summary>
		/// Each entry of badChars is replaced by the entry at the same index of goodChars to build
		/// a help file name.
		/// </summary>
		private readonly string[] badChars = { "/", "\\\\", ":", "*", "?", "\"", "<", ">", "|" };
		private readonly string[] goodChars = { "_2F_", "_5C_", "_3A_", "_2A_", "_3F_", "_22_", "_3C_", "_3E_", "_7C_" };
		private void SetHelpText(string name, string fallbackText)
		{
			string helpPath = HelpFilesPath;
			if (!string.IsNullOrEmpty(helpPath) &&
				System.IO.Directory.Exists(helpPath))
			{
				string hfName = name;
				// A name ending in ')' loses that bracket, trailing ';' and '(' to give the bare
				// function name, so "MAX(;)" maps to MAX.html; without a '(' the full name is used
				// again.
				if (hfName.EndsWith(")"))
				{
					hfName = hfName.Remove(hfName.Length - 1);
					while (hfName.EndsWith(";"))
						hfName = hfName.Remove(hfName.Length - 1);
					if (hfName.EndsWith("("))
						hfName = hfName.Remove(hfName.Length - 1);
					else
						hfName = name;
				}

				// The two arrays must stay the same length and in matching order.
				for (int i = 0; i < badChars.Length; i++)
					hfName = hfName.Replace(badChars[i], goodChars[i]);
				hfName += ".html";
                // A backslash is appended because the file name is joined directly onto the
                // folder.
                if (!helpPath.EndsWith("\\")) helpPath += "\\";
				if (File.Exists(helpPath + hfName))
				{
					try
					{
						ipeHelpEdit1.LoadDocument(helpPath + hfName);
						return;
					}
					catch { }
				}
			}
			// Reached when there is no help folder, no matching file, or loading the page threw.
			ipeHelpEdit1.Text = fallbackText;
		}

		private void UpdateOperatorHelpText()
		{
			int[] ri = gridViewOperators.GetSelectedRows();
			int handle = ri.Length != 0 ? ri[0] : int.MinValue;
			if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
				handle == GridControl.NewItemRowHandle)
			{
				// Without a valid data row the help pane is cleared rather than left showing a
				// stale page.
				ipeHelpEdit1.Text = string.Empty;
				return;
			}

			int itemHandle = gridViewOperators.GetDataSourceRowIndex(handle);
			string val = ops[itemHandle].Name;
			SetHelpText(val, ops[itemHandle].Description);
		}

		private void gridViewOperators_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			UpdateOperatorHelpText();
		}

		private void gridControlOperators_Enter(object sender, EventArgs e)
		{
			UpdateOperatorHelpText();
		}

		private void UpdateVariableHelpText()
		{
			int[] ri = gridViewVariables.GetSelectedRows();
			int handle = ri.Length != 0 ? ri[0] : int.MinValue;
			if (handle == int.MinValue || handle == GridControl.AutoFilterRowHandle ||
				handle == GridControl.NewItemRowHandle)
			{
				ipeHelpEdit1.Text = string.Empty;
				return;
			}

			int itemHandle = gridViewVariables.GetDataSourceRowIndex(handle);
			string val = varsAndConsts[itemHandle].Name;
			SetHelpText(val, varsAndConsts[itemHandle].Description);
		}

		private void gridViewVariables_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			UpdateVariableHelpText();
		}

		private void gridControlVariables_Enter(object sender, EventArgs e)
		{
			UpdateVariableHelpText();
		}

		private void ipeButtonPool_Click(object sender, EventArgs e)
		{
			IPESelectPoolObject ipeDialogSelectPoolObject = new IPESelectPoolObject();
			ipeDialogSelectPoolObject.Init(poolFormulas);
			ipeDialogSelectPoolObject.Icon = this.Icon;
			if (ipeDialogSelectPoolObject.ShowDialog(this) != DialogResult.OK)
				return;
			// The chosen pool formula replaces the whole text, not just the selection.
			this.memoEditFormula.Text = ipeDialogSelectPoolObject.SelectedObject.Content;
		}

		#endregion

		#region Destruction

		/// <summary>
		/// Disposes all controls.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created non-control components; the controls themselves
			// are disposed by the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEForumlaEditor));
            this.ipeHelpSplitContainerControl = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.ipeSplitContainerControl1 = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.memoEditFormula = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.ipeSplitContainerControl2 = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.gridControlVariables = new CALVETIX.Visual.Controls.IPEGrid();
            this.gridViewVariables = new CALVETIX.Visual.Controls.IPEGridView();
            this.gridColumnVariableName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVariableDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlOperators = new CALVETIX.Visual.Controls.IPEGrid();
            this.gridViewOperators = new CALVETIX.Visual.Controls.IPEGridView();
            this.gridColumnOperatorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOPeratorDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ipeHelpEdit1 = new CALVETIX.Visual.Controls.IPEHelpEdit();
            this.simpleButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeButtonPool = new CALVETIX.Visual.Controls.IPEButton();
            this.simpleButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpSplitContainerControl)).BeginInit();
            this.ipeHelpSplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerControl1)).BeginInit();
            this.ipeSplitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditFormula.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerControl2)).BeginInit();
            this.ipeSplitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeHelpSplitContainerControl
            // 
            this.ipeHelpSplitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.ipeHelpSplitContainerControl.Horizontal = false;
            resources.ApplyResources(this.ipeHelpSplitContainerControl, "ipeHelpSplitContainerControl");
            this.ipeHelpSplitContainerControl.Name = "ipeHelpSplitContainerControl";
            // 
            // ipeHelpSplitContainerControl.Panel1
            // 
            this.ipeHelpSplitContainerControl.Panel1.Controls.Add(this.ipeSplitContainerControl1);
            resources.ApplyResources(this.ipeHelpSplitContainerControl.Panel1, "ipeHelpSplitContainerControl.Panel1");
            // 
            // ipeHelpSplitContainerControl.Panel2
            // 
            this.ipeHelpSplitContainerControl.Panel2.Controls.Add(this.ipeHelpEdit1);
            resources.ApplyResources(this.ipeHelpSplitContainerControl.Panel2, "ipeHelpSplitContainerControl.Panel2");
            this.ipeHelpSplitContainerControl.SplitterPosition = 137;
            // 
            // ipeSplitContainerControl1
            // 
            resources.ApplyResources(this.ipeSplitContainerControl1, "ipeSplitContainerControl1");
            this.ipeSplitContainerControl1.Horizontal = false;
            this.ipeSplitContainerControl1.Name = "ipeSplitContainerControl1";
            // 
            // ipeSplitContainerControl1.Panel1
            // 
            this.ipeSplitContainerControl1.Panel1.Controls.Add(this.memoEditFormula);
            resources.ApplyResources(this.ipeSplitContainerControl1.Panel1, "ipeSplitContainerControl1.Panel1");
            // 
            // ipeSplitContainerControl1.Panel2
            // 
            this.ipeSplitContainerControl1.Panel2.Controls.Add(this.ipeSplitContainerControl2);
            resources.ApplyResources(this.ipeSplitContainerControl1.Panel2, "ipeSplitContainerControl1.Panel2");
            this.ipeSplitContainerControl1.SplitterPosition = 32;
            // 
            // memoEditFormula
            // 
            this.memoEditFormula.AllowDrop = true;
            resources.ApplyResources(this.memoEditFormula, "memoEditFormula");
            this.memoEditFormula.Name = "memoEditFormula";
            this.memoEditFormula.DragDrop += new System.Windows.Forms.DragEventHandler(this.memoEditFormula_DragDrop);
            this.memoEditFormula.DragEnter += new System.Windows.Forms.DragEventHandler(this.memoEditFormula_DragEnter);
            // 
            // ipeSplitContainerControl2
            // 
            resources.ApplyResources(this.ipeSplitContainerControl2, "ipeSplitContainerControl2");
            this.ipeSplitContainerControl2.Name = "ipeSplitContainerControl2";
            // 
            // ipeSplitContainerControl2.Panel1
            // 
            this.ipeSplitContainerControl2.Panel1.Controls.Add(this.gridControlVariables);
            resources.ApplyResources(this.ipeSplitContainerControl2.Panel1, "ipeSplitContainerControl2.Panel1");
            // 
            // ipeSplitContainerControl2.Panel2
            // 
            this.ipeSplitContainerControl2.Panel2.Controls.Add(this.gridControlOperators);
            resources.ApplyResources(this.ipeSplitContainerControl2.Panel2, "ipeSplitContainerControl2.Panel2");
            this.ipeSplitContainerControl2.SplitterPosition = 387;
            // 
            // gridControlVariables
            // 
            resources.ApplyResources(this.gridControlVariables, "gridControlVariables");
            this.gridControlVariables.MainView = this.gridViewVariables;
            this.gridControlVariables.Name = "gridControlVariables";
            this.gridControlVariables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVariables});
            this.gridControlVariables.Enter += new System.EventHandler(this.gridControlVariables_Enter);
            this.gridControlVariables.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControlVariables_MouseDown);
            this.gridControlVariables.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridControlVariables_MouseMove);
            // 
            // gridViewVariables
            // 
            this.gridViewVariables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnVariableName,
            this.gridColumnVariableDescription});
            this.gridViewVariables.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.gridViewVariables.GridControl = this.gridControlVariables;
            this.gridViewVariables.Name = "gridViewVariables";
            this.gridViewVariables.OptionsBehavior.FocusLeaveOnTab = true;
            this.gridViewVariables.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.gridViewVariables.OptionsView.ShowAutoFilterRow = true;
            this.gridViewVariables.OptionsView.UserCanHideRowNumbers = false;
            this.gridViewVariables.DoubleClick += new System.EventHandler(this.gridViewVariables_DoubleClick);
            this.gridViewVariables.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewVariables_FocusedRowChanged);
            this.gridViewVariables.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewVariables_CustomUnboundColumnData);
            // 
            // gridColumnVariableName
            // 
            resources.ApplyResources(this.gridColumnVariableName, "gridColumnVariableName");
            this.gridColumnVariableName.FieldName = "Name";
            this.gridColumnVariableName.Name = "gridColumnVariableName";
            this.gridColumnVariableName.OptionsColumn.AllowEdit = false;
            this.gridColumnVariableName.OptionsColumn.AllowMove = false;
            this.gridColumnVariableName.OptionsColumn.AllowShowHide = false;
            this.gridColumnVariableName.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnVariableDescription
            // 
            resources.ApplyResources(this.gridColumnVariableDescription, "gridColumnVariableDescription");
            this.gridColumnVariableDescription.FieldName = "Description";
            this.gridColumnVariableDescription.Name = "gridColumnVariableDescription";
            this.gridColumnVariableDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnVariableDescription.OptionsColumn.AllowFocus = false;
            this.gridColumnVariableDescription.OptionsColumn.ReadOnly = true;
            this.gridColumnVariableDescription.OptionsColumn.TabStop = false;
            // 
            // gridControlOperators
            // 
            resources.ApplyResources(this.gridControlOperators, "gridControlOperators");
            this.gridControlOperators.MainView = this.gridViewOperators;
            this.gridControlOperators.Name = "gridControlOperators";
            this.gridControlOperators.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewOperators});
            this.gridControlOperators.Enter += new System.EventHandler(this.gridControlOperators_Enter);
            this.gridControlOperators.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControlOperators_MouseDown);
            this.gridControlOperators.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridControlOperators_MouseMove);
            // 
            // gridViewOperators
            // 
            this.gridViewOperators.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnOperatorName,
            this.gridColumnOPeratorDescription});
            this.gridViewOperators.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.gridViewOperators.GridControl = this.gridControlOperators;
            this.gridViewOperators.Name = "gridViewOperators";
            this.gridViewOperators.OptionsBehavior.FocusLeaveOnTab = true;
            this.gridViewOperators.OptionsView.ColumnAutoWidth = true;
            this.gridViewOperators.OptionsView.ShowAutoFilterRow = true;
            this.gridViewOperators.OptionsView.UserCanHideRowNumbers = false;
            this.gridViewOperators.DoubleClick += new System.EventHandler(this.gridViewOperators_DoubleClick);
            this.gridViewOperators.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewOperators_FocusedRowChanged);
            // 
            // gridColumnOperatorName
            // 
            resources.ApplyResources(this.gridColumnOperatorName, "gridColumnOperatorName");
            this.gridColumnOperatorName.FieldName = "Name";
            this.gridColumnOperatorName.Name = "gridColumnOperatorName";
            this.gridColumnOperatorName.OptionsColumn.AllowEdit = false;
            this.gridColumnOperatorName.OptionsColumn.AllowMove = false;
            this.gridColumnOperatorName.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnOPeratorDescription
            // 
            resources.ApplyResources(this.gridColumnOPeratorDescription, "gridColumnOPeratorDescription");
            this.gridColumnOPeratorDescription.FieldName = "Description";
            this.gridColumnOPeratorDescription.Name = "gridColumnOPeratorDescription";
            this.gridColumnOPeratorDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnOPeratorDescription.OptionsColumn.AllowFocus = false;
            this.gridColumnOPeratorDescription.OptionsColumn.ReadOnly = true;
            this.gridColumnOPeratorDescription.OptionsColumn.TabStop = false;
            // 
            // ipeHelpEdit1
            // 
            this.ipeHelpEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.ipeHelpEdit1, "ipeHelpEdit1");
            this.ipeHelpEdit1.Name = "ipeHelpEdit1";
            this.ipeHelpEdit1.ShowCaption = false;
            this.ipeHelpEdit1.VerticalScrollbarVisibility = true;
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeHelpSplitContainerControl);
            this.ipeLayout1.Controls.Add(this.ipeButtonPool);
            this.ipeLayout1.Controls.Add(this.simpleButtonCancel);
            this.ipeLayout1.Controls.Add(this.simpleButtonOK);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-933, 160, 412, 665);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonPool
            // 
            resources.ApplyResources(this.ipeButtonPool, "ipeButtonPool");
            this.ipeButtonPool.Name = "ipeButtonPool";
            this.ipeButtonPool.StyleController = this.ipeLayout1;
            this.ipeButtonPool.Click += new System.EventHandler(this.ipeButtonPool_Click);
            // 
            // simpleButtonOK
            // 
            resources.ApplyResources(this.simpleButtonOK, "simpleButtonOK");
            this.simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.StyleController = this.ipeLayout1;
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor")));
            this.layoutControlGroup1.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(778, 212);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeHelpSplitContainerControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(778, 186);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeButtonPool;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 186);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(82, 186);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(532, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.simpleButtonOK;
            this.layoutControlItem4.Location = new System.Drawing.Point(614, 186);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.simpleButtonCancel;
            this.layoutControlItem5.Location = new System.Drawing.Point(696, 186);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // IPEForumlaEditor
            // 
            this.AcceptButton = this.simpleButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPEForumlaEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.IPEForumlaEditor_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IPEForumlaEditor_FormClosing);
            this.Shown += new System.EventHandler(this.FormulaEditorDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpSplitContainerControl)).EndInit();
            this.ipeHelpSplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerControl1)).EndInit();
            this.ipeSplitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditFormula.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerControl2)).EndInit();
            this.ipeSplitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
