/*
 * Turns a byte buffer into a J1939PDU header and a list of expanded freeze frames, each a trouble
 * code plus the raw bytes that follow it in the frame. Frames are length-prefixed and read back to
 * back in the constructor. The trouble code is decoded as in the fixed freeze-frame message,
 * including the SPN name lookup in the shared table. No readings are decoded here: everything
 * after the four code bytes is kept as opaque SPN data. The string methods print the code, the
 * length and that data in hex.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Decodes expanded freeze frames: a header word, then frames that each start with a length
    /// byte, followed by a 4-byte trouble code and raw SPN data.
    /// </summary>
    public class J1939DiagnosticMessage25 : IJ1939DiagnosticMessage25
    {
        /// <summary>
        /// offset must point at the header word, and frames start four bytes later. The buffer is
        /// only read, and each frame's data is copied into a new array.
        /// </summary>
        public J1939DiagnosticMessage25(byte[] buffer, int offset)
        {
            ExpandedFreezeFrames = new List<IJ1939ExpandedFreezeFrame>();

            // PDU
            uint pduWord = 0;
            // With three or fewer bytes after offset, the header stays zero and the frame loop
            // does not run.
            if (buffer.Length > offset + 3)
            {
                pduWord = BitConverter.ToUInt32(buffer, offset) & 0x3FFFFFFF; //Mask off priority and reserved bits;
            }

            ProtocolDataUnit = new J1939PDU(pduWord);
            offset += 4;

            // bufferTrimStart is the full buffer length; nothing is trimmed from the end here.
            var bufferTrimStart = buffer.Length;
            // Each pass takes one length byte plus freezeFrameLength bytes. For example, length 7
            // means a 4-byte code and 3 data bytes, 8 bytes in all, and the next length byte
            // follows right after.
            while (offset < bufferTrimStart)
            {
                var freezeFrameLength = buffer[offset]; // byte
                offset++;

                // A length under 4 cannot hold the trouble code. A frame that overruns the buffer
                // stops parsing, and the frames already parsed are kept.
                if (freezeFrameLength == 0 || freezeFrameLength < 4 || offset + freezeFrameLength > bufferTrimStart)
                {
                    break;
                }

                // Trouble Code:  
                var spn1 = buffer[offset]; // byte
                // The bounds check has already ensured that all freezeFrameLength bytes lie in the
                // buffer, so these reads and the data copy stay inside it.
                offset++;
                var spn2 = buffer[offset] << 8;
                offset++;
                // Same layout as the freeze-frame code: SPN bits 16-18 in the top of the third
                // byte, FMI in its low five bits, then the count and method byte.
                var spn3 = (buffer[offset] >> 5) << 16;
                // Example: SPN bytes 0x10 0x02 and third byte 0xE5 give 0x10 + 0x200 + (7 << 16) =
                // 0x70210, with FMI 5.
                var spn = spn1 + spn2 + spn3;
                var fmi = buffer[offset] & 0x1F;
                offset++;
                byte occurenceCount = (byte)(buffer[offset] & 0x7F);
                // The conversion-method flag is only stored, and the SPN above is decoded the same
                // way whatever its value.
                var conversionMethod = (buffer[offset] & 0x80) > 0;
                offset++;
                string signalName;
                if (!J1939DiagnosticTroubleCodeMessage.SpnSignaleNameDictionary.TryGetValue(spn, out signalName))
                {
                    signalName = string.Empty;
                }

                // SPN Data
                var manufacturerSpecificLength = freezeFrameLength - 4;
                // A length of exactly 4 gives an empty array, and the string methods then print no
                // data section.
                var manufacturerSpecificWords = new byte[manufacturerSpecificLength];
                for (int i = 0; i < freezeFrameLength - 4; i++)
                {
                    manufacturerSpecificWords[i] = buffer[offset + i];
                }

                offset += freezeFrameLength - 4;

                var troubleCode = new J1939DiagnosticTroubleCode(spn, signalName, fmi, occurenceCount, conversionMethod);

                // The length byte is stored alongside the data, so FreezeFrameLength - 4 equals
                // the SpnData length for every frame built here.
                ExpandedFreezeFrames.Add(new J1939ExpandedFreezeFrame(troubleCode,
                                                                      freezeFrameLength,
                                                                      manufacturerSpecificWords));
            }
        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }

        public IList<IJ1939ExpandedFreezeFrame> ExpandedFreezeFrames { get; }
        
        /// <summary>
        /// An empty list prints only the source address, with no placeholder text.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (ExpandedFreezeFrames.Count > 0)
            {
                foreach (var freezeFrame in ExpandedFreezeFrames)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", freezeFrame.TroubleCode.SuspectParameterNumber.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FMI: {0}", freezeFrame.TroubleCode.FailureModeIdentifier.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("OC: {0}", freezeFrame.TroubleCode.OccurenceCount));
                    stringBuilder.Append("  ");
                    // The printed length includes the four code bytes, so a frame with 3 data
                    // bytes shows Length: 7.
                    stringBuilder.Append(string.Format("Length: {0}", freezeFrame.FreezeFrameLength));
                    // The data bytes are printed by FreezeFrameLength rather than by SpnData
                    // length, so the two must stay consistent.
                    if(freezeFrame.FreezeFrameLength > 4)
                    {
                        stringBuilder.Append("  SPN Data: ");
                        for (var i = 0; i < freezeFrame.FreezeFrameLength - 4; i++)
                        {
                            // Data bytes print as two uppercase hex digits each, with no
                            // separators.
                            stringBuilder.Append(string.Format("{0:X2}", freezeFrame.SpnData[i]));
                        }
                    }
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
            if (ExpandedFreezeFrames.Count > 0)
            {
                foreach (var freezeFrame in ExpandedFreezeFrames)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", freezeFrame.TroubleCode.SuspectParameterNumber.Value));
                    if (!string.IsNullOrEmpty(freezeFrame.TroubleCode.SuspectParameterNumber.Name))
                    {
                        stringBuilder.Append(" (" + freezeFrame.TroubleCode.SuspectParameterNumber.Name + ")");
                    }

                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FMI: {0}", freezeFrame.TroubleCode.FailureModeIdentifier.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("OC: {0}", freezeFrame.TroubleCode.OccurenceCount));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("Length: {0}", freezeFrame.FreezeFrameLength));
                    if (freezeFrame.FreezeFrameLength > 4)
                    {
                        stringBuilder.Append("  SPN Data: ");
                        for (var i = 0; i < freezeFrame.FreezeFrameLength - 4; i++)
                        {
                            stringBuilder.Append(string.Format("{0:X2}", freezeFrame.SpnData[i]));
                        }
                    }
                }
            }

            return stringBuilder.ToString();
        }
    }
}
