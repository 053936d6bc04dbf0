using System;
using System.Diagnostics;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Class to handle the delta time between setting values
    /// </summary>
    public class TimeProgressiveDeltaHandler
    {
        private double discreteQuantisationStep = 0;
        private double deltaFirstStep = 0;
        private double range = 0;
        private Stopwatch progressiveTime = new Stopwatch();
        private long lastCallTime = 0;
        private double epsilon = 0;

        /// <summary>
        /// Default constructor
        /// </summary>
        public TimeProgressiveDeltaHandler()
        {
            deltaFirstStep = range = discreteQuantisationStep = 0;
        }

        /// <summary>
        /// constructor to initialize necessary values
        /// </summary>
        /// <param name="channel">Channel</param>
        public TimeProgressiveDeltaHandler(Channel channel)
        {
            if (channel == null)
                return;

            // Infinite physical limits give an infinite range, handled below.
            range = channel.PhysicalMax - channel.PhysicalMin;
            discreteQuantisationStep = 0;
            epsilon = 0;
            if (!channel.IsFloat())
            {
                discreteQuantisationStep = channel.ScalingFactor;
                // Integer channels snap to the scaling factor; epsilon is 1/100000 of it, e.g.
                // 0.01 gives 1e-7.
                epsilon = channel.ScalingFactor / 100000.0;
            }

            // default for actual increment
            // adapted when digits after decimal point are set
            deltaFirstStep = discreteQuantisationStep;
            // default range if not set and infinity (increment will not be 0)
            // default increment is 1
            if (channel.DigitsAfterDecimalPoint >= 0)
            {
                // Digits after the decimal point win, e.g. 2 digits gives a first step of 0.01.
                deltaFirstStep = (Math.Pow(10, channel.DigitsAfterDecimalPoint * -1));
            }
            else if (deltaFirstStep == 0 && double.IsInfinity(range))
            {
                deltaFirstStep = 1;
                epsilon = 0;
            }
            // default increment and range and scaling = 0
            // default range is 20
            // default increment and scaling will be range/10000
            if (deltaFirstStep == 0 && discreteQuantisationStep == 0 && range == 0)
            {
                // With nothing set, the range defaults to 20, so the step below becomes 20/10000 =
                // 0.002.
                range = 20;
            }
            if (deltaFirstStep == 0 && discreteQuantisationStep == 0)
            {
                deltaFirstStep = range / 10000;
                discreteQuantisationStep = range / 10000;
            }
            // adapt if not set or invalid
            if (deltaFirstStep == 0)
            {
                deltaFirstStep = discreteQuantisationStep;
            }
            if (discreteQuantisationStep == 0)
            {
                discreteQuantisationStep = deltaFirstStep;
            }
            // The first step is never finer than the quantisation step.
            if (deltaFirstStep < discreteQuantisationStep)
            {
                deltaFirstStep = discreteQuantisationStep;
            }
        }


        /// <summary>
        /// delta changes every time depending on used time. More times between the modification more the delta will be increased.
        /// Grows with the square of the elapsed time in steps of 100 ms, limited to a tenth of the range.
        /// </summary>
        public double ProgressiveDelta
        {
            get
            {
                double delta = deltaFirstStep;
                // A pause over 200 ms since the last read ends the acceleration and restarts from
                // the first step.
                if (progressiveTime.IsRunning && progressiveTime.ElapsedMilliseconds - lastCallTime > 200)
                {
                    ResetProgressive();
                }

                if (progressiveTime.IsRunning)
                {
                    // Integer division counts whole 100 ms steps, e.g. 350 ms gives 3 squared
                    // times the quantisation step; the first 100 ms therefore yield 0.
                    delta = discreteQuantisationStep * (Math.Pow(progressiveTime.ElapsedMilliseconds / 100, 2));
                    // Capped at a tenth of the range but never below one quantisation step.
                    if (delta > range / 10.0)
                    {
                        delta = range / 10.0;
                        if (delta < discreteQuantisationStep)
                            delta = discreteQuantisationStep;
                    }
                    lastCallTime = progressiveTime.ElapsedMilliseconds;
                }
                else
                {
                    // The first read returns the first step and only starts the timer.
                    progressiveTime.Start();
                }
                return delta;
            }
        }

        /// <summary>
        /// Epsilon
        /// </summary>
        public double Epsilon
        {
            get
            {
                return epsilon;
            }
        }

        /// <summary>
        /// DeltaFirstStep
        /// </summary>
        public double DeltaFirstStep
        {
            get { return deltaFirstStep; }
        }

        /// <summary>
        /// Resets the ProgressiveTime timer.
        /// </summary>
        public void ResetProgressive()
        {
            progressiveTime.Reset();
            lastCallTime = 0;
        }
    }
}
