/*
 * Defines the view options used by IPE grids, which replace several base defaults with a fixed
 * starting layout: no column auto width, even and odd row appearances on, no group panel, filter
 * row or indicator, and vertical lines only. Every value the constructor assigns is paired with a
 * DefaultValue attribute on an override that just forwards to the base property, so designer
 * serialization treats the new values as defaults. Several inherited members are hidden from the
 * property grid and IntelliSense with Browsable and EditorBrowsable attributes but still work from
 * code. Five boolean flags and a row height cap are added as plain stored values that this class
 * never reads itself.
 */
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Serializing;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of options 
    /// for the appearance of
    /// columns and rows in
    /// a grid view present.
    /// </summary>
    public class IPEGridOptionsView : GridOptionsView
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IPEGridOptionsView()
            : base()
        {
            // Each value assigned here must match the DefaultValue attribute on the matching
            // override below. The designer writes a property only when it differs from that
            // attribute, so a mismatch either emits redundant code or drops a setting the user
            // changed back to the attribute's value.
            ColumnAutoWidth = false;
            // Both row-parity appearances are enabled together, so even and odd rows can each take
            // their own style instead of only one of them.
            EnableAppearanceEvenRow = true;
            EnableAppearanceOddRow = true;
            RowAutoHeight = false;
            // The auto filter row starts hidden; UserCanHideFilterRow below is only a stored flag
            // and does not change this value.
            ShowAutoFilterRow = false;
            ShowColumnHeaders = true;
            ShowDetailButtons = false;
            // The group panel is hidden here, and IPEGridOptionsCustomization also turns
            // AllowGroup off, so a new IPE grid neither shows nor offers grouping by default.
            ShowGroupPanel = false;

            // An explicit False is set rather than DefaultBoolean.Default, so horizontal lines
            // stay off no matter what Default would resolve to.
            ShowHorizontalLines = DefaultBoolean.False;
            // The indicator column starts hidden; IPEGridOptionsSelection separately turns off
            // UseIndicatorForSelection.
            ShowIndicator = false;
            // An explicit True keeps vertical lines on, giving column separators without row
            // separators together with the setting above.
            ShowVerticalLines = DefaultBoolean.True;
        }
        
        /// <summary>
        /// Gets or sets whether the user
        /// is allowed to hide the group
        /// panel via right-click menu.
        /// </summary>
        [Description("Specifies whether the user can hide the grouping panel.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool UserCanHideGroupPanel
        {
            get
            {
                return userCanHideGroupPanel;
            }
            set
            {
                userCanHideGroupPanel = value;
            }
        }
        /// <summary>
        /// The value is stored only and nothing in this class reads it; the false initializer
        /// matches DefaultValue(false).
        /// </summary>
        bool userCanHideGroupPanel = false;

        /// <summary>
        /// Gets or sets whether the user 
        /// is allowed to hide the filter
        /// row via right-click menu.
        /// </summary>
        [Description("Specifies whether the user can hide the filter row.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool UserCanHideFilterRow
        {
            get
            {
                return userCanHideFilterRow;
            }
            set
            {
                userCanHideFilterRow = value;
            }
        }
        /// <summary>
        /// The value is stored only, like the group panel flag above; the false initializer matches
        /// the attribute.
        /// </summary>
        bool userCanHideFilterRow = false;

        /// <summary>
        /// Gets or sets whether the user
        /// is allowed to use the numbering
        /// in the indicator column.
        /// </summary>
        [Description("Specifies whether the user can show or hide the row numbers in the indicator column.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool UserCanHideRowNumbers
        {
            get
            {
                return userCanHideRowNumbers;
            }
            set
            {
                userCanHideRowNumbers = value;
            }
        }
        /// <summary>
        /// This is the only added flag that starts true, matching its DefaultValue(true); both must
        /// change together to keep designer output correct.
        /// </summary>
        bool userCanHideRowNumbers = true;

        /// <summary>
        /// Gets or sets whether the grid
        /// should activate the numbering
        /// in the indicator column.
        /// </summary>
        [Description("Specifies whether row numbers are displayed in the indicator column.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowRowNumbersInIndicatorColumn
        {
            get
            {
                return showRowNumbers;
            }
            set
            {
                showRowNumbers = value;
            }
        }
        /// <summary>
        /// The field name differs from the property ShowRowNumbersInIndicatorColumn. Serialization
        /// attributes sit on the property, so the property name, not the field name, is what gets
        /// recorded.
        /// </summary>
        bool showRowNumbers = false;

        /// <summary>
        /// Gets or sets whether the the row 
        /// numbers or the index in source
        /// should be shown.
        /// </summary>
        [Description("Specifies whether index in data source or line number is displayed in the indicator column, if ShowRowNumbersInIndicatorColumn is active.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowSourceIndexAsRowNumber
        {
            get
            {
                return showSourceIndexAsRowNumber;
            }
            set
            {
                showSourceIndexAsRowNumber = value;
            }
        }
        /// <summary>
        /// Per its description, this flag only matters while ShowRowNumbersInIndicatorColumn is on,
        /// but the two are stored independently here and both default to false.
        /// </summary>
        bool showSourceIndexAsRowNumber = false;

        /// <summary>
        /// Gets or sets the max. height of a row.
        /// </summary>
        [Description("Specifies the maximum row height in pixel that will not be exceeded when the AutoRowHeight calculation is done, as far as the given value is not below the minimum row height required by the cell editors. Zero (0) or less means no limit.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(0)]
        public int RowAutoHeightMax { get; set; }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public GridAnimationType AnimationType
        {
            // The property is declared without override, so it hides the base member instead of
            // replacing it. Callers holding a GridOptionsView reference reach the base property
            // directly, and the hiding attributes apply only when this type is inspected.
            get
            {
                return base.AnimationType;
            }
            set
            {
                base.AnimationType = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ShowFilterPanelMode ShowFilterPanelMode
        {
            // Like AnimationType, this hides rather than overrides the base property, so it
            // forwards to the base unchanged and only the attributes differ.
            get
            {
                return base.ShowFilterPanelMode;
            }
            set
            {
                base.ShowFilterPanelMode = value;
            }
        }
        
        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public GridAnimationType GetAnimationType()
        {
            // The method returns the base result unchanged; it is declared only so it can carry
            // the hiding attributes.
            return base.GetAnimationType();
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AllowCellMerge
        {
            // The override forwards unchanged. It is hidden from the property grid and
            // IntelliSense but can still be set from code.
            get
            {
                return base.AllowCellMerge;
            }
            set
            {
                base.AllowCellMerge = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AutoCalcPreviewLineCount
        {
            get
            {
                return base.AutoCalcPreviewLineCount;
            }
            set
            {
                base.AutoCalcPreviewLineCount = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool ColumnAutoWidth
        {
            // With false as the default, columns keep their own widths instead of being stretched
            // to fill the view's width.
            get
            {
                return base.ColumnAutoWidth;
            }
            set
            {
                base.ColumnAutoWidth = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(true)]
        public override bool EnableAppearanceEvenRow
        {
            get
            {
                return base.EnableAppearanceEvenRow;
            }
            set
            {
                base.EnableAppearanceEvenRow = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(true)]
        public override bool EnableAppearanceOddRow
        {
            get
            {
                return base.EnableAppearanceOddRow;
            }
            set
            {
                base.EnableAppearanceOddRow = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override GroupDrawMode GroupDrawMode
        {
            get
            {
                return base.GroupDrawMode;
            }
            set
            {
                base.GroupDrawMode = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DevExpress.XtraEditors.Controls.FilterButtonShowMode HeaderFilterButtonShowMode
        {
            get
            {
                return base.HeaderFilterButtonShowMode;
            }
            set
            {
                base.HeaderFilterButtonShowMode = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool RowAutoHeight
        {
            // The RowAutoHeightMax property above caps this calculation according to its
            // description; this class only stores that cap, with 0 or less meaning no limit.
            get
            {
                return base.RowAutoHeight;
            }
            set
            {
                base.RowAutoHeight = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowAutoFilterRow
        {
            get
            {
                return base.ShowAutoFilterRow;
            }
            set
            {
                base.ShowAutoFilterRow = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowChildrenInGroupPanel
        {
            get
            {
                return base.ShowChildrenInGroupPanel;
            }
            set
            {
                base.ShowChildrenInGroupPanel = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(true)]
        public override bool ShowColumnHeaders
        {
            get
            {
                return base.ShowColumnHeaders;
            }
            set
            {
                base.ShowColumnHeaders = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowDetailButtons
        {
            get
            {
                return base.ShowDetailButtons;
            }
            set
            {
                base.ShowDetailButtons = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowFooter
        {
            // The footer is hidden from designers, but the constructor does not set it, so the
            // base default stays in effect.
            get
            {
                return base.ShowFooter;
            }
            set
            {
                base.ShowFooter = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowGroupPanel
        {
            get
            {
                return base.ShowGroupPanel;
            }
            set
            {
                base.ShowGroupPanel = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean ShowHorizontalLines
        {
            // DefaultValue(DefaultBoolean.False) must stay equal to the constructor's assignment
            // so that an explicit False is not written redundantly.
            get
            {
                return base.ShowHorizontalLines;
            }
            set
            {
                base.ShowHorizontalLines = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowIndicator
        {
            get
            {
                return base.ShowIndicator;
            }
            set
            {
                base.ShowIndicator = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowPreview
        {
            get
            {
                return base.ShowPreview;
            }
            set
            {
                base.ShowPreview = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DefaultBoolean ShowPreviewRowLines
        {
            get
            {
                return base.ShowPreviewRowLines;
            }
            set
            {
                base.ShowPreviewRowLines = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [DefaultValue(DefaultBoolean.True)]
        public override DefaultBoolean ShowVerticalLines
        {
            // DefaultValue(DefaultBoolean.True) mirrors the constructor. Setting the property back
            // to Default is therefore treated as a change and serialized.
            get
            {
                return base.ShowVerticalLines;
            }
            set
            {
                base.ShowVerticalLines = value;
            }
        }        
    }
}
