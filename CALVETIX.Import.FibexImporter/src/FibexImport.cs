using System;
using System.Collections.Generic;
using System.Xml;
using CALVETIX.Shared.Base.ErrorHandling;


namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Class to read all Fibex (FIBonaCci EXchange format) specific elements from file
    /// </summary>
    public class FibexImport
    {
        private const  string prefixFx = "fx";
        private const string prefixHo     = "ho";

        private const  string fibexNodeName               = "FIBEX";
        private const  string projectNodeName             = "PROJECT";
        private const  string elementsNodeName            = "ELEMENTS";
        private const  string processingInformationNodeName = "PROCESSING-INFORMATION";
        private const  string requirementsNodeName          = "REQUIREMENTS";
        private const  string clustersNodeName              = "CLUSTERS";
        private const  string clusterNodeName               = "CLUSTER";
        private const  string channelsNodeName             = "CHANNELS";
        private const  string channelNodeName              = "CHANNEL";
        private const  string shortNameNodeName             = "SHORT-NAME";
        private const  string descriptionNodeName           = "DESC";

        IFibexFactory fibexFactory;
        List<AdditionalNamespace> additionalNamespaceList;
        XmlDocument xmlDocument;
        XmlNamespaceManager namespaceManager;

        /// <summary>
        /// Gets or sets the project node.
        /// </summary>
        public FibexProject Project
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the elements node.
        /// </summary>
        public FibexElements Elements
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the processing information node.
        /// </summary>
        public FibexProcessingInformation ProcessingInformation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the requirements node.
        /// </summary>
        public FibexRequirements Requirements
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FibexImport"/> class.
        /// </summary>
        public FibexImport()
        {
            fibexFactory = new FibexFactory();
            Elements = new FibexElements();
            ProcessingInformation = new FibexProcessingInformation();
            Requirements = new FibexRequirements();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FibexImport"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="namespaceList">The prefix and URI pairs for further namespace tags of the fibex description file.</param>
        public FibexImport(IFibexFactory factory, List<AdditionalNamespace> namespaceList)
        {
            // This constructor leaves ProcessingInformation and Requirements null, and they only
            // become valid once ReadFromFile reaches ReadProcessingInformation and
            // ReadRequirements.
            fibexFactory = factory;
            Elements = new FibexElements();
            additionalNamespaceList = namespaceList;
        }


        /// <summary>
        /// Reads the Fibex specific elements from file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ReadFromFile(string fileName)
        {
            try
            {
                xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                // The "fx" and "ho" prefixes must be registered before any GetFxNode call, because
                // every XPath built here is resolved through this manager and an unknown prefix
                // throws.
                namespaceManager.AddNamespace(prefixFx, "http://www.asam.net/xml/fbx");
                namespaceManager.AddNamespace(prefixHo, "http://www.asam.net/xml");
                // Only the factory-taking constructor sets this list, so the default constructor
                // reads with just the two fixed prefixes.
                if (additionalNamespaceList != null)
                {
                    foreach (AdditionalNamespace additionalNamespace in additionalNamespaceList)
                    {
                        // A prefix already bound here, such as "fx" or "ho", is rebound to the new
                        // URI, which would change every later lookup that uses it.
                        namespaceManager.AddNamespace(additionalNamespace.Name, additionalNamespace.Uri);
                    }
                }

                XmlNode fibexNode = GetFxNode(xmlDocument, fibexNodeName);
                // A file without a FIBEX root element loads nothing and reports no error, so every
                // part keeps its value from construction.
                if (fibexNode == null)
                {
                    return;
                }

                // All four parts must be read before any SetRefs call, because each SetRefs
                // receives all three collections and may resolve references into any of them.
                ReadProject(fibexNode);
                ReadElements(fibexNode);
                ReadProcessingInformation(fibexNode);
                ReadRequirements(fibexNode);
                // The three SetRefs calls run in this order and receive the same three instances,
                // so an object resolved late still sees the complete model.
                Elements.SetRefs(Elements, ProcessingInformation, Requirements);
                ProcessingInformation.SetRefs(Elements, ProcessingInformation, Requirements);
                Requirements.SetRefs(Elements, ProcessingInformation, Requirements);
            }
            catch (Exception e)
            {
                // Any failure while loading, parsing or resolving references is only traced, so
                // the caller gets no exception and sees whatever was read up to that point.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "FibexImport: ReadFromFile: {0}", e.ToString());
            }
        }


        /// <summary>
        /// Reads the project from the parent node (root).
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private void ReadProject(XmlNode parentNode)
        {
            XmlNode projectNode = GetFxNode(parentNode, projectNodeName);
            if (projectNode != null)
            {
                // Project is assigned only when a PROJECT node exists, so after reading a file
                // without one it keeps its previous value, which may be null.
                Project = fibexFactory.CreateProject();
                // The check covers a factory that returns null, in which case the project is
                // skipped and left null.
                if (Project != null)
                {
                    Project.ReadObject(projectNode, namespaceManager, fibexFactory);
                }
            }
        }

        /// <summary>
        /// Reads the elements from the parent node (root).
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private void ReadElements(XmlNode parentNode)
        {
            XmlNode elementsNode = GetFxNode(parentNode, elementsNodeName);
            if (elementsNode != null)
            {
                Elements.ReadObject(elementsNode, namespaceManager, fibexFactory);
            }
        }

        /// <summary>
        /// Reads the processing information from the parent node (root).
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private void ReadProcessingInformation(XmlNode parentNode)
        {
            // This replaces the instance built by the default constructor, so a second
            // ReadFromFile starts from an empty set instead of merging into the first file.
            ProcessingInformation = new FibexProcessingInformation();
            XmlNode processingInformationNode = GetFxNode(parentNode, processingInformationNodeName);
            if (processingInformationNode != null)
            {
                ProcessingInformation.ReadObject(processingInformationNode, namespaceManager, fibexFactory);
            }
        }

        /// <summary>
        /// Reads the requirements from the parent node (root).
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private void ReadRequirements(XmlNode parentNode)
        {
            // This is recreated on every read for the same reason as ProcessingInformation, which
            // also covers the constructor that never creates it.
            Requirements = new FibexRequirements();
            XmlNode requirementsNode = GetFxNode(parentNode, requirementsNodeName);
            if (requirementsNode != null)
            {
                Requirements.ReadObject(requirementsNode, namespaceManager, fibexFactory);
            }
        }

        /// <summary>
        /// Selects a single node in namespace "fx"
        /// </summary>
        /// <param name="parentNode">The parent node</param>
        /// <param name="name">The name of the node</param>
        /// <returns></returns>
        private XmlNode GetFxNode(XmlNode parentNode, string name)
        {
            // The XPath has no leading slash, so it matches only direct children of parentNode,
            // and only the first match is returned, or null if there is none.
            return  parentNode.SelectSingleNode(GetFxNodeXpath(name), namespaceManager);
        }

        /// <summary>
        /// Selects a list of nodes in namespace "fx"
        /// </summary>
        /// <param name="parentNode">The parent node</param>
        /// <param name="name">The name of the node</param>
        /// <returns></returns>
        private XmlNodeList GetFxNodeList(XmlNode parentNode, string name)
        {
            return parentNode.SelectNodes(GetFxNodeXpath(name), namespaceManager);
        }

        /// <summary>
        /// Create a xpath for a node in namespace "fx".
        /// </summary>
        /// <param name="name">Name of the node.</param>
        /// <returns></returns>
        private string GetFxNodeXpath(string name)
        {
            // For example, "PROJECT" becomes "fx:PROJECT".
            return string.Format("{0}:{1}", prefixFx, name);
        }

 
        /// <summary>
        /// Creates a x path for a node in given namespace.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="name">The name of the node.</param>
        /// <returns></returns>
        protected string GetNodeXpath(string prefix, string name)
        {
            // Unlike GetFxNodeXpath, this path starts with "/", so it is evaluated from the
            // document root whatever node it is run against.
            return string.Format("/{0}:{1}", prefix, name);
        }
    }
}
