namespace CALVETIX.Visual.Controls
{
    using System.ComponentModel;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>
    /// The Controls namespace contains all user interface elements for the control library.
    /// </summary>
    public class IPETrackBarViewInfo : TrackBarViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALVETIX.Visual.Controls.IPETrackBarViewInfo" /> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public IPETrackBarViewInfo(RepositoryItem item)
            : base(item)
        { }

        /// <summary>
        /// Gets the track painter.
        /// </summary>
        /// <returns>
        /// A <see cref="T:DevExpress.XtraEditors.Drawing.TrackBarObjectPainter" /> object.
        /// </returns>
        public override TrackBarObjectPainter GetTrackPainter()
        {
            // Printing takes precedence over the active look-and-feel, so printed output always
            // uses the plain painter whatever theme is on screen.
            if (this.IsPrinting)
            {
                return new TrackBarObjectPainter();
            }

            // The active style picks the painter; any style not matched below falls back to the
            // plain painter at the end.
            if (this.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.WindowsXP)
            {
                return new WindowsXPTrackBarObjectPainter();
            }

            // Only the skin style gets the custom painter, so the alternate thumb orientation and
            // the tick-based layout apply only under skins.
            if (this.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin)
            {
                return new IPESkinTrackBarObjectPainter(this.LookAndFeel.ActiveLookAndFeel);
            }

            if (this.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Office2003)
            {
                return new Office2003TrackBarObjectPainter();
            }

            return new TrackBarObjectPainter();
        }
        
        /// <summary>
        /// To ensure an override like behavior in this software to make the TrackBar thumb 
        /// always look like bottom-right style.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool UseBottomRightStyleThumb
        {
            // Without an IPERepositoryItemTrackBar owner there is nowhere to store the choice, so
            // the getter reports true and the painter keeps its default thumb drawing.
            get
            {
                IPERepositoryItemTrackBar owner = this.Owner as IPERepositoryItemTrackBar;
                if (owner == null)
                {
                    return true;
                }

                return owner.UseBottomRightStyleThumb;
            }
            set
            {
                // With any other owner type the assignment is silently dropped, so a later read
                // still returns true.
                IPERepositoryItemTrackBar owner = this.Owner as IPERepositoryItemTrackBar;
                if (owner == null)
                {
                    return;
                }

                owner.UseBottomRightStyleThumb = value;
            }
        }
    }
}
