using CALVETIX.Shared;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraEditors.Customization;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Customized version of the
    /// customization form for
    /// the columns filter.
    /// </summary>
    internal class IPECustomizationForm
        : CustomizationForm,
        ISkinAdaption
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IPECustomizationForm(GridView grid)
            : base(grid)
        {
            // The list box can be null at this point, so its colour is only set when it already
            // exists.
            if (ActiveListBox != null)
                ActiveListBox.BackColor = grid.Appearance.Empty.BackColor;
        }

        #region ISkinAdaption Members

        /// <summary>
        /// See base documentation.
        /// </summary>
        public void AdaptToSkin(
            DevExpress.Skins.Skin currentSkin)
        {
            // The skin name is applied before the list box colour so both follow the same skin.
            LookAndFeel.SkinName = currentSkin.Name;
            // Skips colouring when the list box has not been created.
            if (ActiveListBox != null)
                ActiveListBox.BackColor = IPEStyleGuide
                    .GetControlBackColor(currentSkin);
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// See base documenation.
        /// </summary>
        protected override CustomizationListBoxBase CreateCustomizationListBox()
        {
            // Swapping in the derived list box is what removes the right-click item menu from the
            // column chooser.
            return new IPEColumnCustomizationListBox(this);
        }

        #endregion
    }

    /// <summary>
    /// Customized version of the
    /// column filter list box.
    /// </summary>
    public class IPEColumnCustomizationListBox
        : ColumnCustomizationListBox
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="form"></param>
        public IPEColumnCustomizationListBox(CustomizationForm form)
            : base(form)
        {
        }

        #region Protected Members

        /// <summary>
        /// Overriden ShowItemMenu that does nothing to
        /// avoid showing the context menu when
        /// right-clicking on an item.
        /// </summary>
        /// <param name="item"></param>
        protected override void ShowItemMenu(object item)
        {
            // do none
        }

        #endregion
    }
}
