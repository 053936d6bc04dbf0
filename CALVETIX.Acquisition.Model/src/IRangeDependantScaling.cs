namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Range-dependent linear scaling. A value of 0.0 means unset, so a real factor or offset of
    /// exactly zero can't be told apart from unset.
    /// </summary>
    public interface IRangeDependantScaling
    {
        /// <summary>
        /// Rangefactor: df/dx
        ///   [0.0] undefined value (uninitalized) 
        ///   [!=0] factor
        /// </summary>
        double RangeFactor
        {
            get;
            set;
        }


        /// <summary>
        /// Rangeoffset:  f(0)/x
        ///   [0.0] undefined value (uninitalized) 
        ///   [!=0] offset
        /// </summary>
        double RangeOffset
        {
            get;
            set;
        }
    }
}
