/*
 * Suppresses the caption hover hint of a docked panel while the mouse is over the caption-button
 * strip at the panel's right edge. The hot point is tested against that strip only when the base
 * class allows the caption and the panel is not floating.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;
using DevExpress.XtraBars.Docking.ViewInfo;
using DevExpress.XtraBars.Docking.Paint;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    public class IPECaptionMouseHoverHelper : CaptionMouseHoverHelper
    {
        public IPECaptionMouseHoverHelper(DockLayoutManager dockManager)
            : base(dockManager)
        {
        }

        public override bool CanShowCaption(DockPanel panel)
        {
            bool canShowCaption = base.CanShowCaption(panel);

            if (canShowCaption == true)
            {
                if (panel.Dock != DockingStyle.Float)
                {
                    HitInfo hitInfo = panel.GetHitInfo(panel.PointToClient(base.HotPos));
                    DockElementsPainter elementsPainter = BarAndDockingController.Default.PaintStyle.ElementsPainter;
                    // The strip width is the button width plus one interval on each side, and
                    // never less than 20. For example, a button of 16 with an interval of 3 gives
                    // 22.
                    int num = System.Math.Max(elementsPainter.ButtonSize.Width + 2 * elementsPainter.WindowPainter.CaptionButtonInterval, 20);//max width + interval
                    if (hitInfo.HitPoint.X > hitInfo.Bounds.Width - num)
                    {
                        //Reset HoverPanel to make sure it refreshes
                        base.HoverPanel = null;
                        base.HoverPanel = panel;
                        // HoverPanel stays set to this panel, but the caption is not shown.
                        return false;
                    }
                }
            }

            return canShowCaption;
        }
    }
}
