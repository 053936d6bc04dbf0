using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of options 
    /// for selection and
    /// user interaction of
    /// a grid.
    /// </summary>
    public class IPEGridOptionsSelection : GridOptionsSelection
    {
        /// <summary>
        /// Default contrcutor
        /// </summary>
        public IPEGridOptionsSelection()
            : base()
        {
            // These constructor values must stay in step with the DefaultValue attributes below,
            // or the designer writes them into code on every form.
            EnableAppearanceFocusedCell = true;
            UseIndicatorForSelection = false;
        }

        /// <summary>
        /// See base documenation.
        /// </summary>
        [DefaultValue(true)]
        public override bool EnableAppearanceFocusedCell
        {
            // Overridden only so DefaultValue(true) matches the constructor default.
            get
            {
                return base.EnableAppearanceFocusedCell;
            }
            set
            {
                base.EnableAppearanceFocusedCell = value;
            }
        }

        /// <summary>
        /// See base documenation.
        /// </summary>
        [DefaultValue(false)]
        public override bool UseIndicatorForSelection
        {
            // Overridden only so DefaultValue(false) matches the constructor default.
            get
            {
                return base.UseIndicatorForSelection;
            }
            set
            {
                base.UseIndicatorForSelection = value;
            }
        }
    }
}
