/*
 * Fills the import dialog's vertical property grid with rows describing the selected free-running
 * protocol and the message, PDU and signal chosen under it. Category rows are reached by fixed
 * index: 2 is the protocol, 4 the message, 5 the PDU, 6 the signal, 8 the computation table and 9
 * the multi-cycle list. Each method clears a category's children and rebuilds them through
 * SetupPropertyRow or SetupBoolPropertyRow. When a value differs across the selection, its Mixed
 * flag makes the row show an empty string or an unset bool?. SetupFreeRunningProtocolProperties
 * stores displayedProtocol, and the message and signal methods read it to choose LIN or CAN ID
 * rows.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.DiagnosticImporter;

namespace CALVETIX.Import.Dialog
{
	public partial class ImportDialog : IPEForm
	{
		/// <summary>
		/// Rebuilds category 9 with one row per multi-cycle entry of a FlexRay signal, each showing
		/// CycleRepetition under a caption built from BaseCycle. For example, entries with base
		/// cycles 4 and 0 give the row for 0 first, then the row for 4.
		/// </summary>
		private void SetupMultiCycleProperties(IFlexRaySignal selectedSignal)
		{
			CategoryRow categoryRow = (CategoryRow)ipeVGridSignalProps.Rows[9];
			categoryRow.ChildRows.Clear();
			// An empty list hides the category and returns, so a hidden category is also left with
			// no child rows.
			categoryRow.Visible = (selectedSignal.MultiCycleList.Count > 0);
			if (!categoryRow.Visible)
			{
				return;
			}
			List<BaseRow> list = new List<BaseRow>();
			// The list is sorted by BaseCycle so the grid order does not depend on the order
			// stored in the signal.
			foreach (IFlexRaySignalMultiCycle item in selectedSignal.MultiCycleList.ToList().OrderBy((IFlexRaySignalMultiCycle x) => x.BaseCycle))
			{
				list.Add(SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTICYCLE_ENTRY", string.Format(Resources.PROPERTY_GRID_MULTICYCLE_PROP_CYCLE, item.BaseCycle), item.CycleRepetition));
			}
			categoryRow.ChildRows.AddRange(list.ToArray());
		}

		/// <summary>
		/// Sets up the protocol category and prepares an empty message category, after first
		/// calling SetupEcuProperties with false. Rows are added in a fixed order: general rows,
		/// CAN rows, CAN FD rows only when UseFd is set, and the J1939 flag last.
		/// </summary>
		private void SetupFreeRunningProtocolProperties(ImportedProtocolFreeRunning freeRunningProto)
		{
			SetupEcuProperties(false);
			CategoryRow categoryRow = (CategoryRow)ipeVGridSignalProps.Rows[2];
			categoryRow.Properties.Caption = string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(freeRunningProto.ProtocolType));
			categoryRow.ChildRows.Clear();
			AddGeneralProtocolProperties(categoryRow, freeRunningProto);
			AddCanBasedProtocolProperties(categoryRow, freeRunningProto);
			if (freeRunningProto.UseFd)
			{
				AddCanFdBasedProtocolProperties(categoryRow, freeRunningProto);
			}
			categoryRow.ChildRows.AddRange(new BaseRow[1]
			{
				SetupPropertyRow("IMPORT_PROPERTY_IS_J1939_", Resources.PROPERTY_GRID_PROTO_PROP_IS_J1939, freeRunningProto.IsJ1939)
			});
			// The message category is emptied but made visible, so it shows only its caption until
			// AddMessageProperties fills it.
			CategoryRow categoryRow2 = (CategoryRow)ipeVGridSignalProps.Rows[4];
			categoryRow2.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MESSAGE;
			categoryRow2.ChildRows.Clear();
			categoryRow2.Visible = true;
			// Later calls to AddMessageProperties and SetupSignalFreeRunningProperties read this
			// field to decide between LIN ID and CAN ID rows.
			displayedProtocol = freeRunningProto;
		}

		/// <summary>
		/// Appends five CAN FD rows in a fixed order: the FD flag, data rate, fast sample point,
		/// BTL cycles and SJW. Any numeric value of zero or less is shown as the unspecified text
		/// instead of a number. For example, a Datarate of 0.0 gives VALUE_UNSPECIFIED, while a
		/// positive rate is shown as a transfer-rate ValueWithUnit.
		/// </summary>
		private static void AddCanFdBasedProtocolProperties(CategoryRow protoRow, IFreeRunningProtocol proto)
		{
			BaseRow[] GridRows;
			if (proto.Datarate > 0.0)
			{
				GridRows = new BaseRow[5]
				{
					SetupPropertyRow("IMPORT_PROPERTY_CAN_FD_USEFD", Resources.PROPERTY_GRID_PROTO_TRANSMIT_REQUEST_AS_CAN_FD, proto.UseFd),
					SetupPropertyRow("IMPORT_PROPERTY_CAN_FD_DATARATE", Resources.PROPERTY_GRID_PROTO_PROP_CAN_FD_DATARATE, new ValueWithUnit(proto.Datarate, PhysicalDimensionTypes.TransferRate)),
					null,
					null,
					null
				};
			}
			else
			{
				GridRows = new BaseRow[5]
				{
					SetupPropertyRow("IMPORT_PROPERTY_CAN_FD_USEFD", Resources.PROPERTY_GRID_PROTO_TRANSMIT_REQUEST_AS_CAN_FD, proto.UseFd),
					SetupPropertyRow("IMPORT_PROPERTY_CAN_FD_DATARATE", Resources.PROPERTY_GRID_PROTO_PROP_CAN_FD_DATARATE, Resources.VALUE_UNSPECIFIED),
					null,
					null,
					null
				};
			}
			// Slots 2 to 4 start as null and are always filled by the three if/else pairs below,
			// so no null row reaches AddRange.
			if (proto.SamplePointFast > 0.0)
			{
				GridRows[2] = SetupPropertyRow("IMPORT_PROPERTY_BIT_SAMPLE_POINT_FAST", Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, new ValueWithUnit(proto.SamplePointFast, PhysicalDimensionTypes.Percent));
			}
			else
			{
				GridRows[2] = SetupPropertyRow("IMPORT_PROPERTY_BIT_SAMPLE_POINT_FAST", Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, Resources.VALUE_UNSPECIFIED);
			}
			// The BTL cycle count and the SJW are integers, so only values of 1 or more are shown
			// as numbers.
			if (proto.FdBtlCycles > 0)
			{
				GridRows[3] = SetupPropertyRow("IMPORT_PROPERTY_FD_BTL_CYCLES", Resources.PROPERTY_GRID_PROTO_PROP_FD_BTL_CYCLES, proto.FdBtlCycles);
			}
			else
			{
				GridRows[3] = SetupPropertyRow("IMPORT_PROPERTY_FD_BTL_CYCLES", Resources.PROPERTY_GRID_PROTO_PROP_FD_BTL_CYCLES, Resources.VALUE_UNSPECIFIED);
			}
			if (proto.FdSjw > 0)
			{
				GridRows[4] = SetupPropertyRow("IMPORT_PROPERTY_FD_SJW", Resources.PROPERTY_GRID_PROTO_PROP_FD_SJW, proto.FdSjw);
			}
			else
			{
				GridRows[4] = SetupPropertyRow("IMPORT_PROPERTY_FD_SJW", Resources.PROPERTY_GRID_PROTO_PROP_FD_SJW, Resources.VALUE_UNSPECIFIED);
			}
			protoRow.ChildRows.AddRange(GridRows);
		}

		/// <summary>
		/// Finds the message for a signal: through its PDU's parent when the signal sits in a PDU,
		/// otherwise through the signal's own parent. The caller must pass a signal whose chain
		/// resolves to an ImportedCanMessage, because the result is used without a null check.
		/// </summary>
		private void AddMessageProperties(CategoryRow messageRow, ImportedSignalBase signal)
		{
			IPdu pdu = signal.Parent as ImportedPdu;
			ImportedCanMessage importedCanMessage;
			if (pdu != null)
			{
				importedCanMessage = (pdu.Parent as ImportedCanMessage);
			}
			else
			{
				importedCanMessage = (signal.Parent as ImportedCanMessage);
			}

			// Slot 1 holds the ID row and is filled below. The sample rate comes from the signal,
			// not from the message, and is shown as a frequency.
			BaseRow[] messageRows = new BaseRow[7]
			{
				SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_NAME", Resources.PROPERTY_GRID_MESSAGE_NAME, (!importedCanMessage.NameMixed) ? importedCanMessage.Name : string.Empty),
				null,
				SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_LENGTH", Resources.PROPERTY_GRID_MESSAGE_LENGTH, (!importedCanMessage.LengthMixed) ? importedCanMessage.Length.ToString() : string.Empty),
				SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_SAMPLERATE", Resources.PROPERTY_GRID_MESSAGE_SAMPLERATE, signal.SamplingRateMixed ? string.Empty : new ValueWithUnit(signal.SamplingRate, PhysicalDimensionTypes.Frequency).ToString()),
				SetupBoolPropertyRow("IMPORT_PROPERTY_MESSAGE_CYCLIC", Resources.PROPERTY_GRID_MESSAGE_CYCLIC, importedCanMessage.CyclicMixed ? new bool?() : importedCanMessage.Cyclic),
				SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_COMMENT", Resources.PROPERTY_GRID_MESSAGE_COMMENT, importedCanMessage.CommentMixed ? string.Empty : importedCanMessage.Comment),
				SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_SENDER", Resources.PROPERTY_GRID_MESSAGE_SENDER, importedCanMessage.SenderMixed ? string.Empty : importedCanMessage.Sender)
			};
			// A mixed ID gives an empty row. Otherwise, a LIN protocol gets the LIN ID label and
			// every other protocol gets the CAN ID label, and both use the CanIdEdit editor.
			if (importedCanMessage.CanIdMixed)
			{
				if (displayedProtocol is ImportedProtocolLin)
				{
					messageRows[1] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_LIN_ID", Resources.PROPERTY_GRID_MESSAGE_LIN_ID, string.Empty);
				}
				else
				{
					messageRows[1] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_CAN_ID", Resources.PROPERTY_GRID_MESSAGE_CAN_ID, string.Empty);
				}
			}
			else if (displayedProtocol is ImportedProtocolLin)
			{
				messageRows[1] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_LIN_ID", Resources.PROPERTY_GRID_MESSAGE_LIN_ID, importedCanMessage.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			}
			else
			{
				messageRows[1] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_CAN_ID", Resources.PROPERTY_GRID_MESSAGE_CAN_ID, importedCanMessage.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			}
			// Clearing first keeps rows from a previously selected signal from building up.
			messageRow.ChildRows.Clear();
			messageRow.ChildRows.AddRange(messageRows);
			// The CAN FD flag row is appended only when containsCanFdMessages is true. A mixed FD
			// flag is shown as an unset bool?.
			if (containsCanFdMessages)
			{
				messageRows = new BaseRow[1]
				{
					SetupBoolPropertyRow("IMPORT_PROPERTY_MESSAGE_IS_CAN_FD", Resources.PROPERTY_GRID_MESSAGE_IS_CAN_FD, importedCanMessage.IsFdMixed ? new bool?() : importedCanMessage.IsFd)
				};
				messageRow.ChildRows.AddRange(messageRows);
			}
		}

		/// <summary>
		/// Rebuilds the PDU category. It returns without touching the rows when the signal's parent
		/// is not an ImportedPdu, and in that case the caller has already hidden the category.
		/// </summary>
		private void AddPduProperties(CategoryRow pduRow, ImportedSignalBase signal)
		{
			ImportedPdu importedPdu = signal.Parent as ImportedPdu;
			if (importedPdu == null)
			{
				return;
			}
			BaseRow[] gridRows = new BaseRow[6]
			{
				SetupPropertyRow("IMPORT_PROPERTY_PDU_NAME", Resources.PROPERTY_GRID_PDU_NAME, (!importedPdu.NameMixed) ? importedPdu.Name : string.Empty),
				SetupPropertyRow("IMPORT_PROPERTY_PDU_HEADER_TYPE", Resources.PROPERTY_GRID_PDU_HEADER_TYPE, (!importedPdu.HeaderTypeMixed) ? importedPdu.HeaderType.ToString() : string.Empty),
				null,
				SetupPropertyRow("IMPORT_PROPERTY_PDU_LENGTH", Resources.PROPERTY_GRID_PDU_LENGTH, (!importedPdu.LengthMixed) ? importedPdu.Length.ToString() : string.Empty),
				SetupPropertyRow("IMPORT_PROPERTY_PDU_BYTE_ORDER", Resources.PROPERTY_GRID_PDU_BYTE_ORDER, (!importedPdu.ByteOrderMixed) ? importedPdu.ByteOrder.GetByteOrderName() : string.Empty),
				SetupPropertyRow("IMPORT_PROPERTY_PDU_COMMENT", Resources.PROPERTY_GRID_MESSAGE_COMMENT, (!importedPdu.CommentMixed) ? importedPdu.Comment : string.Empty)
			};
			// A mixed PDU ID gives an empty row. Otherwise the ID is shown with the HexEdit
			// editor.
			if (importedPdu.PduIdMixed)
			{
				gridRows[2] = SetupPropertyRow("IMPORT_PROPERTY_PDU_ID", Resources.PROPERTY_GRID_PDU_ID, string.Empty);
			}
			else
			{
				gridRows[2] = SetupPropertyRow("IMPORT_PROPERTY_PDU_ID", Resources.PROPERTY_GRID_PDU_ID, importedPdu.PduID, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			}
			pduRow.ChildRows.Clear();
			pduRow.ChildRows.AddRange(gridRows);
		}

		/// <summary>
		/// Rebuilds the signal-related categories in order: the signal category (6), the PDU
		/// category (5), shown only for signals inside a PDU, the message category (4), and then
		/// extra signal rows, the computation table (8) and the value table.
		/// </summary>
		private void SetupSignalFreeRunningProperties(ImportedCanDbSignal freeRunningSignal)
		{
			CategoryRow categoryRow = (CategoryRow)ipeVGridSignalProps.Rows[6];
			categoryRow.ChildRows.Clear();
			AddImportedSignalProperties(categoryRow, freeRunningSignal);
			AddSignalProperties(categoryRow, freeRunningSignal);
			CategoryRow categoryRow2 = (CategoryRow)ipeVGridSignalProps.Rows[5];
			if (freeRunningSignal.Parent is ImportedPdu)
			{
				categoryRow2.Visible = true;
				AddPduProperties(categoryRow2, freeRunningSignal);
			}
			else
			{
				categoryRow2.Visible = false;
			}
			CategoryRow messageRow = (CategoryRow)ipeVGridSignalProps.Rows[4];
			AddMessageProperties(messageRow, freeRunningSignal);
			// This ID row is added to the signal category, separate from the message's ID row, and
			// uses the same LIN or CAN choice taken from displayedProtocol.
			BaseRow[] gridRows = new BaseRow[1];
			if (freeRunningSignal.CanIdMixed)
			{
				if (displayedProtocol is ImportedProtocolLin)
				{
					gridRows[0] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_LIN_ID", Resources.PROPERTY_GRID_MESSAGE_LIN_ID, string.Empty);
				}
				else
				{
					gridRows[0] = SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_CAN_ID", Resources.PROPERTY_GRID_SIGNAL_PROP_CAN_ID, string.Empty);
				}
			}
			else if (displayedProtocol is ImportedProtocolLin)
			{
				gridRows[0] = SetupPropertyRow("IMPORT_PROPERTY_MESSAGE_LIN_ID", Resources.PROPERTY_GRID_MESSAGE_LIN_ID, freeRunningSignal.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			}
			else
			{
				gridRows[0] = SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_CAN_ID", Resources.PROPERTY_GRID_SIGNAL_PROP_CAN_ID, freeRunningSignal.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			}
			categoryRow.ChildRows.AddRange(gridRows);
			// An update bit row appears only when the position is not mixed and is zero or more.
			// For example, a position of -1 adds no row.
			if (!freeRunningSignal.UpdateBitPositionMixed && freeRunningSignal.UpdateBitPosition >= 0)
			{
				gridRows = new BaseRow[1]
				{
					SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_UPDATE_BIT_POSITION", Resources.PROPERTY_GRID_SIGNAL_PROP_UPDATE_BIT_POSITION, freeRunningSignal.UpdateBitPosition.ToString())
				};
				categoryRow.ChildRows.AddRange(gridRows);
			}
			if (freeRunningSignal.MultiplexerType != MultiplexerType.NormalSignal)
			{
				AddMultiplexerProperties(freeRunningSignal, categoryRow);
			}
			// The computation-table category is cleared and hidden first, so a signal without a
			// table leaves nothing from the previous selection.
			CategoryRow categoryRow3 = (CategoryRow)ipeVGridSignalProps.Rows[8];
			categoryRow3.ChildRows.Clear();
			categoryRow3.Visible = false;
			ICompuTabScaling compuTabScaling = freeRunningSignal.OptScaling as ICompuTabScaling;
			// Table rows are built only when OptScaling is an ICompuTabScaling with at least one
			// entry.
			if (compuTabScaling != null && compuTabScaling.Count() > 0)
			{
				AddCompuTabProperties(categoryRow3, freeRunningSignal);
			}
			SetupVTabProperties(freeRunningSignal);
		}

		/// <summary>
		/// Appends a multiplexer-type row. A mixed type shows an empty string, Multiplexer shows
		/// the multiplexer label, and any other type shows the multiplexed-signal label. The five
		/// detail rows follow only for a non-mixed MultiplexedSignal.
		/// </summary>
		private static void AddMultiplexerProperties(ImportedSignalBase signal, CategoryRow signalRow)
		{
			BaseRow[] gridRows = new BaseRow[1]
			{
				SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_TYPE", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_TYPE, signal.MultiplexerTypeMixed ? string.Empty : ((signal.MultiplexerType != MultiplexerType.Multiplexer) ? Resources.PROPERTY_GRID_SIGNAL_TYPE_MULTIPLEXED_SIGNAL : Resources.PROPERTY_GRID_SIGNAL_TYPE_MULTIPLEXER))
			};
			signalRow.ChildRows.AddRange(gridRows);
			if (signal.MultiplexerTypeMixed || signal.MultiplexerType != MultiplexerType.MultiplexedSignal)
			{
				return;
			}
			gridRows = new BaseRow[5]
			{
				SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_SIGNAL_NAME", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_SIGNAL_NAME, signal.MultiplexerSignalKeyMixed ? string.Empty : signal.MultiplexerSignalKey),
				SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_STARTBIT", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_START_BIT, signal.MultiplexerStartBitMixed ? string.Empty : signal.MultiplexerStartBit.ToString()),
				SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_BIT_COUNT", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_BIT_COUNT, signal.MultiplexerBitCountMixed ? string.Empty : signal.MultiplexerBitCount.ToString()),
				SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_BYTE_ORDER", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_BYTE_ORDER, signal.MultiplexerByteOrderMixed ? string.Empty : signal.MultiplexerByteOrder.GetByteOrderName()),
				null
			};
			// Joins the multiplexer values with ", ", so the values 1, 3 and 7 show as "1, 3, 7".
			// Mixed values leave the string empty.
			string str = string.Empty;
			if (!signal.MultiplexerValuesMixed)
			{
				foreach (int multiplexerValue in signal.MultiplexerValues)
				{
					int num = multiplexerValue;
					// The separator is added only once the string already holds a value, which
					// keeps a leading comma off the first entry.
					if (!string.IsNullOrEmpty(str))
					{
						str += ", ";
					}
					str += num;
				}
			}
			gridRows[4] = SetupPropertyRow("IMPORT_PROPERTY_SIGNAL_MULTIPLEXER_VALUES", Resources.PROPERTY_GRID_SIGNAL_PROP_MULTIPLEXER_VALUES, str);
			signalRow.ChildRows.AddRange(gridRows);
		}
	}
}
