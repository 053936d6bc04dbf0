/*
 * Defines the grid column type that IPEGridColumnCollection creates. The column swaps in
 * IPE-specific column and filter options objects and adds flags for best-fit and CSV-file
 * filtering. Its filtering can also be switched off and back on without losing the AllowFilter
 * value set before, because a saved copy is kept next to the live option and the two are exchanged
 * in ColumnFilterEnabled.
 */
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Custom GridColumn for
    /// IPE user controls.
    /// </summary>
    public class IPEGridColumn
       : GridColumn
    {
        /// <summary>
        /// See base documentation.
        /// </summary>
        public IPEGridColumn()
        {
            // Field initializers run before the base constructor and this body runs after it, so
            // the body replaces the initializer's true with the AllowFilter value the freshly
            // built filter options actually hold.
            allowFilter = OptionsFilter.AllowFilter;
        }

        #region Protected Members

        /// <summary>
        /// Overriden to set a customized options column.
        /// </summary>
        /// <returns></returns>
        protected override OptionsColumn CreateOptionsColumn()
        {
            return new IPEColumnOptions();
        }

        /// <summary>
        /// Overriden to set a customized options filter.
        /// </summary>
        /// <returns></returns>
        protected override OptionsColumnFilter CreateOptionsFilter()
        {
            return new IPEOptionsColumnFilter(this);
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Overriden to set a customized options column.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Description("Provides access to the Column's options. ")]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cached)]
        public new IPEColumnOptions OptionsColumn
        {
            get
            {
                // The cast uses as, so it yields null if the base holds options of another type;
                // CreateOptionsColumn above supplies the IPEColumnOptions instance this property
                // expects.
                return base.OptionsColumn as IPEColumnOptions;
            }
        }

        /// <summary>
        /// Gets or sets whether the column caption should
        /// be ignored in the best fit calculations.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets whether the column caption should be ignored when the best column width is calculated.")]
        public bool IgnoreCaptionOnBestFit
        {
            get
            {
                return ignoreCaptionOnBestFit;
            }
            set
            {
                ignoreCaptionOnBestFit = value;
            }
        }
        /// <summary>
        /// The initializer true must stay equal to the DefaultValue(true) attribute, because the
        /// designer skips writing the property when it equals that attribute; changing one without
        /// the other loses a user's setting on reload.
        /// </summary>
        bool ignoreCaptionOnBestFit = true;

        /// <summary>
        /// Gets or sets whether the column supports 
        /// CSV-file filtering.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets whether the column supports CSV-file filtering.")]
        public bool SupportCSVFileFilter
        {
            get
            {
                return supportCSVFileFilter;
            }
            set
            {
                supportCSVFileFilter = value;
            }
        }
        bool supportCSVFileFilter = false;

        /// <summary>
        /// Gets or sets the current CSV filter information.
        /// </summary>
        internal ColumnFilterInfo CSVFilterInfo
        {
            get
            {
                return csvFilterInfo;
            }
            set
            {
                csvFilterInfo = value;
            }
        }
        
        #endregion

        #region Private Memebers
        
        /// <summary>
        /// Null until assigned from outside; nothing in this class reads or fills it.
        /// </summary>
        private ColumnFilterInfo csvFilterInfo = null;
        
        internal bool ColumnFilterEnabled
        {
            get
            {
                return columnFilterEnabled;
            }
            set
            {
                // The guard protects the saved value. With AllowFilter true, disabling saves true
                // and forces false. Without the guard, a second disable would save false, and
                // re-enabling would then leave filtering off.
                if (columnFilterEnabled == value)
                    return;

                columnFilterEnabled = value;
                if (value == true)
                {
                    // Restores the AllowFilter value saved on the last disable, or the value read
                    // in the constructor if filtering was never disabled.
                    OptionsFilter.AllowFilter = allowFilter;
                }
                else
                {
                    allowFilter = OptionsFilter.AllowFilter;
                    OptionsFilter.AllowFilter = false;
                }
            }
        }
        

        bool allowFilter = true;
        bool columnFilterEnabled = true;

        #endregion
    }
}
