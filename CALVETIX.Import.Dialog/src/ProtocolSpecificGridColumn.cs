using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Represents a grid column used when showing different properties of signal groups based on the current view
    /// </summary>
    internal class ProtocolSpecificGridColumn
    {
        private readonly ProtocolTypes protoTpye;
        private readonly string propertyName;
        private readonly string captionText;
        private readonly string displayFormat;
        private readonly bool specialSort;
        private readonly bool isReadOnly;

        public const string CanIdDisplayFormatHex = "{0:X}";
        public const string CanIdDisplayFormatDec = "{0:D}";
        public const string HexDisplayFormat = "{0:X}";

        public const string HEX_VALUE_COLUMN_MARKER_TEXT = "[hex]";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="protos">List of protocol dependent caption</param>
        /// <param name="propName">The name of the property of the source object</param>
        /// <param name="colIdx">Visible column index</param>
        /// <param name="width">Initial column width</param>
        /// <param name="format">How to display value</param>
        public ProtocolSpecificGridColumn(Dictionary<ProtocolTypes, string> protos, string propName, int colIdx, int width, EditorTypes format)
        {
            // Each key is OR-ed into the supported protocol mask, so ProtocolTypes must be usable
            // as flags for a column to serve several protocols. A key that appears twice cannot
            // occur here, because the source is a dictionary.
            foreach (ProtocolTypes proto in protos.Keys)
            {
                protoTpye |= proto;
                this.captions.Add(proto, protos[proto]);

                // The default caption is the first non-empty caption in the dictionary's
                // enumeration order. If every caption is null or empty, the default caption stays
                // null.
                if (string.IsNullOrEmpty(this.captionText))
                {
                    this.captionText = protos[proto];
                }
            }

            this.propertyName = propName;
            this.EditorType = format;
            // Only the hex and CAN-ID editor types get a display format. HexEditDecimalDefault
            // falls to the default case, so it gets an empty format and ends up as a plain
            // non-editable column.
            switch (format)
            {
                case EditorTypes.HexEdit:
                    this.displayFormat = HexDisplayFormat;
                    break;
                case EditorTypes.CanIdEdit:
                    this.displayFormat = CanIdDisplayFormatHex;
                    break;
                default:
                    this.displayFormat = string.Empty;
                    break;
            }
            this.specialSort = false;
            this.isReadOnly = false;

            this.ColumnIndex = colIdx;
            this.GroupIndex = -1;
            this.Width = width;
            this.Column = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="protos">List of protocol dependent caption</param>
        /// <param name="propName">The name of the property of the source object</param>
        /// <param name="colIdx">Visible column index</param>
        /// <param name="width">Initial column width</param>
        /// <param name="format">How to display value</param>
        /// <param name="sortNumeric">Flag whether the column uses custom sorting</param>
        public ProtocolSpecificGridColumn(Dictionary<ProtocolTypes, string> protos, string propName, int colIdx, int width, EditorTypes format, bool sortNumeric) : this(protos, propName, colIdx, width, format)
        {
            // The chained constructor runs first, so this line replaces the false that it set.
            this.specialSort = sortNumeric;
        }

        public ProtocolSpecificGridColumn(Dictionary<ProtocolTypes, string> protos, string propName, int colIdx, int width, EditorTypes format, bool sortNumeric, bool readOnly) : this(protos, propName, colIdx, width, format, sortNumeric)
        {
            this.isReadOnly = readOnly;
        }

        /// <summary>
        /// Supported transport protocol
        /// </summary>
        public ProtocolTypes ProtocolType
        {
            get { return protoTpye; }
        }

        /// <summary>
        /// Name of property to display
        /// </summary>
        public string PropertyName
        {
            get { return this.propertyName; }
        }

        /// <summary>
        /// Caption appearing in column header
        /// </summary>
        public string Caption
        {
            get { return this.captionText; }
        }

        public EditorTypes EditorType
        {
            get;
            private set;
        }

        /// <summary>
        /// String format for display
        /// </summary>
        public string Format
        {
            get { return this.displayFormat; }
        }

        /// <summary>
        /// Flag to determine if sorting should be done according to numeric value of "xxx"h strings 
        /// </summary>
        public bool SortNumeric
        {
            get { return this.specialSort; }
        }

        /// <summary>
        /// Visible column index
        /// </summary>
        public int ColumnIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Index for grouping columns
        /// </summary>
        public int GroupIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Column width - only an initial value. Adjust at later startup by saved layout, if any
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// Internally created grid column
        /// </summary>
        internal IPEGridColumn Column
        {
            get;
            set;
        }

        /// <summary>
        /// Flag whether column is editable or not
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
        }

        /// <summary>
        /// Tool tip content available in customization form
        /// </summary>
        public string ToolTip
        {
            get;
            set;
        }

        private readonly Dictionary<ProtocolTypes, string> captions = new Dictionary<ProtocolTypes, string>();

        /// <summary>
        /// This throws KeyNotFoundException for any protocol that was not a key passed to the
        /// constructor, even one whose flag is set in ProtocolType.
        /// </summary>
        public string GetCaption(
            ProtocolTypes proto)
        {
            return this.captions[proto];
        }

        /// <summary>
        /// Initializes grid column by creating a IPEGridColumn object
        /// </summary>
        public void SetupGridColumn()
        {
            // Setting SortMode to Custom only marks the column. The view must still handle custom
            // sorting for the "xxx"h strings to be ordered by their numeric value.
            Column = new IPEGridColumn
            {
                Caption = this.Caption,
                FieldName = this.PropertyName,
                Name = "ipeGridColumn" + this.PropertyName,
                SortMode = SortNumeric ? ColumnSortMode.Custom : ColumnSortMode.Default,
                VisibleIndex = this.ColumnIndex,
                GroupIndex = this.GroupIndex,
                Width = Width
            };
            Column.OptionsColumn.ShowInCustomizationForm = true;

            if (!string.IsNullOrEmpty(ToolTip))
            {
                Column.ToolTip = ToolTip;
            }

            // The order of these checks matters. The CAN-ID and hex branches are tested before the
            // generic format check, because those editor types always carry a non-empty format and
            // would otherwise be caught by it. CheckEdit is only reached when the format is empty,
            // which the constructor guarantees for that type.
            if (this.EditorType == EditorTypes.CanIdEdit)
            {
                SetupCanIdColumn();
                return;
            }

            if (this.EditorType == EditorTypes.HexEdit)
            {
                SetupHexColumn();
                return;
            }

            if (!string.IsNullOrEmpty(this.Format))
            {
                // Formatted column
                SetupFormattedColumn();
                return;
            }

            if(this.EditorType == EditorTypes.CheckEdit)
            {
                SetupCheckEditColumn();
                return;
            }

            // Any column that is not hex, CAN-ID, formatted or check box is shown for display only
            // and cannot be focused.
            Column.OptionsColumn.AllowEdit = false;
            Column.OptionsColumn.AllowFocus = false;
        }

        private void SetupCanIdColumn()
        {
            // The column is editable but read-only, with the button always shown. This lets the
            // in-place editor's button open while blocking changes to the value itself.
            Column.OptionsColumn.AllowEdit = true;
            Column.OptionsColumn.AllowFocus = false;
            Column.OptionsColumn.AllowShowHide = true;
            Column.OptionsColumn.ReadOnly = true;
            // The format is always hex, whatever the Format property holds. The decimal CAN-ID
            // format constant is not applied here.
            Column.DisplayFormat.FormatString = CanIdDisplayFormatHex;
            Column.DisplayFormat.FormatType = FormatType.Custom;
            Column.FilterMode = ColumnFilterMode.DisplayText;
            Column.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
        }

        private void SetupHexColumn()
        {
            Column.OptionsColumn.AllowEdit = true;
            Column.OptionsColumn.AllowFocus = false;
            Column.OptionsColumn.AllowShowHide = true;
            Column.OptionsColumn.ReadOnly = true;
            Column.DisplayFormat.FormatString = HexDisplayFormat;
            Column.DisplayFormat.FormatType = FormatType.Custom;
            Column.FilterMode = ColumnFilterMode.DisplayText;
            Column.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
        }

        private void SetupFormattedColumn()
        {
            Column.DisplayFormat.FormatString = this.Format;
            Column.DisplayFormat.FormatType = FormatType.Custom;

            // This matches any hex format, such as "{0:X}" or "{0:X8}". Filtering runs on the
            // display text so that users can type the hex digits they see. The "[hex]" marker is
            // appended to the caption every time setup runs, so it would be added more than once
            // if setup were called repeatedly.
            if (this.Format.StartsWith("{0:X"))
            {
                Column.FilterMode = ColumnFilterMode.DisplayText;
                Column.Caption += HEX_VALUE_COLUMN_MARKER_TEXT;
            }
        }

        private void SetupCheckEditColumn()
        {
            // A read-only check box column is also taken out of show/hide control, so users cannot
            // hide it from the column chooser.
            Column.OptionsColumn.AllowEdit = !IsReadOnly;
            Column.OptionsColumn.AllowFocus = !IsReadOnly;
            Column.OptionsColumn.AllowShowHide = !IsReadOnly;
            Column.OptionsColumn.ReadOnly = IsReadOnly;

            // The repository item is named after the property so that each column's check edit has
            // a distinct name.
            RepositoryItemCheckEdit ce = new RepositoryItemCheckEdit()
            {
                Name = "repositoryItemCheckEdit" + this.PropertyName
            };
            Column.ColumnEdit = ce;
        }

        /// <summary>
        /// The values are matched by identity in the setup methods, not by their numeric value.
        /// </summary>
        public enum EditorTypes
        {
            TextEdit,
            HexEdit,
            CanIdEdit,
            CheckEdit,
            HexEditDecimalDefault
        }
    }
}
