/*
 * Holds one decoded trouble code (SPN with name, FMI, occurrence count and conversion-method flag)
 * and can decode one from a 4-byte block. SPN names come from an XML list embedded in the
 * assembly. The list is loaded into a static dictionary on first use and reused after that.
 * CreateTroubleCode and the DM31 parser both look names up there.
 */
namespace CALVETIX.Shared.Base
{
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Reflection;

    public class J1939DiagnosticTroubleCode : IJ1939DiagnosticTroubleCode
    {
        private static Dictionary<int, string> _spnNameDictionary;

        internal static Dictionary<int,string> SpnSignaleNameDictionary
        {
            get
            {
                // Once the field is set, later calls return the cached dictionary without reading
                // the resource again.
                if (_spnNameDictionary != null) return _spnNameDictionary;
                var doc = new XmlDocument();

                const string resourceName = "CALVETIX.Shared.Base.J1939SuspectParameterNumberList.xml";
                
                doc.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
                // Expects a SuspectParameterNumbers root with SuspectParameterNumber children,
                // each holding Value and Name elements. Value must parse as an integer, and a
                // repeated Value makes Dictionary.Add throw.
                var xmlNodes = doc.SelectSingleNode("SuspectParameterNumbers").SelectNodes("SuspectParameterNumber");

                _spnNameDictionary = new Dictionary<int, string>();
                foreach (XmlNode node in xmlNodes)
                {
                    var spn = Convert.ToInt32(node.SelectSingleNode("Value").InnerText);
                    var name = node.SelectSingleNode("Name").InnerText;
                    _spnNameDictionary.Add(spn, name);
                }
                return _spnNameDictionary;

            }
        }

        public J1939DiagnosticTroubleCode(int spn, string spnName, int fmi, byte oc, bool cm)
        {
            SuspectParameterNumber = new J1939SuspectParameterNumber(spn,spnName);
            FailureModeIdentifier = new J1939FailureModeIdentifier(fmi);
            OccurenceCount = oc;
            ConversionMethod = cm;
        }

        /// <summary>
        /// Returns null for a buffer under 4 bytes, and for an all-zero slot where SPN, FMI and
        /// occurrence count are all 0.
        /// </summary>
        public static J1939DiagnosticTroubleCode CreateTroubleCode(
            byte[] buffer,
            J1939SpnConversionMethodType defaultConversionMethod = J1939SpnConversionMethodType.LastBitCoded)
        {
            var spnConversionMethod = J1939SpnConversionMethodType.Undefined;
            if (buffer.Length < 4) return null;
            var conversionMethod = (buffer[3] & 0x80) > 0;
            // The caller's layout is used only when bit 7 of byte four is set. Otherwise the
            // default branch below applies, whatever defaultConversionMethod says.
            if (conversionMethod)
            {
                spnConversionMethod = defaultConversionMethod;
            }
            int spn;
            int spn3 = 0;
            switch (spnConversionMethod)
            {
                // With bytes 0x01, 0x02, 0x20, LastBitCoded gives 2048 + 16 + 1 = 2065,
                // FirstBitCoded gives 8 + 4096 + 1 = 4105, and the default layout gives 1 + 512 +
                // 65536 = 66049.
                case J1939SpnConversionMethodType.LastBitCoded:
                    int spn1 = buffer[0] << 11;
                    spn3 = buffer[1] << 3;
                    var spn4 = buffer[2] >> 5;
                    spn = spn1 + spn3 + spn4;
                    break;
                case J1939SpnConversionMethodType.FirstBitCoded:
                    int spn12 = buffer[0] << 3;
                    spn3 = buffer[1] << 11;
                    var spn32 = buffer[2] >> 5;
                    spn = spn12 + spn3 + spn32;
                    break;
                default:
                    byte spn0 = buffer[0];
                    spn3 = buffer[1] << 8;
                    var spn2 = (buffer[2] >> 5) << 16;
                    spn = spn0 + spn3 + spn2;
                    break;
            }


            // FMI and count are read the same way for every layout. The stored ConversionMethod is
            // the raw bit, not the layout that was chosen.
            var fmi = buffer[2] & 0x1F;
            var occurenceCount = (byte) (buffer[3] & 0x7F);
            
            if (spn == 0 && fmi == 0 && occurenceCount == 0) return null;

            if (!SpnSignaleNameDictionary.TryGetValue(spn, out var spnName))
            {
                spnName = string.Empty;
            }
            return new J1939DiagnosticTroubleCode(spn, spnName, fmi, occurenceCount, conversionMethod);
        }

        public IJ1939SuspectParameterNumber SuspectParameterNumber { get; }
        public IJ1939FailureModeIdentifier FailureModeIdentifier { get; }
        public byte OccurenceCount { get; }
        public bool ConversionMethod { get; }
    }
}
