/*
 * Carries a lower and an upper view bound as two settable doubles. The constructor sets both, so
 * the field defaults of -1 and 1 are always overwritten, and nothing keeps ViewMin at or below
 * ViewMax.
 */
namespace CALVETIX.Shared.CompactFramework
{
    public class ViewRangeChangedArgs
    {
        #region Private member variables

        private double viewMin = -1;
        private double viewMax = 1;

        #endregion

        #region Constructor

        public ViewRangeChangedArgs(double viewMin, double viewMax)
        {
            this.ViewMin = viewMin;
            this.ViewMax = viewMax;
        }

        #endregion

        #region Public properties

        public double ViewMin
        {
            get { return viewMin; }
            set { viewMin = value; }
        }

        public double ViewMax
        {
            get { return viewMax; }
            set { viewMax = value; }
        }

        #endregion
    }
}
