/*
 * Common base for the scaling diagrams. It builds one plot surface on the given plot control with
 * a bottom X axis and a left Y axis, plus a single plot named "Kanal" bound to them. It turns off
 * the title and legend, uses a white plot area with anti-aliasing, and applies the skin colour.
 * Subclasses assign the plot's history buffer, fill it and set axis ranges. The write-only
 * PhysUnit and Unit setters store the unit strings, rewrite the Y and X labels from resources and
 * redraw.
 */
using System.Drawing;
using DevExpress.Skins;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.Visual.Controls;
using NPlot;

namespace CALVETIX.Visual.Dialogs
{
    public class ScalingDiagram : ISkinAdaption
    {
        #region Felder
        protected PlotControlOnlineBase control;
        protected Axis xAxis;
        protected Axis yAxis;
        protected Plot plot;
        protected PlotSurface2DMultiAxis plotSurface;
        protected string physUnit = string.Empty;
        protected string unit = string.Empty;
        #endregion

        #region Konstruktoren
        public ScalingDiagram(PlotControlOnlineBase plotControl, ISkinProvider lookAndFeel)
        {
            control = plotControl;
            plotSurface = control.CreatePlotSurface();

            xAxis = control.AddXAxis(plotSurface, AxisType.Integer, PlotSurface2D.XAxisPosition.Bottom);
            xAxis.AutoScaleText = true;
            xAxis.AutoScaleTicks = true;
            xAxis.AxisColor = Color.Black;
            xAxis.Label = string.Format(Properties.Resources.DIAGRAM_XAXIS_LABEL, unit);

            yAxis = control.AddYAxis(plotSurface, AxisType.Integer, PlotSurface2D.YAxisPosition.Left);
            yAxis.AutoScaleText = true;
            yAxis.AutoScaleTicks = true;
            yAxis.AxisColor = Color.Black;
            yAxis.Label = string.Format(Properties.Resources.DIAGRAM_YAXIS_LABEL, physUnit);

            plot = control.Plots.Add("Kanal", string.Empty, xAxis, yAxis, plotSurface);
            // No buffer is set here; each derived constructor sets one sized for its own data.
            plot.HistoryBuffer = null;

            control.HasTitle = false;
            control.TrackingAxis = TrackingAxis.XAxis;

            control.PlotBackColor = Color.White;
            control.HasLegend = false;

            plotSurface.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            AdaptToSkin(CommonSkins.GetSkin(lookAndFeel));
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Write-only; derived diagrams may override it to drop or redirect the label change.
        /// </summary>
        public virtual string PhysUnit
        {
            set
            {
                physUnit = value;
                yAxis.Label = string.Format(Properties.Resources.DIAGRAM_YAXIS_LABEL, physUnit);
                control.DrawAll();
            }
        }
        public virtual string Unit
        {
            set
            {
                unit = value;
                control.DrawAll();    /* Workaround fuer NPlot-Anzeigebug */
                xAxis.Label = string.Format(Properties.Resources.DIAGRAM_XAXIS_LABEL, unit);
                control.DrawAll();
            }
        }
        public Plot Plot { get { return plot; } }

        /// <summary>
        /// Upper bound on data points; it is 0 unless a derived diagram overrides it.
        /// </summary>
        public virtual int MaxDataPointCount { get { return 0; } }
        #endregion

        #region Funktionen
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            // Only the control background follows the skin, using the skin's translation of the
            // system ControlLight colour.
            control.BackColor = currentSkin.TranslateColor(SystemColors.ControlLight);
        }
        #endregion
    }
}
