/*
 * One byte test for a CAN signal: CheckDataFilter masks the frame byte at FilterIndex and compares
 * it with FilterValue.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class CanDbDataFilter : ImporterObject, IDataFilter
    {
        public byte FilterIndex { get; set; }
        public byte FilterMask { get; set; }
        public byte FilterValue { get; set; }
    }
}
