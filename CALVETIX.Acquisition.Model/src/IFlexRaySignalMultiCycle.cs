namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents the cycle configuration for a signal that appears in more than one flex ray frame at multiple positions
    /// </summary>
    public interface IFlexRaySignalMultiCycle
    {
        /// <summary>
        /// Base cycle for this entry; same meaning as IFlexRayFrame.BaseCycle.
        /// </summary>
        byte BaseCycle { get; set; }

        /// <summary>
        /// Cycle repetition for this entry; same meaning as IFlexRayFrame.CycleRepetition.
        /// </summary>
        byte CycleRepetition { get; set; }

        /// <summary>
        /// Name of the frame where the signal sits in this cycle, so each entry ties a cycle to a
        /// frame.
        /// </summary>
        string SourceFrameName { get; set; }
    }
}
