/*
 * Edits polynomial coefficients as named rows in a BindingSource and plots the resulting
 * polynomial over the X range set through XMin and XMax. SetPolynomCoefficients replaces all rows.
 * PolynomDataChanged must be called afterwards, and also after changing XMin or XMax, whose
 * setters do not redraw. It evaluates 101 evenly spaced points, fits the axes and decides whether
 * the curve is strictly monotonic. YMin, YMax and StrictlyMonotonic reflect the last
 * PolynomDataChanged call.
 */
using System;
using System.Windows.Forms;
using DevExpress.Skins;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.Visual.Controls;
using NPlot;

namespace CALVETIX.Visual.Dialogs
{
    public class ScalingPolynomDiagram : ScalingDiagram
    {
        #region Konstanten
        /// <summary>
        /// Number of intervals the X range is split into, so 101 points are drawn.
        /// </summary>
        private const int MaxDrawData = 100;
        public const int MaxPolynomData = 9;
        #endregion

        #region Felder
        private readonly BindingSource dataSource;
        /// <summary>
        /// These default to 0, so PolynomDataChanged only plots once XMax exceeds XMin.
        /// </summary>
        private double xMin;
        private double xMax;
        private double yMin = Double.MaxValue;
        private double yMax = Double.MinValue;
        private bool strictlyMonotonic = true;
        #endregion

        #region Konstruktoren
        public ScalingPolynomDiagram(PlotControlOnlineBase plotControl, ISkinProvider lookAndFeel, BindingSource source)
            : base(plotControl, lookAndFeel)
        {
            plot.HistoryBuffer = new HistoryBuffer(0, RingBufferType.NONE, CompressorType.NONE);
            dataSource = source;

            double[] coefficients = new double[MaxPolynomData];
            // Starts with nine zero coefficients, giving rows a0 through a8 * X^8.
            SetPolynomCoefficients(coefficients);
        }
        #endregion

        #region Funktionen
        public void SetPolynomCoefficients(double[] data)
        {
            dataSource.Clear();

            // Null or empty input is replaced by MaxPolynomData zeros; longer arrays are kept at
            // full length.
            if (data == null || data.Length < 1)
            {
                data = new double[MaxPolynomData];
                for (int index = 0; index < MaxPolynomData; index++) data[index] = 0;
            }

            for (int index = 0; index < data.Length; index++)
            {
                // Row names show the term: a0, a1 * X, a2 * X², a3 * X³, then a4 * X^4 and onward.
                string name = "a" + index.ToString();
                if (index == 1)
                {
                    name += " * X";
                }
                else if (index > 1)
                {
                    name += " * X";
                    if (index == 2)
                    {
                        name += "²";
                    }
                    else if (index == 3)
                    {
                        name += "³";
                    }
                    else if (index < 10)
                    {
                        name += "^" + index.ToString();
                    }
                    else
                    {
                        name += "^" + index.ToString();
                    }
                }
                dataSource.Add(new PolynomData(name, data[index]));
            }
        }
        #endregion

        #region Eigenschaften
        public override int MaxDataPointCount { get { return MaxPolynomData; } }
        public void PolynomDataChanged()
        {
            plot.HistoryBuffer.Clear();
            bool first = false;

            strictlyMonotonic = true;

            /* hemm - dann gibt sowas auch nicht auszugeben... aber so kann man auch ohne Polynomaufgabe drauflosmalen */
            if (Double.IsNaN(xMin) || Double.IsNaN(xMax) || xMin >= xMax)
            {
                xAxis.WorldMin = -1;
                xAxis.WorldMax = 1;
                yAxis.WorldMin = -1;
                yAxis.WorldMax = 1;
                yMin = Double.NaN;
                yMax = Double.NaN;

                control.Show();

                return;
            }

            yMin = Double.MaxValue;
            yMax = Double.MinValue;

            Plot.HistoryBuffer = new HistoryBuffer(MaxDrawData + 1, RingBufferType.NONE, CompressorType.NONE);

            /* Polynom berechnen: Bereich durch die Anzahl der Zwischenwerte teilen */
            double xPointWidth = (xMax - xMin) / MaxDrawData;
            // The step is the range divided by MaxDrawData: 0..10 gives 0.1, and the 101 points
            // run from 0 up to about 10.
            double x = xMin;

            /* Datenpunkten ins Diagramm legen */
            for (int index = 0; index <= MaxDrawData; index++)
            {
                double y = 0;

                /* Polynomaufgabe -> Kalkulation der einzelnen Datenpunkte */
                for (int dataIndex = 0; dataIndex < dataSource.Count; dataIndex++)
                {
                    // Each row's coefficient multiplies x raised to its row index. With rows 1, 2,
                    // 3 and x = 2, the sum is 1 + 2·2 + 3·4 = 17.
                    if (dataIndex > 1)
                        y += ((PolynomData)dataSource[dataIndex]).Coefficient * Math.Pow(x, dataIndex);
                    else if (dataIndex > 0)
                        y += ((PolynomData)dataSource[dataIndex]).Coefficient * x;
                    else
                        y += ((PolynomData)dataSource[dataIndex]).Coefficient;
                }

                // Point 0 only seeds the extremes, and point 1 sets the direction by comparing
                // with point 0. Later points must exceed the running maximum when rising, or fall
                // below the running minimum when falling.
                if (index > 0)
                {
                    if (index == 1)
                    {
                        if (y > yMin) first = true;
                    }

                    if (y == yMin) strictlyMonotonic = false;
                    else if (first && y <= yMax) strictlyMonotonic = false;
                    else if (!first && y >= yMin) strictlyMonotonic = false;
                }

                Plot.AddDataPoint(x, y);
                // Extremes are updated after the test, so each point is compared only with earlier
                // ones.
                if (yMin > y) yMin = y;
                if (yMax < y) yMax = y;
                x += xPointWidth;
            }

            xAxis.WorldMin = xMin;
            xAxis.WorldMax = xMax;

            if (yMin < yMax)
            {
                yAxis.WorldMin = yMin;
                yAxis.WorldMax = yMax;
            }
            else
            {
                // For a flat curve, a constant 2 gives 1.9 to 2.1 and zero gives -1..1.
                if (yMin != 0)
                {
                    yAxis.WorldMin = 0.95 * yMin;
                    yAxis.WorldMax = 1.05 * yMin;
                }
                else
                {
                    yAxis.WorldMin = -1;
                    yAxis.WorldMax = 1;
                }
            }

            control.Show();
        }
        public double XMin
        {
            get { return xMin; }
            // Plain storage; no redraw happens until PolynomDataChanged.
            set { xMin = value; }
        }
        public double XMax
        {
            get { return xMax; }
            set { xMax = value; }
        }
        public double YMin { get { return yMin; } }
        public double YMax { get { return yMax; } }
        public bool StrictlyMonotonic { get { return strictlyMonotonic; } }
        #endregion
    }
}
