/*
 * A modal selection dialog shows a caller's object list in a DevExpress grid and lets the user
 * pick up to a maximum number of objects. Picking works by ticking an unbound Boolean "Selection"
 * column or, when that column is hidden, by selecting grid rows. Init, which InitSingle and
 * InitWithSpecialReference both call, builds the columns, reads window size, selection-column
 * position and line-number option from SelectionDialog.xml, and restores a saved grid layout.
 * objectSelectionList holds one tick per object by data-source index and is shared by the
 * unbound-data handler, the check-edit handlers, DoubleClick and GetSelectedObjects. DoOk counts
 * the selection, refuses counts over the maximum, and saves settings and layout; FormClosing then
 * applies both count limits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Visual.Types;
using DevExpress.XtraLayout.Utils;

namespace CALVETIX.Visual.Dialogs
{
	public class FormSelection : IPEForm
	{
		private System.Collections.IList objectList;
		/// <summary>
		/// One flag per object, indexed like objectList; an array passed to Init is assigned by
		/// reference, so ticks also change the caller's array.
		/// </summary>
		private bool[] objectSelectionList;
		private int maxSelectedCount;
		public bool NoOkOnDoubleClick { get; set; }
		private int minSelectedCount = 1;
		/// <summary>
		/// Last count from UpdateSelectionInfo or DoOk; CustomUnboundColumnData and FormClosing
		/// decide on this stored value.
		/// </summary>
		private int selectedCount;
		/// <summary>
		/// Row handle of the preselected object from InitSingle, -1 when none; Shown scrolls it
		/// into view.
		/// </summary>
		private int selectedRowHandle;
		/// <summary>
		/// Selection-column position read from settings; -1 keeps the column hidden, which switches
		/// the dialog to row selection.
		/// </summary>
		private int columnSelectionIndex = -1;
		private DevExpress.XtraGrid.Columns.GridColumn ipeColumnSelection;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditSelection;

		/// <summary>
		/// Data-source index of the single ticked row in InitSingle mode, -1 when nothing is
		/// ticked.
		/// </summary>
		private int previousIndex = -1;
		private string layoutFile;
		/// <summary>
		/// Lets OnLayout derive minDlgSize once per Init.
		/// </summary>
		private bool initialLayoutDone;
		private Size perferredDlgSize = new Size(800, 500);
		private Size minDlgSize = new Size(300, 200);

		public FormSelection()
		{
			InitializeComponent();

			// Keeps the form invisible until FormSelection_Shown has applied its final size and
			// sets Opacity back to 1.
			Opacity = 0;
		}

		/// <summary>
		/// Must run before the dialog is shown; initialObjectSelectionList needs at least
		/// list.Count entries because it is indexed by data-source row.
		/// </summary>
		public void Init(System.Collections.IList list, int maxCount, GridColumnCollection columns, string layoutFileName,
						 bool[] initialObjectSelectionList = null, int minCount = 1)
		{
			objectList = list;
			if (initialObjectSelectionList == null)
			{
				objectSelectionList = new bool[list.Count];
			}
			else
			{
				objectSelectionList = initialObjectSelectionList;
			}

			maxSelectedCount = maxCount;
			minSelectedCount = minCount;
			selectedRowHandle = -1;

			if (columns != null)
			{

				// Kolumne zum GridViewObjects hinzufuegen
				ipeGridViewObjects.OptionsView.ColumnAutoWidth = false;		// muss abgeschaltet werden, um die Column-Breiten direkt vorgeben zu koennen!!!
				ipeGridViewObjects.Columns.Clear();

				// Adds columns in display order: for each target index i the first column with
				// VisibleIndex i is copied, e.g. VisibleIndex values 2, 0, -1 add the second
				// column, then the first, and never the third.
				for (int i = 0; i < columns.Count; i++)
				{
					foreach (GridColumn column in columns)
					{
						if (column.VisibleIndex != i)
							continue;

						// Copies are read-only, so the selection column added below is the only
						// editable cell.
						GridColumn gridColumn = ipeGridViewObjects.Columns.AddField(column.FieldName);
						gridColumn.Name = column.Name;
						gridColumn.Caption = column.Caption;
						gridColumn.ToolTip = column.ToolTip;
						gridColumn.UnboundType = column.UnboundType;
						gridColumn.VisibleIndex = column.VisibleIndex;
						gridColumn.Width = column.Width;
						gridColumn.SortMode = column.SortMode;
						gridColumn.Tag = column.Tag;
						gridColumn.OptionsColumn.AllowEdit = false;
						gridColumn.OptionsColumn.AllowMove = false;
						gridColumn.OptionsColumn.AllowShowHide = false;

						if (column.ColumnEdit != null)
						{
							// Only this editor type is carried over, as a fresh instance; with
							// DisplayText filtering the auto filter row matches the text shown in
							// the chosen numeric base.
							if (column.ColumnEdit is IPERepositoryItemBinDecHexOctEdit)
							{
								IPERepositoryItemBinDecHexOctEdit editor = new IPERepositoryItemBinDecHexOctEdit();
								editor.SupportsOctal = false;
								editor.ValidateOnEnterKey = true;
								editor.NumericBase = ((IPERepositoryItemBinDecHexOctEdit)column.ColumnEdit).NumericBase;

								gridColumn.ColumnEdit = editor;
								gridColumn.FilterMode = ColumnFilterMode.DisplayText;
							}
						}

						IPEGridColumn ipeColumnSource = column as IPEGridColumn;
						// The extra properties are copied only when both the source column and the
						// created column are IPEGridColumn instances.
						IPEGridColumn ipeColumnDestination = gridColumn as IPEGridColumn;

						if (ipeColumnSource != null && ipeColumnDestination != null)
						{
							ipeColumnDestination.IgnoreCaptionOnBestFit = ipeColumnSource.IgnoreCaptionOnBestFit;
							ipeColumnDestination.SupportCSVFileFilter = ipeColumnSource.SupportCSVFileFilter;
							ipeColumnDestination.OptionsColumn.SortValuesByPhysicalUnit = ipeColumnSource.OptionsColumn.SortValuesByPhysicalUnit;
						}

						// Stops after the first match, so columns sharing a VisibleIndex add only
						// one.
						break;
					}					
				}
			}
							
			// Unbound, so every value is read and written through
			// ipeGridViewObjects_CustomUnboundColumnData.
			ipeColumnSelection = ipeGridViewObjects.Columns.AddField("Selection");
			ipeColumnSelection.Name = "ipeColumnSelection";
			ipeColumnSelection.Caption = Resources.SELECTION;
			ipeColumnSelection.ToolTip = Resources.SELECTION_TOOLTIP;
			ipeColumnSelection.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;

			int columnPosition = -1;

			string userSettingsDir = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			// The file name is appended directly to the returned directory string.
			string selectionDlgSettingsFile = userSettingsDir + "SelectionDialog.xml";

			bool showLineNumbers = false;

			if (File.Exists(selectionDlgSettingsFile))
			{
				try
				{
					// CommonSettings laden
					CommonSettings settings = new CommonSettings();
					settings.Load(selectionDlgSettingsFile);

					// Missing entries fall back to -1 (hidden column), the current client size and
					// no line numbers.
					columnSelectionIndex = settings.GetIntEntry("SelectionColumn", "columnIndex", -1);

					Size dim = new Size(ClientSize.Width, ClientSize.Height);
					this.perferredDlgSize.Width = settings.GetIntEntry("Window", "sizeX", dim.Width);
					this.perferredDlgSize.Height = settings.GetIntEntry("Window", "sizeY", dim.Height);

					showLineNumbers = settings.GetBoolEntry("Grid", "lineNumbers", false);
				}
				catch (Exception)
				{
					// A failed load resets only the size; entries read before the failure keep
					// their values.
					perferredDlgSize = new Size(ClientSize.Width, ClientSize.Height);
				}
			}
			else
				perferredDlgSize = new Size(ClientSize.Width, ClientSize.Height);


			if (!string.IsNullOrEmpty(layoutFileName))
			{
				layoutFile = userSettingsDir + layoutFileName;
				if (File.Exists(layoutFile))
				{
					try
					{
						// Layout errors are ignored; the selection-column visibility set below
						// overrides whatever the restored layout held.
						ipeGridViewObjects.RestoreLayoutFromXml(layoutFile);
					}
					catch (Exception)
					{
					}
				}
			}

			if (initialObjectSelectionList != null)
			{
				// Es gibt ein vorgewaehltes Item
				columnPosition = 1;		// dann soll unbedingt das SelectionColumn angezeigt werden!
				ipeColumnSelection.OptionsColumn.AllowMove = false;
				ipeColumnSelection.OptionsColumn.AllowShowHide = false;
			}
			else
				columnPosition = columnSelectionIndex;

			ipeGridViewObjects.OptionsView.ShowRowNumbersInIndicatorColumn = showLineNumbers;
			ipeColumnSelection.Visible = (columnPosition >= 0);
			ipeColumnSelection.VisibleIndex = columnPosition;
			ipeColumnSelection.MinWidth = 75;
			ipeColumnSelection.MaxWidth = 75;
			// MultiSelect also decides, in CustomUnboundColumnData, whether more than one tick may
			// be written.
			ipeGridViewObjects.OptionsSelection.MultiSelect = (maxCount > 1);
			ipeGridObjects.DataSource = objectList;
			
			// Placeholder counts stay until FormSelection_Shown or a selection change writes the
			// real numbers.
			ipeLabelSelectionInfo.Text = string.Format(Resources.X_OF_Y, 99999, 99999);
			layoutControlItemSelectionInfo.Visibility = (maxCount > 1) ? LayoutVisibility.Always : LayoutVisibility.Never;

			Opacity = 0;
			// Resetting the flag makes the next OnLayout recompute minDlgSize for the new content.
			initialLayoutDone = false;
		}

		/// <summary>
		/// On the first layout with a handle, button sizes are frozen and the minimal client size
		/// is derived from the layout items.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			if (!initialLayoutDone && IsHandleCreated)
			{
				try
				{
					// Minimale Dialoggroesse ermitteln
					ipeButtonOk.MinimumSize = ipeButtonOk.Size;
					ipeButtonOk.MaximumSize = ipeButtonOk.Size;

					ipeButtonCancel.MinimumSize = ipeButtonCancel.Size;
					ipeButtonCancel.MaximumSize = ipeButtonCancel.Size;

					layoutControlItemOK.MaxSize = layoutControlItemOK.Size;
					layoutControlItemCancel.MaxSize = layoutControlItemCancel.Size;

					// Example: item minimum widths of 85, 85, 20 and a visible info label of 95
					// sum to 285, which is raised to the floor of 300.
					int minWidth = Math.Max(layoutControlItemOK.MinSize.Width +
											layoutControlItemCancel.MinSize.Width +
											emptySpaceItem1.MinSize.Width +
											((layoutControlItemSelectionInfo.Visibility == LayoutVisibility.Always) ? layoutControlItemSelectionInfo.MinSize.Width : 0), 300);
					int minHeight = layoutControlItemGrid.MinSize.Height + layoutControlItemOK.MinSize.Height;

					minDlgSize = new Size(minWidth, minHeight);
				}
				finally
				{
					// Set in finally, so a failure is not retried on every later layout pass.
					initialLayoutDone = true;
				}
			}
		}
			
		/// <summary>
		/// Hides only the first column whose FieldName matches with a case-sensitive comparison;
		/// does nothing when none matches.
		/// </summary>
		public void HideColumn(string fieldName)
		{
			foreach (GridColumn gridColumn in ipeGridViewObjects.Columns)
			{
				if (string.Compare(gridColumn.FieldName, fieldName) == 0)
				{
					gridColumn.Visible = false;
					break;
				}
			}
		}

		/// <summary>
		/// Passes null columns to Init, so the designer's Name, Comment and Reference columns stay,
		/// with Reference bound to the given field.
		/// </summary>
		public void InitWithSpecialReference(System.Collections.IList list, int maxCount, 
							 string layoutFileName, string referenceColumnFieldName, string columnCaption = null)
		{
			// Initialisierung bei der explizit die Reference-Spalte gesetzt werden kann
			ipeGridColumnReference.FieldName = referenceColumnFieldName;
			if (!string.IsNullOrEmpty(columnCaption))
				ipeGridColumnReference.Caption = columnCaption;

			this.Init(list, maxCount, null, layoutFileName);
		}

		/// <summary>
		/// Maximum is fixed at 1; the selection column gets a check editor whose handlers keep at
		/// most one tick.
		/// </summary>
		public void InitSingle(System.Collections.IList list, object selectedNode, GridColumnCollection columns, string layoutFileName, int minCount = 1)
		{
			this.Init(list, 1, columns, layoutFileName, minCount: minCount);

			// Use a CheckEdit instead of a RadioEdit because the behavior for null value is wrong
			checkEditSelection = new RepositoryItemCheckEdit();
			checkEditSelection.Validating += checkEditSelection_Validating;
			checkEditSelection.CheckedChanged += checkEditSelection_CheckedChanged;

			ipeColumnSelection.ColumnEdit = checkEditSelection;

			if (selectedNode != null)
			{
				// A selectedNode not found in the list leaves previousIndex at -1 and nothing
				// preselected.
				previousIndex = list.IndexOf(selectedNode);
				if (previousIndex >= 0)
				{
					objectSelectionList[previousIndex] = true;
					// IndexOf gives a data-source index; the grid needs a row handle, which can
					// differ once the view is sorted.
					selectedRowHandle = ipeGridViewObjects.GetRowHandle(previousIndex);
					ipeGridViewObjects.FocusedRowHandle = selectedRowHandle;
				}
			}
		}

		/// <summary>
		/// The argument is used directly as a row handle; negative values are ignored.
		/// </summary>
		public void SetFocusedRowHandle(int index)
		{
			if(index<0)
				return;

			ipeGridViewObjects.FocusedRowHandle = index;
		}

		private void FormSelection_Shown(object sender, EventArgs e)
		{
			// Setting the minimal client size first lets MinimumSize capture it including borders;
			// then each dimension takes the larger value, e.g. preferred 250x150 with minimum
			// 300x200 gives 300x200.
			ClientSize = minDlgSize;
			MinimumSize = Size;
			ClientSize = new Size(Math.Max(perferredDlgSize.Width, minDlgSize.Width), 
								  Math.Max(perferredDlgSize.Height, minDlgSize.Height));

			if (selectedRowHandle >= 0)
			{
				ipeGridViewObjects.MakeRowVisible(selectedRowHandle, false);
			}

			if (layoutControlItemSelectionInfo.Visibility == LayoutVisibility.Always)
				UpdateSelectionInfo(ipeColumnSelection.Visible);
			Opacity = 1;
		}

		/// <summary>
		/// Getting: the selection column reads the flag array, other unbound columns ask
		/// ISelectionObject.GetDisplayValue and stay empty for other object types.
		/// </summary>
		private void ipeGridViewObjects_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if (e.IsGetData)
			{
				if (e.Column == ipeColumnSelection)
				{
					e.Value = objectSelectionList[e.ListSourceRowIndex];
				}
				else
				{
					ISelectionObject selectionObject = objectList[e.ListSourceRowIndex] as ISelectionObject;
					if (selectionObject == null)
						return;

					e.Value = selectionObject.GetDisplayValue(e.Column.FieldName);
				}
			}
			else
			{
				// nur bei Konsistenz updaten!
				if (e.Column == ipeColumnSelection &&
					(!((ipeGridViewObjects.OptionsSelection.MultiSelect == false) && ((bool)e.Value == true) && objectSelectionList.Length != 1) ||
					 (selectedCount == 0)))
				{
					// Written when multi-select is on, the value is false, the list holds one
					// object, or nothing is selected yet; in single mode with one tick already
					// counted, a second tick is dropped.
					objectSelectionList[e.ListSourceRowIndex] = (bool)e.Value;
					UpdateSelectionInfo(true);
				}
			}
		}

		private void checkEditSelection_Validating(object sender, CancelEventArgs e)
		{
			int rowIndex = ipeGridViewObjects.GetDataSourceRowIndex(ipeGridViewObjects.FocusedRowHandle);
			// A negative index means the focused row has no data object, such as the empty row at
			// the end.
			if (rowIndex < 0)
			{
				// Leere Zeile am Ende!
				return;
			}

			e.Cancel = !(bool)checkEditSelection.ValueChecked;
		}

		/// <summary>
		/// With one row ticked, ticking another clears the old flag; ticking the same row again
		/// keeps it, and only minSelectedCount 0 lets the editor's Checked state clear it.
		/// </summary>
		private void checkEditSelection_CheckedChanged(object sender, EventArgs e)
		{
			int rowIndex = ipeGridViewObjects.GetDataSourceRowIndex(ipeGridViewObjects.FocusedRowHandle);
			if (rowIndex < 0)
			{
				// Leere Zeile am Ende!
				return;
			}

			bool valueChecked = (bool)checkEditSelection.ValueChecked;

			if (previousIndex == rowIndex)
			{
				if (minSelectedCount == 0 && sender is CheckEdit)	// Permit to check/uncheck the only one selected item
				{
					objectSelectionList[previousIndex] = ((CheckEdit)sender).Checked;
				}
				else
					// Activierung wird wieder zurueckgestellt
					objectSelectionList[previousIndex] = valueChecked;
			}
			else if (valueChecked)
			{
				if (previousIndex >= 0)
				{
					objectSelectionList[previousIndex] = false;
					// The old flag changed in the array, not through the grid, so its cell must be
					// redrawn explicitly.
					ipeGridViewObjects.RefreshRowCell(ipeGridViewObjects.GetRowHandle(previousIndex), ipeColumnSelection);
				}

				previousIndex = rowIndex;
				objectSelectionList[previousIndex] = valueChecked;
			}
		}

		/// <summary>
		/// Without a visible selection column the row selection is the selection, so the count
		/// follows it.
		/// </summary>
		private void ipeGridViewObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if(!ipeColumnSelection.Visible)
				UpdateSelectionInfo(false);
		}

		/// <summary>
		/// Counts ticks or grid-selected rows and stores the result in selectedCount, which closing
		/// checks rely on.
		/// </summary>
		private void UpdateSelectionInfo(bool useSelectionColumn)
		{
			if (useSelectionColumn)
			{
				selectedCount = 0;
				foreach (bool t in objectSelectionList)
				{
					if (t)
						selectedCount++;
				}
			}
			else
			{
				selectedCount = ipeGridViewObjects.SelectedRowsCount;
			}

			ipeLabelSelectionInfo.Text = string.Format(Resources.X_OF_Y, selectedCount, objectList.Count);
		}

		/// <summary>
		/// Returns a new ArrayList, empty rather than null; ticks come in list order, selected rows
		/// in handle order.
		/// </summary>
		public System.Collections.IList GetSelectedObjects()
		{
			System.Collections.IList selectedObjects = new System.Collections.ArrayList();			

			if (ipeColumnSelection.Visible)
			{
				for (int i = 0; i < objectList.Count; i++)
				{
					if (objectSelectionList[i])
						selectedObjects.Add(objectList[i]);
				}

				// Check for predefined selection
				if (selectedObjects.Count == 0 && maxSelectedCount == 1 && minSelectedCount > 0)
				{
					// With no tick in single, mandatory mode the focused row counts as the choice.
					int rowIndex = ipeGridViewObjects.GetDataSourceRowIndex(ipeGridViewObjects.FocusedRowHandle);
					if (rowIndex >= 0 && rowIndex < objectList.Count)
					{
						selectedObjects.Add(objectList[rowIndex]);
					}
				}
			}
			else
			{
				int[] rows = ipeGridViewObjects.GetSelectedRows();
				if (rows.Length == 0) return selectedObjects;

				foreach (int handle in rows)
				{
					int rowIndex = ipeGridViewObjects.GetDataSourceRowIndex(handle);
					// Handles of rows without data objects, such as the auto filter row, give no
					// valid index and are skipped.
					if (rowIndex < 0 || rowIndex >= objectList.Count)
						continue;

					var selectedObject = objectList[rowIndex];
					selectedObjects.Add(selectedObject);
				}
			}

			return selectedObjects;
		}

		private void ipeGridViewObjects_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			// Unterdrückung der Meldung
			// "Explicit line test failed"
			e.ExceptionMode = ExceptionMode.Ignore;
		}

		private void FormSelection_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The OK button closes through its DialogResult after DoOk ran, so this check uses the
			// count DoOk just stored.
			if (DialogResult == DialogResult.OK &&
				selectedCount > maxSelectedCount)
				e.Cancel = true;

			// Too few selections do not keep the dialog open; the result becomes Cancel instead.
			if (selectedCount < minSelectedCount)
				DialogResult = DialogResult.Cancel;
		}

		private void ipeGridViewObjects_DoubleClick(object sender, EventArgs e)
		{
			if (NoOkOnDoubleClick)
				return;
						
			if (ipeColumnSelection.Visible)
			{
				int rowIndex = ipeGridViewObjects.GetDataSourceRowIndex(ipeGridViewObjects.FocusedRowHandle);
				if (maxSelectedCount == 1 && rowIndex >= 0 && rowIndex < objectList.Count)
				{
					// Alle deselektieren
					for (int i = 0; i < objectList.Count; i++)
					{
						objectSelectionList[i] = false;
					}
				}

				if (rowIndex >= 0 && rowIndex < objectList.Count)
				{
					objectSelectionList[rowIndex] = true;
				}
			}
					
			// Closes only if DoOk accepts the count; with a hidden selection column the current
			// row selection is used.
			if (DoOk())
			{
				// Dialog erst jetzt beenden
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void ipeButtonOk_Click(object sender, EventArgs e)
		{
			// The return value is not needed here; FormClosing enforces the limit.
			DoOk();
		}

		/// <summary>
		/// Counts the selection, shows a message and returns false above the maximum; otherwise
		/// saves settings and layout, ignoring write errors, and returns true even below the
		/// minimum.
		/// </summary>
		private bool DoOk()
		{
			if (ipeColumnSelection.Visible)
			{
				selectedCount = 0;
				foreach (bool t in objectSelectionList)
				{
					if (t)
						selectedCount++;
				}
			}
			else
				selectedCount = ipeGridViewObjects.GetSelectedRows().Length;

			if (selectedCount > maxSelectedCount)
			{
				string message = String.Format(Resources.MAX_COUNT_EXCEEDED, selectedCount, maxSelectedCount);
				IPEMessageBox.Show(message, ApplicationSettings.ApplicationName, MessageBoxButtons.OK);
				return false;
			}

			string userSettingsDir = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			string selectionDlgSettingsFile = userSettingsDir + "SelectionDialog.xml";

			// CommonSettings speichern
			try
			{
				CommonSettings settings = new CommonSettings();

				settings.MakeEntry("Window", "sizeX", ClientSize.Width.ToString());
				settings.MakeEntry("Window", "sizeY", ClientSize.Height.ToString());
						
				// Only a user-movable column has its current position saved; a locked one keeps
				// the loaded value.
				if (ipeColumnSelection.OptionsColumn.AllowShowHide)
					settings.MakeEntry("SelectionColumn", "columnIndex", ipeColumnSelection.VisibleIndex);
				else
					settings.MakeEntry("SelectionColumn", "columnIndex", columnSelectionIndex);
						
				settings.MakeEntry("Grid", "lineNumbers", ipeGridViewObjects.OptionsView.ShowRowNumbersInIndicatorColumn);

				settings.Save(selectionDlgSettingsFile, ApplicationSettings.ProductVersionBuild);
			}
			catch (Exception)
			{
			}

			if (!string.IsNullOrEmpty(layoutFile))
			{
				try
				{
					ipeGridViewObjects.SaveLayoutToXml(layoutFile);
				}
				catch (Exception)
				{
				}
			}

			return true;
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: Init with non-null columns clears the three default columns defined
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelection));
			this.ipeGridObjects = new IPEGrid();
			this.ipeGridViewObjects = new IPEGridView();
			this.gridColumnName = new IPEGridColumn();
			this.ipeGridColumnComment = new IPEGridColumn();
			this.ipeGridColumnReference = new IPEGridColumn();
			this.ipeButtonOk = new IPEButton();
			this.ipeButtonCancel = new IPEButton();
			this.ipeLabelSelectionInfo = new IPELabel();
			this.ipeLayout1 = new IPELayout();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutControlItemGrid = new LayoutControlItem();
			this.layoutControlItemOK = new LayoutControlItem();
			this.layoutControlItemCancel = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.layoutControlItemSelectionInfo = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridObjects)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewObjects)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectionInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeGridObjects
			// 
			resources.ApplyResources(this.ipeGridObjects, "ipeGridObjects");
			this.ipeGridObjects.MainView = this.ipeGridViewObjects;
			this.ipeGridObjects.Name = "ipeGridObjects";
			this.ipeGridObjects.ViewCollection.AddRange(new BaseView[] {
				this.ipeGridViewObjects});
			// 
			// ipeGridViewObjects
			// 
			this.ipeGridViewObjects.Columns.AddRange(new GridColumn[] {
				this.gridColumnName,
				this.ipeGridColumnComment,
				this.ipeGridColumnReference});
			this.ipeGridViewObjects.CustomizationFormBounds = new Rectangle(0, 0, 0, 0);
			this.ipeGridViewObjects.GridControl = this.ipeGridObjects;
			this.ipeGridViewObjects.Name = "ipeGridViewObjects";
			this.ipeGridViewObjects.OptionsBehavior.SortValuesRecognizingNumbers = true;
			this.ipeGridViewObjects.OptionsFilter.SupportCSVFileFilter = true;
			this.ipeGridViewObjects.OptionsSelection.MultiSelect = true;
			this.ipeGridViewObjects.OptionsSelection.UseIndicatorForSelection = true;
			this.ipeGridViewObjects.OptionsView.ColumnAutoWidth = true;
			this.ipeGridViewObjects.OptionsView.ShowAutoFilterRow = true;
			this.ipeGridViewObjects.OptionsView.ShowIndicator = true;
			this.ipeGridViewObjects.DoubleClick += new System.EventHandler(this.ipeGridViewObjects_DoubleClick);
			this.ipeGridViewObjects.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.ipeGridViewObjects_SelectionChanged);
			this.ipeGridViewObjects.InvalidRowException += new InvalidRowExceptionEventHandler(this.ipeGridViewObjects_InvalidRowException);
			this.ipeGridViewObjects.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.ipeGridViewObjects_CustomUnboundColumnData);
			// 
			// gridColumnName
			// 
			resources.ApplyResources(this.gridColumnName, "gridColumnName");
			this.gridColumnName.FieldName = "Name";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnName.OptionsColumn.AllowMove = false;
			this.gridColumnName.OptionsColumn.AllowShowHide = false;
			this.gridColumnName.SortMode = ColumnSortMode.Custom;
			// 
			// ipeGridColumnComment
			// 
			resources.ApplyResources(this.ipeGridColumnComment, "ipeGridColumnComment");
			this.ipeGridColumnComment.FieldName = "Comment";
			this.ipeGridColumnComment.Name = "ipeGridColumnComment";
			this.ipeGridColumnComment.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnComment.OptionsColumn.AllowMove = false;
			this.ipeGridColumnComment.OptionsColumn.AllowShowHide = false;
			this.ipeGridColumnComment.SortMode = ColumnSortMode.Custom;
			// 
			// ipeGridColumnReference
			// 
			resources.ApplyResources(this.ipeGridColumnReference, "ipeGridColumnReference");
			this.ipeGridColumnReference.FieldName = "Reference";
			this.ipeGridColumnReference.Name = "ipeGridColumnReference";
			this.ipeGridColumnReference.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnReference.OptionsColumn.AllowMove = false;
			this.ipeGridColumnReference.OptionsColumn.AllowShowHide = false;
			this.ipeGridColumnReference.SortMode = ColumnSortMode.Custom;
			// 
			// ipeButtonOk
			// 
			this.ipeButtonOk.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
			this.ipeButtonOk.Name = "ipeButtonOk";
			this.ipeButtonOk.StyleController = this.ipeLayout1;
			this.ipeButtonOk.Click += new System.EventHandler(this.ipeButtonOk_Click);
			// 
			// ipeButtonCancel
			// 
			this.ipeButtonCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.ipeLayout1;
			// 
			// ipeLabelSelectionInfo
			// 
			resources.ApplyResources(this.ipeLabelSelectionInfo, "ipeLabelSelectionInfo");
			this.ipeLabelSelectionInfo.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
			this.ipeLabelSelectionInfo.Name = "ipeLabelSelectionInfo";
			this.ipeLabelSelectionInfo.StyleController = this.ipeLayout1;
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.AllowCustomization = false;
			this.ipeLayout1.Controls.Add(this.ipeButtonOk);
			this.ipeLayout1.Controls.Add(this.ipeLabelSelectionInfo);
			this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
			this.ipeLayout1.Controls.Add(this.ipeGridObjects);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-1009, 163, 445, 545);
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ((Color)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor")));
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ((Font)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font")));
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = HorzAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = VertAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Near;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Center;
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				this.layoutControlItemGrid,
				this.layoutControlItemOK,
				this.layoutControlItemCancel,
				this.emptySpaceItem1,
				this.layoutControlItemSelectionInfo});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(786, 460);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemGrid
			// 
			this.layoutControlItemGrid.Control = this.ipeGridObjects;
			this.layoutControlItemGrid.Location = new Point(0, 0);
			this.layoutControlItemGrid.Name = "layoutControlItemGrid";
			this.layoutControlItemGrid.Size = new Size(786, 428);
			this.layoutControlItemGrid.TextSize = new Size(0, 0);
			this.layoutControlItemGrid.TextVisible = false;
			// 
			// layoutControlItemOK
			// 
			this.layoutControlItemOK.Control = this.ipeButtonOk;
			this.layoutControlItemOK.Location = new Point(616, 428);
			this.layoutControlItemOK.Name = "layoutControlItemOK";
			this.layoutControlItemOK.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 5, 8, 2);
			this.layoutControlItemOK.Size = new Size(85, 32);
			this.layoutControlItemOK.TextSize = new Size(0, 0);
			this.layoutControlItemOK.TextVisible = false;
			// 
			// layoutControlItemCancel
			// 
			this.layoutControlItemCancel.Control = this.ipeButtonCancel;
			this.layoutControlItemCancel.Location = new Point(701, 428);
			this.layoutControlItemCancel.Name = "layoutControlItemCancel";
			this.layoutControlItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 8, 2);
			this.layoutControlItemCancel.Size = new Size(85, 32);
			this.layoutControlItemCancel.TextSize = new Size(0, 0);
			this.layoutControlItemCancel.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.BestFitWeight = 200;
			this.emptySpaceItem1.Location = new Point(95, 428);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 2);
			this.emptySpaceItem1.Size = new Size(521, 32);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// layoutControlItemSelectionInfo
			// 
			this.layoutControlItemSelectionInfo.Control = this.ipeLabelSelectionInfo;
			this.layoutControlItemSelectionInfo.Location = new Point(0, 428);
			this.layoutControlItemSelectionInfo.Name = "layoutControlItemSelectionInfo";
			this.layoutControlItemSelectionInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 2);
			this.layoutControlItemSelectionInfo.Size = new Size(95, 32);
			this.layoutControlItemSelectionInfo.TextSize = new Size(0, 0);
			this.layoutControlItemSelectionInfo.TextVisible = false;
			// 
			// FormSelection
			// 
			this.AcceptButton = this.ipeButtonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.Controls.Add(this.ipeLayout1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelection";
			this.ShowInTaskbar = false;
			this.FormClosing += new FormClosingEventHandler(this.FormSelection_FormClosing);
			this.Shown += new System.EventHandler(this.FormSelection_Shown);
			((System.ComponentModel.ISupportInitialize)(this.ipeGridObjects)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewObjects)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectionInfo)).EndInit();
			this.ResumeLayout(false);
		}

		private IPEGrid ipeGridObjects;
		private IPEGridView ipeGridViewObjects;
		private IPEGridColumn gridColumnName;
		private IPEButton ipeButtonOk;
		private IPEButton ipeButtonCancel;
		private IPEGridColumn ipeGridColumnComment;
		private IPEGridColumn ipeGridColumnReference;
		private IPELabel ipeLabelSelectionInfo;
		private IPELayout ipeLayout1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItemGrid;
		private LayoutControlItem layoutControlItemOK;
		private LayoutControlItem layoutControlItemCancel;
		private EmptySpaceItem emptySpaceItem1;
		private LayoutControlItem layoutControlItemSelectionInfo;
	}
}
