/*
 * Immutable record of which data kinds one SPN is supported in: expanded freeze frame, data stream
 * and scaled test result. It also holds a data length byte for that SPN. The constructor only
 * stores its arguments.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939SpnSupport : IJ1939SpnSupport
    {
        public J1939SpnSupport(IJ1939SuspectParameterNumber suspectParameterNumber, bool supportedInExpandedFreezeFrame,
            bool supportedInDataStream,
            bool supportedInScaledTestResult, byte spnDataLength)
        {
            SuspectParameterNumber = suspectParameterNumber;
            SupportedInExpandedFreezeFrame = supportedInExpandedFreezeFrame;
            SupportedInDataStream = supportedInDataStream;
            SupportedInScaledTestResult = supportedInScaledTestResult;
            SpnDataLength = spnDataLength;
        }

        public IJ1939SuspectParameterNumber SuspectParameterNumber { get; }

        public bool SupportedInExpandedFreezeFrame { get; }

        public bool SupportedInDataStream { get; }

        public bool SupportedInScaledTestResult { get; }

        public byte SpnDataLength { get; }
    }
}
