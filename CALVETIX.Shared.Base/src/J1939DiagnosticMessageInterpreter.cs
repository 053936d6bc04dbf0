/*
 * Turns raw J1939 diagnostic buffers into display strings. FromBufferToString and
 * FromBufferToLongString choose a message parser by DataType and return its short or long text, or
 * an empty string for any other type. The dynamic variants first pass the buffer through
 * GetDataFromDynamicBuffer, which reads a length field and trims the buffer. They then parse the
 * trimmed copy at the same offset.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using CALVETIX.Shared.Types;

    public static class J1939DiagnosticMessageInterpreter
    {
        public static string FromBufferToString(byte[] buffer, int offset, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.CAN1939DiagnosticTroubleCodeMessage:
                    // The trouble-code message is built with the Undefined conversion method here.
                    // J1939DiagnosticTroubleCodeMessageInterpreter.FromBuffer lets the caller pass
                    // a different one.
                    return new J1939DiagnosticTroubleCodeMessage(buffer, offset,J1939SpnConversionMethodType.Undefined ).ToString();
                case DataType.CAN1939DM04FreezeFrameMessage:
                    return new J1939DiagnosticMessage04(buffer, offset).ToString();
                case DataType.CAN1939DM19CalibrationInformationMessage:
                    return new J1939DiagnosticMessage19(buffer, offset).ToString();
                case DataType.CAN1939DM24SupportMessage:
                    return new J1939DiagnosticMessage24(buffer, offset).ToString();
                case DataType.CAN1939DM25ExpandedFreezeFrameMessage:
                    return new J1939DiagnosticMessage25(buffer, offset).ToString();
                case DataType.CAN1939DM31TroubleCodesMessage:
                    return new J1939DiagnosticMessage31(buffer, offset).ToString();
            }

            // Reached for every DataType not listed above.
            return string.Empty;
        }

        public static string FromDynamicBufferToString(byte[] buffer, int offset, int maxDataSize, DataType dataType)
        {
            var data = GetDataFromDynamicBuffer(buffer, offset, maxDataSize);
            // When the length check rejects the buffer, the result is an empty string rather than
            // an exception.
            return data != null ? FromBufferToString(data, offset, dataType) : string.Empty;
        }

        internal static byte[] GetDataFromDynamicBuffer(byte[] buffer, int offset, int maxDataSize)
        {
            // DynamicFrame length is located after the header. The header constantly has a length of 9 bytes.
            if (buffer == null || buffer.Length < 13 || offset < 0 || offset > buffer.Length) return null;
            // The 32-bit length is assembled little-endian from bytes 9–12 regardless of machine
            // byte order. It is then capped by maxDataSize and by the bytes left after offset.
            // Example: a field of 32 with maxDataSize 24, on a 30-byte buffer at offset 13, gives
            // min(32, 24, 17) = 17.
            var bufferLength = buffer[9] + (buffer[10] * 256) + (buffer[11] * 65536) + (buffer[12] * 16777216);
            if (bufferLength > maxDataSize) bufferLength = maxDataSize;
            if (bufferLength > buffer.Length - offset) bufferLength = buffer.Length - offset;
            // Fewer than 3 usable bytes count as no data, including an offset equal to the buffer
            // length.
            if (bufferLength < 3) return null;

            // Copy required amount of bytes from buffer to data array.
            var data = new byte[offset + bufferLength];
            // The copy also keeps everything before offset, so the parsers receive the unchanged
            // offset; the example above copies 13 + 17 = 30 bytes.
            Array.Copy(buffer, 0, data, 0, offset + bufferLength);
            return data;
        }


        public static string FromBufferToLongString(byte[] buffer, int offset, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.CAN1939DiagnosticTroubleCodeMessage:
                    return new J1939DiagnosticTroubleCodeMessage(buffer, offset, J1939SpnConversionMethodType.Undefined).ToLongString();
                case DataType.CAN1939DM04FreezeFrameMessage:
                    return new J1939DiagnosticMessage04(buffer, offset).ToLongString();
                case DataType.CAN1939DM19CalibrationInformationMessage:
                    return new J1939DiagnosticMessage19(buffer, offset).ToLongString();
                case DataType.CAN1939DM24SupportMessage:
                    return new J1939DiagnosticMessage24(buffer, offset).ToLongString();
                case DataType.CAN1939DM25ExpandedFreezeFrameMessage:
                    return new J1939DiagnosticMessage25(buffer, offset).ToLongString();
                case DataType.CAN1939DM31TroubleCodesMessage:
                    return new J1939DiagnosticMessage31(buffer, offset).ToLongString();
            }

            return string.Empty;
        }

        public static string FromDynamicBufferToLongString(byte[] buffer, int offset, int maxDataSize, DataType dataType)
        {
            var data = GetDataFromDynamicBuffer(buffer, offset, maxDataSize);
            return data != null ? FromBufferToLongString(data, offset, dataType) : string.Empty;
        }
    }
}
