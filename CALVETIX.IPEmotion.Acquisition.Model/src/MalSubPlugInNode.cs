/*
 * Builds a tree of sub plug-in nodes that mirrors a mapping definition and sorts the children of a
 * source node into its leaves, then turns that tree into new nodes. The constructor recurses over
 * child mappings; at a leaf it tries each child of the source node, descending into children that
 * carry their own definition and recording claimed children in the shared map. CreateMalNode then
 * walks the finished tree, creating one node per entry and attaching the collected children, while
 * AddMalNode routes a later child into the first leaf that accepts it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base;
using System.Diagnostics;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.DataPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class MalSubPlugInNode
    {

        /// <summary>
        /// Source node whose children are sorted; every node of one mapping branch shares it, and
        /// it configures each node that CreateMalNode creates.
        /// </summary>
        MalNode m_malNode;
        MalSubPlugInMapping m_mapping;
        public string TypeId { get; private set; }

        /// <summary>
        /// A node fills either this list of sub nodes or the list below with collected children,
        /// depending on whether its mapping has child mappings.
        /// </summary>
        List<MalSubPlugInNode> m_subPlugInList = new List<MalSubPlugInNode>();
        List<MalNode> m_malNodeList = new List<MalNode>();

        public MalSubPlugInNode(
			MalSubPlugInMapping mapping, 
			MalNode malNode,
			Dictionary<MalNode, MalNode> malNodeMap
			)
        {
            // With a null mapping nothing is set, so TypeId stays null and both lists stay empty.
            if (null != mapping)
            {
                m_malNode = malNode;
                m_mapping = mapping;
                TypeId = mapping.TargetId;

                IList childs = mapping.ChildSubPlugInMappingList;
                if (null != childs)
                {
                    foreach (MalSubPlugInMapping mappingChild in childs)
                    {
                        MalSubPlugInNode subPlugInNode = new MalSubPlugInNode(mappingChild, m_malNode, malNodeMap);
                        m_subPlugInList.Add(subPlugInNode);
                    }
                }
                else
                {
                    // Leaf mapping: each direct child of the source node is offered; the result of
                    // TryAddMalNode is not used here.
                    foreach (MalNode node in malNode.ChildList)
                    {
                        TryAddMalNode(node, malNodeMap);
                    }
                }
            }
        }

		public IList ParameterList
		{
			get { return m_mapping.ParameterList; }
		}

		/// <summary>
		/// Returns true when the child was claimed; a child with its own definition is claimed only
		/// by the first of its mappings whose ParentId equals this TypeId.
		/// </summary>
		private bool TryAddMalNode(MalNode childNode,
                                   Dictionary<MalNode, MalNode> malNodeMap)
        {
            if (null != childNode.MalTemplate.SubPlugInDefinition)
            {
                foreach (MalSubPlugInMapping mapping in childNode.MalTemplate.SubPlugInDefinition.SubPlugInMappingList)
                {
                    if (String.Compare(mapping.ParentId, TypeId) == 0)
                    {
                        MalSubPlugInNode subPlugInNode = new MalSubPlugInNode(mapping, childNode, malNodeMap);
                        m_subPlugInList.Add(subPlugInNode);
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // Only the product part of both type ids is compared, so differing class parts
                // still match.
                if (String.Compare(MalPoolObjectWithType.ExtractProductTypeId(TypeId), MalPoolObjectWithType.ExtractProductTypeId(childNode.MalTemplate.TypeId)) == 0)
                {
                    if (!malNodeMap.ContainsKey(childNode))
                    {
                        // A claimed child is mapped to null even if an earlier leaf stored it as
                        // unclaimed; inactive children are claimed but not collected.
                        malNodeMap.Add(childNode, null); // null!
                    }
                    else
                    {
                        malNodeMap[childNode] = null; // null!
                    }

                    if (childNode.Active)
                    {
						m_malNodeList.Add(childNode);
                    }
                    return true;
                }
                else
                {
                    // An unclaimed child is recorded with itself only if absent, so it never
                    // overwrites a null left by an earlier claim.
                    if (!malNodeMap.ContainsKey(childNode))
                    {
                        malNodeMap.Add(childNode, childNode);
                    }

                    return false;
                }

                
            }
        }
		
		/// <summary>
		/// Inner nodes hand the child to sub nodes in order and stop at the first that accepts it;
		/// leaves accept by product type id as in TryAddMalNode.
		/// </summary>
		public bool AddMalNode(MalNode childNode)
		{
			if (m_subPlugInList.Count > 0)
			{
				foreach (MalSubPlugInNode subPlugInNode in m_subPlugInList)
				{
					if (subPlugInNode.AddMalNode(childNode))
					{
						return true;
					}
				}
				return false;
			}
			else
			{
                if (String.Compare(MalPoolObjectWithType.ExtractProductTypeId(TypeId), MalPoolObjectWithType.ExtractProductTypeId(childNode.MalTemplate.TypeId)) == 0)
				{
					if (childNode.Active)
					{
						m_malNodeList.Add(childNode);
					}
					return true;
				}
				else
				{
					return false;
				}
			}
		}

        public void CreateMalNode(IDServer idServer, ArrayList temporaryChildList)
        {
            MalClassType classType = MalPoolObjectWithType.GetClassTypeFromString(MalPoolObjectWithType.ExtractClassTypeId(TypeId));
            // List and host types are skipped when no collected child exists anywhere below, so no
            // empty container is created.
            if (classType == MalClassType.MalNodeList ||
                classType == MalClassType.PlugInHost)
            {
                if (!HasMalNodes())
                {
                    return;
                }
            }
            
            MalNode malNode = MalNode.CreateFromClassType(classType, idServer);
            malNode.SetAttribute("typeId", TypeId);

            // Configuration runs before sub nodes or collected children are added to the new node.
            m_malNode.ConfigureSubPlugInNode(this, malNode);

            temporaryChildList.Add(malNode);

            if (m_subPlugInList.Count > 0)
            {
                foreach (MalSubPlugInNode sp in m_subPlugInList)
                {
                    sp.CreateMalNode(idServer, malNode.ChildList);
                }
            }
            else
            {
                malNode.ChildList.AddRange(m_malNodeList);
            }
        }

        /// <summary>
        /// Checks this node's collected children first, then recurses depth first.
        /// </summary>
        private bool HasMalNodes()
        {
            if (m_malNodeList.Count > 0)
            {
                return true;
            }
            foreach (MalSubPlugInNode spn in m_subPlugInList)
            {
                if (spn.HasMalNodes())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Traces this node with its parent's TypeId, then its sub nodes, then its collected
        /// children by name.
        /// </summary>
        public void Report(MalSubPlugInNode parentNode)
        {
            if (null != parentNode)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL", "{0} ({1})", TypeId, parentNode.TypeId);
            }
            else
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL", "{0}", TypeId);
            }

            foreach (MalSubPlugInNode spn in m_subPlugInList)
            {
                spn.Report(this);
            }
            foreach (MalNode node in m_malNodeList)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL", "Child: {0}", node.Name);
            }
        }
    }
}
