/*
 * Helpers for drawing text labels and gradient fills with GDI+, and for passing drawing settings
 * between methods. Each text method first measures the string, then moves the anchor left by a
 * fixed fraction of its width and up or down relative to its height, then draws.
 * DrawingContextData holds the canvas bounds and three fixed status colors, while the caller
 * assigns the graphics, font and brush. GraphicsStateContext saves the graphics state when it is
 * created and restores it on Dispose, so changes made inside a using block are undone afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;

namespace CALVETIX.Visual.Dialogs
{
	internal static class GraphicsDrawingExtensions
	{
		/// <summary>
		/// Because this is negative, every text method moves the anchor left by 60% of the measured
		/// width; for text 50 units wide, X shifts by -30.
		/// </summary>
		private static readonly float textWidthFactor = -0.6f;
		public static void DrawTextUnder(this Graphics graphics, Font drawFont, Brush drawBrush, PointF point, string text)
		{
			SizeF measuredSize = graphics.MeasureString(text, drawFont);
			point.X += measuredSize.Width * textWidthFactor;
			// move down by 20% of font height
			point.Y += measuredSize.Height * 0.2f;
			graphics.DrawString(text, drawFont, drawBrush, point);
		}

		public static void DrawTextAbove(this Graphics graphics, Font drawFont, Brush drawBrush, PointF point, string text)
		{
			SizeF measuredSize = graphics.MeasureString(text, drawFont);
			// x correction is equal to DrawTextUnder
			point.X += measuredSize.Width * textWidthFactor;
			// move y up slightly
			point.Y += measuredSize.Height * (-1.1f);
			graphics.DrawString(text, drawFont, drawBrush, point);
		}

		public static void DrawTextCentered(this Graphics graphics, Font drawFont, Brush drawBrush, PointF point, string text, float height)
		{
			SizeF measuredSize = graphics.MeasureString(text, drawFont);
			point.X += measuredSize.Width * textWidthFactor;
			// center the text vertically within the box height
			point.Y += (height - measuredSize.Height) / 2;
			graphics.DrawString(text, drawFont, drawBrush, point);
		}

		/// <summary>
		/// Gives a vertical gradient that is white at the top and bottom edges and full brushColor
		/// at the middle. The caller owns the returned brush and must dispose it.
		/// </summary>
		public static LinearGradientBrush DefineBrush(Rectangle rect, Color brushColor)
		{
			LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, brushColor, LinearGradientMode.Vertical);
			ColorBlend blend = new ColorBlend();
			blend.Colors = new[] { Color.White, brushColor, Color.White };
			blend.Positions = new[] { 0, (float)0.5, 1 };
			brush.InterpolationColors = blend;
			return brush;
		}
	}

	public class DrawingContextData
	{
		// should be created once
		private Color validQuadrantBrush;
		private Color invalidQuadrantBrush;
		private Color outOfRangeQuadrantBrush;

		private Rectangle bounds;

		public DrawingContextData(Rectangle bounds)
		{
			this.bounds = bounds;
			validQuadrantBrush = Color.LimeGreen;
			invalidQuadrantBrush = Color.Red;
			outOfRangeQuadrantBrush = Color.Orange;
		}

		public Color MeasurementLineColor
		{
			get { return Color.Black; }
		}

		public Brush TextBrush { get; set; }

		public Font TextFont { get; set; }

		public Graphics Context { get; set; }

		/// <summary>
		/// This is the complete rectangle of the drawing Canvas
		/// </summary>
		public Rectangle BoundingRectangle
		{
			get { return bounds; }
		}

		/// <summary>
		/// Valid quadrant color
		/// </summary>
		public Color ValidQuadrantBrush
		{
			get { return validQuadrantBrush; }
		}

		/// <summary>
		/// Invalid quadrant color
		/// </summary>
		public Color InvalidQuadrantBrush
		{
			get { return invalidQuadrantBrush; }
		}

		/// <summary>
		/// Out of range limits quadrant color
		/// </summary>
		public Color OutOfRangeQuadrantBrush
		{
			get { return outOfRangeQuadrantBrush; }
		}
	}

	public class GraphicsStateContext : IDisposable
	{
		private GraphicsState storedState = null;
		private Graphics grph = null;

		public GraphicsStateContext(Graphics grph)
		{
			this.grph = grph;
			storedState = this.grph.Save();
		}

		public void Dispose()
		{
			grph.Restore(storedState);
		}
	}
}
