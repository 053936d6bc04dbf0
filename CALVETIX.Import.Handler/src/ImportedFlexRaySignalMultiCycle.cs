/*
 * Holds one base-cycle and cycle-repetition pair, with its source frame name, for a FlexRay
 * signal's multi-cycle list.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedFlexRaySignalMultiCycle : IFlexRaySignalMultiCycle
    {
        #region Implementation of IFlexRaySignalMultiCyle

        public byte BaseCycle { get; set; }

        public byte CycleRepetition { get; set; }

        public string SourceFrameName { get; set; }
        #endregion
    }
}
