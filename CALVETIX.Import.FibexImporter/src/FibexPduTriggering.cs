/*
 * Reads a FIBEX PDU triggering: the referenced PDU and its cyclic timing. ReadObject records the
 * ID-REF of fx:PDU-REF, and SetRefs resolves it against the already-read PDUs. GetCycleFrequency
 * turns the fx:TIMINGS cyclic repeating time range, written as a duration such as "PT0.01S", into
 * a frequency in 1/seconds. It returns 0 when the value is absent, not in that form, adds up to
 * zero, or throws.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System;
    using System.Globalization;
    using System.Xml;
    using CALVETIX.Shared.Base.ErrorHandling;

    public class FibexPduTriggering : FibexObject
    {
        private const string pduRefNodeName = "PDU-REF";
        /// <summary>
        /// Only the first step gets the fx: prefix from GetValueString, so the later steps carry
        /// their own. The final XPath is
        /// "fx:TIMINGS/fx:CYCLIC-TIMING/fx:REPEATING-TIME-RANGE/fx:VALUE".
        /// </summary>
        private const string repeatingTimeRangeNodeName = "TIMINGS/fx:CYCLIC-TIMING/fx:REPEATING-TIME-RANGE/fx:VALUE";

        private string pduRef;
        private FibexPdu pdu;

        public double GetCycleFrequency()
        {
          try
          {
          var value = GetValueString(prefixFx, repeatingTimeRangeNodeName, string.Empty);

          // Only time-only durations are parsed. A value such as "P1D" or a bare "PT" skips the
          // block and returns 0.
          if (!string.IsNullOrEmpty(value) && value.Length > 2 && string.Compare(value.Substring(0, 2), "PT") == 0)
          {
            // e.g. "PT0.01000S"
            value = value.Substring(2, value.Length - 2);
            var cycleSum = 0.0;

            // Requires at least one character before "H". Hours are stripped before minutes are
            // searched for, so in "PT1H30M" the "M" found later belongs to minutes: 3600 + 1800 =
            // 5400 s.
            var hourPos = value.IndexOf("H");
            if (hourPos > 0)
            {
              // parse hours
              var hoursString = value.Substring(0, hourPos);

              var hours = 0.0;
              // A part that fails to parse adds nothing, but its text is still stripped, so the
              // remaining parts are summed normally.
              if (Double.TryParse(hoursString, NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out hours))
              {
                cycleSum += 3600 * hours;
              }

              value = value.Substring(hourPos + 1);
            }

            var minutesPos = value.IndexOf("M");
            if (minutesPos > 0)
            {
              // parse minutes
              var minutesString = value.Substring(0, minutesPos);

              var minutes = 0.0;
              if (Double.TryParse(minutesString, NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out minutes))
              {
                cycleSum += 60 * minutes;
              }

              value = value.Substring(minutesPos + 1);
            }

            // For "PT0.01000S" the remaining text is "0.01000S", giving 0.01 seconds.
            var secondsPos = value.IndexOf("S");
            if (secondsPos > 0)
            {
              // parse seconds
              var secondsString = value.Substring(0, secondsPos);

              var seconds = 0.0;
              if (Double.TryParse(secondsString, NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
              {
                cycleSum += seconds;
              }
            }

            // calculate frequency
            if (cycleSum > 0)
            {
              // 1 / 0.01 = 100, so a 10 ms cycle reports 100; a total of zero or below returns 0
              // rather than dividing.
              return (1 / cycleSum);
            }
          }
        }
        catch (Exception ex)
        {
          // Any exception is traced with error severity, and the method then returns 0.0 as for an
          // absent value.
          IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "FibexImport: GetCycleFrequencyPdu: {0}", ex.ToString());
        }

            return 0.0;
        }

        public FibexPdu Pdu
        {
            get
            {
                return this.pdu;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            var pduRefNode = GetFxNode(pduRefNodeName);
            if (pduRefNode == null)
            {
                return;
            }

            var idRefAttrs = pduRefNode.Attributes[attributeIdRef];
            if (idRefAttrs != null)
            {
                this.pduRef = idRefAttrs.InnerText;
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Cleared first, so an unmatched reference leaves Pdu null. A null pduRef never
            // matches, because ID returns an empty string, never null.
            this.pdu = null;
            foreach (var p in elements.Pdus)
            {
                if (string.Compare(this.pduRef, p.ID) == 0)
                {
                    this.pdu = p;
                    break;
                }
            }
        }
    }
}
