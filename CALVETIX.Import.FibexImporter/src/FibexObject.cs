/*
 * Base type for FIBEX elements. It gives every element id, name and description lookups and typed
 * value readers over the element's XML node. ReadObject stores the node and namespace manager, and
 * each property or helper afterwards runs an XPath relative to that node, using the fx or ho
 * prefix resolved through the manager. Values are not cached: every access queries the XML again,
 * and a missing or unparseable value yields the caller's default. SetRefs is a second-pass hook
 * that subclasses override to resolve ID-REF strings once every element has been read.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System;
    using System.Xml;

    public class FibexObject
    {
        /// <summary>
        /// These prefixes only work if the namespace manager passed to ReadObject defines them; an
        /// undefined prefix makes the XPath selection throw.
        /// </summary>
        protected const string prefixFx = "fx";
        protected const string prefixFlexRay = "flexray";
        protected const string attributeId = "ID";
        protected const string attributeIdRef = "ID-REF";

        protected const string prefixHo = "ho";
        protected const string parameterShortName = "SHORT-NAME";
        protected const string parameterDisplayName = "DISPLAY-NAME";
        protected const string parameterDescription = "DESCRIPTION";

        protected const string parameterDesc = "DESC";

        /// <summary>
        /// Set only by ReadObject; any property or lookup used before that fails with a
        /// NullReferenceException.
        /// </summary>
        protected XmlNode xmlNode;
        protected XmlNamespaceManager xmlNamespaceManager;

        public string ID
        {
            get
            {
                // The id comes from the element's own ID attribute, not from a child element, and
                // is never null, only empty when absent.
                var idAttribute = xmlNode.Attributes[attributeId];
                if (idAttribute == null)
                {
                    return string.Empty;
                }
                return idAttribute.InnerText;
            }
        }

        public string Name
        {
            get
            {
                return this.ShortName;
            }
        }

        public string ShortName
        {
            get
            {
                return GetHoValueString(parameterShortName, string.Empty);
            }
        }

        public string Reference
        {
            get
            {
                return this.DisplayName;
            }
        }

        public string DisplayName
        {
            get
            {
                // Falls back to the short name, so an element with
                // <ho:SHORT-NAME>Eng</ho:SHORT-NAME> and no display name reports "Eng" for
                // DisplayName and Reference.
                return GetHoValueString(parameterDisplayName, this.ShortName);
            }
        }

        public string Comment
        {
            get
            {
                return this.Description;
            }
        }

        public string Description
        {
            get
            {
                return GetHoValueString(parameterDescription, string.Empty);
            }
        }

        /// <summary>
        /// Reads ho:DESC, a different child element from the ho:DESCRIPTION that Description and
        /// Comment use.
        /// </summary>
        public string Desc
        {
            get
            {
                return GetHoValueString(parameterDesc, string.Empty);
            }
        }

        /// <summary>
        /// Subclasses call this first, because their own lookups go through the node and manager
        /// stored here.
        /// </summary>
        public virtual void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.xmlNode = objectNode;
            this.xmlNamespaceManager = namespaceManager;
        }

        /// <summary>
        /// No-op by default; overrides look up referenced objects in the supplied elements.
        /// </summary>
        public virtual void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
        }

        protected string GetHoValueString(string key, string defaultValue)
        {
            return this.GetValueString(prefixHo, key, defaultValue);
        }

        protected string GetFxValueString(string key, string defaultValue)
        {
            return this.GetValueString(prefixFx, key, defaultValue);
        }

        /// <summary>
        /// The default applies only when the child element is missing. An empty element such as
        /// &lt;ho:SHORT-NAME/&gt; returns "" even when a different default was given, and InnerText
        /// joins the text of all descendants.
        /// </summary>
        protected string GetValueString(string prefix, string key, string defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }
            return param.InnerText;
        }

        protected byte GetValueByte(string prefix, string key, byte defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }

            byte res;
            // TryParse uses the current culture and rejects out-of-range text, so "256" or "-1"
            // returns the default.
            if (!Byte.TryParse(param.InnerText, out res))
            {
                return defaultValue;
            }

            return res;
        }

        protected ushort GetValueUshort(string prefix, string key, ushort defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }

            ushort res;
            if (!UInt16.TryParse(param.InnerText, out res))
            {
                return defaultValue;
            }

            return res;
        }

        protected uint GetValueUint(string prefix, string key, uint defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }

            uint res;
            if (!UInt32.TryParse(param.InnerText, out res))
            {
                return defaultValue;
            }

            return res;
        }

        /// <summary>
        /// XmlConvert parses culture-invariantly in XML Schema format, so "1E7" gives 10000000 and
        /// "INF" gives infinity. Any parse exception falls back to the default instead of
        /// propagating.
        /// </summary>
        public double GetValueDouble(string prefix, string key, double defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }

            try
            {
                return XmlConvert.ToDouble(param.InnerText);
            }
            catch (System.Exception)
            {
                return defaultValue;
            }
        }

        protected bool GetValueBool(string prefix, string key, bool defaultValue)
        {
            var param = this.GetParameterNode(prefix, key);
            if (param == null)
            {
                return defaultValue;
            }

            bool res;
            // Boolean.TryParse accepts only "true" or "false" in any letter case, so an XML value
            // of "1" or "0" returns the default.
            if (!Boolean.TryParse(param.InnerText, out res))
            {
                return defaultValue;
            }

            return res;
        }

        private XmlNode GetParameterNode(string prefix, string name)
        {
            // Produces a relative path such as "fx:SPEED", so only direct children of the stored
            // node are searched, and the first match wins.
            return xmlNode.SelectSingleNode(string.Format("{0}:{1}", prefix, name), xmlNamespaceManager);
        }

        protected XmlNode GetFxNode(string name)
        {
            return xmlNode.SelectSingleNode(GetFxNodeXpath(name), xmlNamespaceManager);
        }

        protected XmlNodeList GetFxNodeList(XmlNode parentNode, string name)
        {
            return parentNode.SelectNodes(GetFxNodeXpath(name), xmlNamespaceManager);
        }

        private string GetFxNodeXpath(string name)
        {
            return string.Format("{0}:{1}", prefixFx, name);
        }

        /// <summary>
        /// Unlike the other helpers, the leading slash makes this path absolute, selecting from the
        /// document root.
        /// </summary>
        protected string GetNodeXpath(string prefix, string name)
        {
            return string.Format("/{0}:{1}", prefix, name);
        }

        protected XmlNode GetHoNode(string name)
        {
            return xmlNode.SelectSingleNode(GetHoNodeXpath(name), xmlNamespaceManager);
        }

        /// <summary>
        /// Searches below the given parent rather than the stored node, for values nested one level
        /// deeper.
        /// </summary>
        protected XmlNode GetHoNode(XmlNode parentNode, string name)
        {
            return parentNode.SelectSingleNode(GetHoNodeXpath(name), xmlNamespaceManager);
        }

        protected XmlNodeList GetHoNodeList(XmlNode parentNode, string name)
        {
            return parentNode.SelectNodes(GetHoNodeXpath(name), xmlNamespaceManager);
        }

        private string GetHoNodeXpath(string name)
        {
            return string.Format("{0}:{1}", prefixHo, name);
        }
    }
}
