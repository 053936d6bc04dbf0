/*
 * Plots a user-entered linearization table (sensor value X to physical value Y) from a
 * BindingSource and extends it to a sensor range set through MinX and MaxX. It also reports
 * whether the Y values are strictly monotonic and whether any row failed to enter the sampling
 * point list. Every row change and every sensor bound change goes through DiagramDataChanged. That
 * method refills samplingPointData and rebuilds the curve with flat extension points at the sensor
 * bounds. It then computes the axis ranges and adds green vertical limit lines where the table
 * reaches past the sensor range. The fields xMin, xMax, yMin, yMax and strictlyMonotonic are
 * rewritten on each rebuild.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.Visual.Controls;
using NPlot;

namespace CALVETIX.Visual.Dialogs
{
    public class ScalingLinearizationDiagram : ScalingDiagram
    {
        #region Konstanten
        /// <summary>
        /// Equals int.MaxValue, so AddData in practice never refuses a row.
        /// </summary>
        public const int MaxPolynomData = 2147483647;
        #endregion

        #region Felder
        private readonly BindingSource dataSource;
        private readonly SamplingPointList samplingPointData = new SamplingPointList();
        /// <summary>
        /// Sensor range bounds set through MinX/MaxX. Their opposite-extreme defaults are finite,
        /// so DiagramDataChanged proceeds even before they are set.
        /// </summary>
        private double sensorMin = Double.MaxValue;
        private double sensorMax = Double.MinValue;
        private double xMin = Double.MaxValue;
        private double xMax = Double.MinValue;
        /// <summary>
        /// NaN means no valid Y has been seen yet; the first valid Y replaces both.
        /// </summary>
        private double yMin = Double.NaN;
        private double yMax = Double.NaN;
        private bool strictlyMonotonic = true;
        private bool duplicateSensorValue;
        private readonly Plot minLimitPlot;
        private readonly Plot maxLimitPlot;
        #endregion

        #region Konstruktoren
        public ScalingLinearizationDiagram(PlotControlOnlineBase plotControl, ISkinProvider lookAndFeel, BindingSource source)
            : base(plotControl, lookAndFeel)
        {
            plot.HistoryBuffer = new HistoryBuffer(0, RingBufferType.NONE, CompressorType.NONE);
            dataSource = source;

            // Extra plots on the same axes that draw vertical marks at sensorMin and sensorMax.
            // Both start with empty buffers, so nothing shows until the table extends past a
            // bound.
            minLimitPlot = control.Plots.Add("MinLimit", string.Empty, xAxis, yAxis, plotSurface);
            maxLimitPlot = control.Plots.Add("MaxLimit", string.Empty, xAxis, yAxis, plotSurface);
            minLimitPlot.Color = Color.LightGreen;
            maxLimitPlot.Color = Color.LightGreen;

            minLimitPlot.HistoryBuffer = new HistoryBuffer(0, RingBufferType.NONE, CompressorType.NONE);
            maxLimitPlot.HistoryBuffer = new HistoryBuffer(0, RingBufferType.NONE, CompressorType.NONE);
        }
        #endregion

        #region Eigenschaften
        public override int MaxDataPointCount { get { return MaxPolynomData; } }
        #endregion

        #region Funktionen
        private void CalculateWorldLimitCoordinates()
        {
            // A single X value gets a ±5 % range, or -0.1..0.1 at zero. The untouched sentinels
            // MaxValue and MinValue fall back to -1 and 1.
            if (xMin == xMax)
            {
                xAxis.WorldMin = xMin != 0 ? xMin * 0.95 : -0.1;
                xAxis.WorldMax = xMin != 0 ? xMin * 1.05 : 0.1;
            }
            else
            {
                xAxis.WorldMin = (xMin == Double.MaxValue) ? -1 : xMin;
                xAxis.WorldMax = (xMax == Double.MinValue) ? 1 : xMax;
            }

            if (samplingPointData.Count > 0)
            {
                // The Y range gets 1 % of the span as a margin on each side: yMin 2 and yMax 12
                // give 1.9 to 12.1. A constant 4 gives 3.8 to 4.2, and infinite or all-NaN values
                // fall back to -1..1.
                if (Double.IsInfinity(yMin) || Double.IsInfinity(yMax) || (Double.IsNaN(yMin) && Double.IsNaN(yMax)))
                {
                    yAxis.WorldMin = -1;
                    yAxis.WorldMax = 1;
                }
                else if (yMin != yMax)
                {
                    double offset = (yMax - yMin) * 0.01;
                    yAxis.WorldMin = yMin - offset;
                    yAxis.WorldMax = yMax + offset;
                }
                else if (yMin != 0)
                {
                    yAxis.WorldMin = yMin - Math.Abs(yMin) * 0.05;
                    yAxis.WorldMax = yMax + Math.Abs(yMax) * 0.05;
                }
                else
                {
                    yAxis.WorldMin = -1;
                    yAxis.WorldMax = 1;
                }
            }
            else
            {
                yAxis.WorldMin = -1;
                yAxis.WorldMax = 1;
            }
        }
        private bool FillSamplingPointList()
        {
            // success stays true only if every AddSamplingPoint call returns true; a false result
            // from any row makes the whole fill report failure.
            samplingPointData.Clear();
            bool success = true;

            for (int index = 0; index < dataSource.Count; index++)
                success &= samplingPointData.AddSamplingPoint(((LinearizationData)dataSource[index]).Sensor, ((LinearizationData)dataSource[index]).Physical);

            return success;
        }

        /// <summary>
        /// Fügt vom Anwender spezifizierte Datenpunkte ins Diagramm. 
        /// Berechnet auch die Hilfswerte zur Überprüfung der strengen Monotonie.
        /// </summary>
        private void AddDataPointsToDiagram()
        {
            // first records the direction: it is true if the second valid Y is above the first.
            // True demands that each later Y exceed the running maximum, and false demands that
            // each later Y fall below the running minimum. For 1, 3, 2 the value 2 is not above
            // the maximum 3, so the table is not strictly monotonic.
            bool first = false;
            bool fistValue = false;

            for (int index = 0; index < samplingPointData.Count; index++)
            {
                /* Skalierungstabellen-Eintrag ins Diagramm legen */
                double x = samplingPointData[index].X;

                // Hier können Zahlenwerte übergeben werden, die außerhalb des darstellbaren Zahlenbereiches
                // von float oder double liegen -> Fehler in NPlot auf oberster Ebene -> abfangen
                double y = samplingPointData[index].Y;
                // Zum Skalieren: Nur Double-Werte zulassen ohne INF/NAN: 
                if (Double.IsInfinity(y)) y = Double.NaN;

                if (!double.IsNaN(y))
                {
                    if (!Double.IsNaN(yMin)) /* Monotonie ist nur für gültige Y-Werte verlangt */
                    {
                        if (!fistValue)
                        {
                            if (y > yMin) first = true;
                        }

                        // A value equal to the running minimum breaks monotony in either
                        // direction.
                        if (y == yMin) strictlyMonotonic = false;
                        else if (first && y <= yMax) strictlyMonotonic = false;
                        else if (!first && y >= yMin) strictlyMonotonic = false;

                        fistValue = true;
                    }

                    // Extremes are updated after the monotony test, so each Y is compared only
                    // with the values before it; the first valid Y seeds both extremes.
                    if (Double.IsNaN(yMin)) yMin = y;
                    if (Double.IsNaN(yMax)) yMax = y;
                    if (yMin > y) yMin = y;
                    if (yMax < y) yMax = y;
                }

                // NaN points are still added, so the X extremes and the buffer count include them
                // while the Y extremes do not.
                Plot.AddDataPoint(x, y);
                if (xMin > x) xMin = x;
                if (xMax < x) xMax = x;
            }
        }
        public void DiagramDataChanged()
        {
            // Monotony is reset here; AddDataPointsToDiagram can only clear it.
            strictlyMonotonic = true;
            plot.HistoryBuffer.Clear();

            minLimitPlot.HistoryBuffer.Clear();
            maxLimitPlot.HistoryBuffer.Clear();

            /* hemm - dann gibt sowas auch nicht auszugeben... aber so kann man auch ohne Skalieraufgabe drauflosmalen */
            if (Double.IsNaN(sensorMin) || Double.IsNaN(sensorMax) || 
                Double.IsInfinity(sensorMin) || Double.IsInfinity(sensorMax))
            {
                // A non-finite sensor bound skips the rebuild. The curve and limit buffers are
                // left empty, and both axes show -1..1.
                duplicateSensorValue = false;

                xAxis.WorldMin = -1;
                xAxis.WorldMax = 1;
                yAxis.WorldMin = -1;
                yAxis.WorldMax = 1;

                control.Show();

                return;
            }

            // X extremes start at the sensor bounds and are only widened by table points. So MinX
            // and MaxX return the wider of the two, while their setters write only the sensor
            // bounds.
            xMin = sensorMin;
            xMax = sensorMax;
            yMin = Double.NaN;
            yMax = Double.NaN;

            duplicateSensorValue = !FillSamplingPointList();

            /* Limits-Daten als Zusatzeinträge vorhalten */
            double xRealMin = 0;
            double yRealMin = 0;
            double xRealMax = 0;
            double yRealMax = 0;
            int elementCount = 0;

            if (samplingPointData.Count > 0)
            {
                xRealMin = samplingPointData[0].X;
                yRealMin = samplingPointData[0].Y;
                xRealMax = samplingPointData[samplingPointData.Count - 1].X;
                yRealMax = samplingPointData[samplingPointData.Count - 1].Y;

                // Adds one extra slot for each side where the table ends inside the sensor range;
                // for example, sensor 0..10 with table X 2..8 needs two.
                if (xRealMin > sensorMin) elementCount++;
                if (xRealMax < sensorMax) elementCount++;
            }

            /* Daten */
            Plot.HistoryBuffer = new HistoryBuffer(samplingPointData.Count + elementCount, RingBufferType.NONE, CompressorType.NONE);

            /* min */
            if (samplingPointData.Count > 0 && xRealMin > sensorMin)
            {
                // Flat extension: the first table Y is repeated at sensorMin, with infinity
                // replaced by NaN as for table points.
                Plot.AddDataPoint(sensorMin, Double.IsInfinity(yRealMin) ? Double.NaN : yRealMin);
            }

            AddDataPointsToDiagram();

            /* max */
            if (samplingPointData.Count > 0 && xRealMax < sensorMax)
            {
                Plot.AddDataPoint(sensorMax, Double.IsInfinity(yRealMax) ? Double.NaN : yRealMax);
            }

            // Must run before the limit lines are added, because they span the Y range computed
            // here.
            CalculateWorldLimitCoordinates();

            /* Limits-Daten */
            if (samplingPointData.Count > 0)
            {
                // Where the table reaches below sensorMin, a two-point vertical line marks the
                // bound across the full Y range.
                if (xRealMin < sensorMin)
                {
                    minLimitPlot.HistoryBuffer = new HistoryBuffer(2, RingBufferType.NONE, CompressorType.NONE);
                    minLimitPlot.AddDataPoint(sensorMin, yAxis.WorldMin);
                    minLimitPlot.AddDataPoint(sensorMin, yAxis.WorldMax);
                }
                if (xRealMax > sensorMax)
                {
                    maxLimitPlot.HistoryBuffer = new HistoryBuffer(2, RingBufferType.NONE, CompressorType.NONE);
                    maxLimitPlot.AddDataPoint(sensorMax, yAxis.WorldMin);
                    maxLimitPlot.AddDataPoint(sensorMax, yAxis.WorldMax);
                }
            }

            control.Show();
        }
        public void AddData(double x, double y)
        {
            // Adding a row immediately rebuilds the diagram.
            if (dataSource.Count < MaxDataPointCount)
            {
                dataSource.Add(new LinearizationData(x, y));
                DiagramDataChanged();
            }
        }
        public void DeleteEntry(int index)
        {
            // Indexes past the end are ignored.
            if (dataSource.Count > index)
            {
                dataSource.RemoveAt(index);
                DiagramDataChanged();
            }
        }
        /// <summary>
        /// Removes rows one by one; this method itself does not call DiagramDataChanged.
        /// </summary>
        public void Clear()
        {
            while (dataSource.Count > 0) dataSource.RemoveAt(0);
        }
        #endregion

        #region Eigenschaften
        public int Count { get { return dataSource.Count; } }
        public LinearizationData this[int index] { get { return (LinearizationData)dataSource[index]; } }
        public double MaxX
        {
            get { return xMax; }
            set
            {
                sensorMax = value;
                DiagramDataChanged();
            }
        }
        public double MinX
        {
            get { return xMin; }
            set
            {
                sensorMin = value;
                DiagramDataChanged();
            }
        }
        public double MaxY { get { return yMax; } }
        public double MinY { get { return yMin; } }
        public bool StrictlyMonotonic { get { return strictlyMonotonic; } }
        public bool DuplicateSensorValue { get { return duplicateSensorValue; } }

        /// <summary>
        /// Berechnet lineare Darstellung zwischen den erfassten Werten - dient für Untersuchung ob das Diagramm "gültig" (monoton steigend) ist.
        /// </summary>
        public double InterpolatedValue(double x)
        {
            // Delegates to samplingPointData, which holds the rows from the last rebuild.
            return samplingPointData.InterpolatedValue(x);
        }
        #endregion
    }
}
