/*
 * Holds one linear mapping, result = faktor * input + offset, which is shared by two pairs of
 * ranges: the device range maps to the phys range, and the value range maps to the out range.
 * Setting either end of the phys range derives faktor and offset from the phys and device ends,
 * then recomputes the out range. Setting an out or value end derives them from the out and value
 * ends, then recomputes the phys range. Setting faktor or offset directly recomputes both mapped
 * ranges. Offsets and out ends that are tiny relative to their scale are snapped to exactly zero.
 */
using System;

namespace CALVETIX.Visual.Dialogs
{
    public class Scaling2Point
    {
        private double deviceMin = 0.0;
        private double deviceMax = 0.0;
        /// <summary>
        /// Starts as the identity mapping (faktor 1, offset 0), and both range pairs read this same
        /// factor and offset.
        /// </summary>
        private double faktor = 1.0;
        private double offset = 0.0;
        private double physMin = 0.0;
        private double physMax = 0.0;
        private double outMin = 0.0;
        private double outMax = 0.0;
        private double valueMin = 0.0;
        private double valueMax = 0.0;

        /// <summary>
        /// Every range starts as [min, max], which matches the identity factor and offset already
        /// in the fields.
        /// </summary>
        public Scaling2Point(
            double min,
            double max
            )
        {
            deviceMin = valueMin = physMin = outMin = min;
            deviceMax = valueMax = physMax = outMax = max;
        }

        private void CalculateFactorAndOffsetFromPhys()
        {
            // With zero device span, faktor is 1 if the phys span is also zero, and NaN otherwise.
            if (deviceMax == deviceMin)
                faktor = physMax == physMin ? 1 : double.NaN;
            else
                faktor = (physMax - physMin) / (deviceMax - deviceMin);

            // If the offset is below 1e-7 relative to the larger of physMin and deviceMin *
            // faktor, rounding residue is dropped and offset becomes exactly 0. For example,
            // device 2..4 and phys 20..40 give faktor 10 and 20 - 2 * 10 = 0. The first two
            // conditions keep the divisor from being zero and skip NaN factors.
            if ((physMin != 0.0 || deviceMin != 0.0) && (faktor != 0 && !Double.IsNaN(faktor)) &&
                Math.Abs(physMin - deviceMin * faktor) / Math.Max(Math.Abs(physMin), Math.Abs(deviceMin * faktor)) < 1e-7)
            {
                offset = 0.0;
            }
            else
                offset = physMin - deviceMin * faktor;
        }

        private void CalculateFactorAndOffset()
        {
            // outMax = faktor * valueMax + offset
            // outMin = faktor * valueMin + offset

            faktor = (outMax - outMin) / (valueMax - valueMin);
            // Uses the same relative 1e-7 snap as the phys path, here applied to outMin and
            // valueMin * faktor.
            if ((outMin != 0.0 || valueMin != 0.0) && (faktor != 0 && !Double.IsNaN(faktor)) &&
                Math.Abs(outMin - valueMin * faktor) / Math.Max(Math.Abs(outMin), Math.Abs(valueMin * faktor)) < 1e-7)
            {
                offset = 0.0;
            }
            else
                offset = outMin - valueMin * faktor;
        }

        /// <summary>
        /// Maps the device ends through the current faktor and offset and leaves both unchanged.
        /// </summary>
        private void CalculatePhysMinMax()
        {
            physMin = deviceMin * faktor + offset;
            physMax = deviceMax * faktor + offset;
        }

        private void CalculateOutMinMax()
        {
            outMin = valueMin * faktor + offset;
            outMax = valueMax * faktor + offset;

            // An end is snapped to 0 only when it is below 1e-7 both in absolute terms and
            // relative to the span. A zero span skips the relative test, so it never divides by
            // zero.
            double w = Math.Abs(outMax - outMin);
            if (w > 0.0)
            {
                double absQotientMin = Math.Abs(outMin) / w;
                double absQotientMax = Math.Abs(outMax) / w;

                if (absQotientMin < 1e-7 && Math.Abs(outMin) < 1e-7)
                    outMin = 0.0;

                if (absQotientMax < 1e-7 && Math.Abs(outMax) < 1e-7)
                    outMax = 0.0;
            }
        }

        /// <summary>
        /// Keeps the current faktor and offset, and projects both new input ranges through them.
        /// </summary>
        public void InitScaling(
            double sensorMin,
            double sensorMax,
            double valMin,
            double valMax
            )
        {
            deviceMin = sensorMin;
            deviceMax = sensorMax;
            valueMin = valMin;
            valueMax = valMax;

            CalculatePhysMinMax();
            CalculateOutMinMax();
        }

        /// <summary>
        /// Only the phys range follows the new device range. The out range and the mapping stay
        /// unchanged.
        /// </summary>
        public void SetDeviceMinMax(double min, double max)
        {
            deviceMin = min;
            deviceMax = max;
            CalculatePhysMinMax();
            return;
        }

        public double DeviceMin
        {
            get { return deviceMin; }
        }

        public double DeviceMax
        {
            get { return deviceMax; }
        }

        public double Faktor
        {
            get { return faktor; }
            // The equality check skips recalculation when the value is the same. A new factor
            // shifts both the out and phys ends, while the value and device inputs stay fixed.
            set
            {
                if (faktor != value)
                { 
                    faktor = value;
                    CalculateOutMinMax();
                    CalculatePhysMinMax();
                }
            }
        }

        public double Offset
        {
            get { return offset; }

            set
            {
                if (offset != value)
                {
                    offset = value;
                    CalculateOutMinMax();
                    CalculatePhysMinMax();
                }
            }
        }

        public double PhysMin
        {
            get { return physMin; }
            // The device range stays fixed, so a new phys end changes faktor and offset, and
            // therefore the out range too.
            set
            {
                if (physMin != value)
                {
                    physMin = value;
                    CalculateFactorAndOffsetFromPhys();
                    CalculateOutMinMax();
                }
            }
        }

        public double PhysMax
        {
            get { return physMax; }
            
            set
            {
                if (physMax != value)
                { 
                    physMax = value;
                    CalculateFactorAndOffsetFromPhys();
                    CalculateOutMinMax();
                }
            }
        }

        public double OutMin
        {
            get { return outMin; }
            // The value range stays fixed while the mapping is solved from out and value. The phys
            // range then follows through the unchanged device range.
            set
            {
                if (outMin != value)
                {
                    outMin = value;
                    CalculateFactorAndOffset();
                    CalculatePhysMinMax();
                }
            }
        }

        public double OutMax
        {
            get { return outMax; }
            set
            {
                if (outMax != value)
                {
                    outMax = value;
                    CalculateFactorAndOffset();
                    CalculatePhysMinMax();
                }
            }
        }

        public double ValueMin
        {
            get { return valueMin; }
            // Changing an input end re-solves the mapping against the current out ends, so the out
            // range stays put and the phys range moves.
            set
            {
                if (valueMin != value)
                {
                    valueMin = value;
                    CalculateFactorAndOffset();
                    CalculatePhysMinMax();
                }
            }
        }

        public double ValueMax
        {
            get { return valueMax; }
            set
            {
                if (valueMax != value)
                {
                    valueMax = value;
                    CalculateFactorAndOffset();
                    CalculatePhysMinMax();
                }
            }
        }
    }
}
