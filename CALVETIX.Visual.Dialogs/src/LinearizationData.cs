/*
 * Stores one mutable pair of doubles: a sensor value and its matching physical value.
 */
namespace CALVETIX.Visual.Dialogs
{
    public class LinearizationData
    {
        /// <summary>
        /// Both values stay at zero until set.
        /// </summary>
        public LinearizationData() { }

        public LinearizationData(double s, double p)
        {
            Sensor = s;
            Physical = p;
        }

        public double Sensor { get; set; }

        public double Physical { get; set; }
    }
}
