/*
 * Fills the import dialog's DevExpress vertical property grid with read-only rows that describe an
 * imported protocol and its DAQ lists. The static helpers each take a CategoryRow and append child
 * rows built with SetupPropertyRow, covering general protocol data, the seed-and-key file, CAN bus
 * timing and Ethernet baud rate. AddDaqListFillLevelInfo appends fill-level rows for one DAQ list,
 * colours the cells that exceed capacity and reports whether the list still fits. The fill-level
 * button handler passes every assigned DAQ list to DaqListFillForm and keeps the chosen export
 * directory in lastCsvDir between openings. The helpers only add rows and never remove existing
 * ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;


namespace CALVETIX.Import.Dialog {
    /// <summary>
    /// File import form implementation to import data from a supported data source.
    /// </summary>
    public partial class ImportDialog : IPEForm {

        #region PrivateMethods

        /// <summary>
        /// Appends the protocol name, an optional version, the available signal count and, when
        /// array elements exist, an array signal count. Each protocol is tested against a chain of
        /// interfaces, and the first one that matches decides both how signals are gathered and
        /// which rows are shown.
        /// </summary>
        private static void AddGeneralProtocolProperties(CategoryRow protoRow, ImportedProtocol proto) {

            // A failed `as` cast yields null, so at most the first matching branch of each if/else
            // chain below uses these references. The two chains test the interfaces in different
            // orders, and the UDS and KWP references are never used to gather signals.
            ICcpProtocol ccp = proto as ICcpProtocol;
            IXcpProtocol xcp = proto as IXcpProtocol;
            IKwpOnCanProtocol kwp = proto as IKwpOnCanProtocol;
            ICanMsgBasedProtocol canMsgBasedProto = proto as ICanMsgBasedProtocol;
            IUdsProtocolBase udsProto = proto as IUdsProtocolBase;
            IFlexRayProtocol flexRayProto = proto as IFlexRayProtocol;
            IJ1939Protocol j1939Proto = proto as IJ1939Protocol;
            IGmLanProtocol gmLanProto = proto as IGmLanProtocol;
            ISomeIpProtocol someIpProto = proto as ISomeIpProtocol;
            IPduProtocol pduProto = proto as IPduProtocol;
            IDltProtocol dltProto = proto as IDltProtocol;

            // Both lists start empty, so a protocol with no messages or pages reports a count of 0
            // rather than leaving the row out.
            ISignalArray signalListCalibration = new SignalArray();
            ISignalArray signalListMeasurement = new SignalArray();

            // CCP and XCP are the only cases that fill the second list, taking it from calibration
            // pages. The first list takes the signals of the DAQ lists.
            if (ccp != null) {
                foreach (ICcpDaqList daqList in ccp.DaqLists) {
                    signalListCalibration.AddRange(daqList.GetSignalList());
                }
                foreach (ICcpCalibrationPage calPage in ccp.CalibrationPages) {
                    signalListMeasurement.AddRange(calPage.GetSignalList());
                }
            } else if (xcp != null) {
                foreach (IXcpDaqList daqList in xcp.DaqListList) {
                    signalListCalibration.AddRange(daqList.GetSignalList());
                }
                foreach (IXcpCalibrationPage calPage in xcp.CalibrationPages) {
                    signalListMeasurement.AddRange(calPage.GetSignalList());
                }
            } else if (canMsgBasedProto != null) {
                foreach (ICanMessage message in canMsgBasedProto.CanMessageList) {
                    signalListCalibration.AddRange(message.GetSignalList());
                }
            } else if (flexRayProto != null) {
                foreach (IFlexRayFrame frame in flexRayProto.FrameList) {
                    signalListCalibration.AddRange(frame.GetSignalList());
                }
            } else if (j1939Proto != null) {
                foreach (IJ1939Message message in j1939Proto.J1939MessageList) {
                    signalListCalibration.AddRange(message.GetSignalList());
                }
            } else if (gmLanProto != null) {
                foreach (ITransmissionClass transmissionClass in gmLanProto.TransmissionClassList) {
                    signalListCalibration.AddRange(transmissionClass.GetSignalList());
                }
            } else if (someIpProto != null) {
                foreach (ISomeIpTransportLayer transportLayer in someIpProto.SomeIpTransportLayerList) {
                    foreach (ISomeIpMessage message in transportLayer.SomeIpMessageList) {
                        signalListCalibration.AddRange(message.GetSignalList());
                    }
                }
            } else if (pduProto != null) {
                foreach (IPduIpTransportLayer transportLayer in pduProto.TransportLayerList) {
                    foreach (IPduMessage message in transportLayer.MessageList) {
                        signalListCalibration.AddRange(message.GetSignalList());
                    }
                }
            } else if (dltProto != null) {
                foreach (IDltMessage message in dltProto.MessageList) {
                    signalListCalibration.AddRange(message.GetSignalList());
                }
            } else {
                signalListCalibration.AddRange(proto.GetSignalList());
            }

            // For CCP and XCP the shown count is the sum of both lists. Every other branch shows
            // only the first list's count.
            int numSignalsCalibration = signalListCalibration.Count;
            int numSignalsMeasurement = signalListMeasurement.Count;

            // Display branches are chosen independently of the gathering branches above. A
            // CAN-message-based protocol that matches none of them gets only the protocol and
            // count rows from the final else.
            if (ccp != null) {
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_VERSION, (ccp.Version / 256) + "." + (ccp.Version % 256)),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, numSignalsCalibration + numSignalsMeasurement)
                };
                protoRow.ChildRows.AddRange(items);
            } else if (xcp != null) {
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_VERSION, (xcp.Version / 256) + "." + (xcp.Version % 256)),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, numSignalsCalibration + numSignalsMeasurement)
                };
                protoRow.ChildRows.AddRange(items);
            } else if (udsProto != null) {
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_VERSION, udsProto.Version),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, numSignalsCalibration)
                };
                protoRow.ChildRows.AddRange(items);
            } else if (gmLanProto != null) {
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_VERSION, gmLanProto.Version),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, numSignalsCalibration)
                };
                protoRow.ChildRows.AddRange(items);
            } else if (someIpProto != null) {
                // This cast can fail when the SOME/IP interface is implemented by another class.
                // In that case the mixed flags are treated as false, and the version and count are
                // shown normally.
                ImportedProtocolSomeIp ipProto = someIpProto as ImportedProtocolSomeIp;
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_VERSION, (ipProto != null && ipProto.VersionMixed) ? string.Empty : someIpProto.Version.ToString()),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, (ipProto != null && ipProto.ProtocolMixed) ? string.Empty : numSignalsCalibration.ToString())
                };
                protoRow.ChildRows.AddRange(items);
            } else if (pduProto != null) {
                // PDU and DLT follow the SOME/IP pattern but have no version row, so only the
                // ProtocolMixed flag can blank the count.
                ImportedProtocolPdu pduProtocol = pduProto as ImportedProtocolPdu;
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, (pduProtocol != null && pduProtocol.ProtocolMixed) ? string.Empty : numSignalsCalibration.ToString())
                };
                protoRow.ChildRows.AddRange(items);
            } else if (dltProto != null) {
                ImportedProtocolDltEthernet dltProtocol = dltProto as ImportedProtocolDltEthernet;
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, (dltProtocol != null && dltProtocol.ProtocolMixed) ? string.Empty : numSignalsCalibration.ToString())
                };
                protoRow.ChildRows.AddRange(items);
            } else {
                BaseRow[] items = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(proto.ProtocolType)),
                    SetupPropertyRow(IMPORT_PROPERTY_AVAILABLE_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_AVAILABLE_SIGNAL_COUNT, numSignalsCalibration)
                };
                protoRow.ChildRows.AddRange(items);
            }

            int numArraySignalsCalibration = 0;
            int numArraySignalsMeasurement = 0;
            // Each signal of CCP, XCP or KWP must implement IArraySignal. A signal that does not
            // makes the cast throw InvalidCastException. For other protocols both counters stay 0
            // and no array row is added.
            if (ccp != null || xcp != null || kwp != null) {
                foreach (ISignal signal in signalListCalibration) {
                    // An ArrayIndex above 0 counts every element after the first. An array of four
                    // elements with indices 0 to 3 adds 3.
                    if (((IArraySignal)signal).ArrayIndex > 0) {
                        numArraySignalsCalibration++;
                    }
                }
                foreach (ISignal signal in signalListMeasurement) {
                    if (((IArraySignal)signal).ArrayIndex > 0) {
                        numArraySignalsMeasurement++;
                    }
                }
            }
            // The row appears only when the first list holds array elements. Its value then adds
            // both counts, for example 3 + 2 = 5. If only the second list has array elements, no
            // row is added.
            if (numArraySignalsCalibration > 0) {
                BaseRow[] additionalItems = new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_ARRAY_SIGNAL_COUNT, Resources.PROPERTY_GRID_PROTO_PROP_ARRAY_SIGNAL_COUNT, numArraySignalsCalibration + numArraySignalsMeasurement)
                };
                protoRow.ChildRows.AddRange(additionalItems);
            }

        }
        /// <summary>
        /// Shows the seed-and-key file name as stored on the protocol, in a single row.
        /// </summary>
        private static void AddSeedAndKeyedProtocolProperties(CategoryRow protoRow, ISeedNKeyedProtocol proto) {
            BaseRow[] items = new[] {
                SetupPropertyRow(IMPORT_PROPERTY_SEED_AND_KEY, Resources.PROPERTY_GRID_PROTO_PROP_SEED_AND_KEY, proto.SeedAndKeyFilename)
            };
            protoRow.ChildRows.AddRange(items);
        }

        /// <summary>
        /// LIN and GMLAN protocols get only the baud rate row. Other CAN-based protocols also get
        /// sample point, BTL cycles and SJW rows.
        /// </summary>
        private static void AddCanBasedProtocolProperties(CategoryRow protoRow, ICanBasedProtocol proto) {
            BaseRow[] items;
            if (proto is ILinProtocol || proto is IGmLanProtocol) {
                items = new[] {
                    (proto.Baudrate > 0) ? SetupPropertyRow(IMPORT_PROPERTY_CAN_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, new ValueWithUnit(proto.Baudrate, PhysicalDimensionTypes.Frequency))
                                         : SetupPropertyRow(IMPORT_PROPERTY_CAN_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, Resources.VALUE_UNSPECIFIED)
                };
            } else {
                items = new[] {
                    (proto.Baudrate > 0)         ? SetupPropertyRow(IMPORT_PROPERTY_CAN_BAUDRATE,     Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE,     new ValueWithUnit(proto.Baudrate, PhysicalDimensionTypes.Frequency)) 
                                                 : SetupPropertyRow(IMPORT_PROPERTY_CAN_BAUDRATE,     Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE,     Resources.VALUE_UNSPECIFIED),
                    (proto.SamplePoint > 0)      ? SetupPropertyRow(IMPORT_PROPERTY_BIT_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT, new ValueWithUnit(proto.SamplePoint, PhysicalDimensionTypes.Percent))
                                                 : SetupPropertyRow(IMPORT_PROPERTY_BIT_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT, Resources.VALUE_UNSPECIFIED),
                    (proto.BtlCycles > 0)        ? SetupPropertyRow(IMPORT_PROPERTY_BTL_CYCLES,       Resources.PROPERTY_GRID_PROTO_PROP_BTL_CYCLES,       proto.BtlCycles) 
                                                 : SetupPropertyRow(IMPORT_PROPERTY_BTL_CYCLES,       Resources.PROPERTY_GRID_PROTO_PROP_BTL_CYCLES,       Resources.VALUE_UNSPECIFIED),
                    (proto.Sjw > 0)              ? SetupPropertyRow(IMPORT_PROPERTY_SJW,              Resources.PROPERTY_GRID_PROTO_PROP_SJW,              proto.Sjw) 
                                                 : SetupPropertyRow(IMPORT_PROPERTY_SJW,              Resources.PROPERTY_GRID_PROTO_PROP_SJW,              Resources.VALUE_UNSPECIFIED)
                };  
            }         
            protoRow.ChildRows.AddRange(items);
        }

        private static void AddEthernetBasedProtocolProperties(CategoryRow protoRow, IEthernetBasedProtocol proto) {
            // Uses the same rule as the CAN baud rate: a rate above 0 is shown as a frequency,
            // anything else as unspecified.
            BaseRow[] items = new[] {
                (proto.Baudrate > 0) ? SetupPropertyRow(IMPORT_PROPERTY_ETHERNET_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_ETHERNET_BAUDRATE, new ValueWithUnit(proto.Baudrate, PhysicalDimensionTypes.Frequency))
                                     : SetupPropertyRow(IMPORT_PROPERTY_ETHERNET_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_ETHERNET_BAUDRATE, Resources.VALUE_UNSPECIFIED)
            };
            protoRow.ChildRows.AddRange(items);
        }

        /// <summary>
        /// Returns true when the list needs no check or fits, and false when it overflows. A null
        /// list or configuration without DAQ lists counts as fitting.
        /// </summary>
        private bool AddDaqListFillLevelInfo(CategoryRow categoryRow, ImportedDialogDaqList importerDaqList) {

            if (!ConfigViaDaqLists || importerDaqList == null)
                {
                // Clears any highlight the category row kept from an earlier call, so a row that
                // is no longer checked does not stay coloured as invalid.
                categoryRow.Appearance.Options.UseForeColor = false;
                return true;
            }

            FillLevelInfo fillLevelInfo = DaqListFillLevelInfo.FillLevelInfo(importerDaqList);

            // The five rows are in a fixed order: fill level first, then free 64-, 32-, 16- and
            // 8-bit signal slots. The indexed colouring further down depends on this order.
            BaseRow[] items = new[] {
                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FILL_LEVEL, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FILL_LEVEL, fillLevelInfo.FillLevel),
                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FREE_64_BIT_SIGNAL_COUNT, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FREE_64_BIT, fillLevelInfo.Free64BitSignalCount),
                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FREE_32_BIT_SIGNAL_COUNT, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FREE_32_BIT, fillLevelInfo.Free32BitSignalCount),
                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FREE_16_BIT_SIGNAL_COUNT, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FREE_16_BIT, fillLevelInfo.Free16BitSignalCount),
                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FREE_8_BIT_SIGNAL_COUNT, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FREE_8_BIT, fillLevelInfo.Free8BitSignalCount)
            };

            // Only time- and angle-synchronous lists get an ellipsis button on the fill-level row.
            // The button's Tag holds this DAQ list, and its clicks are routed to
            // buttonEdit_ButtonClick.
            if (importerDaqList.DaqType == DaqType.TimeSync || importerDaqList.DaqType == DaqType.AngularSync)
                {
                RepositoryItemButtonEdit buttonEdit = new RepositoryItemButtonEdit();
                buttonEdit.Buttons.Clear();
                EditorButton button = new EditorButton(ButtonPredefines.Ellipsis);
                button.ToolTip = Resources.SIGNAL_ASSIGNMENT_BUTTON_CAPTION;
                button.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
                button.Enabled = true;
                button.IsLeft = false;
                button.IsDefaultButton = true;
                button.Visible = true;
                button.Tag = importerDaqList;
                buttonEdit.Buttons.Add(button);
                buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonEdit_ButtonClick);
                // The editor is read-only, so the fill-level text cannot be typed over and the
                // button is the only way to interact with it.
                buttonEdit.ReadOnly = true;
                buttonEdit.TextEditStyle = TextEditStyles.Standard;
                items[0].Properties.RowEdit = buttonEdit;
            }

            // The colours are assigned to every row, but the Use flags decide whether they show.
            // This lets validity alone switch the highlight on or off.
            categoryRow.Appearance.ForeColor = InvalidDaqListTextColor;
            categoryRow.Appearance.Options.UseForeColor = !fillLevelInfo.IsValid;
            // The bound of 5 matches the number of rows in items. Adding or removing a row means
            // changing this loop and the index mapping below.
            for (int i = 0; i < 5; i++) {
                items[i].Appearance.BackColor = InvalidDaqListCellBackgroundColor;
            }
            // The fill-level cell is highlighted when bytes must be removed for the list to fit.
            items[0].Appearance.Options.UseBackColor = fillLevelInfo.BytesToRemove > 0;
            // FreeSignals is read in reverse row order: index 3 is checked for the 64-bit row, and
            // index 0 for the 8-bit row. A negative free count means that size class is overfull.
            items[1].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[3] < 0;
            items[2].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[2] < 0;
            items[3].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[1] < 0;
            items[4].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[0] < 0;

            // Rows are added only after all editors and colours are set, so they reach the grid
            // fully configured.
            categoryRow.ChildRows.AddRange(items);

            return fillLevelInfo.IsValid;
        }

        #endregion // PrivateMethods

        #region UIDelegates

        /// <summary>
        /// Opens the fill-level overview for the dialog's DAQ lists. Nothing opens if every list is
        /// still unassigned.
        /// </summary>
        private void ipeButtonDaqFillLevels_Click(object sender, EventArgs e) {
            // This local list shadows the field of the same name, which is why the loop reads the
            // field through this.
            List<IDaqList> daqLists = new List<IDaqList>();
            foreach (ImportedDialogDaqList daqList in this.daqLists) {
                // Unassigned lists are skipped. Each other list is added whatever its DAQ type,
                // since both branches below add it.
                if (daqList.DaqType == DaqType.NotAssigned) continue;
                if (daqList.DaqType == DaqType.TimeSync) {
                    daqLists.Add(daqList);
                } else {
                    daqLists.Add(daqList);
                }
            }
            if (daqLists.Count < 1) return;

            // On first use, the export directory defaults to the folder of the project's source
            // file.
            if (string.IsNullOrEmpty(lastCsvDir)) {
                FileInfo fi = new FileInfo(Project.SourceFilename);
                lastCsvDir = fi.DirectoryName;
            }
            // The using block disposes the form after the modal ShowDialog returns. The export
            // path can still be read inside the block.
            using (DaqListFillForm form = new DaqListFillForm(daqLists)) {
                form.ExportPath = lastCsvDir;
                form.DisplaySignalSizes = true;
                // The form takes on the current skin and icon so that it looks the same as this
                // dialog.
                form.AdaptToSkin(CommonSkins.GetSkin(this.LookAndFeel));
                form.Icon = this.Icon;
                form.ShowDialog(this);
                // A non-empty export path chosen in the form is kept for the next opening. An
                // empty one leaves the previous directory unchanged.
                if (!string.IsNullOrEmpty(form.ExportPath)) lastCsvDir = form.ExportPath;
            }
        }

        #endregion
    }
}
