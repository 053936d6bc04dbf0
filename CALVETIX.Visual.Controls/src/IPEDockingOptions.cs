/*
 * Docking options whose auto-hide, close and maximize caption buttons default to off. The
 * constructor writes false through the base setters. The overrides only forward to the base, and
 * they exist so that their DefaultValue(false) attributes match that new default.
 */
using DevExpress.XtraBars.Docking;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
    public class IPEDockingOptions : DockingOptions
    {
        public IPEDockingOptions() : base()
        {
            //change default values
            base.ShowAutoHideButton = false;
            base.ShowCloseButton = false;
            base.ShowMaximizeButton = false;
        }

        /// <summary>
        /// Designer serialization treats a value equal to DefaultValue as unchanged, so this
        /// attribute must stay in step with the constructor.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowAutoHideButton
        {
            get
            {
                return base.ShowAutoHideButton;
            }
            set
            {
                base.ShowAutoHideButton = value;
            }
        }
        [DefaultValue(false)]
        public override bool ShowCloseButton
        {
            get
            {
                return base.ShowCloseButton;
            }
            set
            {
                base.ShowCloseButton = value;
            }
        }
        [DefaultValue(false)]
        public override bool ShowMaximizeButton
        {
            get
            {
                return base.ShowMaximizeButton;
            }
            set
            {
                base.ShowMaximizeButton = value;
            }
        }
    }
}
