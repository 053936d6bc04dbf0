using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Demand-driven grid filter-options.
    /// </summary>
    public class IPEColumnViewOptionsFilter : GridOptionsFilter
    {
        bool    supportCSVFileFilter;
        string  csvFileFilterDefaultDirectory   = string.Empty;
        
        /// <summary>
        /// Demand-driven grid filter-options constructor.
        /// </summary>
        public IPEColumnViewOptionsFilter ()
        {   
            // Each default set here must match the DefaultValue attribute on its override, or the
            // designer serializes the value as changed and resets it to the base default.
            AllowAutoFilterConditionChange  = DefaultBoolean.False;
            // The custom filter dialog stays on the old form because this property is hidden from
            // the designer and has no other place to be set.
            UseNewCustomFilterDialog        = false;
            supportCSVFileFilter            = false;
            // Keeps the directory empty, never null, so it agrees with DefaultValue("") and
            // readers of the property get a string.
            csvFileFilterDefaultDirectory   = string.Empty;
        }
        
        /// <summary>
        ///     Gets or sets whether the auto-filter condition can be changed.
        /// </summary>
        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean AllowAutoFilterConditionChange
        {
            // The override only changes the DefaultValue to False so that this class's constructor
            // value counts as the default; storage is still in the base class.
            get { return base.AllowAutoFilterConditionChange; }
            set { base.AllowAutoFilterConditionChange = value; }
        }
        
        /// <summary>
        ///     Property hidden from the designer; it is always set to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue (false)]
        public override bool UseNewCustomFilterDialog
        {
            get { return base.UseNewCustomFilterDialog; }
            set { base.UseNewCustomFilterDialog = value; }
        }

        /// <summary>
        ///     Gets or sets whether the column supports a CSV-file filter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets whether the column supports a CSV-file filter.")]
        public bool SupportCSVFileFilter
        {
            get { return supportCSVFileFilter; }
            set { supportCSVFileFilter = value; }
        }
        
        /// <summary>
        ///     Gets or sets the default directory used to open a CSV-filter file.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the default directory used to open a CSV-filter file.")]
        public string CSVFileFilterDefaultDirectory
        {
            get { return csvFileFilterDefaultDirectory; }
            set { csvFileFilterDefaultDirectory = value; }
        }
    }
}
