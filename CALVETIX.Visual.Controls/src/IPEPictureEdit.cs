using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's picture editor.
    /// </summary>
    public class IPEPictureEdit : PictureEdit, ISkinAdaption
    {
        public DevExpress.XtraEditors.Controls.PictureSizeMode SizeMode { get { return Properties.SizeMode; } set { Properties.SizeMode = value; } }

        /// <summary>
        /// The background follows the skin.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            Properties.Appearance.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
        }
    }

    /// <summary>
    /// Cursors of the picture editors.
    /// </summary>
    public static class DragCursors
    {
        /// <summary>
        /// Shown over a picture that opens larger on a click.
        /// </summary>
        public static Cursor ZoomInCursor { get { return Cursors.Hand; } }
    }
}
