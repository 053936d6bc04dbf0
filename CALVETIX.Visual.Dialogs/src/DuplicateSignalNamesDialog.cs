using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// Dialog for resolving duplicate signal names.
	/// </summary>
	public class DuplicateSignalNamesDialog : IPEForm
	{
		#region Members

		/// <summary>
		/// The static file name where we store the dialog persistance file
		/// </summary>
		const String ConfigFileName = "DuplicateSignalNamesDialog.xml";

		ResolutionStrategy resolutionStrategy; 

		/// <summary>
		/// List of signals which are renamed as resolution of the conflict.
		/// The new value have to be stored in the <see cref="CALVETIX.Shared.Model.INamedObject.Name"/> property.
		/// </summary>
		readonly List<RenameSignal> renamedSignals = new List<RenameSignal>();

		/// <summary>
		/// List of unmodified "other" signals.
		/// The names of the "Unresolved" signals have to be different from these signals.
		/// </summary>
		internal List<ISignal> OtherSignals;

		readonly OptionsLayoutGrid gridLayoutOptions = new OptionsLayoutGrid();

		/// <summary>
		/// Overall dialog size with optimal left/right splitter setting
		/// </summary>
		int formWidth;

		/// <summary>
		/// Overall dialog size with optimal left/right splitter setting
		/// </summary>
		int formHeight;

		/// <summary>
		/// Was the initial layout of the dialog done?
		/// At the time of FormLoad, the controls still have default values.
		/// </summary>
		bool initialLayoutDone;

		/// <summary>
		/// The minimum size of the dialog.
		/// This may depend on the localized texts of the buttons and labels.
		/// </summary>
		Size minDlgSize = new Size(400, 300);

#region *** Desiger ***

		private System.ComponentModel.IContainer components = null;
		private IPEGrid ipeGridDuplicateSiganals;
		private IPEGridView ipeGridViewDuplicateSiganals;
		private IPEButton ipeButtonCancel;
		private IPEButton ipeButtonOk;
		private IPEComboBoxEdit ipeComboBoxEditRenamingMode;
		private IPEGridColumn ipeGridColumnOriginalSignalName;
		private IPEGridColumn ipeGridColumnNewSignalName;
		private IPEGridColumn ipeGridColumnStatus;
		private RepositoryItemCheckEdit repositoryItemCheckEditConflictResolved;
		private IPEGridColumn ipeGridColumnReference;
		private IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemResolutionMode;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDuplicateSiganals;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemResolutionMode;
		private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEditDescription;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDescription;

#endregion

		#endregion

		#region Construction and Inizialization

		/// <summary>
		/// What is being done with imported signals in case of name conflicts?
		/// </summary>
		public enum ResolutionStrategy
		{
      /// <summary>
      /// Signal names of the signal connectors are not changed. 
      /// The signal tree is not showing the signals correctly.
      /// </summary>
      NoSignalNameChange,

      /// <summary>
      /// Signal names are changed by the user to remove all conflicts.
      /// There are no conflicts left.
      /// </summary>
      ManuallyRenameSignals,
		}

    /// <summary>
    /// Construct a duplicate signal names dialog.
    /// </summary>
    /// <param name="busConnector">The signal connector with the duplicate signals</param>
    /// <param name="duplicateSignals">The duplicate signals to resolve. You should sort the duplicate signals by name</param>
    /// <param name="nonDuplicateSignals">The non-duplicate signals. Use inputformat settings and other signals as resource.</param>
    /// <param name="supportedStrategies">The supported strategies</param>
		/// <remarks>
		/// Instead of using the <see cref="ResolutionStrategy.NoSignalNameChange"/> you should
		/// better manually override the <see cref="ISignalList.GetChildNodes()"/> in your signal connector.
		/// </remarks>
    public DuplicateSignalNamesDialog(ISignalList busConnector, IEnumerable<ISignal> duplicateSignals, IEnumerable<ISignal> nonDuplicateSignals, List<ResolutionStrategy> supportedStrategies)
		{
      InitializeComponent();

      foreach (ResolutionStrategy s in supportedStrategies)
      {
        switch (s)
        {
          case ResolutionStrategy.NoSignalNameChange:
            this.ipeComboBoxEditRenamingMode.Items.Add(new ResolutionStrategyEntry(ResolutionStrategy.NoSignalNameChange));
            break;
          case ResolutionStrategy.ManuallyRenameSignals:
            this.ipeComboBoxEditRenamingMode.Items.Add(new ResolutionStrategyEntry(ResolutionStrategy.ManuallyRenameSignals));
            break;
        }
      }
      this.ipeComboBoxEditRenamingMode.SelectedIndex = 0;

			#region Advanced Layout Settings
			// serialize more options
			gridLayoutOptions.StoreAppearance = true;
			gridLayoutOptions.StoreDataSettings = true;
			gridLayoutOptions.StoreVisualOptions = true;
			// serialize columns more options
			gridLayoutOptions.Columns.StoreAppearance = true;
			gridLayoutOptions.Columns.StoreLayout = true;
			gridLayoutOptions.Columns.AddNewColumns = true;
			gridLayoutOptions.Columns.RemoveOldColumns = true;
			#endregion
			// This must agree with SelectedIndex = 0 above. supportedStrategies needs at least one
			// entry, or indexing it throws.
			this.resolutionStrategy = supportedStrategies[0];
      this.OtherSignals = nonDuplicateSignals != null ? new List<ISignal>(nonDuplicateSignals) : new List<ISignal>();

			if (duplicateSignals != null)
			{
        foreach (var s in duplicateSignals) this.renamedSignals.Add(new RenameSignal(this, busConnector, s));
			}

			// Conflict states are computed before the list is bound, so the status column is
			// correct on the first paint.
			UpdateAllSignalConflictStates(null);
			this.ipeGridDuplicateSiganals.DataSource = this.renamedSignals;
			// The dialog stays invisible until the Shown handler has applied the final size and
			// set Opacity back to 1, so the user never sees the default size jump to the restored
			// or minimum size.
			this.Opacity = 0; // Opacity is reset on Shown event
			this.ipeMemoEditDescription.BorderStyle = BorderStyles.NoBorder;
		}

		/// <summary>
		/// Check if the current signal names cause conflicts.
		/// </summary>
		/// <param name="signalToIgnore">The signal to modify. This signal is not rechecked.</param>
		void UpdateAllSignalConflictStates(RenameSignal signalToIgnore)
		{
			// A signal conflicts if its new name equals the new name of another imported signal or
			// the name of any other signal. The comparison uses String.Equals, so it is
			// case-sensitive.
			foreach (RenameSignal signal in renamedSignals)
			{
				// no need to check the signal we just modified
				if (signal == signalToIgnore)
					continue;

				// compare the new signal name with other new signal names
				RenameSignal duplicateRenamedSignal = renamedSignals.Find(delegate
				(RenameSignal o) { return (o != signal && o.NewSignalName.Equals(signal.NewSignalName)); });
				if (duplicateRenamedSignal != null)
				{
					signal.ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_IMPORT;
					continue;
				}

				// compare the new signal name with other signal names
				ISignal otherSignal = OtherSignals.Find(delegate
							(ISignal o) { return o.Name.Equals(signal.NewSignalName); });
				if (otherSignal != null)
				{
					signal.ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_IMPORT;
					continue;
				}

				// at this point new name is ok, do not update the IsConflictResolved state if user already resolved the conflict
				// -> to avoid the misleading information of a conflict when the conflict was already resolved by the user
				if (signal.ConflictReason != null && signal.IsConflictResolved == true)
					continue;

				// no conflict
				signal.CheckConflictResolved();
			}
		}

		/// <summary>
		/// Change the ui text texts
		/// </summary>
		/// <param name="currentSkin"></param>
		/// <remarks>
		/// Textboxes are not adapted to the skin by DevExpress-Skins either.
		/// The skin of the <see cref="Control.Handle"/> may even be wrong.
		/// </remarks>
		public override void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
		{
			base.AdaptToSkin(currentSkin);

      // change background of the description area and change font color for enabled and disabled windows
      this.ipeMemoEditDescription.Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(System.Drawing.SystemColors.ControlText);
      this.ipeMemoEditDescription.BackColor = this.BackColor;
		}

		#endregion

		#region public Properties

    /// <summary>
    /// All renaming operations.
    /// </summary>
    internal List<RenameSignal> SignalsToRename
		{
			get { return this.renamedSignals; }
		}

    /// <summary>
    /// The user selected resolution strategy
    /// </summary>
    internal ResolutionStrategy SelectedStrategy
    {
	    get { return this.resolutionStrategy; }
    }
		#endregion

		#region UI events

		void ipeButtonOk_Click(object sender, EventArgs e)
		{
			ResolutionStrategyEntry comboItem = (ResolutionStrategyEntry)this.ipeComboBoxEditRenamingMode.SelectedItem;
      // Keeping the names accepts the dialog without any conflict check and without renaming.
      if (comboItem.Strategy == ResolutionStrategy.NoSignalNameChange)
				this.DialogResult = DialogResult.OK;
			else if (this.CheckForRemainingConflicts())
				this.DialogResult = DialogResult.None;
			else
			{
				ResolveConflicts();
        this.DialogResult = DialogResult.OK;
			}
		}

    void ipeComboBoxEditRenamingMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.resolutionStrategy = ((ResolutionStrategyEntry)this.ipeComboBoxEditRenamingMode.SelectedItem).Strategy;
      this.ipeGridColumnNewSignalName.OptionsColumn.AllowEdit = (resolutionStrategy == ResolutionStrategy.ManuallyRenameSignals);
      // Manual mode binds the column to ManuallySetSignalName so the user edits that field.
      // Otherwise the read-only NewSignalName is shown.
      this.ipeGridColumnNewSignalName.FieldName = (resolutionStrategy == DuplicateSignalNamesDialog.ResolutionStrategy.ManuallyRenameSignals) ? "ManuallySetSignalName" : "NewSignalName";
      // Every row gets the new strategy before the conflicts are rechecked, because the shown
      // names depend on it.
      foreach (RenameSignal rs in this.renamedSignals) rs.Strategy = resolutionStrategy; 
      UpdateAllSignalConflictStates(null);
      ipeGridViewDuplicateSiganals.RefreshData();
    }

		void ipeGridViewDuplicateSiganals_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
      // Names are only validated when they can be edited.
      if (resolutionStrategy != DuplicateSignalNamesDialog.ResolutionStrategy.ManuallyRenameSignals) return;

			// The auto-filter row uses the same editor and must not be rejected for empty filter
			// text.
			if (this.ipeGridViewDuplicateSiganals.FocusedRowHandle == GridControl.InvalidRowHandle ||
				this.ipeGridViewDuplicateSiganals.FocusedRowHandle == GridControl.AutoFilterRowHandle)
				return;

			// not empty
			if (String.IsNullOrEmpty(e.Value.ToString()))
			{
				e.ErrorText = Resources.NAME_EMPTY;
				e.Valid = false;
			}
		}

		#endregion

		#region Signal statao

		/// <summary>
		/// Set the ToolTip of the error reason
		/// </summary>
		void ipeGridDuplicateSiganals_ItemToolTip(object sender, ref GridItemToolTipEventArgs e)
		{
			if (e.HitInfo.InRowCell && e.HitInfo.Column == this.ipeGridColumnStatus)
			{
				// The row handle is mapped to the list index because sorting and filtering reorder
				// the rows. Non-data rows give a negative index and an empty tooltip.
				int rowIndex = this.ipeGridViewDuplicateSiganals.GetDataSourceRowIndex(e.HitInfo.RowHandle);
				e.ToolTip = (rowIndex >= 0) ? renamedSignals[rowIndex].ConflictReason : String.Empty;
			}
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Persisted dialog width. Reading returns the current width,
		/// a restored value is applied when the dialog is shown.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[XtraSerializableProperty]
		public int FormWidth
		{
			// The getter returns the live width so that saving stores the actual size. The setter
			// only records the value, because it is applied in the Shown handler after the minimum
			// size is known.
			get { return this.Width; }
			set { this.formWidth = value; }
		}

		/// <summary>
		/// Persisted dialog height. Reading returns the current height,
		/// a restored value is applied when the dialog is shown.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[XtraSerializableProperty]
		public int FormHeight
		{
			// This works the same way as FormWidth. A restored value never resizes the form
			// directly.
			get { return this.Height; }
			set { this.formHeight = value; }
		}

		private void DuplicateSignalNamesDialog_Load(object sender, EventArgs e)
		{
			String path = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			String fileName = Path.Combine(path, ConfigFileName);

			// Without a saved layout, the designer layout stays.
			if (File.Exists(fileName) == false)
				return;

			try
			{
				RestoreDialogLayout();
			}
			catch
			{
				// an unreadable layout file keeps the default layout
			}
		}

		private void DuplicateSignalNamesDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			SaveDialogLayout();
		}

		/// <summary>
		/// Store the DevExpress settings of the grid and the dialog in the persistance file.
		/// </summary>
		void SaveDialogLayout()
		{
			// remove all column filters
			this.ipeGridViewDuplicateSiganals.ActiveFilter.Clear();
			this.ipeGridViewDuplicateSiganals.MRUFilters.Clear();
			this.ipeGridViewDuplicateSiganals.FindFilterText = String.Empty;

			XmlXtraSerializer serializer = new XmlXtraSerializer();
			var gridViewInfo = new DevExpress.Utils.Serializing.XtraObjectInfo("ipeGridViewDuplicateSiganals", this.ipeGridViewDuplicateSiganals);
			var dialogInfo = new DevExpress.Utils.Serializing.XtraObjectInfo("DuplicateSignalNamesDialog", this);
			var objectInfos = new DevExpress.Utils.Serializing.XtraObjectInfo[] { gridViewInfo, dialogInfo };

			string path = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			string fileName = path + ConfigFileName;

			// Grid and dialog are written together. The dialog part stores FormWidth and
			// FormHeight.
			serializer.SerializeObjects(objectInfos, fileName, "IPEmotion", this.gridLayoutOptions);
		}

		/// <summary>
		/// Restore settings and positions of controls.
		/// </summary>
		void RestoreDialogLayout()
		{
			String path = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			String fileName = path + ConfigFileName;

			if (File.Exists(fileName) == true)
			{
				try
				{
					XmlXtraSerializer serializer = new XmlXtraSerializer();
					var gridViewInfo = new DevExpress.Utils.Serializing.XtraObjectInfo("ipeGridViewDuplicateSiganals", this.ipeGridViewDuplicateSiganals);
					var dialogInfo = new DevExpress.Utils.Serializing.XtraObjectInfo("DuplicateSignalNamesDialog", this);
					var objectInfos = new DevExpress.Utils.Serializing.XtraObjectInfo[] { gridViewInfo, dialogInfo, };

					// remove columns which might be configured not to be listed
					foreach (GridColumn column in this.ipeGridViewDuplicateSiganals.Columns)
					{
						if (column.OptionsColumn.AllowShowHide)
							column.Visible = false;
					}

					this.ipeGridViewDuplicateSiganals.OptionsView.ShowGroupPanel = false;
					this.ipeGridViewDuplicateSiganals.OptionsView.ShowRowNumbersInIndicatorColumn = false;

					// With RemoveOldColumns and AddNewColumns set, columns in the file that no
					// longer exist are dropped, and code columns that are missing from the file
					// are kept.
					serializer.DeserializeObjects(objectInfos, fileName, "IPEmotion", this.gridLayoutOptions);

					// keep the original name column on the left and the status column on the right
					this.ipeGridColumnOriginalSignalName.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
					this.ipeGridColumnOriginalSignalName.VisibleIndex = 0;
					this.ipeGridColumnStatus.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
					// The status column is third when the reference column is hidden and fourth
					// when it is visible.
					this.ipeGridColumnStatus.VisibleIndex = ipeGridColumnReference.Visible ? 3 : 2;
				}
				catch (Exception)
				{
					// do not throw the exception because we still got valid layout information
					// for at least the required grid columns
					this.ipeGridViewDuplicateSiganals.OptionsView.ShowGroupPanel = false;
				}
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Layout events before handle creation are ignored because the frame and client sizes
			// are not final yet.
			if (this.IsHandleCreated == false)
				return;

			// The minimum size is computed only once, on the first layout after the handle exists,
			// because earlier layouts still see the designer defaults. The finally block marks the
			// step done even if the calculation throws, so it is not retried on every later
			// layout.
			if (this.initialLayoutDone == false)
			{
				try
				{
					this.minDlgSize = GetMinDialogSize();
				}
				finally
				{
					this.initialLayoutDone = true;
				}
			}
			else
			{
				// Every later layout, such as a user resize, recomputes the description height for
				// the new client width.
				SetDescriptionControlHeight();
			}
		}

		private Size GetMinDialogSize()
		{
			Size minScreenSize = base.GetMinScreenSize();

			// estimate the frame size and the size which used to be a margin or a padding
			int unavailableHeight = this.Size.Height - this.ClientSize.Height
			+ this.Padding.Size.Height + this.Margin.Size.Height;
			int unavailableWidth = this.Size.Width - this.ClientSize.Width
			+ this.Padding.Size.Width + this.Margin.Size.Width;

			// estimate the maximum useable width
			int maxAllocationWidth = minScreenSize.Width - unavailableWidth - 20;  // additional 20 pixels to have free space on the left and right side.


			// The buttons are pinned to their current size so the layout control cannot stretch or
			// shrink them.
			this.ipeButtonOk.MinimumSize = this.ipeButtonOk.Size;
			this.ipeButtonOk.MaximumSize = this.ipeButtonOk.Size;
			this.ipeButtonCancel.MinimumSize = this.ipeButtonCancel.Size;
			this.ipeButtonCancel.MaximumSize = this.ipeButtonCancel.Size;
			// we maintain a minimum width = pre-defined-value and a maximum width =
			// MaxChoiceWidth which is 1/3 of the screen width.
			this.ipeComboBoxEditRenamingMode.MinimumSize = new System.Drawing.Size(200, ipeComboBoxEditRenamingMode.Size.Height);
			this.ipeComboBoxEditRenamingMode.MaximumSize = new System.Drawing.Size(maxAllocationWidth / 3, ipeComboBoxEditRenamingMode.Size.Height);

			// Force the grid to show max 4 rows
			int minGridViewHeight = this.ipeGridViewDuplicateSiganals.CalculateMinGridViewHeight(4);
			this.ipeGridDuplicateSiganals.MinimumSize = new Size(0, minGridViewHeight);

			//set the initial values for the description area with the max height of 1/3 of the screen size
			System.Drawing.Size proposedSizeMemo = new Size(this.ipeMemoEditDescription.Size.Width - this.ipeMemoEditDescription.Margin.Size.Width - this.ipeMemoEditDescription.Padding.Size.Width, 2048);
			// The height of 2048 only bounds the measurement. WordBreak wraps the text to the
			// given width, and the measured height is what matters.
			Size measureMemoSize = TextRenderer.MeasureText(this.ipeMemoEditDescription.Text, this.Appearance.Font,proposedSizeMemo, TextFormatFlags.WordBreak);
			int memoHeight = Math.Min(measureMemoSize.Height + this.ipeMemoEditDescription.Padding.Size.Height, minScreenSize.Height / 3);
			
			this.ipeMemoEditDescription.MinimumSize = new Size(this.ipeMemoEditDescription.Size.Width, memoHeight);
			this.ipeMemoEditDescription.MaximumSize = new Size(maxAllocationWidth - this.ipeMemoEditDescription.Padding.Size.Width, minScreenSize.Height / 3);

			// the minimum width is determined by the width of both buttons, the layout margins, the
			// layout choice width and the label width
			int formWidth = Math.Max((ipeButtonCancel.PreferredSize.Width +
				ipeButtonOk.PreferredSize.Width) * 2, 388);
			// The resolution-mode row can widen the dialog further. Frame width plus 10 px are
			// added on top.
			formWidth = Math.Max(this.layoutControlItemResolutionMode.MinSize.Width +
				this.ipeLayout1.Padding.Size.Width +
				this.ipeLayout1.Margin.Size.Width,
				formWidth) + unavailableWidth + 10;  // additional 10 pixels to have free space on the left and right side.


			//calculation of the description height based on the calculated formWidth
			proposedSizeMemo = new Size(formWidth - unavailableWidth - this.layoutControlItemDescription.Padding.Width, 2048);
			measureMemoSize = TextRenderer.MeasureText(this.ipeMemoEditDescription.Text, this.Appearance.Font, proposedSizeMemo, TextFormatFlags.WordBreak);
			// The minimum height is the sum of the description, combo row, grid row and button
			// row, each taking the larger of control plus padding and the layout item minimum,
			// plus layout padding and frame. It is capped at the screen height minus 20 px.
			memoHeight = Math.Min(measureMemoSize.Height +
								this.layoutControlItemDescription.Padding.Height +
								Math.Max(this.ipeComboBoxEditRenamingMode.MinimumSize.Height + this.layoutControlItemResolutionMode.Padding.Height, layoutControlItemResolutionMode.MinSize.Height) + 
								Math.Max(ipeGridDuplicateSiganals.MinimumSize.Height + layoutControlItemDuplicateSiganals.Padding.Height, layoutControlItemDuplicateSiganals.MinSize.Height) +
								Math.Max(this.ipeButtonOk.PreferredSize.Height + this.layoutControlItem4.Padding.Height, this.layoutControlItem4.MinSize.Height) +                 
								this.ipeLayout1.Padding.Size.Height +
								this.ipeLayout1.Margin.Size.Height + 
								unavailableHeight
								, minScreenSize.Height - 20);        // additional 20 pixels to have free space on the top and bottom side.

			return new Size(formWidth, memoHeight);


		}

		/// <summary>
		/// adjust the height of the description control depending on the new form size
		/// </summary>
		private void SetDescriptionControlHeight()
		{
			int formWidth = this.ClientSize.Width - this.layoutControlItemDescription.Padding.Width;
			Size proposedSizeMemo = new Size(formWidth, 2048);
			Size measureMemoSize = TextRenderer.MeasureText(this.ipeMemoEditDescription.Text, this.Appearance.Font, proposedSizeMemo, TextFormatFlags.WordBreak);
			int memoHeight = measureMemoSize.Height + this.ipeMemoEditDescription.Padding.Size.Height;
			// A maximum width of 0 leaves the width unconstrained. Only the height is fixed to the
			// measured text height.
			this.ipeMemoEditDescription.MinimumSize = new Size(20, memoHeight);
			this.ipeMemoEditDescription.MaximumSize = new Size(0, memoHeight);
		}

		private void DuplicateSignalNamesDialog_Shown(object sender, EventArgs e)
		{
			this.MinimumSize = this.minDlgSize;

			// Resizing the window to the optimal size turns out to be tricky.
			// only the outermost resizing events were processed.
			// My guess is that the first resizing must be filtered to safely execute the second one.
			this.Size = this.minDlgSize;
			// formWidth and formHeight hold values restored from the layout file, or 0 if none
			// were restored. In that case the minimum size computed in OnLayout wins.
			int width = Math.Max(this.formWidth, this.MinimumSize.Width);
			int height = Math.Max(this.formHeight, this.MinimumSize.Height);
			// The size is set twice on purpose. Per the note above, only the outermost resize is
			// processed, so a slightly larger size comes first and the wanted size second.
			// Removing either assignment can leave the dialog at the minimum size.
			this.Size = new Size(width + 10, height + 30);
			this.Size = new Size(width, height);

			// make the dialog appear on screen by restoring the Opacity value
			this.Opacity = 1;
		}
		#endregion

		private void ipeGridViewDuplicateSiganals_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (e.Column == this.ipeGridColumnNewSignalName)
			{
				if (e.RowHandle >= 0 && e.RowHandle != GridControl.AutoFilterRowHandle
				&& e.RowHandle != GridControl.NewItemRowHandle
				&& e.RowHandle != GridControl.InvalidRowHandle)
				{
          int rowIndex = this.ipeGridViewDuplicateSiganals.GetDataSourceRowIndex(e.RowHandle);
          // rowIndex is an index into renamedSignals, which is the grid data source.
          RenameSignal rs = renamedSignals[rowIndex];
          rs.CheckConflictResolved();

          // update the entire grid only after updating the current signal
          // -> do not lose focus by refreshing the grid rows immediately
					this.ipeGridViewDuplicateSiganals.BeginDataUpdate();
					try
					{
						// The edited signal has already been checked above and is skipped here.
						UpdateAllSignalConflictStates(rs);
					}
					finally
					{
						this.ipeGridViewDuplicateSiganals.EndDataUpdate();
					}
				}
			}
		}

		#region Conflict resolution

		/// <summary>
		/// Check if there are any  unresolved signal conflicts.
		/// </summary>
		bool CheckForRemainingConflicts()
		{
			// An empty list has no conflicts, so the method returns false.
			foreach (RenameSignal signal in this.renamedSignals)
			{
				if (signal.IsConflictResolved == false)
					return true;
			}

			return false;
		}

    /// <summary>
    /// Resolve all conflicts by changing the signal names as described by the property values.
    /// </summary>
    /// <remarks>
    /// The signal names of the original signal system commit are changed for this because import commits
    /// have no concept of an "original system" and can not recreated them.
    /// </remarks>
		void ResolveConflicts()
		{
			bool renameFailed = false;
			List<String> renameFailedSignals = new List<String>();

			// update conflict resolutions.
			switch (this.resolutionStrategy)
			{
				case ResolutionStrategy.NoSignalNameChange:
					break;
				case ResolutionStrategy.ManuallyRenameSignals:
					// set the new signal name
					foreach (RenameSignal signal in renamedSignals)
					{
						// Each rename is tried on its own, so one failing signal does not stop the
						// rest from being renamed.
						try
						{
							// modify the current name to the new signal names
							signal.Signal.Name = signal.NewSignalName;
						}
						catch (Exception)
						{
							// ignore exception and continue with the next signal
							renameFailed = true;
							renameFailedSignals.Add(signal.OriginalSignalName);
						}
					}
					break;
			}
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateSignalNamesDialog));
			this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.ipeMemoEditDescription = new CALVETIX.Visual.Controls.IPEMemoEdit();
			this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeButtonOk = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeComboBoxEditRenamingMode = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.ipeGridDuplicateSiganals = new CALVETIX.Visual.Controls.IPEGrid();
			this.ipeGridViewDuplicateSiganals = new CALVETIX.Visual.Controls.IPEGridView();
			this.ipeGridColumnOriginalSignalName = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnReference = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnNewSignalName = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnStatus = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.repositoryItemCheckEditConflictResolved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemResolutionMode = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemDuplicateSiganals = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItemResolutionMode = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItemDescription = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditRenamingMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridDuplicateSiganals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewDuplicateSiganals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditConflictResolved)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemResolutionMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDuplicateSiganals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemResolutionMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.AllowCustomization = false;
			this.ipeLayout1.Controls.Add(this.ipeMemoEditDescription);
			this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
			this.ipeLayout1.Controls.Add(this.ipeButtonOk);
			this.ipeLayout1.Controls.Add(this.ipeComboBoxEditRenamingMode);
			this.ipeLayout1.Controls.Add(this.ipeGridDuplicateSiganals);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1040, 226, 519, 585);
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// ipeMemoEditDescription
			// 
			resources.ApplyResources(this.ipeMemoEditDescription, "ipeMemoEditDescription");
			this.ipeMemoEditDescription.Name = "ipeMemoEditDescription";
			this.ipeMemoEditDescription.Properties.ReadOnly = true;
			this.ipeMemoEditDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.ipeMemoEditDescription.StyleController = this.ipeLayout1;
			this.ipeMemoEditDescription.TabStop = false;
			// 
			// ipeButtonCancel
			// 
			this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.ipeLayout1;
			// 
			// ipeButtonOk
			// 
			resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
			this.ipeButtonOk.Name = "ipeButtonOk";
			this.ipeButtonOk.StyleController = this.ipeLayout1;
			this.ipeButtonOk.Click += new System.EventHandler(this.ipeButtonOk_Click);
			// 
			// ipeComboBoxEditRenamingMode
			// 
			resources.ApplyResources(this.ipeComboBoxEditRenamingMode, "ipeComboBoxEditRenamingMode");
			this.ipeComboBoxEditRenamingMode.Name = "ipeComboBoxEditRenamingMode";
			this.ipeComboBoxEditRenamingMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditRenamingMode.Properties.Buttons"))))});
			this.ipeComboBoxEditRenamingMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.ipeComboBoxEditRenamingMode.StyleController = this.ipeLayout1;
			this.ipeComboBoxEditRenamingMode.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditRenamingMode_SelectedIndexChanged);
			// 
			// ipeGridDuplicateSiganals
			// 
			resources.ApplyResources(this.ipeGridDuplicateSiganals, "ipeGridDuplicateSiganals");
			this.ipeGridDuplicateSiganals.MainView = this.ipeGridViewDuplicateSiganals;
			this.ipeGridDuplicateSiganals.Name = "ipeGridDuplicateSiganals";
			this.ipeGridDuplicateSiganals.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemCheckEditConflictResolved});
			this.ipeGridDuplicateSiganals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.ipeGridViewDuplicateSiganals});
			this.ipeGridDuplicateSiganals.ItemToolTip += new CALVETIX.Visual.Controls.IPEGrid.ItemToolTipEventHandler(this.ipeGridDuplicateSiganals_ItemToolTip);
			// 
			// ipeGridViewDuplicateSiganals
			// 
			this.ipeGridViewDuplicateSiganals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.ipeGridColumnOriginalSignalName,
				this.ipeGridColumnReference,
				this.ipeGridColumnNewSignalName,
				this.ipeGridColumnStatus});
			this.ipeGridViewDuplicateSiganals.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.ipeGridViewDuplicateSiganals.GridControl = this.ipeGridDuplicateSiganals;
			this.ipeGridViewDuplicateSiganals.Name = "ipeGridViewDuplicateSiganals";
			this.ipeGridViewDuplicateSiganals.OptionsView.ColumnAutoWidth = true;
			this.ipeGridViewDuplicateSiganals.OptionsView.ShowAutoFilterRow = true;
			this.ipeGridViewDuplicateSiganals.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewDuplicateSiganals_CellValueChanged);
			this.ipeGridViewDuplicateSiganals.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewDuplicateSiganals_ValidatingEditor);
			// 
			// ipeGridColumnOriginalSignalName
			// 
			resources.ApplyResources(this.ipeGridColumnOriginalSignalName, "ipeGridColumnOriginalSignalName");
			this.ipeGridColumnOriginalSignalName.FieldName = "OriginalSignalName";
			this.ipeGridColumnOriginalSignalName.Name = "ipeGridColumnOriginalSignalName";
			this.ipeGridColumnOriginalSignalName.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnOriginalSignalName.OptionsColumn.AllowMove = false;
			this.ipeGridColumnOriginalSignalName.OptionsColumn.AllowShowHide = false;
			// 
			// ipeGridColumnReference
			// 
			resources.ApplyResources(this.ipeGridColumnReference, "ipeGridColumnReference");
			this.ipeGridColumnReference.FieldName = "Reference";
			this.ipeGridColumnReference.Name = "ipeGridColumnReference";
			this.ipeGridColumnReference.OptionsColumn.AllowEdit = false;
			// 
			// ipeGridColumnNewSignalName
			// 
			resources.ApplyResources(this.ipeGridColumnNewSignalName, "ipeGridColumnNewSignalName");
			this.ipeGridColumnNewSignalName.FieldName = "NewSignalName";
			this.ipeGridColumnNewSignalName.Name = "ipeGridColumnNewSignalName";
			this.ipeGridColumnNewSignalName.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnNewSignalName.OptionsColumn.AllowShowHide = false;
			// 
			// ipeGridColumnStatus
			// 
			resources.ApplyResources(this.ipeGridColumnStatus, "ipeGridColumnStatus");
			this.ipeGridColumnStatus.ColumnEdit = this.repositoryItemCheckEditConflictResolved;
			this.ipeGridColumnStatus.FieldName = "IsConflictResolved";
			this.ipeGridColumnStatus.Name = "ipeGridColumnStatus";
			this.ipeGridColumnStatus.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnStatus.OptionsColumn.AllowMove = false;
			this.ipeGridColumnStatus.OptionsColumn.AllowShowHide = false;
			// 
			// repositoryItemCheckEditConflictResolved
			// 
			resources.ApplyResources(this.repositoryItemCheckEditConflictResolved, "repositoryItemCheckEditConflictResolved");
			this.repositoryItemCheckEditConflictResolved.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.repositoryItemCheckEditConflictResolved.Name = "repositoryItemCheckEditConflictResolved";
			this.repositoryItemCheckEditConflictResolved.PictureChecked = CALVETIX.Visual.Dialogs.Properties.Resources.Check16;
			this.repositoryItemCheckEditConflictResolved.PictureUnchecked = CALVETIX.Visual.Dialogs.Properties.Resources.Error16;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItemResolutionMode,
				this.layoutControlItemDuplicateSiganals,
				this.layoutControlItem4,
				this.layoutControlItem5,
				this.emptySpaceItem1,
				this.emptySpaceItemResolutionMode,
				this.layoutControlItemDescription});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(388, 296);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemResolutionMode
			// 
			this.layoutControlItemResolutionMode.Control = this.ipeComboBoxEditRenamingMode;
			this.layoutControlItemResolutionMode.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItemResolutionMode.Name = "layoutControlItemResolutionMode";
			this.layoutControlItemResolutionMode.Size = new System.Drawing.Size(285, 24);
			resources.ApplyResources(this.layoutControlItemResolutionMode, "layoutControlItemResolutionMode");
			this.layoutControlItemResolutionMode.TextSize = new System.Drawing.Size(134, 13);
			// 
			// layoutControlItemDuplicateSiganals
			// 
			this.layoutControlItemDuplicateSiganals.Control = this.ipeGridDuplicateSiganals;
			this.layoutControlItemDuplicateSiganals.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItemDuplicateSiganals.Name = "layoutControlItemDuplicateSiganals";
			this.layoutControlItemDuplicateSiganals.Size = new System.Drawing.Size(388, 222);
			this.layoutControlItemDuplicateSiganals.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemDuplicateSiganals.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.ipeButtonOk;
			this.layoutControlItem4.Location = new System.Drawing.Point(218, 270);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 5, 2, 2);
			this.layoutControlItem4.Size = new System.Drawing.Size(85, 26);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.ipeButtonCancel;
			this.layoutControlItem5.Location = new System.Drawing.Point(303, 270);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
			this.layoutControlItem5.Size = new System.Drawing.Size(85, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 270);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(218, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItemResolutionMode
			// 
			this.emptySpaceItemResolutionMode.AllowHotTrack = false;
			this.emptySpaceItemResolutionMode.Location = new System.Drawing.Point(285, 24);
			this.emptySpaceItemResolutionMode.Name = "emptySpaceItemResolutionMode";
			this.emptySpaceItemResolutionMode.Size = new System.Drawing.Size(103, 24);
			this.emptySpaceItemResolutionMode.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItemDescription
			// 
			this.layoutControlItemDescription.Control = this.ipeMemoEditDescription;
			this.layoutControlItemDescription.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemDescription.Name = "layoutControlItemDescription";
			this.layoutControlItemDescription.Size = new System.Drawing.Size(388, 24);
			this.layoutControlItemDescription.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemDescription.TextVisible = false;
			// 
			// DuplicateSignalNamesDialog
			// 
			this.AcceptButton = this.ipeButtonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.Controls.Add(this.ipeLayout1);
			this.MinimizeBox = false;
			this.Name = "DuplicateSignalNamesDialog";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DuplicateSignalNamesDialog_FormClosing);
			this.Load += new System.EventHandler(this.DuplicateSignalNamesDialog_Load);
			this.Shown += new System.EventHandler(this.DuplicateSignalNamesDialog_Shown);
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditRenamingMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridDuplicateSiganals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewDuplicateSiganals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditConflictResolved)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemResolutionMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDuplicateSiganals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemResolutionMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}

}
