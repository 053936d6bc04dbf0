using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using CALVETIX.Shared.Types;
using DevExpress.XtraEditors;
using Color = System.Drawing.Color;
using ColorConverter = CALVETIX.Shared.Types.ColorConverter;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// Defines a control that displays a preview of a color range definition.
	/// </summary>
	public class IPEColorRangePreview : XtraUserControl, ISkinAdaption
	{
		/// <summary>
		/// Variable that contains the width of the area in which the color ranges are drawn.
		/// </summary>
		protected int RangeAreaWidth;
		/// <summary>
		/// Variable that contains the height of the area in which the color ranges are drawn.
		/// </summary>
		protected int RangeAreaHeight;
		/// <summary>
		/// Variable that contains the <see cref="IColorRanges"/> displayed by this <see cref="IPEColorRangePreview">IPEColorRangePreview.</see>
		/// </summary>
		protected IColorRanges RangeDefinitions = new ColorRanges();

		#region Constructor, destructor, initialization

		/// <summary>
		/// Initializes a newly created <see cref="IPEColorRangePreview"/> instance.
		/// </summary>
		public IPEColorRangePreview()
		{
			GradientLeftOffset  = 12;
			GradientRightOffset = 12;
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			SuspendLayout();

			AutoScaleDimensions = new SizeF(6F, 13F);
			MinimumSize = DefaultMinimumSize;
			Name = "IPEColorRangePreview";
			Size = DefaultSize;
			Paint += ColorRanges_Paint;
			Resize += ColorRanges_Resize;

			ResumeLayout(false);
		}

		#endregion
		#region Virtual methods

		/// <summary>
		/// Method that calculates the actual areas in which the graphical representation of the color ranges is drawn.
		/// </summary>
		protected virtual void InitPaintColorRanges()
		{
			RangeAreaWidth  = Width;
			RangeAreaHeight = Height;
		}
		/// <summary>
		/// Method that draws additional graphical elements.
		/// </summary>
		/// <param name="e">The picture to be modified.</param>
		protected virtual void CustomPaint(PaintEventArgs e)
		{}

		#endregion
		#region Interface method implementations

		/// <summary><para>Adapts the visual appearance of the control to the specified skin.</para></summary>
		/// <param name="currentSkin">The skin to adapt the control to.</param>
		public virtual void AdaptToSkin(Skin currentSkin)
		{
			BackColor = currentSkin.TranslateColor(SystemColors.Control);
		}

		#endregion
		#region Event handlers

		private void ColorRanges_Paint(object sender, PaintEventArgs e)
		{
			// There is nothing to paint without definitions, and the control shows only its
			// background.
			if ((RangeDefinitions == null) || (RangeDefinitions.Count < 1))
			{
				return;
			}

			InitPaintColorRanges();

			if (RangeDefinitions.Count < 2)
			{
				// A single range has no extent to map, so its colour fills the whole strip,
				// including the end bands.
				Rectangle rect = new Rectangle(0, 0, RangeAreaWidth, RangeAreaHeight);
				e.Graphics.FillRectangle(new SolidBrush(RangeDefinitions[RangeDefinitions.Count - 1].Color), rect);
			}
			else
			{
				switch (RangeDefinitions.InterpolationMode)
				{
					case ColorRangeInterpolationMode.NoInterpolation:
						DrawSingleColorRanges(e);
						break;
					case ColorRangeInterpolationMode.RgbInterpolation:
						DrawRgbGradient(e);
						break;
					case ColorRangeInterpolationMode.HslInterpolation:
						DrawHslGradient(e);
						break;
				}

				// The end bands are painted after the interpolated area, so they overwrite one
				// extra pixel on each side. That covers the edge pixel of the gradient rectangle
				// with the out-of-range colours.
				Rectangle rect = new Rectangle(0, 0, GradientLeftOffset + 1, RangeAreaHeight);
				e.Graphics.FillRectangle(new SolidBrush(RangeDefinitions[0].Color), rect);
				rect = new Rectangle(RangeAreaWidth - GradientRightOffset - 1, 0, GradientRightOffset + 1, RangeAreaHeight);
				e.Graphics.FillRectangle(new SolidBrush(RangeDefinitions[RangeDefinitions.Count - 1].Color), rect);

				// Only reached with two or more ranges, so the axis is never drawn for a single
				// range.
				CustomPaint(e);
			}
		}
		private void DrawSingleColorRanges(PaintEventArgs e)
		{
			double minVal          = MinValue;
			double valRange        = Math.Max(MaxValue - minVal, 0.0);
			// This is pixels per value unit. With GradientWidth 76 and ranges spanning 0 to 100 it
			// is 0.76, so a range starting at 50 ends up at x = 12 + 38 = 50.
			double pixelsPerValue  = (valRange > 0.0) ? GradientWidth / valRange : 0.0;
			int    lastPosition    = GradientLeftOffset;
			// Each range is filled from its own start up to the start of the next one. The last
			// definition only marks MaxValue, and its colour appears in the right end band.
			for (int  definitionNo = 0; definitionNo < RangeDefinitions.Count - 1; definitionNo++)
			{
				double valPosition   = (RangeDefinitions[definitionNo + 1].RangeStart - minVal) * pixelsPerValue;
				int    intValPosition= GradientLeftOffset + (int)Math.Round(valPosition, MidpointRounding.AwayFromZero);
				Rectangle rect       = new Rectangle(lastPosition, 0, intValPosition - lastPosition, RangeAreaHeight);
				e.Graphics.FillRectangle(new SolidBrush(RangeDefinitions[definitionNo].Color), rect);
				lastPosition = intValPosition;
			}
		}
		private void DrawRgbGradient(PaintEventArgs e)
		{
			double      minVal          = MinValue;
			double      valRange        = Math.Max(MaxValue - minVal, 0.0);
			Rectangle   rect            = new Rectangle(GradientLeftOffset, 0, GradientWidth, RangeAreaHeight);
			LinearGradientBrush grad    = new LinearGradientBrush(rect, System.Drawing.Color.Black, System.Drawing.Color.Black, LinearGradientMode.Horizontal);
			ColorBlend  blend           = new ColorBlend();
			float[]     positions       = new float[RangeDefinitions.Count];
			Color[]     colors          = new Color[RangeDefinitions.Count];
			for (int    gradStop        = 0; gradStop < RangeDefinitions.Count - 1; gradStop++)
			{
				double  stopStart       = RangeDefinitions[gradStop].RangeStart - minVal;
				// The position is the fraction of the total value range, from 0 at MinValue to 1
				// at MaxValue. The loop stops one early because the last stop is set below.
				positions[gradStop]     = (valRange > 0.0) ? (float)(stopStart / valRange) : 0.0f;
				colors[gradStop]        = RangeDefinitions[gradStop].Color;
			}
			// ColorBlend needs the last position to be exactly 1.0. The first position is 0
			// because the first definition defines MinValue, so the stops stretch over the full
			// gradient rectangle.
			positions[positions.Length - 1] = 1.0f;
			colors[positions.Length - 1]    = RangeDefinitions[RangeDefinitions.Count - 1].Color;
			blend.Positions         = positions;
			blend.Colors            = colors;
			grad.InterpolationColors= blend;
			e.Graphics.FillRectangle(grad, rect);
		}
		private void DrawHslGradient(PaintEventArgs e)
		{
			double      minVal          = MinValue;
			double      valRange        = Math.Max(MaxValue - minVal, 0.0);
			Rectangle   rect            = new Rectangle(GradientLeftOffset, 0, GradientWidth, RangeAreaHeight);
			LinearGradientBrush grad    = new LinearGradientBrush(rect, System.Drawing.Color.Black, System.Drawing.Color.Black, LinearGradientMode.Horizontal);
			ColorBlend  blend           = new ColorBlend();
			// Each segment between neighbouring definitions gets 10 stops: the start colour plus 9
			// in-between colours. The final stop is appended separately, so three definitions give
			// 2 * 10 + 1 = 21 entries.
			float[]     positions       = new float[(RangeDefinitions.Count - 1) * 10 + 1];
			Color[]     colors          = new Color[(RangeDefinitions.Count - 1) * 10 + 1];
			for (int    gradStop        = 0; gradStop < RangeDefinitions.Count - 1; gradStop++)
			{
				double  stopStart       = RangeDefinitions[gradStop].RangeStart - minVal;
				positions[gradStop * 10]= (valRange > 0.0) ? (float)(stopStart / valRange) : 0.0f;
				colors[gradStop * 10]   = RangeDefinitions[gradStop].Color;
				double  stepSize        = (RangeDefinitions[gradStop + 1].RangeStart - RangeDefinitions[gradStop].RangeStart) / 10.0;
				double  startHue, startSat, startVal;
				ColorConverter.ColorToHSV(RangeDefinitions[gradStop].Color, out startHue, out startSat, out startVal);
				double  endHue, endSat, endVal;
				ColorConverter.ColorToHSV(RangeDefinitions[gradStop + 1].Color, out endHue, out endSat, out endVal);
				double  hueStepSize     = (endHue - startHue) / 10.0;
				double  satStepSize     = (endSat - startSat) / 10.0;
				double  valStepSize     = (endVal - startVal) / 10.0;
				for (int    gradPoint   = 1; gradPoint < 10; gradPoint++)
				{
					// Hue, saturation and value are stepped linearly between the two converted
					// colours. The hue moves through whatever numeric values lie between the start
					// and end hue as returned by ColorToHSV.
					Color intermediateColor = ColorConverter.ColorFromHSV(startHue + hueStepSize * gradPoint, startSat + satStepSize * gradPoint, startVal + valStepSize * gradPoint);
					// The in-between positions divide the value span of the segment evenly, not
					// the pixel span, so stops follow the same value-to-position mapping as the
					// definitions.
					positions[gradStop * 10 + gradPoint]    = (valRange > 0.0) ? (float)((stopStart + stepSize * gradPoint) / valRange) : 0.0f;
					colors[gradStop * 10 + gradPoint]       = intermediateColor;
				}
			}
			// Closes the blend at 1.0 with the colour of the last definition, as in the RGB case.
			positions[positions.Length - 1] = 1.0f;
			colors[positions.Length - 1]    = RangeDefinitions[RangeDefinitions.Count - 1].Color;
			blend.Positions         = positions;
			blend.Colors            = colors;
			grad.InterpolationColors= blend;
			e.Graphics.FillRectangle(grad, rect);
		}
		private void ColorRanges_Resize(object sender, EventArgs e)
		{
			// Every area and position is derived from the current size, so the whole control must
			// be repainted.
			Invalidate();
		}

		#endregion
		#region Control overriden properties

		/// <summary>Gets the default minimum size.</summary>
		/// <value>A <see cref="Size"/> value representing the default size.</value>
		protected override Size DefaultMinimumSize
		{
			get {return new Size(10, 2);}
		}
		/// <summary>Gets the default size.</summary>
		/// <value>A <see cref="Size"/> value representing the default size.</value>
		protected override Size DefaultSize
		{
			get {return new Size(100, 20);}
		}
		#endregion
		#region Public properties

		/// <summary>Gets or sets the color range definitions.</summary>
		/// <value>The <see cref="IColorRanges" /> that are displayed by this preview.</value>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Description("Gets or sets the color range definitions.")]
		public IColorRanges ColorRanges
		{
			get {return RangeDefinitions;}
			set {RangeDefinitions = value; Invalidate();}
		}
		/// <summary>Gets or sets the width of the left color range that is used to display the color for values below the minimum value.</summary>
		/// <value>The desired width of the left color range.</value>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(12)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Behavior")]
		[Description("Gets or sets the width of the left color range that is used to display the color for values below the minimum value.")]
		[RefreshProperties(RefreshProperties.All)]
		public int GradientLeftOffset {get; set;}
		/// <summary>Gets or sets the width of the right color range that is used to display the color for values above the maximum value.</summary>
		/// <value>The desired width of the right color range.</value>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(12)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Behavior")]
		[Description("Gets or sets the width of the right color range that is used to display the color for values above the maximum value.")]
		[RefreshProperties(RefreshProperties.All)]
		public int GradientRightOffset {get; set;}

		#endregion
		#region Protected properties

		/// <summary>Gets the lower bound of the color range definitions in this preview.</summary>
		/// <value>The lowest value that any of the ranges are defined for.</value>
		protected double MinValue
		{
			// A NaN start would poison every position computation, so 0 is used instead. An empty
			// or null set also yields 0.
			get {
					if ((RangeDefinitions == null) || (RangeDefinitions.Count < 1))
					{
						return 0.0;
					}
					else if (double.IsNaN(RangeDefinitions[0].RangeStart))
					{
						return 0.0;
					}
					else
					{
						return RangeDefinitions[0].RangeStart;
					}
				}
		}
		/// <summary>Gets the upper bound of the color range definitions in this preview.</summary>
		/// <value>The highest value that any of the ranges are defined for.</value>
        protected double MaxValue
		{
			get {
					if ((RangeDefinitions == null) || (RangeDefinitions.Count < 1))
					{
						return 0.0;
					}
					else if (double.IsNaN(RangeDefinitions[RangeDefinitions.Count - 1].RangeStart))
					{
						return 0.0;
					}
					else
					{
						return RangeDefinitions[RangeDefinitions.Count - 1].RangeStart;
					}
				}
		}
		/// <summary>Gets the width of the area for drawing the color ranges.</summary>
		/// <value>The width in pixels that the color ranges are drawn in.</value>
		protected int GradientWidth
		{
			// This is the pixel width left between the two end bands. With the default width 100
			// and offsets 12 it is 76.
			get	{return RangeAreaWidth - GradientLeftOffset - GradientRightOffset;}
		}

		#endregion
	}

	/// <summary>
	/// Defines a control that displays a preview of a color range definition with an axis having tick marks and labels for each color range definition.
	/// </summary>
	public class IPEColorRangePreviewWithAxis : IPEColorRangePreview
	{
		/// <summary>
		/// Variable that contains the number of pixels between the color range definition area and the graphical representation of the axis line.
		/// </summary>
		private const int AxisOffset = 1;
		/// <summary>
		/// Variable that contains the length of the tick marks in pixels.
		/// </summary>
		private const int TickLength = 3;
		/// <summary>
		/// Variable that contains the number of pixels between the tick marks and the labels drawn.
		/// </summary>
		private const int TextOffset = 1;
		/// <summary>
		/// Variable that contains the minimum height of the text that is drawn under the color range definition area.
		/// </summary>
		private const int MinTextHeight = 10;
		/// <summary>
		/// Variable that contains the height of the fonts used to draw the axis labels in pixels.
		/// </summary>
		private int fontHeightPx;
		/// <summary>
		/// Variable that contains the number of pixels the axis labels are trimmed by.
		/// </summary>
		private const int LabelSpace = 6;
		/// <summary>
		/// Variable that contains the maximum number of displayed decimal digits.
		/// </summary>
		private int maxDisplayDigits;

		/// <summary>
		/// Initializes a newly created <see cref="IPEColorRangePreviewWithAxis"/> instance.
		/// </summary>
		public IPEColorRangePreviewWithAxis()
		{
			Name = "IPEColorRangePreviewWithAxis";
			MaxDisplayDigits = -1;
		}

		/// <summary>
		/// Method that calculates the actual areas in which the graphical representation of the color ranges is drawn.
		/// </summary>
		protected override void InitPaintColorRanges()
		{
			RangeAreaWidth = Width;
			Size sz = new Size(RangeAreaWidth, 2048);
			Size fontHeight = TextRenderer.MeasureText("M", Font, sz, TextFormatFlags.NoClipping | TextFormatFlags.SingleLine);
			fontHeightPx = fontHeight.Height;
			// The label row is dropped when the font height plus 4 would leave less than the base
			// minimum height (2) for the strip. With Height 20 and a 13 px font, 17 >= 18 is
			// false, so labels stay and the strip is only 3 px high. With Height 19, 17 >= 17 is
			// true, so labels are hidden and the strip gets 15 px.
			if (4 + fontHeightPx >= Height - base.DefaultMinimumSize.Height)
			{
				fontHeightPx = 0;
			}
			// The 1 and 3 are AxisOffset and TickLength written as literals, so the strip, axis
			// line, ticks and text row stack exactly to Height. Keep them in step with the
			// constants and with DefaultMinimumSize.
			RangeAreaHeight = Height - 1 - 3 - fontHeightPx;
		}
		/// <summary>
		/// Method that draws additional graphical elements.
		/// </summary>
		/// <param name="e">The picture to be modified.</param>
		protected override void CustomPaint(PaintEventArgs e)
		{
			int x0		= GradientLeftOffset;
			int x1		= RangeAreaWidth - GradientRightOffset - 1;
			int y0		= RangeAreaHeight + 1;
			e.Graphics.DrawLine(new Pen(System.Drawing.Color.Black, 1), x0, y0, x1, y0);
			double minVal	= MinValue;
			double valRange	= Math.Max(MaxValue - minVal, 0.0);
			double pixelsPerValue = (valRange > 0.0) ? GradientWidth / valRange : 0.0;

			List<int>	ticks       = new List<int>();
			List<int>	labels      = new List<int>();
			List<int>	labelWidths = new List<int>();

			if (fontHeightPx > 0)
			{
				// The first definition always gets a tick and a left-aligned label at the start of
				// the axis. Its right edge plus LabelSpace becomes the limit the next label must
				// clear.
				double		valPosition     = (RangeDefinitions[0].RangeStart - minVal) * pixelsPerValue;
				int			intValPosition  = GradientLeftOffset + (int)Math.Round(valPosition, MidpointRounding.AwayFromZero);
				ticks.Add(intValPosition);
				labels.Add(intValPosition);
				string      txt             = ValueToDisplayString(RangeDefinitions[0].RangeStart, maxDisplayDigits);
				Size        sz              = new Size(RangeAreaWidth, 2048);
				int         width           = TextRenderer.MeasureText(txt, Font, sz, TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
				int         lastLabelEnd    = intValPosition + width + LabelSpace;
				labelWidths.Add(width);

				int labelsFitwidth = 0;
				int lastLabelWidth = 0;
				// With more than one definition, the last label is reserved up front at the right
				// end. The middle labels must leave room for it.
				if (RangeDefinitions.Count > 1)
				{
					valPosition         = (RangeDefinitions[RangeDefinitions.Count - 1].RangeStart - minVal) * pixelsPerValue;
					labelsFitwidth      = GradientLeftOffset + (int)Math.Round(valPosition, MidpointRounding.AwayFromZero);
					lastLabelWidth      = TextRenderer.MeasureText(ValueToDisplayString(RangeDefinitions[RangeDefinitions.Count - 1].RangeStart, maxDisplayDigits), Font, sz, TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
				}
				for (int definitionNo = 1; definitionNo < RangeDefinitions.Count - 1; definitionNo++)
				{
					valPosition         = (RangeDefinitions[definitionNo].RangeStart - minVal) * pixelsPerValue;
					intValPosition      = GradientLeftOffset + (int)Math.Round(valPosition, MidpointRounding.AwayFromZero);
					ticks.Add(intValPosition);
					// Label must not be drawn if its center would be in the area used by label[0] or the last one
						if ((intValPosition < lastLabelEnd) || (intValPosition >= labelsFitwidth - LabelSpace))
						{
							// A -1 in labels marks a tick without text. The zero width keeps
							// labelWidths aligned by index with ticks and labels.
							labels.Add(-1);
							labelWidths.Add(0);
						}
						else
						{
							txt			= ValueToDisplayString(RangeDefinitions[definitionNo].RangeStart, maxDisplayDigits);
							sz			= new Size(RangeAreaWidth, 2048);
							width		= TextRenderer.MeasureText(txt, Font, sz, TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
							// The label is centred on its tick.
							intValPosition	-= width / 2;
							// Label must not be drawn if it would overlap the previous label or the last one
							if ((intValPosition < lastLabelEnd) || (intValPosition + width >= labelsFitwidth - LabelSpace - lastLabelWidth))
							{
								labels.Add(-1);
								labelWidths.Add(0);
							}
							else
							{
								labels.Add(intValPosition);
								lastLabelEnd		= intValPosition + width + LabelSpace;
								labelWidths.Add(width);
							}
						}
				}
				if (RangeDefinitions.Count > 1)
				{
					// The last label is right-aligned so it ends at its tick.
					labels.Add(labelsFitwidth - lastLabelWidth);
					labelWidths.Add(lastLabelWidth);
					ticks.Add(labelsFitwidth);
				}
			}
			else
			{
				// Not enough room for labels
				for (int definitionNo = 0; definitionNo < RangeDefinitions.Count; definitionNo++)
				{
					double		valPosition     = (RangeDefinitions[definitionNo].RangeStart - minVal) * pixelsPerValue;
					int			intValPosition  = GradientLeftOffset + (int)Math.Round(valPosition, MidpointRounding.AwayFromZero);
					ticks.Add(intValPosition);
					labels.Add(-1);
				}
			}
			// ticks, labels and labelWidths are indexed by definition number, so each list must
			// hold one entry per definition in that order.
			for (int definitionNo = 0; definitionNo < RangeDefinitions.Count; definitionNo++)
			{
				// Draw a tick mark
				e.Graphics.DrawLine(new Pen(System.Drawing.Color.Black, 1), ticks[definitionNo], y0, ticks[definitionNo], y0 + TickLength);
				// If it has a label, draw a label
				if (labels[definitionNo] >= 0)
				{
					int width			= labelWidths[definitionNo];
					if (width > 0)
					{
						string txt = ValueToDisplayString(RangeDefinitions[definitionNo].RangeStart, maxDisplayDigits);
						// The text rectangle is 2 px wider than the measured width, so DrawString,
						// which measures differently from TextRenderer, does not wrap or cut the
						// text.
						Rectangle rect  = new Rectangle(labels[definitionNo], y0 + TickLength + TextOffset, width + 2, fontHeightPx);
						SolidBrush drawBrush    = new SolidBrush(System.Drawing.Color.Black);
						e.Graphics.DrawString(txt, Font, drawBrush, rect);
					}
				}
			}
		}
		/// <summary>
		/// Method that converts a double value into a string to be displayed.
		/// </summary>
		/// <param name="value">The double value to be converted.</param>
		/// <param name="digits">The number of decimal digits to be displayed - must be between 0 and 9.</param>
		/// <returns>The resulting string.</returns>
		private static string ValueToDisplayString(double value, int digits)
		{
			// Negative digits mean dynamic formatting with five significant digits. Magnitudes
			// above 1e9 always use that format, whatever the digit setting, so fixed-point text
			// stays short.
			if ((digits < 0) || (Math.Abs(value) > 1e9))
			{
				return string.Format("{0:G5}", value);
			}
			else if (digits == 0)
			{
				// Zero digits shows at least one integer digit, so 0.4 is shown as "0".
				return string.Format("{0:#0}", value);
			}
			else
			{
				return string.Format("{0:F" + digits + "}", value);
			}
		}

		/// <summary>Gets the default minimum size.</summary>
		/// <value>A <see cref="Size"/> value representing the default size.</value>
		protected override Size DefaultMinimumSize
		{
			// The minimum height adds axis offset, tick length, text offset and the minimum text
			// height to the base minimum. That is 2 + 1 + 3 + 1 + 10 = 17.
			get {return new Size(base.DefaultMinimumSize.Width, base.DefaultMinimumSize.Height + 1 + 3 + 1 + MinTextHeight);}
		}
		/// <summary>Gets the default size.</summary>
		/// <value>A <see cref="Size"/> value representing the default size.</value>
		protected override Size DefaultSize
		{
			get {return new Size(100, 40);}
		}
		/// <summary>Gets or sets the maximum number of decimal digits displayed for the color range limits.</summary>
		/// <value>The desired maximum number of decimal digits - must be 0-9 or a negative value for dynamic digits.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">Any value greater 9 was assigned.</exception>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[Description("Gets or sets the maximum number of decimal digits displayed for the color range limits.")]
		[DefaultValue(-1)]
		public int MaxDisplayDigits
		{
			get {return maxDisplayDigits;}
			set
			{
				if (value > 9)
				{
					throw new ArgumentOutOfRangeException();
				}
				else
				{
					// Any negative value is stored as -1, the single marker for dynamic digits.
					// Values 0 to 9 are kept as given.
					maxDisplayDigits = (value < 0) ? -1 : value;
				}
			}
		}
	}
}
