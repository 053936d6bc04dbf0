// A plain WinForms stand-in for the NPlot plotting library and the program's online plot control
// (PlotControlOnlineBase), written from the project's callers (part 039's scaling and measurement diagrams).
// The control keeps its surfaces, axes and plots; each plot keeps its points in the program's history buffer.
// It draws the plots as plain lines over the axes' world ranges, with no ticks, legend or tracking.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CALVETIX.Shared.CompactFramework;

namespace NPlot
{
    public enum AxisType { Linear, Integer, DateTime }
    public enum TrackingAxis { Off, XAxis, Y, BothAxes }
    public enum LegendPosition { TopLeft, Right, InsideTopLeft, Floating }

    public class PlotSurface2D
    {
        public enum XAxisPosition { Top, Bottom }
        public enum YAxisPosition { Left, Right }
    }

    public class PlotSurface2DMultiAxis : PlotSurface2D
    {
        /// <summary>
        /// Stored but never applied, so OnPaint draws with the Graphics default, while NPlot sets
        /// this mode on the Graphics before drawing.
        /// </summary>
        public SmoothingMode SmoothingMode { get; set; }
    }

    /// <summary>
    /// Only WorldMin and WorldMax affect drawing here, and the label, colour and tick settings are
    /// stored but never drawn, unlike NPlot, whose axes render them.
    /// </summary>
    public class Axis
    {
        public double WorldMin { get; set; }
        public double WorldMax { get; set; } = 1;
        public string Label { get; set; } = string.Empty;
        public bool AutoScaleTicks { get; set; }
        public bool AutoScaleText { get; set; }
        public Color AxisColor { get; set; } = Color.Black;
        public bool HideTickText { get; set; }
        public int LargeTickSize { get; set; } = 6;
        public int SmallTickSize { get; set; } = 3;
    }

    public class Plot
    {
        public Plot(string name, Axis xAxis, Axis yAxis) { Name = name; XAxis = xAxis; YAxis = yAxis; }
        public string Name { get; private set; }
        public Axis XAxis { get; private set; }
        public Axis YAxis { get; private set; }
        public Color Color { get; set; } = Color.Blue;
        public HistoryBuffer HistoryBuffer { get; set; }

        /// <summary>Adds a point to the plot's history buffer (ignored while the plot has none).</summary>
        public void AddDataPoint(double x, double y)
        {
            if (HistoryBuffer != null)
                HistoryBuffer.AddPoint(x, y);
        }
    }

    public class PlotCollection : List<Plot>
    {
        public Plot Add(string name, string description, Axis xAxis, Axis yAxis, PlotSurface2DMultiAxis surface)
        {
            Plot plot = new Plot(name, xAxis, yAxis);
            Add(plot);
            return plot;
        }
    }

    public class PlotControlOnlineBase : UserControl
    {
        public PlotControlOnlineBase() { DoubleBuffered = true; }

        public PlotCollection Plots { get; } = new PlotCollection();
        public bool HasLegend { get; set; }
        public bool HasTitle { get; set; }
        public string Title { get; set; } = string.Empty;
        public Color PlotBackColor { get; set; } = Color.White;
        public Image PlotBackImage { get; set; }
        public Color GridColor { get; set; } = Color.LightGray;
        public bool IsGridActive { get; set; }
        public bool IsDirty { get; set; }
        public bool SuspendAutoscale { get; set; }
        public bool InformationBoxVisible { get; set; }
        public string InformationTextForTooSmallDiagram { get; set; } = string.Empty;
        public TrackingAxis TrackingAxis { get; set; }
        public LegendPosition LegendPosition { get; set; }

        public PlotSurface2DMultiAxis CreatePlotSurface() { return new PlotSurface2DMultiAxis(); }
        public Axis AddXAxis(PlotSurface2DMultiAxis surface, AxisType type, PlotSurface2D.XAxisPosition position) { return new Axis(); }
        public Axis AddYAxis(PlotSurface2DMultiAxis surface, AxisType type, PlotSurface2D.YAxisPosition position) { return new Axis(); }

        /// <summary>Redraws the plots.</summary>
        public void DrawAll() { IsDirty = false; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = ClientRectangle;
            using (Brush back = new SolidBrush(PlotBackColor))
                e.Graphics.FillRectangle(back, area);
            foreach (Plot plot in Plots)
            {
                if (plot.HistoryBuffer == null || plot.HistoryBuffer.Count < 2)
                    continue;
                List<double> xs = new List<double>(), ys = new List<double>();
                plot.HistoryBuffer.RegisterRequester(this);
                plot.HistoryBuffer.GetData(this, ref xs, ref ys);
                double dx = plot.XAxis.WorldMax - plot.XAxis.WorldMin, dy = plot.YAxis.WorldMax - plot.YAxis.WorldMin;
                if (dx == 0 || dy == 0)
                    continue;
                List<PointF> points = new List<PointF>();
                for (int i = 0; i < xs.Count && i < ys.Count; i++)
                    if (!double.IsNaN(ys[i]))
                        points.Add(new PointF((float)(area.Width * (xs[i] - plot.XAxis.WorldMin) / dx), (float)(area.Height * (1 - (ys[i] - plot.YAxis.WorldMin) / dy))));
                if (points.Count > 1)
                    using (Pen pen = new Pen(plot.Color))
                        e.Graphics.DrawLines(pen, points.ToArray());
            }
        }
    }
}
