using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Basisklasse aller Knoten
    /// </summary>
    public abstract class IpeMotionNode : ParamObject
    {
        #region All contructors

        protected IpeMotionNode()
        {
        }

        protected IpeMotionNode(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion All contructors

        #region LegacyFormCode

        /// <summary>
        /// Bestimmt die Gruppe aus welcher der Knoten stammt.
        /// </summary>
        /// <returns>Gruppe</returns>
        public virtual GroupType GetGroup()
        {
            // Base nodes report Undefined, so by default CanPaste accepts only other nodes whose
            // group is also Undefined.
            return GroupType.Undefined;
        }

        public virtual bool CanDrop(IDataObject data)
        {
            return true;
        }

        public virtual void EditDrop(IDataObject data,
                                             PointF locationNewArea)
        {
        }

        public virtual void EditDrop(string instrumentType,
                                             PointF locationNewArea)
        {
        }

        public virtual void EditDrop(IList channels,
                                             PointF locationNewArea,
                                             int index)
        {
        }

        public virtual bool CanPaste(GroupType group)
        {
            // Paste is allowed only between nodes of the same group, so a node that overrides
            // GetGroup also changes what it accepts here.
            return group == GetGroup();
        }

        public virtual bool CanPasteBehind(GroupType group)
        {
            // Pasting behind this node inserts a sibling, so the parent decides. A node without an
            // IpeMotionNode parent never accepts it.
            IpeMotionNode parentNode = GetParentForPaste;

            if (parentNode == null)
                return false;

            if (!parentNode.CanPaste(group))
                return false;

            return true;
        }

        /// <summary>
        /// Overwrites the parameters of this node and of its children with those of the source.
        /// Children are matched by position only, and when the counts differ the surplus on either
        /// side is left untouched. insertIndex is not used in this base implementation.
        /// </summary>
        public virtual void EditPaste(IpeMotionNode sourceNode,
                                              int insertIndex)
        {
            // If the source name is already used by another node under the same name server, the
            // parameters are still taken over. The own name is then put back and the clash is
            // recorded as a status entry on this node.
            if (!CheckName(sourceNode.Name))
            {
                string oldName = (string)GetValue("name");
                PasteParameterList(sourceNode);
                // Restores the name read before the paste, because PasteParameterList replaced it
                // with the source's name.
                UpdateWithoutUndo("name", oldName);

                AddConfigurationStatusInfo(new ConfigurationStatusInfo(Name,
                                                                       Resources.NAME_IN_USE,
                                                                       this));
            }
            else
            {
                PasteParameterList(sourceNode);
            }

            var count = Math.Min(ChildList.Count, sourceNode.ChildList.Count);

            for (int i = 0;
                 i < count;
                 i++)
            {
                // Children are always pasted with pasteIndexCopy, whatever insertIndex this call
                // received.
                var child = (IpeMotionNode)sourceNode.ChildList[i];
                ((IpeMotionNode)ChildList[i]).EditPaste(child, pasteIndexCopy);
            }

            // Both arguments are nodes, so this binds to the static overload. Any pending broken
            // link that pointed at the source's ID is redirected to this node.
            ResolveBrokenLink(sourceNode,
                              this);
        }

        /// <summary>
        /// Liefert den für das Paste verwendeten parent Knoten.
        /// </summary>
        public virtual IpeMotionNode GetParentForPaste
        {
            // Null when the parent is not an IpeMotionNode, which makes CanPasteBehind return
            // false.
            get { return parent as IpeMotionNode; }
        }

        /// <summary>
        /// Liefert den für das Clipboard verwendeten Knoten.
        /// </summary>
        public virtual IpeMotionNode GetNodeForClipboard()
        {
            return this;
        }

        /// <summary>
        /// Replaces the whole parameter table, so entries that exist only in this node are removed
        /// rather than kept.
        /// </summary>
        private void PasteParameterList(IpeMotionNode sourceNode)
        {
            // Alle parameter löschen

            object[] keys = new object[paramList.Keys.Count];
            // The keys are copied first, because removing entries while enumerating the live key
            // collection would invalidate the enumerator.
            paramList.Keys.CopyTo(keys,
                                  0);
            foreach (object key in keys)
            {
                RemoveValue(key);
            }

            // Alle Daten aus der Quelle pasten
            foreach (object key in sourceNode.paramList.Keys)
            {
                SetOrAddValue(key,
                              sourceNode.paramList[key]);
            }
        }

        public virtual bool CanDelete()
        {
            return false;
        }

        public virtual bool CanClear()
        {
            return false;
        }

        public virtual void EditDelete()
        {
        }

        public virtual void EditClear()
        {
        }

        public virtual bool CanEditProperties()
        {
            return false;
        }
        #endregion LegacyFormCode

        /// <summary>
        /// Compare 2 nodes and the child nodes
        /// </summary>
        /// <param name="compareNode">Node to compare with</param>
        /// <param name="differenceList">All differences, if nodes are not equal</param>
        public virtual void CompareNode(IpeMotionNode compareNode,
                                                List<NodeDifference> differenceList)
        {
            //Childs vergleichen
            var count = Math.Min(ChildList.Count, compareNode.ChildList.Count);

            // Children are compared pairwise by position, up to the shorter list. This base
            // implementation records no differences itself, and children without a counterpart are
            // not reported.
            for (int i = 0;
                 i < count;
                 i++)
            {
                IpeMotionNode thisChild = (IpeMotionNode)ChildList[i];
                IpeMotionNode thatChild = (IpeMotionNode)compareNode.ChildList[i];

                thisChild.CompareNode(thatChild,
                                      differenceList);
            }
        }

        /// <summary>
        /// Muss nach der Initialisierung von der Konfiguration aufgerufen werden.
        /// Nur auf Owner-Knoten ausführen.
        /// </summary>
        public virtual void InitAfterLoad()
        {
            // The base only forwards to the children. Per the summary, it is started once on the
            // owner node after the configuration has been initialized.
            foreach (IpeMotionNode node in ChildList)
            {
                node.InitAfterLoad();
            }
        }

        /// <summary>
        /// Patches the data because of a fileversion change
        /// </summary>
        /// <param name="versionNumber">Number of the new version</param>
        protected virtual void PatchAfterLoad(int versionNumber)
        {
            // The same version number is passed down the whole subtree, so every child can patch
            // its own data.
            foreach (IpeMotionNode node in ChildList)
            {
                node.PatchAfterLoad(versionNumber);
            }
        }

        /// <summary>
        /// Marks the node as selected in the IPEmotion-explorer
        /// </summary>
        /// <returns>Position of the node in the childList of it's parent</returns>
        public virtual int SelectNode()
        {
            // -1 stands for no position in the parent's child list.
            return -1;
        }

        public virtual IParamObject GetNameServer()
        {
            // Without a name server, CheckName treats every name as unique.
            return null;
        }

        public virtual Type GetNameServerType()
        {
            return null;
        }

        /// <summary>
        /// Each node has its own status object, and status entries are not shared with children.
        /// </summary>
        protected ConfigurationStatus configurationStatus = new ConfigurationStatus();

        public virtual StatusType ConfigurationStatusType
        {
            get
            {
                return configurationStatus.StatusType;
            }
        }

        public ConfigurationStatus ConfigurationStatus
        {
            get
            {
                return configurationStatus;
            }
        }

        public virtual void SetConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            configurationStatus.SetStatus(statusInfo);
        }

        public virtual void AddConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            configurationStatus.AddStatus(statusInfo);
        }

        public virtual void AddRangeConfigurationStatusInfo(List<ConfigurationStatusInfo> statusInfos)
        {
            foreach (ConfigurationStatusInfo info in statusInfos)
            {
                configurationStatus.AddStatus(info);
            }
        }

        public virtual bool RemoveConfigurationStatusInfo(int statusId)
        {
            return configurationStatus.RemoveStatus(statusId);
        }

        public void RemoveConfigurationStatusInfoInformations()
        {
            configurationStatus.RemoveInformations();

            // Clears informations on this node first and then on every descendant, depth first.
            foreach (IpeMotionNode childNode in childList)
            {
                childNode.RemoveConfigurationStatusInfoInformations();
            }
        }

        /// <summary>
        /// Collects messages from the Node and the childs
        /// </summary>
        /// <param name="statusLevel">StatusLevel of the messages</param>
        public virtual void GetStatusMessages(StatusType statusLevel)
        {
            // Only this node's own status is filtered by statusLevel. Children are always visited,
            // so a deeper node can report even when this one does not.
            if (configurationStatus.StatusType <= statusLevel)
                ObjectStatusHandler.AddConfigurationStatus(configurationStatus,
                                                           statusLevel);

            foreach (IpeMotionNode child in childList)
            {
                child.GetStatusMessages(statusLevel);
            }
        }

        #region Visibility

        /// <summary>
        /// Determines if the node should be visible:
        /// A node is visible, when all parents are visible nodes. Main Box has no
        /// visibility.
        /// </summary>
        /// <returns>True, if node is visible</returns>
        public virtual bool IsVisible()
        {
            // Walks up while the parent is an IpeMotionNode. The topmost such node counts as
            // visible, so the base returns true unless an override in the chain returns false.
            return !(parent is IpeMotionNode) || ((IpeMotionNode)parent).IsVisible();
        }

        #endregion Visibility

        /// <summary>
        /// Checks, if the new name is unique in the same ParameterList (parent)
        /// </summary>
        /// <param name="newName">New name to check</param>
        /// <returns>For unique names : true; otherwise: false</returns>
        public bool CheckName(string newName)
        {
            IParamObject nameServer = GetNameServer();

            if (nameServer == null)
                return true;

            IParamObjectList nodes = nameServer.GetChildListWithType(GetNameServerType(),
                                                                     true);

            foreach (IParamObject node in (IEnumerable)nodes)
            {
                // The node itself is skipped, so keeping the current name always passes. Every
                // node in the list must implement INamedObject, or the cast throws.
                if (((INamedObject)node).Name == newName && node != this)
                    return false;
            }

            return true;
        }

        #region Testrun optimization

        /// <summary>
        /// Optimizes all interns attributes for a faster testrun
        /// </summary>
        public virtual void Optimize()
        {
            // The base only forwards; the actual optimizations happen in overrides.
            foreach (IpeMotionNode node in childList)
            {
                node.Optimize();
            }
        }

        #endregion Testrun optimization

        /// <summary>
        /// Version des Knotens
        /// </summary>
        /// <remarks>
        /// Initiale Version (die alte binäre) ist 1
        /// </remarks>
        public int NodeVersion
        {
            get
            {
                // A missing or non-numeric version attribute counts as version 1, the initial
                // binary format.
                if (!HasAttribute(ATTRIBUTE_VERSION))
                    return 1;

                int version;

                if (!int.TryParse((string)GetAttribute(ATTRIBUTE_VERSION),
                                  out version))
                    return 1;

                return version;
            }
            set
            {
                // Stored as a string attribute, which the getter parses back.
                SetAttribute(ATTRIBUTE_VERSION,
                             value.ToString());
            }
        }

        #region FileLinkList

        public virtual void GetRtFiles(List<ExternalFile> fileNameList)
        {
            foreach (IpeMotionNode child in childList)
            {
                child.GetRtFiles(fileNameList);
            }
        }

        public virtual void GetExternalFiles(List<ExternalFile> fileNameList)
        {
            foreach (IpeMotionNode child in childList)
            {
                child.GetExternalFiles(fileNameList);
            }
        }

        #endregion FileLinkList

        public const string ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// These are negative, so they can never be mistaken for a real insert position, which is
        /// zero or greater.
        /// </summary>
        public const int pasteIndexCopy = -1,
                         pasteIndexCopyProperties = -2,
                         pasteIndexMerge = -3;

        public const string clipboardDataType = "CALVETIX.IPEmotion";

        #region BrokenLinks

        /// <summary>
        /// Resolves a broken link and connects it to a new node.
        /// </summary>
        /// <param name="node">New node for broken links.</param>
        /// <param name="extraInfo">Additional object e.g. property.</param>
        protected virtual void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
        }

        /// <summary>
        /// Creates a list to keep track of broken links while pasting.
        /// </summary>
        public static void CreateBrokenLinkList()
        {
            // Call this before a paste. While the list is null, AddBrokenLink, ResolveBrokenLink
            // and RestoreBrokenLinkList do nothing. The list is static, so only one paste can
            // track links at a time.
            brokenLinkList = new List<BrokenNodeLink>();
        }

        /// <summary>
        /// Adds a node, that has a broken link.
        /// </summary>
        /// <param name="parentNode">Node with broken link.</param>
        /// <param name="linkId">Broken link to be restored later.</param>
        /// <param name="extraInfo">Additional info e.g. property</param>
        public static void AddBrokenLink(IpeMotionNode parentNode,
                                         int linkId,
                                         object extraInfo)
        {
            // Outside a paste session, links are not tracked.
            if (brokenLinkList == null) return;
            brokenLinkList.Add(new BrokenNodeLink(parentNode,
                                                  linkId,
                                                  extraInfo));
        }

        /// <summary>
        /// Searches for broken links with the specified linkId.
        /// </summary>
        /// <param name="oldNode">Old node with links</param>
        /// <param name="newNode">New resolved node</param>
        public static void ResolveBrokenLink(IpeMotionNode oldNode,
                                             IpeMotionNode newNode)
        {
            if (brokenLinkList == null) return;
            // A node can be the target of only one broken link. When the old ID matches, the link
            // moves to newNode, and any other link that already pointed at newNode is cleared.
            foreach (BrokenNodeLink item in brokenLinkList)
            {
                if (item.LinkId == oldNode.ID)
                {
                    item.ResolvedNode = newNode;
                }
                // Check if there is another broken link for the newNode
                else if (item.ResolvedNode == newNode)
                {
                    item.ResolvedNode = null;
                }
            }
        }

        /// <summary>
        /// Restores all broken links, that have been resolved.
        /// </summary>
        public static void RestoreBrokenLinkList()
        {
            if (brokenLinkList == null) return;

            // Runs from the last added link back to the first. Links that were never resolved are
            // dropped.
            for (int i = brokenLinkList.Count - 1;
                 i >= 0;
                 i--)
            {
                BrokenNodeLink item = brokenLinkList[i];
                if (item.ResolvedNode != null)
                {
                    item.ParentNode.ResolveBrokenLink(item.ResolvedNode,
                                                      item.ExtraInfo);
                }
            }

            // Ends the session, so a later paste needs a new CreateBrokenLinkList call.
            brokenLinkList = null;
        }

        /// <summary>
        /// Deletes the list of broken links.
        /// </summary>
        public static void DeleteBrokenLinkList()
        {
            // Abandons all tracked links without restoring any of them.
            brokenLinkList = null;
        }

        /// <summary>
        /// List that keeps track of broken links
        /// </summary>
        private static List<BrokenNodeLink> brokenLinkList;

        #endregion BrokenLinks
    }
}
