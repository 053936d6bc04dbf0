/*
 * Paints an LED indicator into a caller-supplied bitmap with GDI+ in stacked layers. DrawLedNormal
 * and DrawLedBright each create one Graphics from the bitmap, choose the smoothing mode, and call
 * DrawBackground to clear the surface and paint the dark outer ring. They then fill the body disc
 * with a diagonal gradient and finish with DrawHighlight, so the reflection lies on top;
 * DrawLedBright adds a glow and an edge shading layer before it. Every shape is a fraction of size
 * centered on size/2. DrawExternalImage instead stretches an arbitrary image over the whole
 * bitmap.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls.Instruments
{
    /// <summary>
    /// Holds no fields, only constants, so one instance can draw any number of bitmaps.
    /// </summary>
    public class LedWidgetHelper
    {
        /// <summary>
        /// Radii are fractions of size; with size 100 the outer ring and glow have radius 48, the
        /// body 36 and the reflection 30 pixels.
        /// </summary>
        private const float _outerRadius = 0.48f;
        private const float _middleRadius = 0.42f;
        private const float _innerRadius = 0.36f;
        private const float _glowRadius = 0.48f;
        private const float _reflectionRadius = 0.3f;

        /// <summary>
        /// Paints on the given g, which the callers create from the bitmap; the clear wipes
        /// everything drawn before.
        /// </summary>
        public void DrawBackground(Bitmap bitmap, Graphics g, Color backColor, Int32 size, Boolean performanceOptimization)
        {
            // Back
            if (performanceOptimization)
            {
                // With the optimization flag the surface is filled opaque with backColor;
                // otherwise it is cleared to transparent so the LED blends over whatever lies
                // beneath.
                g.Clear(backColor);
            }
            else
            {
                g.Clear(Color.Transparent);
            }

            // The Save/Restore pair brackets this layer so the caller's Graphics settings are the
            // same after it returns.
            GraphicsState state = g.Save();

            // For size 100 the box starts at 14 and is 86 wide, ending at 100; both constructor
            // colors are replaced by the InterpolationColors assigned below.
            LinearGradientBrush brush = new LinearGradientBrush(new RectangleF((0.14f * size), (0.14f * size), (0.86f * size), (0.86f * size)), backColor, backColor, LinearGradientMode.ForwardDiagonal);

            ColorBlend cblend = new ColorBlend();
            // Positions and Colors must have equal counts, here six, and run from 0 to 1; the
            // stops at 0.26 and 0.2601 give an almost hard step from the dark band to the lighter
            // one.
            cblend.Positions = new Single[] { 0f, 0.15f, 0.26f, 0.2601f, 0.85f, 1f };

            cblend.Colors = new Color[] { Color.FromArgb(164, 20, 20, 20), Color.FromArgb(164, 20, 20, 20), Color.FromArgb(164, 41, 41, 41), Color.FromArgb((Int32)(0.64 * 255), 41, 41, 41), Color.FromArgb((Int32)(0.40 * 255), 200, 200, 200), Color.FromArgb(87, 200, 200, 200) };

            brush.InterpolationColors = cblend;

            Single radiusOuter = _outerRadius * size;
            // For size 100: radius 48, offset 50 - 48 = 2, so the ring fills a 96 x 96 ellipse at
            // (2, 2), centered in the bitmap.
            Single offsetO = ((size / 2) - radiusOuter);
            RectangleF rectOuter = new RectangleF(offsetO, offsetO, (radiusOuter * 2), (radiusOuter * 2));

            g.FillEllipse(brush, rectOuter);

            g.Restore(state);
        }

        /// <summary>
        /// Without an explicit argument, dimmed is true and the darker color set is used.
        /// </summary>
        public void DrawLedNormal(Bitmap bitmap, Color color, Color backColor, Int32 size, Boolean performanceOptimization, Boolean dimmed = true)
        {
            // This one Graphics is passed to DrawBackground and DrawHighlight so all layers paint
            // on the same surface.
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = (performanceOptimization == true) ? System.Drawing.Drawing2D.SmoothingMode.Default : System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            this.DrawBackground(bitmap, g, backColor, size, performanceOptimization);

            GraphicsState state = g.Save();

            // For size 100 the gradient box spans 8 to 92, slightly larger than the body disc it
            // fills.
            LinearGradientBrush brush = new LinearGradientBrush(new RectangleF((0.08f * size), (0.08f * size), (0.84f * size), (0.84f * size)), color, color, LinearGradientMode.ForwardDiagonal);

            ColorBlend cblend = new ColorBlend();
            cblend.Positions = new Single[] { 0f, 0.49f, 1f };

            // When dimmed, all three stops go through DeriveColor with factors -0.5, -0.7, -0.5;
            // otherwise the ends keep the raw color and only the middle is derived with -0.1.
            if (dimmed)
            {
                cblend.Colors = new Color[] { color.DeriveColor(-0.5), color.DeriveColor(-0.7), color.DeriveColor(-0.5) };
            }
            else
            {
                cblend.Colors = new Color[] { color, color.DeriveColor(-0.1), color };
            }

            brush.InterpolationColors = cblend;

            // For size 100: radius 36, offset 14, so the body is a 72 x 72 disc inside the ring.
            Single radiusInner = _innerRadius * size;
            Single offsetI = ((size / 2) - radiusInner);
            RectangleF rectInner = new RectangleF(offsetI, offsetI, (radiusInner * 2), (radiusInner * 2));

            g.FillEllipse(brush, rectInner);

            g.Restore(state);

            // Drawn last so the reflection covers the body.
            this.DrawHighlight(bitmap, g, size);
        }

        /// <summary>
        /// Uses the caller's Graphics rather than creating its own, so it draws on top of the
        /// layers already painted.
        /// </summary>
        public void DrawHighlight(Bitmap bitmap, Graphics g, Int32 size)
        {
            GraphicsState state = g.Save();

            // This rectangle only feeds the center point; for size 100 its width is 57.6.
            RectangleF circle = new RectangleF(0.02f * size, 0.02f * size, 0.576f * size, 0.576f * size);

            Single radiusReflection = _reflectionRadius * size;
            Single offsetR = ((size / 2) - radiusReflection);
            RectangleF rectReflection = new RectangleF(offsetR, offsetR, (radiusReflection * 2), (radiusReflection * 2));

            System.Drawing.Drawing2D.GraphicsPath reflection = new System.Drawing.Drawing2D.GraphicsPath();
            reflection.AddEllipse(rectReflection);
            System.Drawing.Drawing2D.PathGradientBrush pgb = new System.Drawing.Drawing2D.PathGradientBrush(reflection);

            // For size 100 the center point is (5.76, 5.76) while the reflection ellipse spans 20
            // to 80.
            pgb.CenterPoint = new PointF(0.1f * circle.Width, 0.1f * circle.Width);
            pgb.CenterColor = Color.FromArgb(200, 194, 208);
            pgb.SetBlendTriangularShape(0f, 0f);
            pgb.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;

            System.Drawing.Drawing2D.ColorBlend cblend = new System.Drawing.Drawing2D.ColorBlend();
            // In a path gradient position 0 is the boundary and 1 the center, so the outer third
            // stays transparent and white at alpha 200 rises toward the center point.
            cblend.Positions = new Single[] { 0f, 0.33f, 1f };
            cblend.Colors = new Color[] { Color.Transparent, Color.Transparent, Color.FromArgb(200, Color.White) };
            pgb.InterpolationColors = cblend;
            g.FillPath(pgb, reflection);

            g.Restore(state);
        }

        /// <summary>
        /// Same background and body steps as DrawLedNormal, then two more path-gradient layers
        /// before the highlight.
        /// </summary>
        public void DrawLedBright(Bitmap bitmap, Color color, Color backColor, Int32 size, Boolean performanceOptimization)
        {
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = (performanceOptimization == true) ? System.Drawing.Drawing2D.SmoothingMode.Default : System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            this.DrawBackground(bitmap, g, backColor, size, performanceOptimization);

            GraphicsState state = g.Save();

            LinearGradientBrush brush = new LinearGradientBrush(new RectangleF((0.08f * size), (0.08f * size), (0.84f * size), (0.84f * size)), color, color, LinearGradientMode.ForwardDiagonal);

            ColorBlend cblend = new ColorBlend();
            // Five stops: flat at the -0.2 derived color over the first fifth, the -0.4 derived
            // color in the middle, the raw color over the last fifth.
            cblend.Positions = new Single[] { 0f, 0.2f, 0.49f, 0.8f, 1f };

            Color colorDeriveTop = color.DeriveColor(-0.2);

            cblend.Colors = new Color[] { colorDeriveTop, colorDeriveTop, color.DeriveColor(-0.4), color, color };

            brush.InterpolationColors = cblend;

            Single radiusInner = _innerRadius * size;
            Single offsetI = ((size / 2) - radiusInner);
            RectangleF rectInner = new RectangleF(offsetI, offsetI, (radiusInner * 2), (radiusInner * 2));

            g.FillEllipse(brush, rectInner);

            g.Restore(state);

            GraphicsState backgroundState = g.Save();

            // Uses the same radius as the outer ring, so for size 100 the glow covers 2 to 98.
            Single radiusGlow = _glowRadius * size;
            Single offsetG = ((size / 2) - radiusGlow);
            RectangleF rectGlow = new RectangleF(offsetG, offsetG, (radiusGlow * 2), (radiusGlow * 2));

            System.Drawing.Drawing2D.GraphicsPath backgroundShadow = new System.Drawing.Drawing2D.GraphicsPath();
            backgroundShadow.AddEllipse(rectGlow);
            System.Drawing.Drawing2D.PathGradientBrush pgbOuterGlow = new System.Drawing.Drawing2D.PathGradientBrush(backgroundShadow);

            pgbOuterGlow.SurroundColors = new Color[] { System.Drawing.Color.Red };

            System.Drawing.Drawing2D.ColorBlend colorBlendOuterGlow = new System.Drawing.Drawing2D.ColorBlend(4);
            // From the rim to 15 % inward the glow ramps from transparent to color at alpha 64,
            // which then holds to the center.
            colorBlendOuterGlow.Positions = new Single[] { 0f, 0.15f, 1f };

            colorBlendOuterGlow.Colors = new Color[] { System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(64, color), System.Drawing.Color.FromArgb(64, color) };

            pgbOuterGlow.InterpolationColors = colorBlendOuterGlow;

            // SourceOver blends the translucent glow over the body instead of replacing its
            // pixels.
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            g.FillPath(pgbOuterGlow, backgroundShadow);

            g.Restore(backgroundState);

            GraphicsState backgroundStateInnerOuter = g.Save();

            // Uses the inner radius, so this shading path matches the body disc exactly.
            Single radiusOuter = _innerRadius * size;
            Single offsetInnerOuter = ((size / 2) - radiusOuter);
            RectangleF rectangleInnerOuter = new RectangleF(offsetInnerOuter, offsetInnerOuter, (radiusOuter * 2), (radiusOuter * 2));

            System.Drawing.Drawing2D.GraphicsPath backgroundShadowInner = new System.Drawing.Drawing2D.GraphicsPath();
            backgroundShadowInner.AddEllipse(rectangleInnerOuter);

            System.Drawing.Drawing2D.PathGradientBrush pgbOuterLighting = new System.Drawing.Drawing2D.PathGradientBrush(backgroundShadowInner);

            pgbOuterLighting.SurroundColors = new Color[] { System.Drawing.Color.Red };

            System.Drawing.Drawing2D.ColorBlend colorBlendOuterLighting = new System.Drawing.Drawing2D.ColorBlend(4);
            // Only the rim band is colored: black at alpha 102 at the edge fading to alpha 5 at
            // 0.14, then transparent, darkening the disc border.
            colorBlendOuterLighting.Positions = new Single[] { 0f, 0.14f, 0.15f, 1f };

            colorBlendOuterLighting.Colors = new Color[] { System.Drawing.Color.FromArgb((Int32)(0.4 * 255), 0, 0, 0), System.Drawing.Color.FromArgb((Int32)(0.02 * 255), 0, 0, 0), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent };

            pgbOuterLighting.InterpolationColors = colorBlendOuterLighting;

            g.FillPath(pgbOuterLighting, backgroundShadowInner);

            g.Restore(backgroundStateInnerOuter);

            this.DrawHighlight(bitmap, g, size);
        }

        /// <summary>
        /// The source is the whole image and the target the whole bitmap, so the image is scaled to
        /// fit; the aspect ratio changes when their shapes differ, and earlier contents are not
        /// cleared.
        /// </summary>
        public void DrawExternalImage(Bitmap bitmap, Image refExternalImage)
        {
            Graphics g = Graphics.FromImage(bitmap);

            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            g.DrawImage(refExternalImage, new Rectangle(Point.Empty, bitmap.Size), new Rectangle(Point.Empty, refExternalImage.Size), GraphicsUnit.Pixel);
        }
    }
}
