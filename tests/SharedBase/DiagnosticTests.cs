/*
 * Checks the text built from diagnostic trouble code buffers. It covers a J1939 message with lamp
 * states, SPN, FMI and occurrence count, a UDS message whose code names come from a lookup
 * delegate, and J1939 dynamic records of both message types.
 */
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class DiagnosticTests
    {
        [Fact]
        public void J1939TroubleCodeText()
        {
            // Header word, lamp status (AWL on), lamp flash (none), one code (SPN 110, FMI 3, OC 2), 2 trailing bytes.
            byte[] buffer = { 0, 0, 0, 0, 0x04, 0xFF, 0x6E, 0x00, 0x03, 0x02, 0xFF, 0xFF };
            // The expected text shows source address, the four lamp states, the SPN with its name,
            // the FMI with its description, and the occurrence count.
            string text = J1939DiagnosticMessageInterpreter.FromBufferToLongString(buffer, 0, DataType.CAN1939DiagnosticTroubleCodeMessage);
            Assert.Equal("SA: 0x0  MIL: Off  RSL: Off  AWL: On  Protect: Off   SPN: 110 (Engine Coolant Temperature)  FMI: 3 (Voltage Above Normal, Or Shorted To High Source)  OC: 2", text);
        }

        [Fact]
        public void UdsTroubleCodeText()
        {
            // The lookup delegate names only code 0x123456. The second code in the text has no
            // name after it, as the expected string shows.
            byte[] buffer = { 0x59, 0x02, 0xFF, 0x12, 0x34, 0x56, 0x08, 0xC1, 0x00, 0x01, 0x09 };
            var message = UdsDiagnosticTroubleCodeMessageInterpreter.FromBuffer(buffer, 0, DataType.UDSDiagnosticTroubleCode,
                code => code == 0x123456 ? "Sensor short" : null);
            Assert.Equal("reportDTCByStatusMask", message.SubFunctionName);
            Assert.Equal("2  P1234-56: Sensor short  U0100-01", message.ToLongString());
            // Asking the UDS interpreter to read the buffer as a J1939 data type gives null
            // instead of a message.
            Assert.Null(UdsDiagnosticTroubleCodeMessageInterpreter.FromBuffer(buffer, 0, DataType.CAN1939DiagnosticTroubleCodeMessage, null));
        }

        [Theory]
        [InlineData(DataType.CAN1939DiagnosticTroubleCodeMessage)]
        [InlineData(DataType.CAN1939DM31TroubleCodesMessage)]
        public void J1939DynamicRecordWithThreeDataBytesIsDecoded(DataType dataType)
        {
            // 9-byte header, payload length 3 at bytes 9 to 12, then the three payload bytes at offset 13.
            byte[] buffer = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0x11, 0x22, 0x33 };
            // Decoding starts at the payload offset. Only the start of the text is checked, for
            // both J1939 message types.
            string text = J1939DiagnosticMessageInterpreter.FromDynamicBufferToString(buffer, 13, 64, dataType);
            Assert.StartsWith("SA: 0x0", text);
        }
    }
}
