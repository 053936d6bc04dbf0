/*
 * Immutable holder for one expanded freeze frame: its trouble code, a length byte, and the
 * manufacturer-specific bytes, kept as the same array the caller passed.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939ExpandedFreezeFrame : IJ1939ExpandedFreezeFrame
    {
        public J1939ExpandedFreezeFrame(J1939DiagnosticTroubleCode troubleCode, byte freezeFrameLength, byte[] manufacturerSpecificInformation)
        {
            FreezeFrameLength = freezeFrameLength;
            TroubleCode = troubleCode;
            SpnData = manufacturerSpecificInformation;
        }

        public byte FreezeFrameLength { get; }

        public IJ1939DiagnosticTroubleCode TroubleCode { get; }

        public byte[] SpnData { get; }
    }
}
