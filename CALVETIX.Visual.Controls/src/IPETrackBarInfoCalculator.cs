/*
 * Computes where a skinned trackbar draws its track line and thumb, for each tick style.
 * GetThumbElementInfo picks the skin element for the thumb. CalcTrackLineRect places the line.
 * GetThumbY places the thumb, and for None and Both it reads ViewInfo.TrackLineRect, so that
 * rectangle must already hold the computed line. With no ticks or ticks on both sides, the line
 * and thumb are centred vertically. BottomRight measures from the content top, and TopLeft mirrors
 * it from the content bottom.
 */
namespace CALVETIX.Visual.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>
    /// The Controls namespace contains all user interface elements for the control library.
    /// </summary>
    public class IPETrackBarInfoCalculator : TrackBarSkinInfoCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALVETIX.Visual.Controls.IPETrackBarInfoCalculator" /> class.
        /// </summary>
        /// <param name="viewInfo">The viewInfo.</param>
        /// <param name="trackPainter">The trackPainter.</param>
        public IPETrackBarInfoCalculator(TrackBarViewInfo viewInfo, SkinTrackBarObjectPainter trackPainter)
            : base(viewInfo, trackPainter)
        { }

        /// <summary>
        /// Gets the thumb element info.
        /// </summary>
        /// <returns>
        /// A <see cref="T:DevExpress.Skins.SkinElementInfo" /> object.
        /// </returns>
        public override SkinElementInfo GetThumbElementInfo()
        {
            // None shares the both-sided thumb element with Both, so a bar without ticks gets the
            // symmetric thumb.
            if (this.ViewInfo.TickStyle == TickStyle.Both || this.ViewInfo.TickStyle == TickStyle.None)
            {
                return new SkinElementInfo(EditorsSkins.GetSkin(this.ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinTrackBarThumbBoth], Rectangle.Empty);
            }

            // Only the skin element is chosen here; its bounds are left empty.
            return new SkinElementInfo(EditorsSkins.GetSkin(this.ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinTrackBarThumb], Rectangle.Empty);
        }

        /// <summary>
        /// Calculates the track line rect.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Rectangle" /> object.
        /// </returns>
        protected override Rectangle CalcTrackLineRect()
        {
            TrackBarHelper trackHelper = this.ViewInfo.TrackBarHelper;
            Rectangle result = new Rectangle(this.ViewInfo.ContentRect.X, this.ViewInfo.ContentRect.Y, trackHelper.ContentWidth, trackHelper.ContentHeight);
            // A negative inflate trims DistanceFromLeftToThumb from each side, e.g. X 0 and width
            // 200 with distance 10 become X 10 and width 180.
            result.Inflate(-this.DistanceFromLeftToThumb, 0);
            result.Height = this.RealTrackLineHeight;
            switch (this.ViewInfo.TickStyle)
            {
                case TickStyle.BottomRight:
                    // The line's centre falls at the bottom of the thumb's upper part, measured
                    // down from the content top.
                    result.Y = trackHelper.ContentY + this.RealDistanceFromTopToThumb + this.ThumbUpperPartHeight - result.Height / 2;
                    break;

                case TickStyle.None:
                case TickStyle.Both:
                    // Centred in the client height, e.g. ClientY 0, height 30 and line height 4
                    // give Y 13.
                    result.Y = trackHelper.ClientY + (this.ActualClientHeight - result.Height) / 2;
                    break;

                case TickStyle.TopLeft:
                    // Mirrors BottomRight from the bottom, subtracting the larger half for odd
                    // heights, e.g. height 5 subtracts 3.
                    result.Y = this.ActualContentBottom - this.RealDistanceFromTopToThumb - this.ThumbUpperPartHeight - (result.Height - result.Height / 2);
                    break;
            }

            // Alignment is applied after every tick-style case, so all styles shift the same way.
            result.Y = this.ApplyAlignment(result.Y, trackHelper);
            return result;
        }

        /// <summary>
        /// Gets the ThumbY.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Int32" /> object.
        /// </returns>
        protected override int GetThumbY()
        {
            switch (this.ViewInfo.TickStyle)
            {
                case TickStyle.BottomRight:
                    return this.ViewInfo.TrackBarHelper.ContentY + this.RealDistanceFromTopToThumb;
                case TickStyle.None:
                case TickStyle.Both:
                    // The thumb's upper part ends at the line's centre, e.g. line Y 13 and height
                    // 4 with upper part 8 give 7.
                    return this.ViewInfo.TrackLineRect.Y + (this.ViewInfo.TrackLineRect.Height / 2) - this.ThumbUpperPartHeight;
                case TickStyle.TopLeft:
                    // The thumb's bottom sits RealDistanceFromTopToThumb above the content bottom.
                    return this.ActualContentBottom - this.RealDistanceFromTopToThumb - this.RealThumbHeight;
                default:
                    return 0;
            }
        }
    }
}
