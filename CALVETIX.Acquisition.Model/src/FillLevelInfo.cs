using System;
using System.Globalization;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// FillLevelInfo contains information about how much daq list
    /// memory is allocated, is free, or is used by signals.
    /// </summary>
    public struct FillLevelInfo
    {
        /// <summary>
        /// Builds the snapshot once from the daq list; every property is fixed afterwards, since
        /// all setters are private.
        /// </summary>
        internal FillLevelInfo(IDaqList daqList)
            : this()
        {
            int obPacketTemplate, obPacket;
            FillLevel = DaqListFillLevelInfo.FillLevel(daqList, out obPacketTemplate, out obPacket);
            // Difference between the two offsets reported by FillLevel, e.g. a packet offset of 12
            // against a template offset of 8 gives 4 bytes.
            BytesToRemove = obPacket - obPacketTemplate;

            var xcpDaqList = daqList as IXcpDaqList;
            if (xcpDaqList != null && xcpDaqList.IsPredefined)
            {
                // A predefined XCP list reports zero free places for all four widths and is always
                // marked valid, without asking for a count.
                FreeSignals = new[] {0, 0, 0, 0};
                IsValid = true;
                // Called only after FreeSignals is set, because SetFreeSignal indexes elements 0
                // to 3 of it.
                SetFreeSignal(false);
            }
            else
            {
                bool valid;
                // Non-predefined lists take their counts and validity from the daq list itself;
                // the returned array must hold at least four elements.
                FreeSignals = DaqListFillLevelInfo.GetFreeSignalCounts(daqList, out valid);
                IsValid = valid;
                // Only a dynamic XCP list gets the dynamic format; any list that is not an XCP
                // list is formatted as plain numbers.
                SetFreeSignal(xcpDaqList != null && xcpDaqList.IsDynamic);
            }
        }

        /// <summary>
        /// Daq list memory usage, given in percent.
        /// </summary>
        public string FillLevel { get; private set; }

        /// <summary>
        /// Number of spare 64bit signal places in the daq list. Not to be confused with the number of 'free' places in
        /// a dynamic daq list, as a dynamic daq list can be extended at runtime.
        /// </summary>
        public string Free64BitSignalCount { get; private set; }
  
        /// <summary>
        /// Number of spare 32bit signal places in the daq list. Not to be confused with the number of 'free' places in
        /// a dynamic daq list, as a dynamic daq list can be extended at runtime.
        /// </summary>
        public string Free32BitSignalCount { get; private set; }
  
        /// <summary>
        /// Number of spare 16bit signal places in the daq list. Not to be confused with the number of 'free' places in
        /// a dynamic daq list, as a dynamic daq list can be extended at runtime.
        /// </summary>
        public string Free16BitSignalCount { get; private set; }
  
        /// <summary>
        /// Number of spare 8bit signal places in the daq list. Not to be confused with the number of 'free' places in
        /// a dynamic daq list, as a dynamic daq list can be extended at runtime.
        /// </summary>
        public string Free8BitSignalCount { get; private set; }

        /// <summary>
        /// True whenever the list is predefined; otherwise it reflects the result reported by
        /// GetFreeSignalCounts.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Number of bytes occupied by signals that cannot be ePaq-compressed.
        /// </summary>
        public int BytesToRemove { get; private set; }

        /// <summary>
        /// Array of free signal counts. <para />
        /// Array elements are: FreeSignals[0] for 8-bit free signals; FreeSignals[1] for 16-bit free signals;  <para />
        /// FreeSignals[2] for 32-bit free signals and FreeSignals[3] for 64-bit free signals.
        /// </summary>
        public int[] FreeSignals { get; private set; }

        /// <summary>
        /// Relevant for fill level info of predefined daq lists. It controls how the signal info for each element length
        /// is formatted: it could be a dynamic daq list that can only contain individual element lengths (i.e. add a "+" to the
        /// signal count), or a regular predefined list (no "+" added at the end of the signal count)
        /// </summary>
        private void SetFreeSignal(bool dynamic)
        {
            // The dynamic format comes from a resource string, so its wording can change without
            // touching this code.
            if (dynamic)
            {
                Free64BitSignalCount = String.Format(Properties.Resources.FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT, FreeSignals[3]);
                Free32BitSignalCount = String.Format(Properties.Resources.FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT, FreeSignals[2]);
                Free16BitSignalCount = String.Format(Properties.Resources.FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT, FreeSignals[1]);
                Free8BitSignalCount = String.Format(Properties.Resources.FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT, FreeSignals[0]);
            }
            else
            {
                // Uses the current culture, so digit grouping follows the user's locale.
                Free64BitSignalCount = FreeSignals[3].ToString(CultureInfo.CurrentCulture);
                Free32BitSignalCount = FreeSignals[2].ToString(CultureInfo.CurrentCulture);
                Free16BitSignalCount = FreeSignals[1].ToString(CultureInfo.CurrentCulture);
                Free8BitSignalCount = FreeSignals[0].ToString(CultureInfo.CurrentCulture);
            }
        }
    }
}
