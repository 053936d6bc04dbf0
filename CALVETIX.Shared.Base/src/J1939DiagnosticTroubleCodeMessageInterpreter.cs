/*
 * Builds a trouble-code message object only for DataType CAN1939DiagnosticTroubleCodeMessage; any
 * other type returns null.
 */
namespace CALVETIX.Shared.Base
{
    using CALVETIX.Shared.Types;

    public static class J1939DiagnosticTroubleCodeMessageInterpreter
    {
        public static IJ1939DiagnosticTroubleCodeMessage FromBuffer(byte[] buffer, int offset, DataType dataType, J1939SpnConversionMethodType spnConversionMethod = J1939SpnConversionMethodType.Undefined)
        {
            return dataType == DataType.CAN1939DiagnosticTroubleCodeMessage ? new J1939DiagnosticTroubleCodeMessage(buffer, offset,spnConversionMethod) : null;
        }

        /// <summary>
        /// Uses the same length check and trimming as the string interpreter. Returns null when
        /// that check rejects the buffer.
        /// </summary>
        public static IJ1939DiagnosticTroubleCodeMessage FromDynamicBuffer(byte[] buffer, int offset, int maxDataSize, DataType dataType, J1939SpnConversionMethodType spnConversionMethod = J1939SpnConversionMethodType.Undefined)
        {
            var data = J1939DiagnosticMessageInterpreter.GetDataFromDynamicBuffer(buffer, offset, maxDataSize);
            return data != null ? FromBuffer(data, offset, dataType,spnConversionMethod) : null;
        }
    }
}
