/*
 * Turns a byte buffer holding a header word and a run of length-prefixed freeze frames into a
 * J1939PDU and a list of J1939DiagnosticFreezeFrame objects, all inside the constructor. Each
 * frame is read in a fixed order: a four-byte trouble code, eight bytes of readings, then any
 * manufacturer bytes. The SPN name comes from the shared table in
 * J1939DiagnosticTroubleCodeMessage. ToString and ToLongString only format the stored frames, and
 * the long form adds the SPN name and the torque mode text. Parsing stops at the first frame that
 * is too short or runs past the buffer, and frames already read are kept.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Decodes freeze frames: a header word, then frames that each start with a length byte
    /// covering the trouble code and the readings.
    /// </summary>
    public class J1939DiagnosticMessage04 : IJ1939DiagnosticMessage04
    {
        /// <summary>
        /// Indexed by the low four bits of the torque mode, so all 16 entries must remain.
        /// </summary>
        private static readonly string[] EngineTorqueModes = new string[]{
            "Low idle governor/no request",
            "Accelerator pedal/operator selection",
            "Cruise control",
            "PTO governor",
            "Road speed governor",
            "ASR control",
            "Transmission control",
            "ABS control",
            "Torque limiting",
            "High speed governor",
            "Braking system",
            "Remote accelerator",
            "Service procedure",
            "not defined",
            "Other",
            "Not available" };

        /// <summary>
        /// offset must point at the header word, and frames are read from offset + 4 up to the end
        /// of the buffer. The buffer is only read: the manufacturer bytes are copied into a new
        /// array for each frame, and the other fields are plain values.
        /// </summary>
        public J1939DiagnosticMessage04(byte[] buffer, int offset)
        {
            // The list is created before parsing, so it is empty rather than null when no frame
            // fits.
            FreezeFrames = new List<IJ1939FreezeFrame>();

            // PDU
            uint pduWord = 0;
            // With three or fewer bytes after offset, the header stays zero but offset still moves
            // on by 4. That puts offset at or past the end, so the loop below finds no frames.
            if (buffer.Length > offset + 3)
            {
                // BitConverter reads the four bytes in the machine's byte order. The mask keeps
                // only the low 30 bits.
                pduWord = BitConverter.ToUInt32(buffer, offset) & 0x3FFFFFFF; //Mask off priority and reserved bits;
            }

            ProtocolDataUnit = new J1939PDU(pduWord);
            offset += 4;

            // bufferTrimStart is the full buffer length here, so no trailing bytes are excluded,
            // unlike J1939DiagnosticTroubleCodeMessage, which stops two bytes short.
            var bufferTrimStart = buffer.Length;
            // Each pass consumes one length byte plus exactly freezeFrameLength bytes, which
            // leaves offset on the next length byte. For example, length 14 takes 15 bytes in all:
            // 12 fixed and 2 manufacturer bytes.
            while (offset < bufferTrimStart)
            {
                // The length does not count the length byte itself, which is why offset is moved
                // past it before the bounds check.
                var freezeFrameLength = buffer[offset]; // byte
                offset++;

                // Fewer than 12 bytes cannot hold the 4-byte code and the 8 bytes of fixed
                // readings. A frame that overruns the buffer stops parsing and drops the rest.
                if (freezeFrameLength == 0 || freezeFrameLength < 12 || offset + freezeFrameLength > bufferTrimStart)
                {
                    break;
                }

                // Trouble Code:  
                var spn1 = buffer[offset]; // byte
                // The bounds check above covers every read in this frame, because the code, the
                // readings and the manufacturer bytes together take exactly freezeFrameLength
                // bytes.
                offset++;
                var spn2 = buffer[offset] << 8;
                offset++;
                // The top three bits of the third byte become SPN bits 16-18; its low five bits
                // are the FMI. For example, bytes 0x5C 0x00 0x43 give SPN 0x2005C and FMI 3.
                var spn3 = (buffer[offset] >> 5) << 16;
                // Adding works like OR here because the three parts sit in separate bit ranges:
                // bits 0-7, 8-15 and 16-18.
                var spn = spn1 + spn2 + spn3;
                var fmi = buffer[offset] & 0x1F;
                offset++;
                // The low seven bits are the occurrence count and the top bit selects the
                // conversion method.
                byte occurenceCount = (byte)(buffer[offset] & 0x7F);
                // The flag is only stored on the trouble code. The SPN bytes above are decoded the
                // same way whatever its value.
                var conversionMethod = (buffer[offset] & 0x80) > 0;
                offset++;
                string signalName;
                // The first lookup in the process can trigger the one-time load of the name table.
                // An SPN missing from the table gets an empty name.
                if (!J1939DiagnosticTroubleCodeMessage.SpnSignaleNameDictionary.TryGetValue(spn, out signalName))
                {
                    signalName = string.Empty;
                }
                
                // Freeze Frame Settings
                byte engineTorqueMode = buffer[offset];
                offset++;
                byte boost = buffer[offset];
                offset++;
                // Multi-byte readings are little-endian, low byte first.
                UInt16 engineSpeed = (UInt16)((buffer[offset + 1] << 8) + buffer[offset]);
                // Example: bytes 0x00 0x19 give engine speed 0x1900 = 6400, which J1939EngineSpeed
                // scales to 800.
                offset += 2;
                byte enginePercentLoad = buffer[offset];
                offset++;
                byte engineCoolantTemperature = buffer[offset];
                offset++;
                UInt16 vehicleSpeed = (UInt16)((buffer[offset + 1] << 8) + buffer[offset]);
                offset += 2;
                // Any bytes beyond the 12 fixed ones are kept as raw manufacturer data, and this
                // may be empty.
                var manufacturerSpecificLength = freezeFrameLength - 12;
                // A length of exactly 12 gives an empty array rather than null, and the printing
                // methods test its Length.
                var manufacturerSpecificWords = new byte[manufacturerSpecificLength];
                for (int i = 0; i < manufacturerSpecificLength; i++)
                {
                    manufacturerSpecificWords[i] = buffer[offset + i];
                }

                offset += manufacturerSpecificLength;

                // The readings are passed as raw bytes, and J1939DiagnosticFreezeFrame wraps them
                // in the scaled types. The length byte is kept as received.
                var troubleCode = new J1939DiagnosticTroubleCode(spn, signalName, fmi, occurenceCount, conversionMethod);

                FreezeFrames.Add(new J1939DiagnosticFreezeFrame(troubleCode,
                                                                freezeFrameLength, 
                                                                engineTorqueMode,
                                                                boost, 
                                                                engineSpeed, 
                                                                enginePercentLoad, 
                                                                engineCoolantTemperature, 
                                                                vehicleSpeed, 
                                                                manufacturerSpecificWords));
            }
        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }

        public IList<IJ1939FreezeFrame> FreezeFrames { get; }

        /// <summary>
        /// Shows the raw torque mode number, while ToLongString maps it to text.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            // The source address is printed in lowercase hex without padding.
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (FreezeFrames.Count > 0)
            {
                // Frames are appended with no line breaks, separated only by runs of spaces, so
                // the whole message comes out as one line.
                foreach (var freezeFrame in FreezeFrames)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", freezeFrame.TroubleCode.SuspectParameterNumber.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FMI: {0}", freezeFrame.TroubleCode.FailureModeIdentifier.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("OC: {0}", freezeFrame.TroubleCode.OccurenceCount));
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("EngineTorqueMode: {0}", freezeFrame.EngineTorqueMode));
                    stringBuilder.Append("  ");
                    // Only boost is formatted through FormatValueAs with kPa. The other readings
                    // use the ValueWithUnit's own string form.
                    stringBuilder.Append("Boost: " + freezeFrame.Boost.ScaledValue.FormatValueAs("kPa"));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EngineSpeed: {0}", freezeFrame.EngineSpeed.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EnginePercentLoad: {0}", freezeFrame.EnginePercentLoad.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EngineCoolantTemperature: {0}", freezeFrame.EngineCoolantTemperature.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("VehicleSpeed: {0}", freezeFrame.VehicleSpeed.ScaledValue));
                    // Manufacturer bytes print as two uppercase hex digits each, with no
                    // separator, so 0x0A 0xFF prints as 0AFF.
                    if (freezeFrame.ManufacturerSpecificInformation.Length != 0)
                    {
                        stringBuilder.Append("  Manufacturer specific: ");
                        for (var i = 0; i < freezeFrame.ManufacturerSpecificInformation.Length; i++)
                        {
                            stringBuilder.Append(string.Format("{0:X2}", freezeFrame.ManufacturerSpecificInformation[i]));
                        }
                    }
                }
            }
            else
            {
                // Here an empty list is reported with text, whereas the other diagnostic messages
                // print only the address.
                stringBuilder.Append("   no DTCs");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Same layout as ToString, apart from the SPN name and the torque mode text.
        /// </summary>
        public string ToLongString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            if (FreezeFrames.Count > 0)
            {
                foreach (var freezeFrame in FreezeFrames)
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
                    stringBuilder.Append("   ");
                    // Masking with 0x0F maps any byte to one of the 16 table entries and ignores
                    // the top four bits. For example, 0x12 shows "Cruise control".
                    stringBuilder.Append("EngineTorqueMode: " + EngineTorqueModes[freezeFrame.EngineTorqueMode & 0x0F]);
                    stringBuilder.Append("  ");
                    stringBuilder.Append("Boost: " + freezeFrame.Boost.ScaledValue.FormatValueAs("kPa"));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EngineSpeed: {0}", freezeFrame.EngineSpeed.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EnginePercentLoad: {0}", freezeFrame.EnginePercentLoad.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("EngineCoolantTemperature: {0}", freezeFrame.EngineCoolantTemperature.ScaledValue));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("VehicleSpeed: {0}", freezeFrame.VehicleSpeed.ScaledValue));
                    if (freezeFrame.ManufacturerSpecificInformation.Length != 0)
                    {
                        stringBuilder.Append("  Manufacturer specific: ");
                        for (var i = 0; i < freezeFrame.ManufacturerSpecificInformation.Length; i++)
                        {
                            stringBuilder.Append(string.Format("{0:X2}", freezeFrame.ManufacturerSpecificInformation[i]));
                        }
                    }
                }
            }
            else
            {
                stringBuilder.Append("   no DTCs");
            }

            return stringBuilder.ToString();
        }
    }
}
