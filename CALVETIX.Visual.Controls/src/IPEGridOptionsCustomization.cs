using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of options 
    /// for drag &amp; drop of
    /// columns.
    /// </summary>
    public class IPEGridOptionsCustomization : GridOptionsCustomization
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IPEGridOptionsCustomization()
            : base()
        {
            // Grouping is off by default, which matches the DefaultValue(false) on the override so
            // the designer does not serialize it.
            this.AllowGroup = false;
        }
        
        /// <summary>
        /// Gets or sets a value specifying whether end-users can apply data grouping.
        /// </summary>
        [Description("Gets or sets a value specifying whether end-users can apply data grouping.")]
        [DefaultValue(false)]
        public override bool AllowGroup
        {
            // Overridden only to attach the Description and DefaultValue attributes; storage stays
            // in the base class.
            get
            {
                return base.AllowGroup;
            }
            set
            {
                base.AllowGroup = value;
            }
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(false)]
        public override bool AllowRowSizing
        {
            // Overridden only to hide the property from the designer and IntelliSense; the value
            // still lives in the base class.
            get
            {
                return base.AllowRowSizing;
            }
            set
            {
                base.AllowRowSizing = value;
            }
        }
    }
}
