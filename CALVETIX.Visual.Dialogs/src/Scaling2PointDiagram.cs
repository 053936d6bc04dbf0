/*
 * Shows a two-point linear scaling as a straight line from the device range (X) to the physical
 * range (Y). The constructor fills a two-slot buffer with two dummy points. UpdateScaling clears
 * the buffer, adds the two end points ordered by device value, and picks a display unit for the Y
 * label from the unit set through PhysUnit. It then fits both axes, falling back to -1..1 for any
 * axis whose bounds are not finite.
 */
using System;
using DevExpress.Skins;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.CompactFramework;
using NPlot;

namespace CALVETIX.Visual.Dialogs
{
    public class Scaling2PointDiagram : ScalingDiagram
    {
        #region Konstruktoren
        public Scaling2PointDiagram(PlotControlOnlineBase plotControl, ISkinProvider lookAndFeel)
            : base(plotControl, lookAndFeel)
        {
            // This two-slot buffer matches MaxDataPointCount; the two origin points keep a line
            // defined until the first UpdateScaling.
            plot.HistoryBuffer = new HistoryBuffer(MaxDataPointCount, RingBufferType.NONE, CompressorType.NONE);
            plot.AddDataPoint(0, 0);
            plot.AddDataPoint(0, 0);
        }
        #endregion

        #region Eigenschaften
        public override int MaxDataPointCount { get { return 2; } }
        #endregion

        #region Funktionen
        public void UpdateScaling(double deviceMin, double deviceMax, double physMin, double physMax)
        {
            plot.HistoryBuffer.Clear();

            if (!double.IsInfinity(physMin) && !double.IsNaN(physMin) &&
                !double.IsInfinity(physMax) && !double.IsNaN(physMax))
            {
                /* Skalierung auf gute Anzeigebarkeit (passende Skalenabstände) untersuchen */
                ValueWithUnit minPhysUnit = new ValueWithUnit(physMin, physUnit);
                ValueWithUnit maxPhysUnit = new ValueWithUnit(physMax, physUnit);

                ValueWithUnit oneUnit = new ValueWithUnit(1, physUnit);

                /* Skalierung des maximalen Anzeigewerts bestimmen */
                double physUnitFactor = Math.Max(minPhysUnit.DisplayUnitFactor, maxPhysUnit.DisplayUnitFactor) /
                    (oneUnit.DisplayUnitFactor * oneUnit.DisplayValue);

                /* Anzeigeeinheit bestimmen */
                string diagramUnit = (physUnitFactor == 1) ? physUnit : (minPhysUnit.DisplayUnitFactor >= maxPhysUnit.DisplayUnitFactor) ? minPhysUnit.DisplayUnitString : maxPhysUnit.DisplayUnitString;

                // physUnitFactor is the larger DisplayUnitFactor of the two bounds divided by the
                // product of DisplayUnitFactor and DisplayValue for the value 1. When it is
                // exactly 1 the raw unit labels the axis; otherwise the display unit of the bound
                // with the larger factor does. Both plotted values are divided by this factor.
                yAxis.Label = string.Format(Properties.Resources.DIAGRAM_YAXIS_LABEL, diagramUnit);

                /* Skalierte Anzeigewerte ermitteln */
                double physMinScaled = physMin / physUnitFactor;
                double physMaxScaled = physMax / physUnitFactor;

                // Points are always added with the smaller device value first, and the Y range is
                // set ascending. For example, deviceMin 20 and deviceMax 4 with physical 0..100
                // and factor 1 add (4,100) and then (20,0).
                if (physMin < physMax)
                {
                    if (deviceMin < deviceMax)
                    {
                        plot.AddDataPoint(deviceMin, physMinScaled);
                        plot.AddDataPoint(deviceMax, physMaxScaled);
                    }
                    else
                    {
                        plot.AddDataPoint(deviceMax, physMaxScaled);
                        plot.AddDataPoint(deviceMin, physMinScaled);
                    }

                    yAxis.WorldMin = physMinScaled;
                    yAxis.WorldMax = physMaxScaled;
                }
                else if (physMin == physMax)
                {
                    // Equal physical bounds add no points and only open the Y range by 0.1 on each
                    // side.
                    yAxis.WorldMin = physMinScaled - 0.1;
                    yAxis.WorldMax = physMaxScaled + 0.1;
                }
                else
                {
                    if (deviceMin < deviceMax)
                    {
                        plot.AddDataPoint(deviceMin, physMinScaled);
                        plot.AddDataPoint(deviceMax, physMaxScaled);
                    }
                    else
                    {
                        plot.AddDataPoint(deviceMax, physMaxScaled);
                        plot.AddDataPoint(deviceMin, physMinScaled);
                    }

                    // A falling physical range is drawn the same way, but the bounds are swapped
                    // so WorldMin stays below WorldMax.
                    yAxis.WorldMin = physMaxScaled;
                    yAxis.WorldMax = physMinScaled;
                }
            }
            else
            {
                yAxis.WorldMin = -1;
                yAxis.WorldMax = 1;
            }

            if (!double.IsInfinity(deviceMin) && !double.IsNaN(deviceMin) &&
                !double.IsInfinity(deviceMax) && !double.IsNaN(deviceMax))
            {
                if (deviceMin < deviceMax)
                {
                    xAxis.WorldMin = deviceMin;
                    xAxis.WorldMax = deviceMax;
                }
                else if (deviceMin == deviceMax)
                {
                    // Equal device bounds get a 0.2-wide X range centred on the value.
                    xAxis.WorldMin = deviceMin - 0.1;
                    xAxis.WorldMax = deviceMax + 0.1;
                }
                else
                {
                    xAxis.WorldMin = deviceMax;
                    xAxis.WorldMax = deviceMin;
                }
            }
            else
            {
                xAxis.WorldMin = -1;
                xAxis.WorldMax = 1;
            }

            control.Show();
        }
        #endregion
    }
}
