using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// An entry of a signal fill list, holding the signals of one DAQ packet.
    /// </summary>
    internal class DtoSignalListEntry : IDtoSignalListEntry
    {
        /// <summary>
        /// Keeps the given list as it is, so later changes to that list show up in Signals.
        /// </summary>
        public DtoSignalListEntry(IList<ISignal> sigs)
        {
            Signals = sigs;
        }

        /// <summary>
        /// Settable only inside the assembly, so the packet builder is the only code that marks a
        /// split.
        /// </summary>
        public bool IsSplit { get; internal set; }

        public bool IsSplitLastPart { get; internal set; }

        /// <summary>
        /// Signal placements in current DAQ packet.
        /// </summary>
        public IList<ISignal> Signals { get; private set; }

        /// <summary>
        /// Number of bytes used for the DtoSignalFillList described here, including the ODT ID.
        /// </summary>
        public int BytesUsed { get; internal set; }
    }
}
