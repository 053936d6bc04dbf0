/*
 * Fills the import dialog's vertical property grids with XCP rows, built through SetupPropertyRow
 * and added to category rows. The protocol helpers add transport-layer rows for Ethernet, the
 * Ixxat FlexRay variant (which reuses the Ethernet rows first) and FlexRay, plus CAN bus-load
 * rows. SetupSignalXcpProperties rebuilds the signal grid for one XCP signal: it clears fixed
 * category rows found by index, refills them, and sets their visibility. It then hands the
 * characteristic, function-value and axis categories to the smaller Setup helpers. Because every
 * category is cleared before it is refilled, calling it again for another signal leaves no rows
 * from the previous one.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALVETIX.Import.Dialog
{
    partial class ImportDialog
    {
        /// <summary>
        /// Rows appear in the grid in the order they are added to ChildRows. When supportsIPv6 is
        /// set, the address-type and IPv6 destination rows therefore come before the IPv4
        /// destination, port and host-name rows. Without it, only those three rows appear.
        /// </summary>
        private void AddXcpOnEthernetProtocolProperties(CategoryRow protoRow, IXcpProtocolEthernet proto)
        {
            if (supportsIPv6)
            {
                var baseRows = new BaseRow[]
                {
                    SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_ETERHNET_IP_ADDRESS_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_IP_ADDRESS_TYPE, proto.IpAddressType),
                    SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_ETERHNET_DESTINATION_IP_V6_ADDRESS, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_IP_V6_ADDRESS, proto.DestIPv6Address)
                };
                protoRow.ChildRows.AddRange(baseRows);
            }

            var rows = new BaseRow[]
            {
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_ETERHNET_DESTINATION_IP_ADDRESS, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_IP_ADDRESS, proto.DestIpAddress),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_ETERHNET_DESTINATION_PORT, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_PORT, proto.DestPort),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_ETERHNET_HOST_NAME, Resources.PROPERTY_GRID_PROTO_PROP_HOST_NAME, proto.HostName),
            };
            protoRow.ChildRows.AddRange(rows);
        }

        private void AddXcpOnIxxatFlexRayProtocolProperties(CategoryRow protoRow, IXcpProtocolIxxatFlexRay proto)
        {
            // The shared Ethernet rows go in first, so the three Ixxat-specific rows always follow
            // them under the same category.
            AddXcpOnEthernetProtocolProperties(protoRow, proto);

            var rows = new BaseRow[]
            {
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_IXXAT_CONVERTER_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_CONVERTER_VERSION, proto.ConverterVersion),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_IXXAT_FIRMWARE_FILE_PATH, Resources.PROPERTY_GRID_PROTO_PROP_FIRMWARE_FILE_PATH, proto.FirmwareFilePath),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_IXXAT_MODULE_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_XCP_MODULE_VERSION, proto.XcpModuleVersion),
            };
            protoRow.ChildRows.AddRange(rows);
        }

        /// <summary>
        /// Static: it uses only its arguments, the resource strings and the static
        /// SetupPropertyRow.
        /// </summary>
        private static void AddXcpOnFlexRayProtocolProperties(CategoryRow protoRow, IXcpProtocolFlexRay proto)
        {
            var rows = new BaseRow[]
            {
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_VERSION, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_VERSION, proto.TransportLayerVersion / 256 + "."
                        + proto.TransportLayerVersion % 256),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_CLUSTER_ID, Resources.PROPERTY_GRID_PROTO_PROP_FLEYRAY_CLUSTER_ID, proto.ClusterId),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_FIBEX_FILE_NAME, Resources.PROPERTY_GRID_PROTO_PROP_FIBEX_FILE_NAME, proto.FibexFileName),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_T1, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_T1, proto.T1 + " ms"),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_NAX, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_NAX, proto.Nax),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_HEADER_FORMAT, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_HEADER_FORMAT,
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX ? "NAX" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_FILL ? "NAX Fill" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_FILL3 ? "NAX Fill3" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_CTR ? "NAX Counter" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_CTR_FILL2 ? "NAX Counter Fill2" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_LEN ? "NAX Length" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_FILL2_LEN ? "NAX Fill2 Length" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_CTR_LEN ? "NAX Counter Length" : (
                    proto.HeaderFormat == XcpOnFlexRayHeaderFormatType.HEADER_NAX_CTR_FILL_LEN ? "NAX Counter Fill Length" : "INVALID"))))))))),
                SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_FLEXRAY_PACKET_ALIGNMENT, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_PACKET_ALIGNMENT, ((int)proto.PacketAlignment < 0 || (int)proto.PacketAlignment > 2 ? "1 Byte" : (1 << (byte)proto.PacketAlignment).ToString() + " Byte"))
            };
            protoRow.ChildRows.AddRange(rows);
        }

        private void AddXcpBusLoadProperties(CategoryRow protoRow, IXcpProtocol xcpProto)
        {
            // Bus load is only shown for CAN transport layers. For any other transport layer, the
            // method returns without adding rows.
            var protoCan = xcpProto.TransportLayer as IXcpProtocolCan;
            if (protoCan == null)
            {
                return;
            }

            var rows = new BaseRow[2];
            // The configured maximum is shown with two decimals and a percent sign, for example 80
            // becomes "80.00%".
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_BUS_LOAD_MAX, Resources.PROPERTY_GRID_PROTO_PROP_XCP_BUS_LOAD_MAX, string.Format("{0:F2}%", protoCan.MaxBusLoad));
            // The actual load is computed from dummyProto, not from the xcpProto argument. The
            // argument is only used to find the CAN maximum.
            var actualBusLoad = BusLoadInfo.BusLoad(dummyProto as ImportedProtocolXcp);
            // A NaN or infinite load cannot be shown as a number, so the resource text for "not
            // calculable" replaces it.
            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_BUS_LOAD, Resources.PROPERTY_GRID_PROTO_PROP_XCP_BUS_LOAD,
                (double.IsNaN(actualBusLoad) || double.IsInfinity(actualBusLoad)
                    ? Resources.BUS_LOAD_NOT_CALCULABLE
                    : string.Format("{0:F2}%", actualBusLoad)));
            // The NaN check is needed because any comparison with NaN is false. Positive infinity
            // still passes this test and is greater than any finite maximum.
            bool busLoadTooHigh = !double.IsNaN(actualBusLoad) && actualBusLoad > protoCan.MaxBusLoad;
            // The highlight colour is always assigned, but UseBackColor decides whether the grid
            // applies it. A load within the limit therefore keeps the default background.
            rows[1].Appearance.BackColor = InvalidDaqListCellBackgroundColor;
            rows[1].Appearance.Options.UseBackColor = busLoadTooHigh;
            // Both rows are always added, even when they are hidden. Toggling ConfigViaDaqLists
            // only changes visibility and does not require rebuilding the rows.
            rows[0].Visible = ConfigViaDaqLists;
            rows[1].Visible = ConfigViaDaqLists;
            protoRow.ChildRows.AddRange(rows);
        }

        private void SetupSignalXcpProperties(ImportedXcpSignal xcpSignal)
        {
            // The grid's categories are addressed by fixed index: 6 is the signal category, 8 the
            // computation table, 10 the characteristic, and 11 and 12 the X and Y axes. Reordering
            // the grid's rows would make these lookups pick the wrong category.
            var signalRow = ipeVGridSignalProps.Rows[6] as CategoryRow;
            if (xcpSignal.SignalType == ImportedSignalType.Measurement)
            {
                signalRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_SIGNAL;
            }
            else
            {
                signalRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_CHARACTERISTIC;
            }
            // Clearing first means the shared adders below start from an empty category. Without
            // it, rows from the previously shown signal would remain.
            signalRow.ChildRows.Clear();

            AddImportedSignalProperties(signalRow, xcpSignal);
            AddSignalProperties(signalRow, xcpSignal);
            AddA2LSignalProperties(signalRow, xcpSignal);
            AddArraySignalProperties(signalRow, xcpSignal);

            BaseRow[] rows = new BaseRow[2];
            // When the Mixed flag is set, the row gets an empty string and no hex editor.
            // Otherwise, the address is shown and edited in hex. The address extension below
            // follows the same rule.
            if (xcpSignal.AddressMixed)
            {
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_XCP_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, string.Empty);
            }
            else
            {
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_XCP_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, xcpSignal.Address, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            }
            if (xcpSignal.AddressExtMixed)
            {
                rows[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_XCP_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, string.Empty);
            }
            else
            {
                rows[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_XCP_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, xcpSignal.AddressExt, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            }
            signalRow.ChildRows.AddRange(rows);

            // The preferred-events row is added only when at least one assignable event number
            // exists. A null or empty list adds nothing.
            if (xcpSignal.AssignableEventNumbers != null && xcpSignal.AssignableEventNumbers.Count > 0)
            {
                rows = new BaseRow[1];
                string csv = string.Empty;
                // Numbers are joined with ", " and no separator before the first, so events 1, 3
                // and 7 show as "1, 3, 7".
                foreach (var evNum in xcpSignal.AssignableEventNumbers)
                {
                    if (!string.IsNullOrEmpty(csv))
                    {
                        csv += ", ";
                    }
                    csv += evNum.ToString();
                }
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_XCP_PREFERED_EVENT_NUMBERS, Resources.PROPERTY_GRID_SIGNAL_PROP_XCP_PREFERED_EVENT_NUMBERS, csv);
                signalRow.ChildRows.AddRange(rows);
            }

            var compuRow = ipeVGridSignalProps.Rows[8] as CategoryRow;
            compuRow.ChildRows.Clear();
            // The computation-table category is hidden here by default. It is filled only when the
            // signal's scaling is a computation table with at least one entry.
            compuRow.Visible = false;
            var compuTab = xcpSignal.OptScaling as ICompuTabScaling;
            if (compuTab != null && compuTab.Count > 0)
            {
                AddCompuTabProperties(compuRow, xcpSignal);
            }

            SetupVTabProperties(xcpSignal);

            var chDesc = xcpSignal.CharacteristicDescription;
            // The null-conditional chain means a signal without a characteristic description
            // yields null axes and null function values, instead of throwing.
            var axisDesc = xcpSignal.CharacteristicDescription?.AxisDescriptionX;
            var axisDescY = xcpSignal.CharacteristicDescription?.AxisDescriptionY;
            var fncValues = xcpSignal.CharacteristicDescription?.RecordLayout?.FncValues;
            var charRow = ipeVGridSignalProps.Rows[10] as CategoryRow;
            charRow.ChildRows.Clear();
            // Each of the three categories is cleared and then shown only when its description
            // exists and the description is not mixed.
            charRow.Visible = chDesc != null && !xcpSignal.CharacteristicDescriptionMixed;
            var axisRow = ipeVGridSignalProps.Rows[11] as CategoryRow;
            axisRow.ChildRows.Clear();
            axisRow.Visible = axisDesc != null && !xcpSignal.CharacteristicDescriptionMixed;
            var axisRowY = ipeVGridSignalProps.Rows[12] as CategoryRow;
            axisRowY.ChildRows.Clear();
            axisRowY.Visible = axisDescY != null && !xcpSignal.CharacteristicDescriptionMixed;

            if (charRow.Visible && !xcpSignal.CharacteristicDescriptionMixed)
            {
                rows = new BaseRow[3];
                // Limits and calibration access are added to the signal category, not the
                // characteristic category. Only array sizes and function values go under charRow.
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_LOWER_LIMIT, Resources.PROPERTY_GRID_XCP_CHARACTERISTIC_LOWER_LIMIT, chDesc.LowerLimit);
                rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_UPPER_LIMIT, Resources.PROPERTY_GRID_XCP_CHARACTERISTIC_UPPER_LIMIT, chDesc.UpperLimit);
                rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_CALIBRATION_ACCESS, Resources.PROPERTY_GRID_XCP_CHARACTERISTIC_CALIBRATION_ACCESS, chDesc.CalibrationAccess.GetCalibrationAccessName());
                signalRow.ChildRows.AddRange(rows);

                SetupCharacteristicProperties(xcpSignal, chDesc, charRow);
                SetupFncProperties(fncValues, charRow);
                // Only CURVE and MAP change the X-axis caption. Any other data type keeps whatever
                // caption the row already had.
                switch (xcpSignal.DataType)
                {
                    case DataType.CURVE:
                        axisRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_AXIS;
                        break;
                    case DataType.MAP:
                        axisRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_CALIBRATION_X_AXIS;
                        break;
                }
                // The X axis rows are filled only when the axis category is shown.
                // SetupAxisProperties dereferences axisDesc, so it runs only when the X axis
                // description is non-null.
                if (axisRow.Visible)
                {
                    SetupAxisProperties(axisDesc, axisRow);
                }
                if (axisRowY.Visible)
                {
                    // The Y axis is filled under the same rule as the X axis, using its own
                    // visibility, which is true only when AxisDescriptionY is non-null.
                    SetupAxisProperties(axisDescY, axisRowY);
                }
            }
        }

        /// <summary>
        /// The third parameter receives the characteristic category from SetupSignalXcpProperties,
        /// despite its name.
        /// </summary>
        private void SetupCharacteristicProperties(ImportedXcpSignal xcpSignal, ICharacteristicDescription desc, CategoryRow signalRow)
        {
            BaseRow[] rows = null;
            switch (xcpSignal.DataType)
            {
                // A curve has one dimension, so only the X point count is shown.
                case DataType.CURVE:
                    rows = new BaseRow[1];
                    rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_CURVE_COUNT, Resources.PROPERTY_GRID_XCP_CHARACTERISTIC_CURVE_COUNT, desc.ArraySizeX);
                    break;
                case DataType.MAP:
                // MAP and every other data type show both a column count (X) and a row count (Y).
                default:
                    rows = new BaseRow[2];
                    rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_MAP_COLUMN_COUNT, Resources.PROPERTY_GRID_CHARACTERISTIC_MAP_COLUMN_COUNT, desc.ArraySizeX);
                    rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_MAP_ROW_COUNT, Resources.PROPERTY_GRID_CHARACTERISTIC_MAP_ROW_COUNT, desc.ArraySizeY);
                    break;
            }
            signalRow.ChildRows.AddRange(rows);
        }

        private void SetupFncProperties(IFncValues fncValues, CategoryRow signalRow)
        {
            // Characteristics without a record layout or function values add no rows, leaving the
            // category with only its size rows.
            if (fncValues == null)
            {
                return;
            }

            var rows = new BaseRow[4];
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_DATA_TYPE, Resources.PROPERTY_GRID_SIGNAL_PROP_DATA_TYPE, fncValues.DataType.GetDataTypeName());
            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_FNC_POSITION, Resources.PROPERTY_GRID_CHARACTERISTIC_FNC_POSITION, fncValues.Position);
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_FNC_INDEX_MODE, Resources.PROPERTY_GRID_CHARACTERISTIC_FNC_INDEX_MODE, fncValues.IndexMode.GetIndexModeName());
            rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_FNC_ADDRESS_TYPE, Resources.PROPERTY_GRID_CHARACTERISTIC_FNC_ADDRESS_TYPE, fncValues.Addressing.GetAddressingTypeName());
            signalRow.ChildRows.AddRange(rows);
        }

        private void SetupAxisProperties(IAxisDescription axisDesc, CategoryRow axisRow)
        {
            var rows = new BaseRow[1];
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_TYPE, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_TYPE, axisDesc.AxisType.GetAxisTypeName());
            axisRow.ChildRows.AddRange(rows);
            // The read-only row is added only for axes that are not fixed and are marked
            // read-only. Otherwise, read-only is not listed at all.
            if (axisDesc.AxisType != AxisType.FixAxis && axisDesc.ReadOnly)
            {
                rows = new BaseRow[1];
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_READ_ONLY, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_READ_ONLY, true);
                axisRow.ChildRows.AddRange(rows);
            }

            rows = new BaseRow[7];
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_POINTS, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_POINTS, axisDesc.AxisPoints);
            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_BYTE_ORDER, Resources.PROPERTY_GRID_PROTO_PROP_BYTE_ORDER, axisDesc.ByteOrder.GetByteOrderName());
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_DEPOSIT_TYPE, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_DEPOSIT_TYPE, axisDesc.DepositType.GetDepositTypeName());
            rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_LOWER_LIMIT, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_LOWER_LIMIT, axisDesc.LowerLimit);
            rows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_UPPER_LIMIT, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_UPPER_LIMIT, axisDesc.UpperLimit);
            // Without scaling, the neutral values are shown: factor 1.0 and offset 0.0. With
            // scaling, it is read as factor/offset scaling.
            rows[5] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_SCALING_FACTOR, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_SCALING_FACTOR, axisDesc.OptScaling != null ? ((IFactorOffsetScaling)axisDesc.OptScaling).Factor : 1.0);
            rows[6] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_SCALING_OFFSET, Resources.PROPERTY_GRID_CHARACTERISTIC_AXIS_SCALING_OFFSET, axisDesc.OptScaling != null ? ((IFactorOffsetScaling)axisDesc.OptScaling).Offset : 0.0);
            axisRow.ChildRows.AddRange(rows);

            // The name row appears only when the axis is bound to an input quantity.
            if (axisDesc.InputQuantity != null)
            {
                rows = new BaseRow[1];
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_AXIS_SIGNAL_NAME, Resources.PROPERTY_GRID_XCP_CHARACTERISTIC_AXIS_SIGNAL_NAME, axisDesc.InputQuantity.Name);
                axisRow.ChildRows.AddRange(rows);
            }

            // Fixed axes get a nested category with one row per point, captioned by index. For an
            // axis with AxisPoints = 3, the captions are "0", "1" and "2", and each value comes
            // from GetFixAxisPointValue.
            if (axisDesc.AxisType == AxisType.FixAxis)
            {
                var axisPoints = new IpeCategoryRow();
                axisPoints.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_FIX_AXIS_POINTS;
                // The array is sized by AxisPoints, and every slot is filled by the loop before
                // AddRange. With zero points, an empty sub-category is still added.
                rows = new BaseRow[axisDesc.AxisPoints];
                for (int idx = 0; idx < axisDesc.AxisPoints; idx++)
                {
                    rows[idx] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_FIX_AXIS_POINT_VALUE, idx.ToString(),
                            CharacteristicExtension.GetFixAxisPointValue(axisDesc, idx));
                }
                axisPoints.ChildRows.AddRange(rows);
                axisRow.ChildRows.Add(axisPoints);
            }
            else if (axisDesc.AxisType == AxisType.ComAxis)
            {
                // Common axes get a nested category holding the shared axis's address, shown with
                // the hex editor like the signal address. Other axis types get no nested category.
                var comAxisData = new IpeCategoryRow();
                comAxisData.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_COM_AXIS_DATA;
                rows = new BaseRow[1];
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_CHARACTERISTIC_COM_AXIS_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, axisDesc.ComAxisDescription.Address, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
                comAxisData.ChildRows.AddRange(rows);
                axisRow.ChildRows.Add(comAxisData);
            }
        }
    }
}
