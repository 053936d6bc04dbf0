namespace CALVETIX.Visual.Controls
{
    using DevExpress.Skins;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>
    /// The Controls namespace contains all user interface elements for the control library.
    /// </summary>
    public class IPESkinTrackBarObjectPainter : SkinTrackBarObjectPainter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALVETIX.Visual.Controls.IPESkinTrackBarObjectPainter" /> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public IPESkinTrackBarObjectPainter(ISkinProvider provider)
            : base(provider)
        { }

        /// <summary>
        /// Draws the skin thumb.
        /// </summary>
        /// <param name="e">Information about trinkbar.</param>
        protected override void DrawSkinThumb(TrackBarObjectInfoArgs e)
        {
            IPETrackBarViewInfo info = e.ViewInfo as IPETrackBarViewInfo;
            // A view info of another type, or one asking for the bottom-right thumb, keeps the
            // base drawing unchanged.
            if (info == null || info.UseBottomRightStyleThumb)
            {
                base.DrawSkinThumb(e);
                return;
            }

            SkinElement skinElement;
            // With ticks shown the thumb element is chosen as usual; without ticks the two-sided
            // thumb is preferred, falling back to the plain thumb if the skin lacks it.
            if (e.ViewInfo.TickStyle != System.Windows.Forms.TickStyle.None)
            {
                skinElement = this.GetTrackThumb(e.ViewInfo);
            }
            else if (this.Provider == null)
            {
                // A null element is still passed on, so drawing goes ahead even without a skin
                // provider.
                skinElement = null;
            }
            else
            {
                skinElement = EditorsSkins.GetSkin(this.Provider)[EditorsSkins.SkinTrackBarThumbBoth] ?? EditorsSkins.GetSkin(this.Provider)[EditorsSkins.SkinTrackBarThumb];
            }

            // The state must be applied to the element info before the rotated draw, otherwise the
            // thumb ignores hover or pressed state.
            SkinElementInfo skinElementInfo = new SkinElementInfo(skinElement, this.GetVerticalThumbRectangle(e.ViewInfo, e.ViewInfo.ThumbBounds));
            this.UpdateSkinThumbState(skinElementInfo, e);
            new RotateObjectPaintHelper().DrawRotated(e.Cache, skinElementInfo, SkinElementPainter.Default, this.GetRotateAngle(e.ViewInfo), true);
        }

        /// <summary>
        /// Gets the calculator.
        /// </summary>
        /// <param name="viewInfo">The viewInfo.</param>
        /// <returns>
        /// A <see cref="T:DevExpress.XtraEditors.ViewInfo.TrackBarInfoCalculator" /> object.
        /// </returns>
        protected override TrackBarInfoCalculator GetCalculator(TrackBarViewInfo viewInfo)
        {
            return new IPETrackBarInfoCalculator(viewInfo, this);
        }
    }
}
