/*
 * Holds a fixed set of dock panel options in which every feature is switched on. Each overridden
 * option is an auto-property, so reads and writes stay in this object's own fields rather than
 * going through the base class. The constructor passes null to the base and then fills those
 * fields.
 */
using DevExpress.XtraBars.Docking;

namespace CALVETIX.Visual.Controls
{
    internal class DockContainerPanelDefaultOptions : DockPanelOptions
    {
        public DockContainerPanelDefaultOptions() 
            : base(null)
        {
            // Auto-properties start at false, so without this call every option would read false.
            InitDefaultValues();
        }

        /// <summary>
        /// Sets all eleven overridden options to true. An option added later as an auto-property
        /// must also be set here, or it stays false.
        /// </summary>
        void InitDefaultValues()
        {
            FloatOnDblClick = true;
            ShowAutoHideButton = true;
            ShowCloseButton = true;
            ShowMaximizeButton = true;

            AllowDockAsTabbedDocument = true;
            AllowDockBottom = true;
            AllowDockFill = true;
            AllowDockLeft = true;
            AllowDockRight = true;
            AllowDockTop = true;

            AllowFloating = true;
        }

        /// <summary>
        /// Auto-property: the base implementation is not consulted for this value.
        /// </summary>
        public override bool FloatOnDblClick
        {
            get;
            set;
        }

        public override bool ShowAutoHideButton
        {
            get;
            set;
        }

        public override bool ShowCloseButton
        {
            get;
            set;
        }

        public override bool ShowMaximizeButton
        {
            get;
            set;
        }

        public override bool AllowDockAsTabbedDocument
        {
            get;
            set;
        }

        public override bool AllowDockBottom
        {
            get;
            set;
        }

        public override bool AllowDockFill
        {
            get;
            set;
        }

        public override bool AllowDockLeft
        {
            get;
            set;
        }

        public override bool AllowDockRight
        {
            get;
            set;
        }

        public override bool AllowDockTop
        {
            get;
            set;
        }

        public override bool AllowFloating
        {
            get;
            set;
        }
    }
}
