/*
 * Reads the units and codings of a processing-information node into two lists. Units come from the
 * ho-namespaced UNIT-SPEC/UNITS/UNIT path and codings from fx CODINGS/CODING. Each child is
 * created by the factory and reads its own node. In the second pass, only codings receive SetRefs,
 * with the same elements, processing information and requirements objects that every other SetRefs
 * gets.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Holds the UNIT-SPEC and CODINGS sections that signals refer to.
    /// </summary>
    public class FibexProcessingInformation : FibexObject
    {
        private const string unitSpecNodeName = "UNIT-SPEC";
        private const string unitsNodeName = "UNITS";
        private const string unitNodeName = "UNIT";

        private const string codingsNodeName = "CODINGS";
        private const string codingNodeName = "CODING";

        public List<FibexUnit> Units { get; private set; }

        public List<FibexCoding> Codings { get; private set; }

        /// <summary>
        /// The lists exist from construction, so SetRefs on an object that was never read iterates
        /// an empty Codings list instead of failing.
        /// </summary>
        public FibexProcessingInformation()
        {
            this.Units = new List<FibexUnit>();
            this.Codings = new List<FibexCoding>();
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // The two reads do not depend on each other; each replaces only its own list.
            this.ReadUnits(namespaceManager, fibexFactory);

            this.ReadCodings(namespaceManager, fibexFactory);
        }

        /// <summary>
        /// Units need no linking, so only codings take part in the second pass.
        /// </summary>
        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            foreach (var coding in this.Codings)
            {
                coding.SetRefs(elements, processingInformation, requirements);
            }
        }

        private void ReadUnits(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            // Reset on every read, so a missing UNIT-SPEC leaves an empty list rather than units
            // from an earlier read.
            this.Units = new List<FibexUnit>();

            // Units live under the ho namespace (UNIT-SPEC/UNITS/UNIT), unlike codings, which are
            // under fx.
            var unitSpecNode = this.GetHoNode(unitSpecNodeName);
            if (unitSpecNode == null)
            {
                return;
            }

            // All three levels have to be present. A missing UNIT-SPEC or UNITS returns with no
            // units read, and each lookup is relative to the level above it.
            var unitsNode = this.GetHoNode(unitSpecNode, unitsNodeName);
            if (unitsNode == null)
            {
                return;
            }

            var unitNodes = this.GetHoNodeList(unitsNode, unitNodeName);
            if (unitNodes == null)
            {
                return;
            }

            foreach (XmlNode unitNode in unitNodes)
            {
                var unit = fibexFactory.CreateUnit();
                if (unit == null)
                {
                    // A null unit from the factory stops reading, and units already added are
                    // kept.
                    return;
                }
                unit.ReadObject(unitNode, namespaceManager, fibexFactory);
                this.Units.Add(unit);
            }
        }

        private void ReadCodings(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.Codings = new List<FibexCoding>();

            var codingsNode = GetFxNode(codingsNodeName);
            if (codingsNode == null)
            {
                return;
            }

            // The XPath is relative, so only fx CODING elements directly under CODINGS are
            // selected.
            var codingNodes = this.GetFxNodeList(codingsNode, codingNodeName);
            if (codingNodes == null)
            {
                return;
            }

            foreach (XmlNode codingNode in codingNodes)
            {
                var coding = fibexFactory.CreateCoding();
                if (coding == null)
                {
                    // A null coding ends reading and keeps the codings already collected.
                    return;
                }
                coding.ReadObject(codingNode, namespaceManager, fibexFactory);
                this.Codings.Add(coding);
            }
        }
    }
}
