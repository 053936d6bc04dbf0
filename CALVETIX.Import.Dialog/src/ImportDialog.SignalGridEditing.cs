/*
 * Chooses a per-row editor for each cell of the signal grid, formats identifier columns, and
 * validates check box and sample rate edits before they are committed. CustomRowCellEdit builds
 * editors from the row's signal, its protocol and the numeric bases held in the shared fields
 * canIdDisplayBase and hexDisplayBase. The two DisplayBaseChanged handlers update those fields and
 * refresh the grid, so later editors and CustomColumnDisplayText use the new base.
 * ValidatingEditor and BeforeLeaveRow both call AreSelectedSignalsValidForImport, which sets the
 * check box's ErrorText and compares the resulting channel count against the connector and device
 * limits.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CALVETIX.Import.Dialog
{
	/// <summary>
	/// Displays a dialog containing the imported signals.
	/// </summary>
	/// <remarks>
	/// The ImportDialog class provides a dialog for the user to select which signals are actually imported.
	///
	/// It is supposed to be used together with an ImportHandler
	/// which does the actual import work; the dialog is a frontend for the ImportHandler.
	/// </remarks>
	public partial class ImportDialog : IPEForm
	{
		/// <summary>
		/// Runs for every cell the grid draws or edits and returns a new repository item each time;
		/// when no editor is assigned, the column's default editor stays in effect.
		/// </summary>
		private void ipeGridViewSignals_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (canIdEditColumns.Contains(e.Column))
			{
				// Rows without a valid handle have no backing signal, so the default editor is
				// kept.
				if (e.RowHandle == GridControl.InvalidRowHandle)
					return;

				// The view's row handle differs from the data source position once the grid is
				// sorted, filtered or grouped, so it is mapped before indexing the list.
				int dataSourceRowIndex = ipeGridViewSignals.GetDataSourceRowIndex(e.RowHandle);
				if (dataSourceRowIndex < 0)
					return;

				IImportDialogSignal signal = (IImportDialogSignal)((IList)ipeGridSignals.DataSource)[dataSourceRowIndex];

				// The protocols listed here get the protocol-specific CAN identifier editor; all
				// others get the generic numeric editor, and both start in the base the user last
				// chose.
				switch (signal.ProtocolType)
				{
					case ProtocolTypes.FreeRunning:
					case ProtocolTypes.KWPonCAN:
					case ProtocolTypes.J1939:
					case ProtocolTypes.GMLan:
					case ProtocolTypes.CCP:
					case ProtocolTypes.UDS:
					case ProtocolTypes.XCPonCAN:
					case ProtocolTypes.XCPonFlexRay:
						{
							var canIdEdit = new RALVAZARepositoryItemCanIdEdit()
							{
								NumericBase = canIdDisplayBase,
								SupportsBinary = false,
								SupportsOctal = false,
								SupportsHex = true
							};
							// The item name carries the column's field name, so each identifier
							// column gets its own named editor.
							canIdEdit.Name = "repositoryItemCanIdEdit" + e.Column.FieldName;
							canIdEdit.TextEditStyle = TextEditStyles.DisableTextEditor;

							// Each newly created editor subscribes, so a base change made in any
							// row updates the shared canIdDisplayBase used by all later editors.
							canIdEdit.DisplayBaseChanged += canIdEdit_DisplayBaseChanged;

							e.RepositoryItem = canIdEdit;
							break;
						}
					default:
						{
							var canIdEdit = new IPERepositoryItemBinDecHexOctEdit()
							{
								NumericBase = canIdDisplayBase,
								SupportsBinary = false,
								SupportsOctal = false,
								SupportsHex = true
							};
							canIdEdit.Name = "repositoryItemBinDecHexOctEdit" + e.Column.FieldName;
							canIdEdit.TextEditStyle = TextEditStyles.DisableTextEditor;

							canIdEdit.DisplayBaseChanged += canIdEdit_DisplayBaseChanged;

							e.RepositoryItem = canIdEdit;
							break;
						}
				}
			}
			else if (hexEditColumns.Contains(e.Column))
			{
				if (e.RowHandle == GridControl.InvalidRowHandle)
					return;

				int dataSourceRowIndex = ipeGridViewSignals.GetDataSourceRowIndex(e.RowHandle);
				if (dataSourceRowIndex < 0)
					return;

				IImportDialogSignal signalAsHex = (IImportDialogSignal)((IList)ipeGridSignals.DataSource)[dataSourceRowIndex];

				// Only these five protocols get a numeric editor for hex columns; rows of any
				// other protocol keep the column's default editor.
				switch (signalAsHex.ProtocolType)
				{
					case ProtocolTypes.J1939:
					case ProtocolTypes.GMLan:
					case ProtocolTypes.UDS:
					case ProtocolTypes.LIN:
					case ProtocolTypes.FlexRay:
						var messageIdEdit = new IPERepositoryItemBinDecHexOctEdit()
						{
							NumericBase = hexDisplayBase,
							SupportsBinary = false,
							SupportsOctal = false,
							SupportsHex = true
						};
						messageIdEdit.Name = "repositoryItemBinDecHexOctEdit" + e.Column.FieldName;
						messageIdEdit.TextEditStyle = TextEditStyles.DisableTextEditor;

						messageIdEdit.DisplayBaseChanged += hexEdit_DisplayBaseChanged;

						e.RepositoryItem = messageIdEdit;
						break;
				}
			}
			else if (e.Column == ipeGridColumnSampleRate || e.Column == ipeGridColumnDaqListName)
			{
				// Unlike the identifier branches, this one does not test for an invalid handle, so
				// it relies on the mapped index being negative for rows without data.
				int dataSourceRowIndex = ipeGridViewSignals.GetDataSourceRowIndex(e.RowHandle);
				if (dataSourceRowIndex < 0)
					return;
				IImportDialogSignal signal = (IImportDialogSignal)((IList)ipeGridSignals.DataSource)[dataSourceRowIndex];
				// Protocol-level rows have no sample rate or DAQ list of their own, so they get a
				// disabled text editor.
				if (signal.SignalType == ImportedSignalType.Protocol)
				{
					var repositoryItem = new RepositoryItemTextEdit();
					repositoryItem.Enabled = false;
					repositoryItem.ReadOnly = true;
					e.RepositoryItem = repositoryItem;
					return;
				}

				// At most one of these casts is expected to succeed; the one that does decides
				// where the selectable rates and DAQ lists come from.
				var ccpSignal = signal as ICcpSignal;
				var xcpSignal = signal as IXcpSignal;
				var gmLanExSignal = signal as IGmLanExSignal;

				if (e.Column == ipeGridColumnSampleRate)
				{
					var kwpOnCanSignal = signal as IKwpOnCanSignal;

					// Rates are collected without duplicates; two DAQ lists with the same interval
					// yield a single combo entry.
					List<double> sampleRates = new List<double>();

					if (ccpSignal != null)
					{
						foreach (ICcpDaqList daqList in ((ICcpProtocol)ccpSignal.Parent.Parent).DaqLists)
						{
							// Polling DAQ lists are skipped, so only event-driven lists contribute
							// a rate.
							if (daqList.DaqType != DaqType.Polling)  // some ECUs may have defined simple DAQ in SLP although simple DAQ is not supported
							{
								// The rate is 1000 divided by the list's interval; an interval of
								// 20 gives 50 and an interval of 10 gives 100.
								double signalSampleRate = 1000.0 / daqList.SampleInterval;
								if (!sampleRates.Contains(signalSampleRate))
								{
									sampleRates.Add(signalSampleRate);
								}
							}
						}
					}
					else if (xcpSignal != null)
					{
						foreach (IXcpDaqList daqList in ((IXcpProtocol)xcpSignal.Parent.Parent).DaqListList)
						{
							if (daqList.DaqType != DaqType.Polling)  // up to now (03/18) no ECU supports basic DAQ for XCP
							{
								// An XCP signal with no assignable event numbers may use any list;
								// otherwise a list qualifies only if it is a STIM list or its
								// event number is among the signal's assignable events.
								if (xcpSignal.AssignableEventNumbers == null
								 || xcpSignal.AssignableEventNumbers.Count <= 0
								 || daqList.DaqType == DaqType.STIM
								 || xcpSignal.AssignableEventNumbers.Contains(daqList.EventNo)
								 )
								{
									double signalSampleRate = 1000.0 / daqList.SampleInterval;
									if (!sampleRates.Contains(signalSampleRate))
									{
										sampleRates.Add(signalSampleRate);
									}
								}
							}
						}
					}
					else if (kwpOnCanSignal != null)
					{
						// KWP on CAN has no DAQ lists, so a fixed set of five rates is offered.
						sampleRates.Add(1d);
						sampleRates.Add(2d);
						sampleRates.Add(5d);
						sampleRates.Add(10d);
						sampleRates.Add(100d);
					}
					else if (gmLanExSignal != null)
					{
						foreach (ITransmissionClass transmissionClass in ((IGmLanProtocol)gmLanExSignal.Parent.Parent).TransmissionClassList)
						{
							// Each transmission class's rate is 1000 divided by its request rate,
							// added only once.
							if (!sampleRates.Contains(1000.0 / transmissionClass.RequestRate))
							{
								sampleRates.Add(1000.0 / transmissionClass.RequestRate);
							}
						}
					}

					// For CAN database, FlexRay and J1939 signals that are not cyclic, the rate
					// cannot be chosen, so a disabled text editor in readOnlyTextColor is shown
					// instead of a combo.
					if ((signal is ICanDBSignal ||
						signal is IFlexRaySignal ||
						signal is IJ1939Signal) &&
					   !signal.Cyclic)
					{
						var repositoryItem = new RepositoryItemTextEdit();
						repositoryItem.Enabled = false;
						repositoryItem.ReadOnly = true;
						repositoryItem.AppearanceReadOnly.ForeColor = readOnlyTextColor;
						e.RepositoryItem = repositoryItem;
						return;
					}
					else if (sampleRates.Count < 1)
					{
						// With no collected rates and none of the cases above, the column's
						// default editor is left unchanged.
						return; // do not change any behavior for remaining protocol types
					}

					// Sorted ascending so the combo lists the slowest rate first.
					sampleRates.Sort();

					var sampleRateRepositoryItem = new RepositoryItemComboBox();

					if (signal.IsDaqListFixed)
					{
						// A fixed DAQ list offers only its own rate; an interval of zero or less
						// is treated as 1, giving 1000, so the division never uses zero.
						sampleRateRepositoryItem.Items.Add(new ValueWithUnit(1000.0 / ((signal.DaqList.SampleInterval > 0) ? signal.DaqList.SampleInterval : 1), PhysicalDimensionTypes.Frequency).ToString());
						sampleRateRepositoryItem.TextEditStyle = TextEditStyles.DisableTextEditor;
						sampleRateRepositoryItem.Enabled = false;
						sampleRateRepositoryItem.ReadOnly = true;
					}
					else
					{
						foreach (double sampleRate in sampleRates)
						{
							// Each rate is stored as the formatted frequency text, which
							// ValidatingEditor later parses back.
							sampleRateRepositoryItem.Items.Add(new ValueWithUnit(sampleRate, PhysicalDimensionTypes.Frequency).ToString());
						}

						// A free text editor lets the user type a rate that is not in the list;
						// ValidatingEditor checks that it is positive.
						sampleRateRepositoryItem.TextEditStyle = TextEditStyles.Standard;
						sampleRateRepositoryItem.ValidateOnEnterKey = true;
					}

					e.RepositoryItem = sampleRateRepositoryItem;
				}
				else if (e.Column == ipeGridColumnDaqListName)
				{
					// The DAQ list combo holds the list objects themselves rather than their
					// names, which ValidatingEditor relies on to skip sample rate parsing.
					var repositoryItem = new RepositoryItemComboBox();

					if (signal.IsDaqListFixed)
					{
						repositoryItem.Items.Add(signal.DaqList);
						repositoryItem.Enabled = false;
						repositoryItem.ReadOnly = true;
					}
					else if (daqLists != null)
					{
						// Only XCP and CCP signals supply a data type; for all others it is null,
						// so the U_INT8 filter below never applies to them.
						DataType? signalDataType = (xcpSignal != null) ? xcpSignal.DataType : (ccpSignal != null) ? ccpSignal.DataType : null;

						foreach (ImportedDialogDaqList daqList in daqLists)
						{
							var xcpDaqList = daqList as ImportedXcpDaqList;
							// Predefined XCP DAQ lists are never offered for manual assignment.
							if (xcpDaqList != null && xcpDaqList.IsPredefined)
								continue;

							bool isStimulationOrBasicDaq = daqList.DaqType == DaqType.STIM
														|| daqList.DaqType == DaqType.Polling;

							// A U_INT8 signal can only go to a STIM or polling list.
							if (signalDataType == DataType.U_INT8 && !isStimulationOrBasicDaq)
								continue;

							// Same event-number rule as for XCP sample rates, except that polling
							// lists also always qualify here.
							bool addToCombo = xcpSignal == null
										   || xcpSignal.AssignableEventNumbers == null
										   || xcpSignal.AssignableEventNumbers.Count <= 0
										   || isStimulationOrBasicDaq
										   || xcpSignal.AssignableEventNumbers.Contains(daqList.EventNumber);

							if (addToCombo)
							{
								repositoryItem.Items.Add(daqList);
							}
						}
					}
					repositoryItem.TextEditStyle = TextEditStyles.DisableTextEditor;
					repositoryItem.ValidateOnEnterKey = true;

					e.RepositoryItem = repositoryItem;
				}
			}
		}

		/// <summary>
		/// Stores the chosen base in the shared canIdDisplayBase field, which new identifier
		/// editors and CustomColumnDisplayText read.
		/// </summary>
		private void canIdEdit_DisplayBaseChanged(Object source, DisplayBaseChangedEventArgs e)
		{
			canIdDisplayBase = e.NewBase;

			var repositoryItemCanIdEditAsProtocolSpecific = source as RALVAZARepositoryItemCanIdEdit;
			var repositoryItemBinDecHexOctEdit = source as IPERepositoryItemBinDecHexOctEdit;
			if (repositoryItemCanIdEditAsProtocolSpecific != null || repositoryItemBinDecHexOctEdit != null)
			{
				// Only the column with the protocol-specific CAN identifier field name gets its
				// format string changed; if that column is missing, the handler returns before
				// refreshing.
				var protocolSpecificColumn = ipeGridViewSignals.Columns.ColumnByFieldName(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_CAN_ID);
				if (protocolSpecificColumn == null)
					return;

				// Base 16 shows hex digits without prefix, any other base shows plain decimal; 291
				// shows as 123 in hex.
				protocolSpecificColumn.DisplayFormat.FormatString = canIdDisplayBase == 16 ? "{0:X}" : "{0:D}";
			}

			// An empty Begin/End data update pair forces the view to redraw every row with the new
			// base.
			ipeGridViewSignals.BeginDataUpdate();
			ipeGridViewSignals.EndDataUpdate();
		}

		/// <summary>
		/// Same pattern as the CAN identifier handler, but it updates hexDisplayBase and the column
		/// whose field name is MessageId.
		/// </summary>
		private void hexEdit_DisplayBaseChanged(Object s, DisplayBaseChangedEventArgs e)
		{
			hexDisplayBase = e.NewBase;

			if (s is IPERepositoryItemBinDecHexOctEdit)
			{
				var specificColumn = ipeGridViewSignals.Columns.ColumnByFieldName("MessageId");
				if (specificColumn == null)
					return;

				specificColumn.DisplayFormat.FormatString = hexDisplayBase == 16 ? "{0:X}" : "{0:D}";
			}

			ipeGridViewSignals.BeginDataUpdate();
			ipeGridViewSignals.EndDataUpdate();
		}

		/// <summary>
		/// Rewrites the shown text of identifier and hex columns only; the stored cell value is not
		/// changed.
		/// </summary>
		private void ipeGridViewSignals_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Value == null)
				return;

			bool hexAdjustLength = false;

			// Hex columns are marked with hexAdjustLength; CAN identifier columns keep it false,
			// and every other column returns here.
			if (!(canIdEditColumns.Contains(e.Column)))
			{
				if (!(hexEditColumns.Contains(e.Column)))
					return;

				hexAdjustLength = true;
			}

			// ListSourceRowIndex already refers to the data source position, so no mapping from
			// row handle is needed.
			int dataSourceRowIndex = e.ListSourceRowIndex;
			if (dataSourceRowIndex < 0)
				return;

			IImportDialogSignal signal = (IImportDialogSignal)((IList)ipeGridSignals.DataSource)[dataSourceRowIndex];
			switch (signal.ProtocolType)
			{
				case ProtocolTypes.FreeRunning:
				case ProtocolTypes.KWPonCAN:
				case ProtocolTypes.J1939:
				case ProtocolTypes.GMLan:
				case ProtocolTypes.CCP:
				case ProtocolTypes.UDS:
				case ProtocolTypes.XCPonCAN:
				case ProtocolTypes.XCPonFlexRay:
					{
						// Only UInt32 values are reformatted; any other value type keeps the
						// grid's default text.
						if (e.Value.GetType() != typeof(UInt32))
							return;

						UInt64 canId = (UInt32)e.Value;

						if (hexAdjustLength)
						{
							// Hex columns are always reformatted using hexDisplayBase, whatever
							// the value.
							e.DisplayText = String.Format((hexDisplayBase == 16) ? "{0:X}" : "{0:D}", canId);
						}
						else
						{
							// CAN identifiers below 0x20000000 already fit in 29 bits and keep the
							// text produced by the column's format string.
							if (canId < 0x20000000)
								return;

							// Only the low 29 bits are shown; 0x80000123 becomes 0x123 and is
							// shown as 123 in hex.
							canId &= 0x1FFFFFFF;

							e.DisplayText = String.Format((canIdDisplayBase == 16) ? "{0:X}" : "{0:D}", canId);
						}
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Decides whether checking or unchecking the given check box leaves the current selection
		/// importable, and writes the reason into edit.ErrorText; the editor's repository item name
		/// selects which extra channels are counted.
		/// </summary>
		private bool AreSelectedSignalsValidForImport(CheckEdit edit, bool editChecked)
		{
			bool checkArraySignals = false, checkStatusSignal = false, checkFmiSignal = false, checkOcSignal = false;
			switch (edit.Properties.Name)
			{
				case "repositoryItemCheckEditSplitArray":
					checkArraySignals = true;
					break;

				case "repositoryItemCheckEditCreateStatusSignal":
					checkStatusSignal = true;
					break;

				case "repositoryItemCheckEditCreateFMISignal":
					checkFmiSignal = true;
					break;

				case "repositoryItemCheckEditCreateOcSignal":
					checkOcSignal = true;
					break;
			}

			// Unchecking can only lower the channel count, so it always passes and clears any
			// earlier error.
			if (!editChecked)
			{
				edit.ErrorText = String.Empty;
				return true; // no checks for unchecked rows necessary
			}

			// The protocol is read from the first row of the data source, so the data source must
			// hold at least one signal.
			ProtocolTypes protocolType = ((IImportDialogSignal)((IList)ipeGridSignals.DataSource)[0]).Protocol.ProtocolType;
			var supportedDataTypes = Project.Connector.GetSupportedDataTypes(protocolType);
			int maxSizeSupportedByPlugin = ImportHandlerNoUi.GetMaxSignalBitCount(supportedDataTypes);

			// The checks apply to every selected row, because one check box edit may affect the
			// whole selection.
			int[] selectedRows = ipeGridViewSignals.GetSelectedRows();

			// Counts the channels the change would add beyond those already counted by
			// CountSelectedSignals.
			int signalWithSplitArrayCount = 0;
			for (int i = 0; i < selectedRows.Length; i++)
			{
				int dataSourceIndex = ipeGridViewSignals.GetDataSourceRowIndex(selectedRows[i]);
				if (dataSourceIndex < 0)
					continue;
				var signal = (IImportDialogSignal)((IList)ipeGridSignals.DataSource)[dataSourceIndex];

				ImportHandlerNoUi.SignalRejectReason rejectReason;
				// The first selected signal whose data type the plugin cannot handle stops the
				// check; the message differs for single and multiple selection.
				if (!ImportHandlerNoUi.IsSignalDataTypeSupported(signal, maxSizeSupportedByPlugin, supportedDataTypes, out rejectReason))
				{
					switch (rejectReason)
					{
						case ImportHandlerNoUi.SignalRejectReason.BitCountExceedsPlugInLimit:
							edit.ErrorText = (selectedRows.Length > 1) ? String.Format(Resources.ERROR_SIGNAL_IN_SELECTION_WITH_UNSUPPORTED_DATA_TYPE, maxSizeSupportedByPlugin) : String.Format(Resources.ERROR_SIGNAL_DATA_TYPE_UNSUPPORTED, maxSizeSupportedByPlugin);
							break;

						case ImportHandlerNoUi.SignalRejectReason.DataTypeNotSupportedByPlugIn:
							edit.ErrorText = (selectedRows.Length > 1) ? String.Format(Resources.ERROR_SIGNAL_IN_SELECTION_WITH_UNSUPPORTED_SPECIFIC_DATA_TYPE, signal.DataTypeName) : String.Format(Resources.ERROR_SIGNAL_SPECIFIC_DATA_TYPE_UNSUPPORTED, signal.DataTypeName);
							break;
					}
					return false;
				}

				// When the handler cannot send messages, selecting an on-request-only signal or
				// checking the OnRequestOnly box is rejected.
				if (!handler.SupportsSendingMessages)
				{
					if (editChecked &&
						edit.Properties.Name.Equals("repositoryItemCheckEditSelected") &&
						signal.OnRequestOnly
					   )
					{
						edit.ErrorText = (selectedRows.Length > 1) ? Resources.ERROR_SIGNAL_IN_SELECTION_WITH_ON_REQUEST_UNSUPPORTED : Resources.ERROR_SIGNAL_ON_REQUEST_UNSUPPORTED;
						return false;
					}
					else if (editChecked &&
							 edit.Properties.Name.Equals("repositoryItemCheckEditOnRequestOnly")
							)
					{
						edit.ErrorText = Resources.ERROR_SIGNAL_ON_REQUEST_UNSUPPORTED_BY_PLUGIN;
						return false;
					}
				}
				if (checkArraySignals)
				{
					if (signal.Selected)
					{ // special handling for selected array signals
						// Splitting a selected array adds ArrayIndex - 1 channels, because the
						// array already holds one channel.
						signalWithSplitArrayCount += ((ImportedArraySignal)signal).ArrayIndex - 1;
					}
				}
				else if (signal is IJ1939Signal && (checkStatusSignal || checkFmiSignal || checkOcSignal))
				{
					// Each of the status, FMI and OC options adds one channel per J1939 signal,
					// but only if the signal has status information.
					if (signal.J1939StatusAvailable)
					{
						if (checkStatusSignal)
							signalWithSplitArrayCount++;

						if (checkFmiSignal)
							signalWithSplitArrayCount++;

						if (checkOcSignal)
							signalWithSplitArrayCount++;
					}
					else
					{
						edit.ErrorText = String.Format((selectedRows.Length > 1) ? Resources.ERROR_SIGNAL_HAS_NO_STATUS_ASSOCIATED_MULTI : Resources.ERROR_SIGNAL_HAS_NO_STATUS_ASSOCIATED);
						return false;
					}
				}
				else if (!signal.Selected)
				{
					// A newly selected split array counts its full ArrayIndex; any other newly
					// selected signal counts one channel.
					if (signal.SplitArray == true)
					{ // array signals where array index 1 is deselected
						// arraySignal.ArrayIndex returns 0
						// add complete array size is okay because there is at least one array element active
						signalWithSplitArrayCount += (signal as ImportedArraySignal).ArrayIndex;
					}
					else
					{ // active non-array signals
						signalWithSplitArrayCount++;
					}
				}
			}

			// Channels are checked against the connector limit first and the device limit second,
			// and each check also counts signals on the connector or device that the dialog does
			// not show.
			int currentlySelectedSignalsCount = CountSelectedSignals();
			int maxChannels = Project.Connector.MaxChannelCountOnConnector;
			// For example, 3 hidden plus 10 selected plus 2 new gives 15, which fails if the
			// connector allows 14.
			if (signalCountOnConnectorNotVisibleInDialog + currentlySelectedSignalsCount + signalWithSplitArrayCount > maxChannels)
			{
				edit.ErrorText = String.Format(Resources.ERROR_MAX_NUMBER_OF_IMPORTABLE_SIGNALS_EXCEEDED, maxChannels);
				return false;
			}

			maxChannels = Project.Connector.MaxChannelCountOnDevice;
			if (signalCountOnDeviceNotVisibleInDialog + signalCountOnConnectorNotVisibleInDialog + currentlySelectedSignalsCount + signalWithSplitArrayCount > maxChannels)
			{
				edit.ErrorText = String.Format(Resources.ERROR_MAX_NUMBER_OF_IMPORTABLE_SIGNALS_ON_DEVICE_EXCEEDED, maxChannels);
				return false;
			}

			// no errors found - return empty error text
			edit.ErrorText = String.Empty;
			return true;
		}

		/// <summary>
		/// Validates the active editor's value before the grid commits it; a check box runs the
		/// selection check, a combo box is parsed as a sample rate.
		/// </summary>
		private void ipeGridViewSignals_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			CheckEdit checkEdit = ((IPEGridView)sender).ActiveEditor as CheckEdit;
			if (checkEdit != null)
			{
				// The UseDisplayIdentifier, Cyclic and OnRequestOnly check boxes always pass here,
				// so validation does not recalculate every signal.
				if (checkEdit.Properties.Name.Equals("repositoryItemCheckEditUseDisplayIdentifier"))
				{
					// do not check the signals if "UseDisplayIdentifier" changed, otherwise all other signals would be recalculated
					e.Valid = true;
					return;
				}

				if (checkEdit.Properties.Name.Equals("repositoryItemCheckEditSignalCyclic"))
				{
					// do not check the signals if "Cyclic" changed, otherwise all other signals would be recalculated
					e.Valid = true;
					return;
				}

				if (checkEdit.Properties.Name.Equals("repositoryItemCheckEditOnRequestOnly"))
				{
					// do not check the signals if "OnRequestOnly" changed, otherwise all other signals would be recalculated
					e.Valid = true;
					return;
				}

				// Without a focused row there is no selection to check, and the default validation
				// result stays.
				if (ipeGridViewSignals.FocusedRowHandle == GridControl.InvalidRowHandle)
					return;

				// e.Value holds the new check state, so the check runs against the value that is
				// about to be committed.
				e.Valid = AreSelectedSignalsValidForImport(checkEdit, (bool)e.Value);
				e.ErrorText = (e.Valid) ? String.Empty : checkEdit.ErrorText;
				return;
			}
			ComboBoxEdit comboBoxEdit = ((IPEGridView)sender).ActiveEditor as ComboBoxEdit;
			if (comboBoxEdit == null)
				return;

			// DAQ list combos hold list objects, not rate text, so they are accepted without
			// parsing.
			if (((IPEGridView)sender).EditingValue is ImportedDialogDaqList)
				return;

			String editValue = (String)comboBoxEdit.EditValue;
			try
			{
				// The text is parsed as a frequency; zero or negative rates are rejected with the
				// invalid sample rate message.
				ValueWithUnit sampleRate = new ValueWithUnit(editValue, PhysicalDimensionTypes.Frequency);
				e.Valid = (sampleRate.Value > 0);
				e.ErrorText = e.Valid ? String.Empty : Resources.ERROR_INVALID_SAMPLE_RATE;
			}
			catch (ApplicationException ex)
			{
				// Text that cannot be parsed raises an ApplicationException whose message is shown
				// as the editor error.
				e.Valid = false;
				e.ErrorText = ex.Message;
			}
		}

		/// <summary>
		/// Blocks leaving the row while an active check box leaves the selection invalid; any other
		/// editor always allows it.
		/// </summary>
		private void ipeGridViewSignals_BeforeLeaveRow(object sender, RowAllowEventArgs e)
		{
			e.Allow = true;
			CheckEdit checkEdit = ipeGridViewSignals.ActiveEditor as CheckEdit;
			if (checkEdit != null)
			{
				// Here the editor's current Checked state is used, since no new value is pending.
				e.Allow = AreSelectedSignalsValidForImport(checkEdit, checkEdit.Checked);
			}
		}
	}
}
