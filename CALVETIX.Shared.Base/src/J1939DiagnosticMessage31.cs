/*
 * Decodes one DM31-style trouble-code message into a protocol header and a list of trouble codes,
 * each paired with four lamp states. The constructor does all the parsing once. It reads a 4-byte
 * header at offset, then walks fixed 6-byte blocks. For each block it builds a
 * J1939DiagnosticTroubleCode and four J1939Lamp objects and stores them together as a
 * J1939SpnLampAssociation. ToString and ToLongString only read these parsed results.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class J1939DiagnosticMessage31 : IJ1939DiagnosticMessage31
    {
        public J1939DiagnosticMessage31(byte[] buffer, int offset)
        {
            LampAssociations = new List<IJ1939SpnLampAssociation>();
            var pdu = 0U;
            // Only the low 30 bits are kept for the header. A buffer of 3 bytes or fewer after
            // offset leaves the header at zero.
            if (buffer.Length > offset + 3) pdu = BitConverter.ToUInt32(buffer, offset) & 0x3fffffff;

            ProtocolDataUnit = new J1939PDU(pdu);
            // The header is skipped even when it was too short to read. In that case offset passes
            // buffer.Length and the loop below never runs.
            offset += 4;
            var length = buffer.Length;
            // Blocks follow the header back to back. A trailing piece shorter than 6 bytes is
            // dropped without error.
            while (offset < length)
            {
                // Each trouble code builds a 6 bytes long blocks in the message
                if (offset + 6 > length) break;
                // SPN is 19 bits: byte one gives bits 0–7, byte two bits 8–15, and the top three
                // bits of byte three bits 16–18. For example, 0x6E, 0x00, 0x23 give 110 + 0 + (1
                // << 16) = 65646.
                var spn = buffer[offset];
                offset++;
                var spn2 = buffer[offset] << 8;
                offset++;
                var spn3 = ((buffer[offset] >> 5) << 16);
                var spnValue = spn + spn2 + spn3;
                // The low five bits of that same third byte are the FMI (3 in the example), so
                // offset advances only after both reads.
                int fmi = buffer[offset] & 0x1F;
                offset++;
                // In byte four, the low seven bits are the occurrence count (0–127) and bit 7 is
                // the conversion-method flag, kept as a raw bool.
                var counter = (byte) (buffer[offset] & 0x7F);
                var conversionMethod = (buffer[offset] & 0x80) > 0;
                offset++;

                // An SPN missing from the dictionary gets an empty name, which makes ToLongString
                // leave out the parenthesised name.
                if (!J1939DiagnosticTroubleCodeMessage.SpnSignaleNameDictionary.TryGetValue(            spnValue, out var spnName))
                {
                    spnName = string.Empty;
                }

                var troubleCode = new J1939DiagnosticTroubleCode(spnValue, spnName , fmi, counter, conversionMethod);

                // Load Status
                // Load Lamps
                // MIL Status/Flash, Red Status/Flash, Amber Status/Flash, Protect Status/Flash
                var lampStatus = buffer[offset];
                // Byte five holds the on/off field and byte six the flash field of all four lamps,
                // two bits per lamp at the same positions in both bytes.
                var lampFlashStatus = buffer[offset+1];
                offset += 2;
                // Translate bit to lamp status
                byte bitsPerStatus = 3;

                // Protect Lamp.
                byte shiftBits = 0;
                // The value 3 acts as the two-bit mask 0b11. Lamps sit at bit pairs 0–1 (Protect),
                // 2–3 (AWL), 4–5 (RSL) and 6–7 (MIL); a status byte of 0x44 gives MIL (0x44 >> 6)
                // & 3 = 1, RSL 0, AWL 1 and Protect 0.
                var protectLamp = new J1939Lamp((byte)(((lampStatus >> shiftBits) & bitsPerStatus) ), (byte)((lampFlashStatus >> shiftBits) & bitsPerStatus),"Protect");

                // AWL lamp.
                shiftBits = 2;
                var awLamp = new J1939Lamp((byte)(((lampStatus >> shiftBits) & bitsPerStatus) ),
                    (byte)((lampFlashStatus >> shiftBits) & bitsPerStatus),"AWL");

                // RSL lamp.
                shiftBits = 4;
                var rslLamp = new J1939Lamp((byte)((lampStatus >> shiftBits) & bitsPerStatus),
                    (byte)((lampFlashStatus >> shiftBits) & bitsPerStatus),"RSL");

                
                // MIL Lamp.
                shiftBits = 6;
                var milLamp = new J1939Lamp((byte)(((lampStatus >> shiftBits) & bitsPerStatus) ),
                    (byte)((lampFlashStatus >> shiftBits) & bitsPerStatus),"MIL");
                

                // The argument order must match the association constructor: MIL, red stop, amber
                // warning, protect.
                LampAssociations.Add(new J1939SpnLampAssociation(troubleCode, milLamp, rslLamp,awLamp,protectLamp));
            }

        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }

        public IList<IJ1939SpnLampAssociation> LampAssociations { get; }

        /// <summary>
        /// Returns "SA: 0x" plus the header's lowest byte in lower-case hex, then for each block
        /// the SPN number and each lamp's Name and Status. With no blocks, only the address part is
        /// returned.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append($"SA: 0x{ProtocolDataUnit.SourceAddress:x}");
            if (LampAssociations.Count > 0)
            {
                foreach (var lampAsso in LampAssociations)
                {
                    sb.Append("   ");
                    sb.Append($"SPN: {lampAsso.TroubleCode.SuspectParameterNumber.Value}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.MalfunctionIndicatorLamp.Name}: {lampAsso.MalfunctionIndicatorLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.RedStopLamp.Name}: {lampAsso.RedStopLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.AmberWarningLamp.Name}: {lampAsso.AmberWarningLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.ProtectLamp.Name}: {lampAsso.ProtectLamp.Status}");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Same layout as ToString, but adds the SPN name in parentheses after the number when the
        /// name is non-empty.
        /// </summary>
        public string ToLongString()
        {
            var sb = new StringBuilder();
            sb.Append($"SA: 0x{ProtocolDataUnit.SourceAddress:x}");
            if (LampAssociations.Count > 0)
            {
                foreach (var lampAsso in LampAssociations)
                {
                    sb.Append("   ");
                    sb.Append($"SPN: {lampAsso.TroubleCode.SuspectParameterNumber.Value}");
                    if (!string.IsNullOrEmpty(lampAsso.TroubleCode.SuspectParameterNumber.Name))
                    {
                        sb.Append(" (" + lampAsso.TroubleCode.SuspectParameterNumber.Name + ")");
                    }
                    sb.Append("  ");
                    sb.Append($"{lampAsso.MalfunctionIndicatorLamp.Name}: {lampAsso.MalfunctionIndicatorLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.RedStopLamp.Name}: {lampAsso.RedStopLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.AmberWarningLamp.Name}: {lampAsso.AmberWarningLamp.Status}");
                    sb.Append("  ");
                    sb.Append($"{lampAsso.ProtectLamp.Name}: {lampAsso.ProtectLamp.Status}");
                }
            }
            return sb.ToString();
        }
    }
}
