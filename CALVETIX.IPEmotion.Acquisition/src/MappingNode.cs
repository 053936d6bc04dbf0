/*
 * Base of the mapping tree. It wraps a model node and, while being constructed, recursively builds
 * wrappers for the supported children, so the wrapper tree mirrors the model tree without the
 * unsupported branches. Subclasses choose the wrapper type of each child through CreateChildNode,
 * which keeps each of the source and target trees to a single node type. Each node also carries
 * its template's mapping parameters, used to describe the node and to compare or copy values, and
 * a MappingState that the target-side code sets.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition
{
    public abstract class MappingNode
    {
        #region Fields
        private List<MappingNode> childNodeList;
        protected List<MalPool.MalParameter> mappingParameterList;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// This is called from the base constructor before the subclass constructor body runs, so
        /// an override can't rely on state that the subclass sets in its own constructor.
        /// </summary>
        protected abstract MappingNode CreateChildNode(Model.MalNode modelNode);

        protected MappingNode(Model.MalNode modelNode)
        {
            ModelNode = modelNode;
            Selected = modelNode.Selected;
            Expanded = true;
            // This holds the template's own list rather than a copy.
            mappingParameterList = modelNode.MalTemplate.MappingParameterList;

            CreateChildNodeList();
        }
        #endregion Constructor

        #region MappingNode
        private void CreateChildNodeList()
        {
            childNodeList = new List<MappingNode>(ModelNode.ChildList.Count);

            foreach (Model.MalNode childNode in ModelNode.ChildList)
            {
                if (IsNodeSupported(childNode))
                {
                    childNodeList.Add(CreateChildNode(childNode));
                }
            }
        }

        /// <summary>
        /// The checks run in order: a node without a template is rejected, a system is accepted, a
        /// channel is rejected and a device is accepted. Any other node is accepted only if
        /// GetChildWithType finds a MalDevice under it. A rejected node's whole subtree is left
        /// out, because children are only built under accepted nodes.
        /// </summary>
        private static bool IsNodeSupported(Model.MalNode node)
        {
            if (node.MalTemplate == null)
            {
                return false;
            }

            if (node.MalTemplate.IsSystem()) // AcquisitionSystem
            {
                return true;
            }

            if (node.MalTemplate.IsChannel()) // MalChannel
            {
                return false;
            }

            if (node.MalTemplate.IsDevice()) // MalDevice(s)
            {
                return true;
            }

            if (node.GetChildWithType(typeof(Model.MalDevice), true) != null) // contains MalDevice child(s)
            {
                return true;
            }

            return false; // modules, moduleslots
        }
        #endregion MappingNode

        #region Properties
        public Model.MalNode ModelNode
        {
            get;
            set;
        }

        public List<MappingNode> ChildList { get { return childNodeList; } }

        public MappingState MappingState { get; set; }

        public int SymbolIndex
        {
            get
            {
                // A negative ShownInSetupTree result is returned in place of the symbol index.
                if (ModelNode.ShownInSetupTree() < 0)
                {
                    return ModelNode.ShownInSetupTree();
                }

                return ModelNode.SymbolIndex;
            }
        }

        public bool Visible { get { return ModelNode.Visible; } }

        public int StateIndex { get { return (int)MappingState; } }

        public string Name { get { return ModelNode.Name; } }

        public string MappingParameterInfo
        {
            get
            {
                string info = string.Empty;

                // Each parameter adds "Caption: value " with a trailing space, so two parameters
                // give "A: 1 B: 2 ". An empty list gives an empty string.
                foreach (MalPool.MalParameter parameter in mappingParameterList)
                {
                    object value = parameter.GetMemberValue(ModelNode);
                    info += string.Format("{0}: {1} ", parameter.Caption, parameter.GetDisplayValue(value));
                }

                return info;
            }
        }

        public MalPool.MalParameter FindMappingParameter(string name)
        {
            foreach (MalPool.MalParameter parameter in mappingParameterList)
            {
                // The comparison is case-sensitive and culture-aware. The first matching parameter
                // wins, and null is returned when none matches.
                if (string.Compare(name, parameter.Name) == 0)
                {
                    return parameter;
                }
            }

            return null;
        }

        public bool Selected
        {
            get;
            set;
        }

        public bool Expanded
        {
            get;
            set;
        }

        #endregion Properties
    }
}
