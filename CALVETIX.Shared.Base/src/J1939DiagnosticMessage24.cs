/*
 * Turns a byte buffer into a J1939PDU header and one J1939SpnSupport entry per four-byte record,
 * each giving an SPN, three support flags and a data length. The SPN is assembled from three bytes
 * with the same bit layout the trouble codes use, and its name comes from the shared table in
 * J1939DiagnosticTroubleCodeMessage. Parsing is done once in the constructor. The two string
 * methods only format the stored entries and differ only in the SPN name.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Decodes the list of supported SPNs: a header word, then 4-byte entries of SPN, support flags
    /// and data length.
    /// </summary>
    public class J1939DiagnosticMessage24 : IJ1939DiagnosticMessage24
    {
        /// <summary>
        /// Entries are read from offset + 4 to the end of the buffer in steps of four bytes. For
        /// example, 10 bytes after the header give two entries, and the last 2 bytes are dropped.
        /// </summary>
        public J1939DiagnosticMessage24(byte[] buffer, int offset)
        {
            SupportedSpns = new List<IJ1939SpnSupport>();

            // PDU
            uint pduWord = 0;
            // With three or fewer bytes after offset, the header word stays zero and offset then
            // passes the end, so no entries are read.
            if (buffer.Length > offset + 3)
            {
                pduWord = BitConverter.ToUInt32(buffer, offset) & 0x3FFFFFFF; //Mask off priority and reserved bits;
            }

            ProtocolDataUnit = new J1939PDU(pduWord);
            offset += 4;

            var bufferTrimStart = buffer.Length;
            // bufferTrimStart is the full buffer length here, and each pass consumes exactly four
            // bytes.
            while (offset < bufferTrimStart)
            {
                // A trailing entry shorter than 4 bytes is ignored.
                if (offset + 4 > bufferTrimStart)
                {
                    break;
                }

                // SPN niederwertiges Byte:
                var spn1 = buffer[offset]; // byte
                offset++;
                // SPN mittleres Byte; muss nach links Geshiftet werden:
                var spn2 = buffer[offset] << 8;
                // The third byte holds SPN bits 16-18 in its top three bits and the support flags
                // in its low three bits: 0x04 test result, 0x02 data stream, 0x01 freeze frame.
                // Bits 3 and 4 are not read. For example, 0x25 adds 0x10000 to the SPN and sets
                // the test-result and freeze-frame flags.
                offset++;
                // SPN höchstwertiges Byte; muss nach links Geshiftet werden:
                var spn3 = (buffer[offset] >> 5) << 16;
                // Die Bits 17-19 von aus dem höchstwertigen Byte:
                var spn = spn1 + spn2 + spn3;
                // Bit 20 vom höchstwertigen Byte
                var supportInTestResult = (buffer[offset] & 4) == 4;
                // Bit 21 vom höchstwertigen Byte
                var supportInDataStream = (buffer[offset] & 2) == 2;
                // Bit 22 vom höchstwertigen Byte
                var supportInFreezeFrame = (buffer[offset] & 1) == 1;
                offset++;
                // The fourth byte is the SPN's data length, stored unchanged.
                var spnLength = buffer[offset];
                offset++;

                string signalName;
                // An SPN missing from the name table keeps an empty name. The first lookup can
                // trigger the one-time load of the table.
                if (!J1939DiagnosticTroubleCodeMessage.SpnSignaleNameDictionary.TryGetValue(spn, out signalName))
                {
                    signalName = string.Empty;
                }
                
                var spnAsObject = new J1939SuspectParameterNumber(spn, signalName);

                // The flags are passed in freeze-frame, data-stream, test-result order, the
                // reverse of the bit order they were read in, so a change to either side must keep
                // that mapping.
                SupportedSpns.Add(new J1939SpnSupport(spnAsObject, supportInFreezeFrame, supportInDataStream, supportInTestResult, spnLength));
            }
        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }

        public IList<IJ1939SpnSupport> SupportedSpns { get; }
        
        /// <summary>
        /// Flags print as True or False, and an empty list prints only the source address.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (SupportedSpns.Count > 0)
            {
                foreach (var spn in SupportedSpns)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", spn.SuspectParameterNumber.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("TR: {0}", spn.SupportedInScaledTestResult));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("DS: {0}", spn.SupportedInDataStream));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FF: {0}", spn.SupportedInExpandedFreezeFrame));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("Len: {0}", spn.SpnDataLength));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Same as ToString, except that a known SPN name follows the number in parentheses.
        /// </summary>
        public string ToLongString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (SupportedSpns.Count > 0)
            {
                foreach (var spn in SupportedSpns)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", spn.SuspectParameterNumber.Value));
                    if (!string.IsNullOrEmpty(spn.SuspectParameterNumber.Name))
                    {
                        stringBuilder.Append(" (" + spn.SuspectParameterNumber.Name + ")");
                    }

                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("TR: {0}", spn.SupportedInScaledTestResult));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("DS: {0}", spn.SupportedInDataStream));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FF: {0}", spn.SupportedInExpandedFreezeFrame));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("Len: {0}", spn.SpnDataLength));
                }
            }

            return stringBuilder.ToString();
        }
    }
}
