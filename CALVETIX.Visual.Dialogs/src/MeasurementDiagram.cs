/*
 * Draws the Physical value of each LinearizationData row in a BindingSource as a curve over the
 * row index, using the axes and plot built by ScalingDiagram. The constructor hides the X tick
 * text and ticks because X is only a row number. After the rows change, DiagramDataChanged must be
 * called to rebuild the points and axis ranges; it then shows the control.
 */
using System;
using System.Windows.Forms;
using DevExpress.Skins;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.Visual.Controls;
using NPlot;

namespace CALVETIX.Visual.Dialogs
{
    public class MeasurementDiagram : ScalingDiagram
    {
        #region Felder
        private readonly BindingSource dataSource;
        /// <summary>
        /// Running extremes of the plotted Y values. They are reset to the opposite limits before
        /// each rebuild, so the first point replaces both.
        /// </summary>
        private double yMin = Double.MaxValue;
        private double yMax = Double.MinValue;
        #endregion

        #region Konstruktoren
        public MeasurementDiagram(PlotControlOnlineBase plotControl, ISkinProvider lookAndFeel, BindingSource source)
            : base(plotControl, lookAndFeel)
        {
            plot.HistoryBuffer = new HistoryBuffer(0, RingBufferType.NONE, CompressorType.NONE);
            dataSource = source;

            xAxis.Label = "";
            yAxis.Label = "";
            xAxis.HideTickText = true;
            xAxis.AutoScaleTicks = false;
            xAxis.SmallTickSize = 0;
            xAxis.LargeTickSize = 0;
        }
        #endregion

        #region Funktionen
        public void DiagramDataChanged()
        {
            yMin = double.MaxValue;
            yMax = double.MinValue;

            plot.HistoryBuffer.Clear();
            // The buffer is resized to the current row count on every rebuild, so exactly one
            // point per row fits.
            Plot.HistoryBuffer = new HistoryBuffer(dataSource.Count, RingBufferType.NONE, CompressorType.NONE);

            /* Datenpunkten ins Diagramm legen */
            for (int index = 0; index < dataSource.Count; index++)
            {
                /* Skalierungstabellen-Eintrag ins Diagramm legen */
                double x = index;
                double y = ((LinearizationData)dataSource[index]).Physical;

                Plot.AddDataPoint(x, y);
                if (yMin > y) yMin = y;
                if (yMax < y) yMax = y;
            }

            if (dataSource.Count > 1)
            {
                xAxis.WorldMin = 0;
                xAxis.WorldMax = dataSource.Count - 1;

                // Flat data would give a zero-height range. A constant 5 becomes 4.75 to 5.25 (±5
                // % of its magnitude), and a constant 0 becomes -0.1 to 0.1.
                if (yMin != yMax)
                {
                    yAxis.WorldMin = yMin;
                    yAxis.WorldMax = yMax;
                }
                else
                {
                    if (yMin != 0)
                    {
                        yAxis.WorldMin = yMin - Math.Abs(yMin) * 0.05;
                        yAxis.WorldMax = yMax + Math.Abs(yMax) * 0.05;
                    }
                    else
                    {
                        yAxis.WorldMin = -0.1;
                        yAxis.WorldMax = 0.1;
                    }
                }
            }
            else
            {
                // With zero or one row there is no X span, so a fixed 0..1 square is used.
                xAxis.WorldMin = 0;
                xAxis.WorldMax = 1;
                yAxis.WorldMin = 0;
                yAxis.WorldMax = 1;
            }

            control.Show();
        }
        #endregion

        #region Eigenschaften
        public override string PhysUnit
        {
            // Ignores the physical unit, so the base setter's Y label change and redraw never run
            // for this diagram.
            set { }
        }
        public override string Unit
        {
            set
            {
                // Stores the unit, writes it into the Y axis label and redraws.
                unit = value;
                yAxis.Label = string.Format(Properties.Resources.DIAGRAM_XAXIS_LABEL, unit);
                control.DrawAll();
            }
        }
        #endregion
    }
}
