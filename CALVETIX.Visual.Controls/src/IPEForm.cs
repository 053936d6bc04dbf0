using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's form. A skin given to it goes on to its controls that adapt to skins.
    /// </summary>
    public class IPEForm : XtraForm, ISkinAdaption, IToolTipConfig
    {
        public IPEForm()
        {
        }

        /// <summary>
        /// Delay of the tool tips of the form.
        /// </summary>
        [DefaultValue(ToolTipDelay.Normal)]
        public ToolTipDelay ToolTipDelay { get; set; } = ToolTipDelay.Normal;

        /// <summary>
        /// Takes a restored location and client size only if the form would then lie on a screen.
        /// </summary>
        protected void SetLocationAndSizeIfInVisibleRange(Point location, Size clientSize)
        {
            Rectangle bounds = new Rectangle(location, SizeFromClientSize(clientSize));
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(bounds))
                {
                    Location = location;
                    ClientSize = clientSize;
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the skin's name and passes the skin on to the controls that adapt to skins.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            LookAndFeel.SkinName = currentSkin.Name;
            AdaptControls(Controls, currentSkin);
        }

        /// <summary>
        /// The size of the smallest screen's working area, so that a dialog fits on every screen.
        /// </summary>
        protected Size GetMinScreenSize()
        {
            var size = new Size(int.MaxValue, int.MaxValue);
            foreach (Screen screen in Screen.AllScreens)
                size = new Size(Math.Min(size.Width, screen.WorkingArea.Width), Math.Min(size.Height, screen.WorkingArea.Height));
            return size.Width == int.MaxValue ? new Size(800, 600) : size;
        }

        private static void AdaptControls(Control.ControlCollection controls, Skin currentSkin)
        {
            foreach (Control control in controls)
            {
                var adaption = control as ISkinAdaption;
                if (adaption != null)
                    adaption.AdaptToSkin(currentSkin);
                else
                    AdaptControls(control.Controls, currentSkin);
            }
        }
    }
}
