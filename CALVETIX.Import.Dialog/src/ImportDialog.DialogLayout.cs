/*
 * Saves and restores the import dialog's layout and keeps its signal grid columns consistent. On
 * closing, the DAQ list, sample rate and display-identifier columns are put into a fixed
 * arrangement before the signal grid, property grid and form are serialized to an XML file chosen
 * by the selected protocol. RestoreDialogLayout reads that file, falling back to a generic one,
 * into throwaway grids built by PrepareDummyGrids and then copies widths, order, grouping and
 * expand states onto the real controls. The column handler, closing handler and restore share the
 * remembered slots daqListSampeRateColumnIndex and useDisplayIdentifierColumnIndex. OnLoad sizes
 * the toggling buttons for their wider caption, and OnShown then fixes those widths.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
	public partial class ImportDialog : IPEForm
	{
		private void ipeGridViewSignals_ColumnPositionChanged(object sender, EventArgs e)
		{
			// Column changes made while the dialog is hidden, such as during setup or layout
			// restore, are ignored so they cannot overwrite the remembered slots.
			if (!Visible)
			{
				return;
			}
			// When exactly one of the two columns is visible, its position becomes the shared
			// slot; for example, sample rate shown at index 3 with DAQ list name hidden stores 3.
			if (ipeGridColumnSampleRate.VisibleIndex >= 0 || ipeGridColumnDaqListName.VisibleIndex >= 0)
			{
				if (ipeGridColumnSampleRate.VisibleIndex < 0 || ipeGridColumnDaqListName.VisibleIndex < 0)
				{
					daqListSampeRateColumnIndex = (ipeGridColumnSampleRate.Visible ? ipeGridColumnSampleRate.VisibleIndex : ipeGridColumnDaqListName.VisibleIndex);
				}
			}

			// DAQ list name and sample rate work as a pair: showing one records its slot and hides
			// the other, and hiding one ungroups it and puts the other into the remembered slot.
			if (sender == ipeGridColumnDaqListName)
			{
				daqListConfig = ipeGridColumnDaqListName.Visible;
				if (!daqListConfig)
				{
					ipeGridColumnDaqListName.GroupIndex = -1;
					ipeGridColumnSampleRate.VisibleIndex = daqListSampeRateColumnIndex;
				}
				else
				{
					daqListSampeRateColumnIndex = ipeGridColumnDaqListName.VisibleIndex;
					ipeGridColumnSampleRate.Visible = false;
				}

				// Switching between DAQ list and sample-rate mode changes how signals are
				// distributed, so fill levels and bus load are recomputed.
				UpdateDaqListFillLevels(true);
				UpdateBusLoad(true);
			}
			else if (sender == ipeGridColumnSampleRate)
			{
				daqListConfig = !ipeGridColumnSampleRate.Visible;
				if (daqListConfig)
				{
					ipeGridColumnSampleRate.GroupIndex = -1;
					ipeGridColumnDaqListName.VisibleIndex = daqListSampeRateColumnIndex;
				}
				else
				{
					daqListSampeRateColumnIndex = ipeGridColumnSampleRate.VisibleIndex;
					ipeGridColumnDaqListName.Visible = false;
				}

				UpdateDaqListFillLevels(true);
				UpdateBusLoad(true);
			}
			else if (handler.UseDisplayIdentifierAsName && sender == ipeGridColumnUseDisplayIdentifier)
			{
				useDisplayIdentifierColumnIndex = ipeGridColumnUseDisplayIdentifier.VisibleIndex;
			}

			UpdateDaqListFillLevelButton();
		}

		/// <summary>
		/// Fills the property grid with one category row per group, named by the IMPORT_CATEGORY
		/// constants. The array length follows the number of SignalPropertyGroup names, but slots 0
		/// to 12 are assigned explicitly, so the enum needs at least 13 names or an assignment
		/// throws.
		/// </summary>
		private static void InitializePropertyVGrid(ref IPEVGrid vGrid)
		{
			vGrid.Rows.Clear();
			BaseRow[] array = new BaseRow[Enum.GetNames(typeof(SignalPropertyGroup)).Length];
			IpeCategoryRow ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_PROJECT;
			ipeCategoryRow.Name = IMPORT_CATEGORY_PROJECT;
			array[0] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_ECU;
			ipeCategoryRow.Name = IMPORT_CATEGORY_ECU;
			array[1] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_PROTOCOL;
			ipeCategoryRow.Name = IMPORT_CATEGORY_PROTOCOL;
			array[2] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER;
			ipeCategoryRow.Name = IMPORT_CATEGORY_TRANSPORT_LAYER;
			array[3] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_DAQ_LISTS;
			ipeCategoryRow.Name = IMPORT_CATEGORY_DAQ_LISTS_OR_MESSAGE;
			array[4] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_PDU;
			ipeCategoryRow.Name = IMPORT_CATEGORY_PDU;
			array[5] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_SIGNAL;
			ipeCategoryRow.Name = IMPORT_CATEGORY_SIGNAL;
			array[6] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_VTAB;
			ipeCategoryRow.Name = IMPORT_CATEGORY_VTAB;
			array[7] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_COMPUTAB;
			ipeCategoryRow.Name = IMPORT_CATEGORY_COMPUTAB;
			array[8] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MULTICYCLE;
			ipeCategoryRow.Name = IMPORT_CATEGORY_MULTICYCLE;
			array[9] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_RECORD_LAYOUT;
			ipeCategoryRow.Name = IMPORT_CATEGORY_RECORD_DATA;
			array[10] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_CALIBRATION_X_AXIS;
			ipeCategoryRow.Name = IMPORT_CATEGORY_X_AXIS;
			array[11] = ipeCategoryRow;
			ipeCategoryRow = new IpeCategoryRow();
			ipeCategoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_CALIBRATION_Y_AXIS;
			ipeCategoryRow.Name = IMPORT_CATEGORY_Y_AXIS;
			array[12] = ipeCategoryRow;
			vGrid.Rows.AddRange(array);
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// Exceptions from the base load are swallowed so the caption measuring and
				// scan-button setup below still run.
				base.OnLoad(e);
			}
			catch
			{
			}

			// Each toggling button gets whichever of its two captions renders wider, so the layout
			// sizes it for the longer text. OnShown then pins that width and restores the default
			// caption.
			Size maximumSize = new Size(MaxDefaultDialogWidth, MaxDefaultDialogWidth);
			Size size = TextRenderer.MeasureText(Resources.SELECTALL_BUTTON_TEXT_SELECT, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			Size size2 = TextRenderer.MeasureText(Resources.SELECTALL_BUTTON_TEXT_DESELECT, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			ipeButtonSelectAll.Text = ((size.Width > size2.Width) ? Resources.SELECTALL_BUTTON_TEXT_SELECT : Resources.SELECTALL_BUTTON_TEXT_DESELECT);
			size = TextRenderer.MeasureText(Resources.BUTTON_TITLE_SELECT_BY_CSV_DISABLE, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			size2 = TextRenderer.MeasureText(Resources.BUTTON_TITLE_SELECT_BY_CSV, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			ipeCheckButtonSelectByCsv.Text = ((size.Width > size2.Width) ? Resources.BUTTON_TITLE_SELECT_BY_CSV_DISABLE : Resources.BUTTON_TITLE_SELECT_BY_CSV);
			size = TextRenderer.MeasureText(Resources.BUTTON_TITLE_SELECT_BY_SCAN_DISABLE, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			size2 = TextRenderer.MeasureText(Resources.BUTTON_TITLE_SELECT_BY_SCAN, base.Appearance.Font, maximumSize, TextFormatFlags.Default);
			ipeCheckButtonSelectByScan.Text = ((size.Width > size2.Width) ? Resources.BUTTON_TITLE_SELECT_BY_SCAN_DISABLE : Resources.BUTTON_TITLE_SELECT_BY_SCAN);
			// The bus-scan selection item stays hidden unless the bus connector supports J1939
			// scanning and the current import is J1939.
			layoutControlItemSelectByBusScan.Visibility = LayoutVisibility.Never;
			if (handler.BusConnector.SupportsScanJ1939 && IsJ1939Import())
			{
				layoutControlItemSelectByBusScan.Visibility = LayoutVisibility.Always;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ipeButtonOK.Focus();

			// OK and Cancel are both capped at the wider of their two preferred widths, so they
			// show at the same size.
			int width = Math.Max(ipeButtonOK.PreferredSize.Width, ipeButtonCancel.PreferredSize.Width);
			ipeButtonOK.MaximumSize = new Size(width, ipeButtonOK.MaximumSize.Height);
			ipeButtonCancel.MaximumSize = new Size(width, ipeButtonCancel.MaximumSize.Height);
			// Setting minimum and maximum to the preferred width, measured while the wider caption
			// from OnLoad is set, keeps each button from resizing when its caption changes later.
			ipeButtonSelectAll.MinimumSize = new Size(ipeButtonSelectAll.PreferredSize.Width, ipeButtonSelectAll.MaximumSize.Height);
			ipeButtonSelectAll.MaximumSize = new Size(ipeButtonSelectAll.PreferredSize.Width, ipeButtonSelectAll.MaximumSize.Height);
			ipeCheckButtonSelectByCsv.MinimumSize = new Size(ipeCheckButtonSelectByCsv.PreferredSize.Width, ipeCheckButtonSelectByCsv.MaximumSize.Height);
			ipeCheckButtonSelectByCsv.MaximumSize = new Size(ipeCheckButtonSelectByCsv.PreferredSize.Width, ipeCheckButtonSelectByCsv.MaximumSize.Height);
			ipeCheckButtonSelectByScan.MinimumSize = new Size(ipeCheckButtonSelectByScan.PreferredSize.Width, ipeCheckButtonSelectByScan.MaximumSize.Height);
			ipeCheckButtonSelectByScan.MaximumSize = new Size(ipeCheckButtonSelectByScan.PreferredSize.Width, ipeCheckButtonSelectByScan.MaximumSize.Height);
			ipeButtonSaveAsCsv.MinimumSize = new Size(ipeButtonSaveAsCsv.PreferredSize.Width, ipeButtonSaveAsCsv.MaximumSize.Height);
			ipeButtonSaveAsCsv.MaximumSize = new Size(ipeButtonSaveAsCsv.PreferredSize.Width, ipeButtonSaveAsCsv.MaximumSize.Height);
			ipeButtonDaqFillLevels.MaximumSize = new Size(ipeButtonDaqFillLevels.PreferredSize.Width, ipeButtonSelectAll.MaximumSize.Height);
			// With the widths fixed, the buttons return to their default captions.
			ipeButtonSelectAll.Text = Resources.SELECTALL_BUTTON_TEXT_SELECT;
			ipeCheckButtonSelectByCsv.Text = Resources.BUTTON_TITLE_SELECT_BY_CSV;
			ipeCheckButtonSelectByScan.Text = Resources.BUTTON_TITLE_SELECT_BY_SCAN;
			// Full opacity is set only after all button sizing is done.
			Opacity = 1.0;
		}

		internal void CloseDialog()
		{
			// Closes through the Cancel button's click, so the same handling runs as when the user
			// cancels.
			ipeButtonCancel.PerformClick();
		}

		public override void AdaptToSkin(Skin currentSkin)
		{
			base.AdaptToSkin(currentSkin);
			memoEdit1.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
			// The read-only text color is the skin's translation of the system gray text color and
			// is recomputed on every skin change.
			readOnlyTextColor = currentSkin.TranslateColor(SystemColors.GrayText);
		}

		private void ImportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When no DAQ protocol was imported, the DAQ/sample-rate pair is forced back to the
			// arrangement given by ccpXcpDaqListConfig at the remembered slot. Both columns are
			// made customizable again before the layout is saved.
			if (!daqProtocolImported)
			{
				if (ccpXcpDaqListConfig)
				{
					ipeGridColumnSampleRate.Visible = false;
					ipeGridColumnDaqListName.VisibleIndex = daqListSampeRateColumnIndex;
				}
				else
				{
					ipeGridColumnDaqListName.Visible = false;
					ipeGridColumnSampleRate.VisibleIndex = daqListSampeRateColumnIndex;
				}
				ipeGridColumnDaqListName.OptionsColumn.ShowInCustomizationForm = true;
				ipeGridColumnSampleRate.OptionsColumn.AllowShowHide = true;
			}

			ipeGridColumnUseDisplayIdentifier.OptionsColumn.ShowInCustomizationForm = handler.UseDisplayIdentifierAsName;
			// The display-identifier column is shown at its remembered position only when the
			// handler uses display identifiers; otherwise it is hidden with index -1.
			ipeGridColumnUseDisplayIdentifier.VisibleIndex = (handler.UseDisplayIdentifierAsName ? useDisplayIdentifierColumnIndex : (-1));
			SaveDialogLayout();
		}

		/// <summary>
		/// Builds the per-protocol layout file name. With no protocol, the generic name is used,
		/// the same one RestoreDialogLayout falls back to. Otherwise the prefix gets a suffix: for
		/// example, CCP gives ImportDialogLayoutFileName + "_CCP.xml". The four XCP transports
		/// share "_XCP", both DLT transports share "_DLT", and any unlisted protocol gets no
		/// suffix.
		/// </summary>
		private string DialogLayoutFileName()
		{
			if (handler.SelectedProtocol == ProtocolTypes.None)
			{
				return "ImportDialogLayout.xml";
			}
			string arg;
			switch (handler.SelectedProtocol)
			{
			case ProtocolTypes.CCP:
				arg = "_CCP";
				break;
			case ProtocolTypes.FlexRay:
				arg = "_FlexRay";
				break;
			case ProtocolTypes.FreeRunning:
				arg = "_FreeRunning";
				break;
			case ProtocolTypes.GMLan:
				arg = "_GM_LAN";
				break;
			case ProtocolTypes.KWPonCAN:
				arg = "_KWPonCAN";
				break;
			case ProtocolTypes.LIN:
				arg = "_LIN";
				break;
			case ProtocolTypes.UDS:
				arg = "_UDS";
				break;
			case ProtocolTypes.UDSonEthernet:
				arg = "_UDSonEthernet";
				break;
			case ProtocolTypes.XCPonCAN:
			case ProtocolTypes.XCPonFlexRay:
			case ProtocolTypes.XCPonTCP:
			case ProtocolTypes.XCPonUDP:
				arg = "_XCP";
				break;
			case ProtocolTypes.XCPonTCPfx:
				arg = "_XCPonTCPfx";
				break;
			case ProtocolTypes.J1939:
				arg = "_J1939";
				break;
			case ProtocolTypes.J1939WithDiagnostic:
				arg = "_J1939withDiagnostic";
				break;
			case ProtocolTypes.SomeIp:
				arg = "_SomeIp";
				break;
			case ProtocolTypes.Pdu:
				arg = "_SignalPdu";
				break;
			case ProtocolTypes.DltTcp:
			case ProtocolTypes.DltUdp:
				arg = "_DLT";
				break;
			default:
				arg = string.Empty;
				break;
			}

			return ImportDialogLayoutFileName + arg + ".xml";
		}

		private void SaveDialogLayout()
		{
			// The signal name column is bound to the key field before serializing, so the stored
			// layout refers to that field.
			ipeGridColumnSignalName.FieldName = COLUMN_FIELD_NAME_SIGNAL_KEY;
			ipeVGridSignalProps.BeginDataUpdate();
			try
			{
				// Child rows are cleared inside a data update so only the category rows and their
				// states are serialized.
				foreach (BaseRow row in ipeVGridSignalProps.Rows)
				{
					row.ChildRows.Clear();
				}
			}
			finally
			{
				ipeVGridSignalProps.EndDataUpdate();
			}

			// Filters, recent filters and find text are cleared so they are not written into the
			// layout.
			ipeGridViewSignals.ActiveFilter.Clear();
			ipeGridViewSignals.MRUFilters.Clear();
			ipeGridViewSignals.FindFilterText = string.Empty;
			XmlXtraSerializer xmlXtraSerializer = new XmlXtraSerializer();
			// The three entry names must match those RestoreDialogLayout deserializes into. The
			// path is a plain concatenation of the UserSettings directory and the file name.
			XtraObjectInfo objectToSerialize = new XtraObjectInfo("ipeGridViewSignals", ipeGridViewSignals);
			XtraObjectInfo objectToSerialize2 = new XtraObjectInfo("ipeVGridSignalProps", ipeVGridSignalProps);
			XtraObjectInfo objectToSerialize3 = new XtraObjectInfo("ImportDialog", this);
			XtraObjectInfo[] objectsToSerialize = new XtraObjectInfo[3] { objectToSerialize, objectToSerialize2, objectToSerialize3 };
			string path = ApplicationSettings.GetApplicationDataDirectory("UserSettings") + DialogLayoutFileName();
			xmlXtraSerializer.SerializeObjects(objectsToSerialize, path, "IPEmotion", gridLayoutOptions);
		}

		private int RestoreDialogLayout()
		{
			string applicationDataDirectory = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			string text = applicationDataDirectory + DialogLayoutFileName();
			// The protocol-specific file is tried first and then the generic one. If neither
			// exists, the default size is applied and -1 is returned.
			if (!File.Exists(text))
			{
				text = applicationDataDirectory + "ImportDialogLayout.xml";
				if (!File.Exists(text))
				{
					SetupDefaultDialogSize();
					return -1;
				}
			}

			int visibleIndex = -1;
			try
			{
				IPEVGrid dummyVGridSignalProps;
				// The signal grid and property grid are deserialized into throwaway copies, so
				// only selected settings reach the real controls. The form entry is deserialized
				// straight into this dialog.
				IPEGridView iPEGridView = PrepareDummyGrids(out dummyVGridSignalProps);
				XmlXtraSerializer xmlXtraSerializer = new XmlXtraSerializer();
				XtraObjectInfo item = new XtraObjectInfo("ipeGridViewSignals", iPEGridView);
				XtraObjectInfo item2 = new XtraObjectInfo("ipeVGridSignalProps", dummyVGridSignalProps);
				XtraObjectInfo item3 = new XtraObjectInfo("ImportDialog", this);
				XtraObjectInfo[] objectsToDeserialize = new XtraObjectInfo[3] { item, item2, item3 };
				xmlXtraSerializer.DeserializeObjects(objectsToDeserialize, text, "IPEmotion", gridLayoutOptions);
				SetupGridForLayout();
				ipeGridViewSignals.FindPanelVisible = iPEGridView.FindPanelVisible;
				ApplyColumnWidth_SortOrder_AndGroupIndex(iPEGridView);
				// The returned visible index comes from ApplyColumnPosition.
				visibleIndex = ApplyColumnPosition(iPEGridView);
				ApplyPropertyGridExpandStates(dummyVGridSignalProps);
				// formWidth, formHeight, panelCollapsed and spliterPosition are applied after the
				// form entry has been deserialized.
				Width = formWidth;
				Height = formHeight;
				ipeSplitContainer6.Collapsed = panelCollapsed;
				ipeSplitContainer6.SplitterPosition = spliterPosition;
			}
			catch (Exception)
			{
				// On any failure, the group panel is shown and -1 is returned. Settings applied
				// before the failure remain.
				ipeGridViewSignals.OptionsView.ShowGroupPanel = true;
			}

			return visibleIndex;
		}

		/// <summary>
		/// Sizes the dialog as a percentage of the smallest screen, capped by the maximum defaults,
		/// minus the window frame and 20 pixels, but never below MinimumSize. Integer math
		/// multiplies before dividing; for example, a 1920-wide screen at 80 percent gives 1536
		/// before the cap.
		/// </summary>
		private void SetupDefaultDialogSize()
		{
			Size minScreenSize = GetMinScreenSize();
			int width = minScreenSize.Width;
			int height = minScreenSize.Height;
			width = width * DefaultDialogSizePercent / 100;
			height = height * DefaultDialogSizePercent / 100;
			width = Math.Min(width, MaxDefaultDialogWidth);
			height = Math.Min(height, MaxDefaultDialogHeight);
			// The frame is the outer size minus the client size, plus padding and margin.
			int frameHeight = Size.Height - base.ClientSize.Height + base.Padding.Size.Height + base.Margin.Size.Height;
			int frameWidth = Size.Width - base.ClientSize.Width + base.Padding.Size.Width + base.Margin.Size.Width;
			width -= frameWidth + 20;
			height -= frameHeight + 20;
			width = Math.Max(width, base.MinimumSize.Width);
			height = Math.Max(height, base.MinimumSize.Height);
			Width = width;
			Height = height;
		}

		private IPEGridView PrepareDummyGrids(out IPEVGrid dummyVGridSignalProps)
		{
			// The grid control hosting the view is needed so the view can take part in
			// deserialization.
			IPEGridView iPEGridView = new IPEGridView();
			IPEGrid iPEGrid = new IPEGrid();
			iPEGrid.MainView = iPEGridView;
			iPEGrid.ViewCollection.AddRange(new BaseView[] { iPEGridView });
			iPEGridView.OptionsFind.AllowFindPanel = true;
			iPEGridView.OptionsView.ShowGroupPanel = false;
			iPEGridView.OptionsView.ShowRowNumbersInIndicatorColumn = false;
			// Each real column gets a dummy column with the same Name, because the serialized
			// layout is matched to columns by name.
			for (int i = 0; i < ipeGridViewSignals.Columns.Count; i++)
			{
				GridColumn gridColumn = ipeGridViewSignals.Columns[i];
				GridColumnCollection columns = iPEGridView.Columns;
				IPEGridColumn gridColumn2 = new IPEGridColumn();
				gridColumn2.Name = gridColumn.Name;
				columns.Add(gridColumn2);
			}

			dummyVGridSignalProps = new IPEVGrid();
			// The dummy property grid gets the same category rows, so stored expand states can be
			// read back by row.
			InitializePropertyVGrid(ref dummyVGridSignalProps);
			return iPEGridView;
		}
	}
}
