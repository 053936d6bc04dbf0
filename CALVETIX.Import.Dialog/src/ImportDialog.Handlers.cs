using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    // The handlers the designer wires up.
    public partial class ImportDialog
    {
        /// <summary>
        /// The help file that the dialog's help button opens.
        /// </summary>
        public string HelpFilesPath { get; set; }

        private void ImportDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            if (!string.IsNullOrEmpty(HelpFilesPath))
                Help.ShowHelp(this, HelpFilesPath);
        }

        /// <summary>
        /// Shows the help text of the category that holds the row: the categories are named by their
        /// IMPORT_CATEGORY_ tag, and their help keys put "IMPORT_CATEGORY_" in front of it.
        /// </summary>
        private void UpdatePropertyHelpText(BaseRow row)
        {
            while (row != null && row.ParentRow != null)
                row = row.ParentRow;
            ShowHelpText(row == null ? IMPORT_HELP_GENERAL : "IMPORT_CATEGORY_" + row.Name);
        }

        private void ShowHelpText(string helpKey)
        {
            ipeHelpEdit.Text = Resources.ResourceManager.GetString(helpKey, Resources.Culture) ?? string.Empty;
        }

        private void ipeGridSignals_Enter(object sender, EventArgs e)
        {
            ShowHelpText(IMPORT_HELP_GENERAL);
        }

        private void ipeVGridSignalProps_Enter(object sender, EventArgs e)
        {
            UpdatePropertyHelpText(ipeVGridSignalProps.FocusedRow);
        }

        /// <summary>
        /// Only the MaxOdt and MaxOdtEntries rows of an XCP DAQ list are editable (every other row is
        /// set up read-only): the value goes to the list in its category's Tag, and the fill levels
        /// and bus load follow.
        /// </summary>
        private void ipeVGridSignalProps_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            IXcpDaqList daqList = (IXcpDaqList)e.Row.ParentRow.Tag;
            if (e.Row.Name == IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT)
                daqList.MaxOdt = (byte)e.Value;
            else
                daqList.MaxOdtEntries = (byte)e.Value;
            ipeGridViewSignals.RefreshData();
            SetSelectedSignalCount();
        }

        /// <summary>
        /// MaxOdt and MaxOdtEntries are bytes: any other text is refused.
        /// </summary>
        private void ipeVGridSignalProps_Validating(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            byte value;
            e.Valid = byte.TryParse(Convert.ToString(e.Value), out value);
            e.Value = e.Valid ? value : e.Value;
            e.ErrorText = e.Valid ? string.Empty : string.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, byte.MinValue, byte.MaxValue);
        }

        /// <summary>
        /// The wheel scrolls the grid and never toggles a check box.
        /// </summary>
        private void repositoryItemCheckEdit_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e is HandledMouseEventArgs handled)
                handled.Handled = true;
        }

        private bool IsJ1939Import()
        {
            return handler.SelectedProtocol == ProtocolTypes.J1939 || handler.SelectedProtocol == ProtocolTypes.J1939WithDiagnostic;
        }

        private IList<IImportDialogSignal> GridSignals
        {
            get { return (ipeGridSignals.DataSource as IList<IImportDialogSignal>) ?? new List<IImportDialogSignal>(); }
        }

        /// <summary>
        /// Selects the signals whose names a CSV filter or LAB file lists;
        /// unchecking shows the button's first caption again.
        /// </summary>
        private void ipeCheckButtonSelectByCsv_CheckedChanged(object sender, EventArgs e)
        {
            if (!ipeCheckButtonSelectByCsv.Checked)
            {
                ipeCheckButtonSelectByCsv.Text = Resources.BUTTON_TITLE_SELECT_BY_CSV;
                return;
            }
            int filterIndex = 0;
            string[] fileNames;
            if (!RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(this, Text, CommonSkins.GetSkin(LookAndFeel), lastCsvDir, string.Empty, false, true,
                    AllSupportedCsvFileFilterName.Trim() + "|*.csv;*.lab", ref filterIndex, out fileNames, string.Empty) || fileNames == null || fileNames.Length == 0)
            {
                ipeCheckButtonSelectByCsv.Checked = false;
                return;
            }
            lastCsvDir = Path.GetDirectoryName(fileNames[0]);
            HashSet<string> names = new HashSet<string>(ReadCsvOrLabFile(fileNames[0]).Select(csvSignal => csvSignal.SignalName));
            foreach (IImportDialogSignal signal in GridSignals)
                signal.Selected = names.Contains(signal.Name);
            ipeCheckButtonSelectByCsv.Text = Resources.BUTTON_TITLE_SELECT_BY_CSV_DISABLE;
            ipeGridViewSignals.RefreshData();
            SetSelectedSignalCount();
        }

        /// <summary>
        /// The signals a LAB file or a CSV filter file names, read by the import handler's readers.
        /// </summary>
        private List<ImportHandlerNoUi.CsvSelectedSignal> ReadCsvOrLabFile(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName, Encoding.Default, true))
            {
                if (string.Equals(Path.GetExtension(fileName), ".lab", StringComparison.OrdinalIgnoreCase))
                    return ImportHandlerNoUi.ReadLabFile(reader);
                bool hasCsvHeader = ImportHandlerNoUi.CheckForCsvHeaderInFile(File.OpenRead(fileName));
                return ImportHandlerNoUi.ReadCsvFile(reader, null, handler.SelectedProtocol, new List<string>(), hasCsvHeader);
            }
        }

        /// <summary>
        /// Scans the J1939 bus and selects the signals whose parameter group (bits 8 to 25 of the
        /// CAN id) was seen.
        /// </summary>
        private void ipeCheckButtonSelectByScan_CheckedChanged(object sender, EventArgs e)
        {
            if (!ipeCheckButtonSelectByScan.Checked)
            {
                ipeCheckButtonSelectByScan.Text = Resources.BUTTON_TITLE_SELECT_BY_SCAN;
                return;
            }
            ICanBasedProtocol protocol = GridSignals.Select(s => s.Protocol).OfType<ICanBasedProtocol>().FirstOrDefault();
            List<uint> pgns;
            string resultMessage;
            if (!handler.BusConnector.ScanJ1939(protocol != null ? protocol.Baudrate : 250000, out pgns, out resultMessage))
            {
                IPEMessageBox.Show(this, resultMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ipeCheckButtonSelectByScan.Checked = false;
                return;
            }
            foreach (IImportDialogSignal signal in GridSignals)
                signal.Selected = signal is IJ1939Signal j1939 && pgns.Contains((j1939.CanID >> 8) & 0x3FFFF);
            ipeCheckButtonSelectByScan.Text = Resources.BUTTON_TITLE_SELECT_BY_SCAN_DISABLE;
            ipeGridViewSignals.RefreshData();
            SetSelectedSignalCount();
        }

        /// <summary>
        /// Saves the names of the selected signals, one a line, as a CSV file.
        /// </summary>
        private void ipeButtonSaveAsCsv_Click(object sender, EventArgs e)
        {
            int filterIndex = 0;
            string fileName;
            if (!RALVAZADefaultFileSaveDialog.ShowFileSaveDialog(this, Text, CommonSkins.GetSkin(LookAndFeel), lastCsvDir, string.Empty, false,
                    CsvFileFilter.Trim(), ref filterIndex, out fileName, string.Empty) || string.IsNullOrEmpty(fileName))
                return;
            lastCsvDir = Path.GetDirectoryName(fileName);
            File.WriteAllLines(fileName, GridSignals.Where(s => s.Selected).Select(s => s.Name), Encoding.UTF8);
        }

        /// <summary>
        /// The signal grid shows the signals of the focused functional group (a TreeListEntry), or
        /// all signals when no group is focused or the groups are hidden.
        /// </summary>
        private void ShowFunctionalGroupSignals(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            ipeGridSignals.DataSource = node == null ? Project.SignalList : ((TreeListEntry)ipeTreeListFunctionalGroups.GetDataRecordByNode(node)).Signals;
        }

        private void ipeSplitContainerFunctionalGroups_SplitGroupPanelCollapsing(object sender, DevExpress.XtraEditors.SplitGroupPanelCollapsingEventArgs e)
        {
            ShowFunctionalGroupSignals(ipeSplitContainerFunctionalGroups.Collapsed ? ipeTreeListFunctionalGroups.FocusedNode : null);
        }

        private void ipeTreeListFunctionalGroups_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            ShowFunctionalGroupSignals(e.Node);
        }

        // The menu is IPETreeList's own column menu; the dialog has no entries (nor texts) of its own for the groups.
        private void ipeTreeListFunctionalGroups_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
        }
    }
}
