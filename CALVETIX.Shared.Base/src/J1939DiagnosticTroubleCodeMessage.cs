/*
 * Parses a J1939 diagnostic message from a byte buffer into a header, four indicator lamps and a
 * list of trouble codes. The constructor reads a four-byte header word, then two lamp bytes that
 * CreateLamps splits into two-bit fields. It then hands consecutive four-byte groups to
 * J1939DiagnosticTroubleCode.CreateTroubleCode and stops at the end of the buffer, at a trailing
 * all-0xFF group or at a null result. ToString and ToLongString render the parsed state on one
 * line, and the long form adds names and texts. A lazily loaded static dictionary maps suspect
 * parameter numbers to names taken from an embedded XML resource.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using Types;

    public class J1939DiagnosticTroubleCodeMessage : IJ1939DiagnosticTroubleCodeMessage
    {
        /// <summary>
        /// Filled on the first read of SpnSignaleNameDictionary and then shared by all instances.
        /// </summary>
        private static Dictionary<int, string> _spnNameDictionary;

        internal static Dictionary<int, string> SpnSignaleNameDictionary
        {
            get
            {
                if (_spnNameDictionary != null)
                {
                    return _spnNameDictionary;
                }

                var xmlDocument = new XmlDocument();
                var resourceName = "CALVETIX.Shared.Base.J1939SuspectParameterNumberList.xml";
                // The resource is found by its full manifest name, which has to match the embedded
                // file's namespace and file name exactly.
                xmlDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
                // Expects a root SuspectParameterNumbers element holding SuspectParameterNumber
                // elements, each with Value and Name children, and each Value must parse as an
                // integer.
                var spnNodes = xmlDocument.SelectSingleNode("SuspectParameterNumbers").SelectNodes("SuspectParameterNumber");
                _spnNameDictionary = new Dictionary<int, string>();

                foreach(XmlNode node in spnNodes)
                {
                    int spn = Convert.ToInt32(node.SelectSingleNode("Value").InnerText);
                    var name = node.SelectSingleNode("Name").InnerText;
                    // Add throws on a repeated Value, so each number may appear only once in the
                    // resource.
                    _spnNameDictionary.Add(spn, name);
                }

                return _spnNameDictionary;
            }
        }

        /// <summary>
        /// spnConversionMethod is passed unchanged to CreateTroubleCode for every four-byte group.
        /// </summary>
        public J1939DiagnosticTroubleCodeMessage(byte[] buffer, int offset, J1939SpnConversionMethodType spnConversionMethod = J1939SpnConversionMethodType.Method4)
        {
            TroubleCodes = new List<IJ1939DiagnosticTroubleCode>();

            // PDU
            uint pduWord = 0;
            // Buffers with three bytes or fewer after offset keep a zero header word, but offset
            // still moves on by 4.
            if (buffer.Length > offset + 3)
            {
                // BitConverter follows the machine's byte order, so on a little-endian host
                // buffer[offset] becomes the lowest byte of the word.
                pduWord = BitConverter.ToUInt32(buffer, offset) & 0x3FFFFFFF; //Mask off priority and reserved bits;
            }

            ProtocolDataUnit = new J1939PDU(pduWord);
            offset += 4;

            // Lamps
            byte status = 0;
            byte flashStatus = 0;

            // The lamp bytes are read only when both of them lie inside the buffer; otherwise every
            // lamp is built from zero.
            if (buffer.Length > offset + 1)
            {
                // Lamp Status und Lamp Flash Status
                status = buffer[offset];
                flashStatus = buffer[offset + 1];
            }

            CreateLamps(status, flashStatus);

            // DTCs
            if (buffer.Length <= 6)
            {
                // This test uses the whole buffer length, not offset, so a buffer of six bytes or
                // fewer keeps an empty TroubleCodes list wherever the message starts.
                return;
            }

            // A group is started only while offset is below Length - 2, so no group begins in the
            // last two bytes.
            var bufferTrimStart = buffer.Length - 2;

            // Skips the two lamp bytes even when they were not read.
            offset += 2;
            while (offset < bufferTrimStart)
            {
                var dtcTempBytes = BitConverter.ToUInt32(buffer, offset);
                // An all-0xFF group counts as filler only when it is the last one before the trim
                // point, and anywhere else it is parsed like any code. With a 10-byte buffer and
                // offset 0, the group at 6 gives 6 + 4 >= 8, so a trailing FF FF FF FF ends the
                // loop and no code is added.
                if (offset + 4 >= bufferTrimStart && dtcTempBytes == 0xffffffff)
                {
                    break;
                }

                // Temp. Trouble Code Array
                var troubleCodeBytes = new byte[4];
                Array.Copy(buffer, offset, troubleCodeBytes, 0, 4);
                var troubleCode = J1939DiagnosticTroubleCode.CreateTroubleCode(troubleCodeBytes, spnConversionMethod);
                offset += 4;

                // Falls diebytes nicht stimmen (also null ist), dann beenden!
                if (troubleCode == null)
                {
                    // A null code stops parsing, so groups after it are dropped and codes already
                    // added are kept.
                    break;
                }

                TroubleCodes.Add(troubleCode);
            }
        }

        public IJ1939ProtocolDataUnit ProtocolDataUnit { get; }

        public IJ1939Lamp MalfunctionIndicatorLamp { get; private set; }

        public IJ1939Lamp RedStopLamp { get; private set; }

        public IJ1939Lamp AmberWarningLamp { get; private set; }

        public IJ1939Lamp ProtectLamp { get; private set; }

        public IList<IJ1939DiagnosticTroubleCode> TroubleCodes { get; }

        /// <summary>
        /// Compact form, showing each lamp's CompleteStatus and the bare SPN, FMI and occurrence
        /// count of each code.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            stringBuilder.Append("  ");
            stringBuilder.Append(MalfunctionIndicatorLamp.Name + ": " + MalfunctionIndicatorLamp.CompleteStatus.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(RedStopLamp.Name + ": " + RedStopLamp.CompleteStatus.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(AmberWarningLamp.Name + ": " + AmberWarningLamp.CompleteStatus.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(ProtectLamp.Name + ": " + ProtectLamp.CompleteStatus.ToString());
            if (TroubleCodes.Count > 0)
            {
                foreach (var tc in TroubleCodes)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", tc.SuspectParameterNumber.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FMI: {0}", tc.FailureModeIdentifier.Value));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("OC: {0}", tc.OccurenceCount));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Uses each lamp's Status instead of CompleteStatus, and adds the SPN name when it is not
        /// empty and the FMI text in brackets.
        /// </summary>
        public string ToLongString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("SA: 0x{0:x}", ProtocolDataUnit.SourceAddress));
            stringBuilder.Append("  ");
            stringBuilder.Append(MalfunctionIndicatorLamp.Name + ": " + MalfunctionIndicatorLamp.Status.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(RedStopLamp.Name + ": " + RedStopLamp.Status.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(AmberWarningLamp.Name + ": " + AmberWarningLamp.Status.ToString());
            stringBuilder.Append("  ");
            stringBuilder.Append(ProtectLamp.Name + ": " + ProtectLamp.Status.ToString());
            if (TroubleCodes.Count > 0)
            {
                foreach (var tc in TroubleCodes)
                {
                    stringBuilder.Append("   ");
                    stringBuilder.Append(string.Format("SPN: {0}", tc.SuspectParameterNumber.Value));
                    if (!string.IsNullOrEmpty(tc.SuspectParameterNumber.Name))
                    {
                        stringBuilder.Append(" (" + tc.SuspectParameterNumber.Name + ")");
                    }

                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("FMI: {0} ({1})", tc.FailureModeIdentifier.Value, tc.FailureModeIdentifier.Text));
                    stringBuilder.Append("  ");
                    stringBuilder.Append(string.Format("OC: {0}", tc.OccurenceCount));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Both bytes share one layout of four two-bit fields: Protect in bits 0-1, AWL in 2-3, RSL
        /// in 4-5 and MIL in 6-7, and each lamp takes the same field from both bytes. For status
        /// 0x44, Protect gets 0, AWL (0x44 &gt;&gt; 2) &amp; 3 = 1, RSL (0x44 &gt;&gt; 4) &amp; 3 =
        /// 0 and MIL (0x44 &gt;&gt; 6) &amp; 3 = 1.
        /// </summary>
        private void CreateLamps(byte status, byte flashStatus)
        {
            byte mask = 0x3;                                    // maske 00000011
            byte shift = 0;                                     // bit start!
            ProtectLamp = new J1939Lamp(
                (byte)((status >> shift) & mask),
                (byte)((flashStatus >> shift) & mask),
                "Protect");

            shift = 2;                                          // bit start!
            AmberWarningLamp = new J1939Lamp(
                (byte)((status >> shift) & mask),
                (byte)((flashStatus >> shift) & mask),
                "AWL");

            shift = 4;                                          // bit start!
            RedStopLamp = new J1939Lamp(
                (byte)((status >> shift) & mask),
                (byte)((flashStatus >> shift) & mask),
                "RSL");

            shift = 6;                                          // bit start!
            MalfunctionIndicatorLamp = new J1939Lamp(
                (byte)((status >> shift) & mask),
                (byte)((flashStatus >> shift) & mask),
                "MIL");
        }
    }
}
