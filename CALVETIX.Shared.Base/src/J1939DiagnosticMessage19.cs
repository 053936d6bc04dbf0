/*
 * Turns a byte buffer into a J1939PDU header and a list of calibration entries, each holding a
 * verification number and its own copy of a 16-byte identifier. All parsing happens in the
 * constructor, and ToString and ToLongString print the same text from the stored list.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Decodes calibration records: a header word, then fixed 20-byte records, each a 4-byte
    /// verification number followed by a 16-byte identifier.
    /// </summary>
    public class J1939DiagnosticMessage19 : IJ1939DiagnosticMessage19
    {
        /// <summary>
        /// Records are read back to back from offset + 4. The record count is the number of bytes
        /// after the header divided by 20, rounded down, so 45 bytes give 2 records and the last 5
        /// are ignored.
        /// </summary>
        public J1939DiagnosticMessage19(byte[] buffer, int offset)
        {
            CalibrationInformations = new List<IJ1939CalibrationInformation>();
            
            // PDU
            uint pduWord = 0;
            // A buffer too short for the header leaves the word zero, and the loop then finds no
            // records.
            if (buffer.Length > offset + 3)
            {
                pduWord = BitConverter.ToUInt32(buffer, offset) & 0x3FFFFFFF; //Mask off priority and reserved bits;
            }

            ProtocolDataUnit = new J1939PDU(pduWord);
            offset += 4;

            // bufferTrimStart is the full buffer length; nothing is trimmed from the end.
            var bufferTrimStart = buffer.Length;
            while (offset < bufferTrimStart)
            {
                // A trailing record shorter than 20 bytes is silently ignored.
                if (offset + 20 > bufferTrimStart)
                {
                    break;
                }

                // The verification number is assembled little-endian, so bytes 01 02 03 04 give
                // 0x04030201.
                var calibrationVerificationNumberBytes = ((uint)buffer[offset + 3] << 24) +
                                                         ((uint)buffer[offset + 2] << 16) +
                                                         ((uint)buffer[offset + 1] << 8) +
                                                         buffer[offset];
                offset += 4;
                var calibrationIdBytes = new byte[16];
                // BlockCopy gives each record its own 16-byte array, so the entries do not share
                // memory with the buffer.
                Buffer.BlockCopy(buffer, offset, calibrationIdBytes, 0, 16);
                offset += 16;

                CalibrationInformations.Add(new J1939CalibrationInformation(calibrationVerificationNumberBytes, calibrationIdBytes));
            }
        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
        
        public IList<IJ1939CalibrationInformation> CalibrationInformations { get; }
        
        /// <summary>
        /// An empty list prints only the source address, with no placeholder text.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (CalibrationInformations.Count > 0)
            {
                foreach (var calibration in CalibrationInformations)
                {
                    stringBuilder.Append("   ");
                    // The verification number prints in decimal, so 0x04030201 shows as 67305985.
                    stringBuilder.Append(string.Format("VerificationNumber: {0}", calibration.CalibrationVerificationNumber));
                    stringBuilder.Append("  ");
                    stringBuilder.Append("CalibrationId: " + calibration.CalibrationIdString);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the same text as ToString, field for field.
        /// </summary>
        public string ToLongString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (CalibrationInformations.Count > 0)
            {
                foreach (var calibration in CalibrationInformations)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("VerificationNumber: {0}", calibration.CalibrationVerificationNumber));
                    stringBuilder.Append("  ");
                    stringBuilder.Append("CalibrationId: " + calibration.CalibrationIdString);
                }
            }

            return stringBuilder.ToString();
        }
    }
}
