/*
 * Draws two horizontal GDI+ gauges into the rectangle given by DrawingContextData: one bar per
 * shunt-check quadrant, and a measurement area showing the offset and the available range. Each
 * method builds a world transform that maps a physical value to an x pixel, so fills and lines are
 * drawn directly in physical units. Pens are 1/scale wide so they stay one pixel wide on screen.
 * Label anchors are collected as world points and converted to device pixels with TransformPoints;
 * the transform and clip are then reset before text is drawn. All drawing runs inside a
 * GraphicsStateContext scope.
 */
using System.Drawing.Drawing2D;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Visual.Types;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Extension methods to draw shunt check result.
    /// </summary>
    public static class DmsSettingsShuntcheckVisualExtensions
    {
        /// <summary>
        /// Left margin in pixels before the range minimum. The scale uses width minus 20, which
        /// leaves this padding on both sides.
        /// </summary>
        private const Int32 DrawingAreaPadding = 10;
        /// <summary>
        /// Draw result.
        /// </summary>
        public static void DrawShuntCheckResult(this IShuntCheckChannel obj, IShuntCheckMeasurementResult shuntCheckResult, DrawingContextData data, bool drawNumbers)
        {
            // Get basic data.
            var boundingRectangle = data.BoundingRectangle;
            var g = data.Context;
            // The area is inset 4 pixels top and bottom. Quadrants share its height by integer
            // division, so a bounding height of 100 with 4 quadrants gives 92 / 4 = 23 each, and
            // zero quadrants throws DivideByZeroException.
            var drawingArea = new Rectangle(boundingRectangle.X, boundingRectangle.Y + 4, boundingRectangle.Width, boundingRectangle.Height - 8);
            var nbQuadrants = obj.NbQuadrants();
            var quadrantHeight = drawingArea.Height / nbQuadrants;

            // Holds one point per quadrant label plus six for the verticals. Entry nbQuadrants + i
            // corresponds to verticals[i].
            var points = new PointF[nbQuadrants + 6];
            var verticals = new float[6];

            using (new GraphicsStateContext(g))
            {
                var minPhysicalRange = (float)obj.SensorRangeMinValue;
                var maxPhysicalRange = (float)obj.SensorRangeMaxValue;
                var physicalRange = maxPhysicalRange - minPhysicalRange;
                var physOffset = 0f;
                var theoOffset = 0f;

                if (shuntCheckResult.Offset.HasValue)
                {
                    physOffset = (float)shuntCheckResult.Offset.Value;
                    // theoOffset is the measured offset minus the physical value of sensor-range
                    // zero. It shifts the tolerance limits so they sit around the measured zero
                    // rather than the theoretical one.
                    theoOffset = (float)(physOffset - obj.ConvertSensorRangeToPhysicalUnit(0));
                }

                // This is float division, so a zero range gives infinity here rather than an
                // exception; the check below returns before anything is drawn.
                var horizontalMultFactor = (boundingRectangle.Width - 20) / physicalRange;
                var vividPen = new Pen(data.MeasurementLineColor, 1 / horizontalMultFactor);

                var dotTop = new List<float>();

                if (physicalRange == 0)
                {
                    return;
                }

                // Draw bars
                g.SetClip(boundingRectangle);
                g.TranslateTransform(boundingRectangle.X + DrawingAreaPadding, boundingRectangle.Y + 4);
                g.ScaleTransform(horizontalMultFactor, 1f);
                // The transforms apply in reverse order, so a physical x lands at device X + 10 +
                // (x − min) × scale. The minimum therefore sits at the left padding and the
                // maximum at X + width − 10.
                g.TranslateTransform(-minPhysicalRange, 0f);

                // Tolerance
                var lowerToleranceFactor = 1f - (float)obj.Tolerance * 0.01f;
                // Tolerance is a percentage: 5 gives factors 0.95 and 1.05.
                var upperToleranceFactor = 1f + (float)obj.Tolerance * 0.01f;

                // This is the expected shunt value of quadrant 0 in physical units, measured from
                // the physical value of zero, and it sets the offset ± marks in verticals. The
                // explicit cast throws InvalidCastException if the channel does not implement
                // IDMSChannelSettings.
                var toleranceInSensorRange = (float)(obj.ConvertSensorRangeToPhysicalUnit(((IDMSChannelSettings)obj).GetExpectedShuntCheckValue(0)) -
                                             obj.ConvertSensorRangeToPhysicalUnit(0d));

                // Determine limits and tolerance.
                bool[] quadrantOutOfRange, quadrantHasError;
                // Both arrays are indexed per quadrant. When choosing the brush below, out of
                // range takes precedence over error.
                obj.EvaluateShuntCheckResult(shuntCheckResult, out quadrantOutOfRange, out quadrantHasError);

                for (var i = 0; i < nbQuadrants; i++)
                {
                    // A quadrant without a value gets no bar, and its point stays at world (0,0),
                    // so its number is still drawn at the transformed origin.
                    if (shuntCheckResult.Quandrant[i].HasValue)
                    {
                        var val = (float)shuntCheckResult.Quandrant[i].Value;
                        var expectedShuntCheckValue = (float)obj.GetExpectedShuntCheckValue(i);

                        var valueMin = expectedShuntCheckValue > 0 ? expectedShuntCheckValue * lowerToleranceFactor : expectedShuntCheckValue * upperToleranceFactor;
                        // For a negative expected value, the upper factor gives the smaller
                        // number, so the factors swap. Expected 100 at 5% gives 95..105, and
                        // expected −100 gives −105..−95.
                        var valueMax = expectedShuntCheckValue > 0 ? expectedShuntCheckValue * upperToleranceFactor : expectedShuntCheckValue * lowerToleranceFactor;

                        valueMin = (float)obj.ConvertSensorRangeToPhysicalUnit(valueMin) + theoOffset;
                        valueMax = (float)obj.ConvertSensorRangeToPhysicalUnit(valueMax) + theoOffset;

                        var brushColor = data.ValidQuadrantBrush;

                        if (quadrantOutOfRange[i]) brushColor = data.OutOfRangeQuadrantBrush;
                        else if (quadrantHasError[i]) brushColor = data.InvalidQuadrantBrush;

                        // This calls GraphicsDrawingExtensions.DefineBrush, not the private
                        // DefineBrush below, which takes its arguments in the other order.
                        var brush = GraphicsDrawingExtensions.DefineBrush(new Rectangle(0, i * quadrantHeight, DrawingAreaPadding, quadrantHeight), brushColor);

                        RectangleF bar;
                        // Bars grow from the measured offset toward the value so the width stays
                        // non-negative. For example, offset 2 and value −3 give x −3 and width 5.
                        if (val < physOffset)
                            bar = new RectangleF(val, i * quadrantHeight, -val + physOffset, quadrantHeight);
                        else
                            bar = new RectangleF(physOffset, i * quadrantHeight, val - physOffset, quadrantHeight);

                        g.FillRectangle(brush, bar);

                        // Only the first two quadrants add dotted tolerance limits; later
                        // quadrants draw a bar only.
                        if (i < 2)
                        {
                            dotTop.Add(valueMin);
                            dotTop.Add(valueMax);
                        }

                        // The label anchor is the bar's horizontal centre at its top edge.
                        points[i].X = bar.X + bar.Width / 2;
                        points[i].Y = bar.Y;
                    }
                }

                vividPen.DashStyle = DashStyle.Dot;
                foreach (var position in dotTop)
                {
                    // Each tolerance limit gets a dotted line spanning the whole drawing height.
                    g.DrawLine(vividPen, position, 0, position, drawingArea.Height);
                }

                vividPen.DashStyle = DashStyle.Solid;
                // Solid lines mark both range ends and the measured offset.
                g.DrawLine(vividPen, minPhysicalRange, 0, minPhysicalRange, drawingArea.Height);
                g.DrawLine(vividPen, maxPhysicalRange, 0, maxPhysicalRange, drawingArea.Height);
                g.DrawLine(vividPen, physOffset, 0, physOffset, drawingArea.Height);

                // Zero line.
                vividPen.Color = Color.DarkRed;
                // The pen is recoloured, so this last line marks physical zero in dark red.
                g.DrawLine(vividPen, 0, 0, 0, drawingArea.Height);

                // Prepare text.
                verticals[0] = minPhysicalRange;
                verticals[1] = maxPhysicalRange;
                verticals[2] = (minPhysicalRange + maxPhysicalRange) / 2;
                verticals[3] = physOffset;
                verticals[4] = physOffset + toleranceInSensorRange;
                verticals[5] = physOffset - toleranceInSensorRange;

                // The range ends and midpoint are anchored at the top edge, and the offset marks
                // at the bottom of the last quadrant. Only the first three verticals receive text
                // below.
                for (var i = 0; i < 3; ++i)
                {
                    points[nbQuadrants + i].X = verticals[i];
                    points[nbQuadrants + i].Y = 0;
                }

                for (var i = 3; i < 6; ++i)
                {
                    points[nbQuadrants + i].X = verticals[i];
                    points[nbQuadrants + i].Y = nbQuadrants * quadrantHeight;
                }

                if (drawNumbers)
                {
                    // Get displayed coordinate out of transformation defined above.
                    g.TransformPoints(
                        destSpace: CoordinateSpace.Device,
                        srcSpace: CoordinateSpace.World,
                        pts: points);

                    // Resetting after the conversion draws text in plain device pixels, so it is
                    // not stretched by the horizontal scale.
                    g.ResetTransform();
                    g.ResetClip();

                    for (var i = 1; i <= nbQuadrants; ++i)
                    {
                        // Quadrant labels are numbered from 1, so points[i − 1] carries the number
                        // i.
                        g.DrawTextCentered(data.TextFont, data.TextBrush, points[i - 1], i.ToString(), quadrantHeight);
                    }

                    for (var i = 0; i < 3; ++i)
                    {
                        var outValue = obj.FormatPhysicalValue(verticals[i]);
                        g.DrawTextAbove(data.TextFont, data.TextBrush, points[nbQuadrants + i], outValue);
                    }
                }
            }
        }

        private static LinearGradientBrush DefineBrush(Color brushColor, Rectangle rect)
        {
            // The gradient is white at the top and bottom edges of rect with full colour in the
            // middle, through the blend positions 0, 0.5 and 1.
            var brush = new LinearGradientBrush(rect, Color.White, brushColor, LinearGradientMode.Vertical);
            brush.InterpolationColors = new ColorBlend
            {
                Colors = new[] { Color.White, brushColor, Color.White },
                Positions = new[] { 0f, 0.5f, 1f }
            };

            return brush;
        }

        /// <summary>
        /// Draws the measurement area display.
        /// </summary>
        public static void DrawMeasurementArea(this IOffsetAdjustChannel channel, DrawingContextData data, bool drawNumber)
        {
            // Get basic data.
            var boundingRectangle = data.BoundingRectangle;
            var g = data.Context;
            var font = data.TextFont;
            var brush = data.TextBrush;
            var drawingArea = new Rectangle(boundingRectangle.X, boundingRectangle.Y + 4, boundingRectangle.Width, boundingRectangle.Height - 8);

            var available = DefineBrush(Color.LimeGreen, drawingArea);
            var outOfRange = DefineBrush(Color.Red, drawingArea);

            using (new GraphicsStateContext(g))
            {
                float minPhysicalRange, maxPhysicalRange;
                float minAvailablePhysicalRange, maxAvailablePhysicalRange, offsetValue;

                // For a reversed range, bounds and offset are all negated so the axis still
                // grows left to right; labels negate back.
                var negative = channel.PhysMin > channel.PhysMax;
                // For example, PhysMin 10 and PhysMax −10 become −10 and 10, giving a range of 20
                // that still runs left to right.
                if (negative)
                {
                    minPhysicalRange = -(float)channel.PhysMin;
                    maxPhysicalRange = -(float)channel.PhysMax;
                    minAvailablePhysicalRange = -(float)channel.AvailablePhysRangeMin;
                    maxAvailablePhysicalRange = -(float)channel.AvailablePhysRangeMax;
                    offsetValue = -(float)channel.Offset;
                }
                else
                {
                    minPhysicalRange = (float)channel.PhysMin;
                    maxPhysicalRange = (float)channel.PhysMax;
                    minAvailablePhysicalRange = (float)channel.AvailablePhysRangeMin;
                    maxAvailablePhysicalRange = (float)channel.AvailablePhysRangeMax;
                    offsetValue = (float)channel.Offset;
                }

                var physicalRange = maxPhysicalRange - minPhysicalRange;
                var physicalAvailableRange = maxAvailablePhysicalRange - minAvailablePhysicalRange;

                var horizontalMultFactor = (boundingRectangle.Width - 20) / physicalRange;
                // After the flip, the range is positive unless both bounds are equal, and that
                // case returns here.
                if (physicalRange == 0)
                {
                    return;
                }

                g.SetClip(boundingRectangle);
                // Unlike the shunt gauge, the transform has no 4-pixel shift; the fills below add
                // y 4 themselves.
                g.TranslateTransform(boundingRectangle.X + DrawingAreaPadding, boundingRectangle.Y);
                g.ScaleTransform(horizontalMultFactor, 1f);
                g.TranslateTransform(-minPhysicalRange, 0f);

                // The red fill covers the full range first, and the green available band is
                // painted over it, so red remains only outside the available part.
                g.FillRectangle(outOfRange, minPhysicalRange, 4f, physicalRange, drawingArea.Height);
                g.FillRectangle(available, minAvailablePhysicalRange, 4f, physicalAvailableRange, drawingArea.Height);

                var vividPen = new Pen(Color.Black, 1 / horizontalMultFactor);
                // The offset line is slightly shorter than the available-range lines, which reach
                // nearly the full bounding height.
                g.DrawLine(vividPen, offsetValue, 5, offsetValue, boundingRectangle.Height - 7);
                g.DrawLine(vividPen, minAvailablePhysicalRange, 1, minAvailablePhysicalRange, boundingRectangle.Height - 2);
                g.DrawLine(vividPen, maxAvailablePhysicalRange, 1, maxAvailablePhysicalRange, boundingRectangle.Height - 2);

                if (drawNumber)
                {
                    // Indices 0–2 are labelled under the gauge and 3–5 above it, matching the
                    // calls below.
                    var points = new[]
                    {
                        new PointF(offsetValue, boundingRectangle.Height),
                        new PointF(minAvailablePhysicalRange, boundingRectangle.Height),
                        new PointF(maxAvailablePhysicalRange, boundingRectangle.Height),
                        new PointF(minPhysicalRange, 0f),
                        new PointF(maxPhysicalRange, 0f),
                        new PointF(0f, 0f)
                    };

                    // Get displayed coordinate out of transformation defined above.
                    g.TransformPoints(
                        destSpace: CoordinateSpace.Device,
                        srcSpace: CoordinateSpace.World,
                        pts: points);

                    g.ResetTransform();
                    g.ResetClip();

                    // The offset position is always labelled "0", whatever its value; the true
                    // physical zero at index 5 also gets "0", placed above.
                    g.DrawTextUnder(font, brush, points[0], "0");

                    // Values are negated back for reversed ranges so labels show the channel's own
                    // signs. float.ToString uses the current culture's number format.
                    var outValue = (negative ? -minAvailablePhysicalRange : minAvailablePhysicalRange).ToString();
                    g.DrawTextUnder(font, brush, points[1], outValue);
                    outValue = (negative ? -maxAvailablePhysicalRange : maxAvailablePhysicalRange).ToString();
                    g.DrawTextUnder(font, brush, points[2], outValue);

                    outValue = (negative ? -minPhysicalRange : minPhysicalRange).ToString();
                    g.DrawTextAbove(font, brush, points[3], outValue);
                    outValue = (negative ? -maxPhysicalRange : maxPhysicalRange).ToString();
                    g.DrawTextAbove(font, brush, points[4], outValue);
                    g.DrawTextAbove(font, brush, points[5], "0");
                }
            }
        }
    }
}
