/*
 * Target-side mapping node. It matches itself against the source tree and later copies the
 * source's type and parameter values onto its model node. InitMapping walks the target tree from
 * the top down and pairs each node with an unclaimed, equal child of its parent's source node; a
 * node can match only when its parent is Equal or Mapped. Map links a node to a chosen source by
 * hand and re-matches its subtree, and IsMappingAllowed decides whether such a choice is valid.
 * ExecuteMapping then applies each Mapped node and recurses.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition
{
    public class MappingTargetNode : MappingNode
    {
        #region Constructor
        public MappingTargetNode(Model.MalNode modelNode) : base(modelNode)
        {
        }
        #endregion Constructor

        protected override MappingNode CreateChildNode(Model.MalNode modelNode)
        {
            return new MappingTargetNode(modelNode);
        }

        #region Properties
        public MappingSourceNode SourceNode
        {
            get;
            set;
        }
        #endregion Properties

        #region Methods
        public void InitMapping(MappingSourceNode sourceParentNode, MappingState parentState)
        {
            // A missing source parent, or a parent that is neither Equal nor Mapped, makes this
            // node Unmappable, and through the recursion below its whole subtree as well.
            if (sourceParentNode == null || (parentState != MappingState.Equal && parentState != MappingState.Mapped))
            {
                MappingState = MappingState.Unmappable;
            }
            else
            {
                MappingState = MappingState.Unknown;
                // Source children are tried in order, and only those still Unknown are candidates.
                // The winner is marked Equal, so a second identical target sibling takes the next
                // identical source child or stays Unknown.
                foreach (MappingSourceNode sourceNode in sourceParentNode.ChildList)
                {
                    if (sourceNode.MappingState != MappingState.Unknown)
                    {
                        continue;
                    }

                    if (IsEqual(sourceNode))
                    {
                        SourceNode = sourceNode;
                        MappingState = MappingState.Equal;
                        sourceNode.MappingState = MappingState.Equal;
                        break;
                    }
                }
            }

            // Children always recurse. A node left Unknown passes that state on, which makes each
            // of its children Unmappable.
            foreach (MappingTargetNode childNode in ChildList)
            {
                childNode.InitMapping(SourceNode, MappingState);
            }
        }

        public void ExecuteMapping()
        {
            // Only Mapped nodes are changed; Equal nodes already passed IsEqual against their
            // source.
            if (MappingState == MappingState.Mapped)
            {
                // change type
                Model.MalNode node = ModelNode;
                // Type ids are compared case-insensitively. When they differ, the parent swaps the
                // component for one built from the source's template, and the returned node
                // receives the values.
                if (string.Compare(ModelNode.MalTemplate.TypeId, SourceNode.ModelNode.TypeId, true) != 0)
                {
                    node = ((Model.MalNode)ModelNode.ParentNode).ChangeComponent(ModelNode, SourceNode.ModelNode.MalTemplate);
                }

                List<Model.MalNode> nodeList = new List<Model.MalNode>();
                nodeList.Add(node);

                MalParameter sourceParameter;
                foreach (MalParameter targetParameter in mappingParameterList)
                {
                    // The source parameter is looked up by the target parameter's name. A missing
                    // parameter, like any other failure while the value is set, ends up in the
                    // catch and is traced, and the loop goes on with the next parameter.
                    sourceParameter = SourceNode.FindMappingParameter(targetParameter.Name);

                    // set value
                    try
                    {
                        targetParameter.SetMemberValue(nodeList, sourceParameter.GetMemberValue(SourceNode.ModelNode));
                    }
                    catch (Exception ex)
                    {
                        Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.All, "CONFIGURATION", "Mapping-SetMemberValue-{0}: {1}", targetParameter.Name, ex.ToString());
                    }
                }
            }

            foreach (MappingTargetNode childNode in ChildList)
            {
                childNode.ExecuteMapping();
            }
        }

        /// <summary>
        /// A null source or an Unmappable node is rejected, and a source of the same type is
        /// accepted at once. Otherwise the node's template must allow a component change, its
        /// parent must have a template with a child list, and that template must list the source's
        /// type with a template that also allows a change.
        /// </summary>
        public bool IsMappingAllowed(MappingSourceNode sourceNode)
        {
            if (sourceNode == null)
            {
                return false;
            }

            if (MappingState == MappingState.Unmappable)
            {
                return false;
            }

            // check if equal
            if (string.Compare(ModelNode.MalTemplate.TypeId, sourceNode.ModelNode.TypeId, true) == 0)
            {
                return true;
            }

            // check if mapping is allowed
            if (!ModelNode.MalTemplate.IsSuitableForChangeComponent(ModelNode.CanDelete()))
            {
                return false;
            }

            if (ModelNode.Parent == null || ((Model.MalNode)ModelNode.Parent).MalTemplate == null || ((Model.MalNode)ModelNode.Parent).MalTemplate.TemplateChildList == null)
            {
                return false;
            }

            MalTemplateChild templateChild = ((Model.MalNode)ModelNode.Parent).MalTemplate.FindTemplateChild(sourceNode.ModelNode.TypeId);
            if (templateChild == null)
            {
                return false;
            }

            if (!templateChild.Template.IsSuitableForChangeComponent(true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks this node and the source as Mapped, then re-matches the children against the
        /// source's children so they can become Equal under a Mapped parent. Returns true in every
        /// case.
        /// </summary>
        public bool Map(MappingSourceNode sourceNode)
        {
            MappingState = MappingState.Mapped;
            SourceNode = sourceNode;
            SourceNode.MappingState = MappingState.Mapped;

            foreach (MappingTargetNode childNode in ChildList)
            {
                childNode.InitMapping(sourceNode, MappingState);
            }

            return true;
        }

        /// <summary>
        /// Equality needs the same template type id, compared ordinally. For each of this node's
        /// mapping parameters, the source must also have a parameter of that name whose value gives
        /// the same ToString text, such as "10" on both sides. With no mapping parameters, the type
        /// check alone decides.
        /// </summary>
        private bool IsEqual(MappingSourceNode sourceNode)
        {
            if (ModelNode.MalTemplate.TypeId != sourceNode.ModelNode.MalTemplate.TypeId)
            {
                return false;
            }

            foreach (MalParameter parameter in mappingParameterList)
            {
                MalParameter srcparameter = sourceNode.FindMappingParameter(parameter.Name);
                if (srcparameter == null)
                {
                    return false;
                }

                string trgValue = parameter.GetMemberValue(ModelNode).ToString();
                string srcValue = srcparameter.GetMemberValue(sourceNode.ModelNode).ToString();
                if (string.Compare(trgValue, srcValue) != 0)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion Methods
    }
}
