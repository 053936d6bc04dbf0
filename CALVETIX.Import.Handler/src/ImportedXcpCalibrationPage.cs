/*
 * Holds an XCP calibration page with segment access, program type, attribute and segment number
 * settings, and attaches or detaches signals as its children.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    internal class ImportedXcpCalibrationPage : ImportedCalibrationPage, IXcpCalibrationPage
    {
        // XCP protocol specific properties
        public MemorySegmentReadAccessType ReadAccess { get; set; }
        public MemorySegmentWriteAccessType WriteAccess { get; set; }
        public MemorySegmentPrgType PrgType { get; set; }
        public MemorySegmentAttribute Attribute { get; set; }
        public byte SegmentNumber { get; set; }

        public ImportedXcpCalibrationPage() : base()
        {

        }

        /// <summary>
        /// The characteristic is added through AddChild as given; signalAlreadyExists has no effect
        /// on what happens.
        /// </summary>
        public void AddSignal(IXcpSignal characteristic, bool signalAlreadyExists)
        {
            AddChild(characteristic);
        }

        public void RemoveSignal(IXcpSignal characteristic, bool signalWillBeReused)
        {
            RemoveChild(characteristic);
        }
    }
}
