/*
 * Abstract base for the nodes of an acquisition configuration tree, with node values kept in an
 * inherited parameter store through GetValue and SetOrAddRecordableValue. Property setters return
 * early when the value is unchanged; otherwise they store the new value and call FireNodeChange.
 * FireNodeChange raises the node's own NodeChanged event and then passes the action and the node's
 * group to the nearest AcquisitionConfiguration found by walking up the parents. Most operations
 * recurse through childList: channel and signal collection, id assignment, selection reset,
 * conversion of status attributes into status messages, and the Syncronize merge that copies
 * parameters into a target tree by matching child ids. Script recording joins the node's hierarchy
 * path from HierarchieToScriptCode with generated code, and produces output only for VBScript.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Basisklasse aller Messknoten des Datengrabbers
    /// </summary>
    public abstract class AcquisitionNode : IpeMotionNode, IMacroRecording
    {
        /// <summary>
        /// Attributname des Status
        /// </summary>
        public const string ATTRIBUTE_STATUS = "status";
        /// <summary>
        /// Attributname des Statustextes
        /// </summary>
        public const string ATTRIBUTE_STATUS_TEXT = "statusText";
        /// <summary>
        /// Parametername der Aktivität
        /// </summary>
        public const string PARAMETER_ACTIVE = "active";
        /// <summary>
        /// Id der Statusmeldung aus Attributen
        /// </summary>
        protected const int defaultStatusId = int.MaxValue;
        /// <summary>
        /// ID-Server des Dokuments
        /// </summary>
        protected IDServer documentIdServer;
        /// <summary>
        /// WMI-Pfadkomponenten-Trennzeichen
        /// </summary>
        protected static string referencePartSeparator = "/";
        /// <summary>
        /// WMI-Pfadkomponenten-Trennzeichen
        /// </summary>
        protected const string referencePartSeparatorDefault = "/";
        #region Public properties
        protected static int referencePartStartIndex = 1;
        protected static int referencePartEndIndex = 4;

        /// <summary>
        /// KnownProperties: Liste aller bekannten Properties mit ihren Typen
        /// </summary>
        public abstract Dictionary<string,string> KnownProperties
        {
            get;
        }

        /// <summary>
        /// Comment
        /// </summary>
        [MalPropertyPublicStringEx(MalPropertyTarget.Internal, 0, int.MaxValue)]
        public virtual string Comment
        {
            get
            {
                // Falls back to an empty string when no "comment" value has been stored yet.
                return  (string)GetValue("comment", string.Empty);
            }
            set
            {
                // Leaving early on an equal value keeps a no-op assignment out of the recorded
                // values and suppresses the change event.
                if(value == this.Comment)
                {
                    return;
                }
                this.SetOrAddRecordableValue("comment", value);
                // The event fires after the value is stored, so listeners that read Comment see
                // the new text.
                this.FireNodeChange(ConfigurationActions.Configured);
            }
        }
        #endregion // Public properties

        #region Public  methods
        #region ProjectModel
        /// <summary>
        /// Reference
        /// </summary>
        [MalPropertyPublicString(MalPropertyTarget.Internal)]
        public virtual string Reference
        {
            // The base node has no reference; derived nodes that have one override this.
            get{return string.Empty;}
        }

        #region ScriptCode
        /// <summary>
        /// HierarchieToScriptCode
        /// </summary>
        /// <returns></returns>
        public abstract string HierarchieToScriptCode();
        #endregion // ScriptCode
        #endregion // ProjectModel

        #region GarleVia
        /// <summary>
        /// Active
        /// </summary>
        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
        public virtual bool Active
        {
            // With no stored value, the node's activity comes from defaultState, which is true
            // unless a subclass changes that field.
            get{return (bool)GetValue(AcquisitionNode.PARAMETER_ACTIVE, defaultState);}
            set
            {
                if (value == this.Active)
                {
                    return;
                }
                // The value goes through the recordable path, unlike Selected and Expanded, which
                // use UpdateWithoutUndo.
                this.SetOrAddRecordableValue(AcquisitionNode.PARAMETER_ACTIVE, value);
                this.FireNodeChange(ConfigurationActions.ActivityChanged);
            }
        }

        /// <summary>
        /// Source
        /// </summary>
        /// <returns></returns>
        public virtual string Source
        {
            get
            {
                // The parent is cast straight to AcquisitionNode, so this getter assumes every
                // ancestor up to the stop point is an acquisition node.
                AcquisitionNode node = (AcquisitionNode)this.Parent;
                if (node == null)
                {
                    // A root node has no position among siblings, so it has no source path.
                    return string.Empty;
                }
                // IndexOf is zero-based, so adding 1 gives a one-based position; the third child
                // yields "3".
                int index = node.ChildList.IndexOf(this) + 1;
                string result = index.ToString();

                // The loop appends each ancestor name, starting with the direct parent. Example:
                // the third child of "Ch1", whose parent "Board" is a MAL system node, gives
                // "3/Ch1/Board". The system node's name is included and the walk stops there;
                // without such a node the walk runs to the root.
                while(node != null)
                {
                    result += referencePartSeparatorDefault;
                    result += node.Name;
                    if(node.AcquisitionNodeType == AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM)
                    {
                        break;
                    }
                    node = (AcquisitionNode)node.Parent;
                }
                // Trailing separators appear when the last appended ancestor name is empty, e.g.
                // "3/Ch1/" becomes "3/Ch1". Empty names in the middle leave "//" in place.
                while(result.EndsWith(referencePartSeparatorDefault))
                {
                    result = result.Remove(result.Length-1, 1);
                }
                return result;
            }
        }

        /// <summary>
        /// LocalChannels
        /// </summary>
        public IList LocalChannelArray
        {
            get
            {
                // A new list is built on every read, so callers get a snapshot and changes to it
                // do not reach the tree.
                ChannelList list = new ChannelList();
                this.GetLocalChannels(list);
                return list;
            }
        }
        /// <summary>
        /// GetChildCountInfo
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public virtual int GetChildCountInfo(int level)
        {
            // An inactive node hides its whole subtree from the count, whatever its children would
            // report.
            if(this.Active == false)
            {
                return 0;
            }

            int cnt = 0;
            // Level is raised before descending, so children receive their depth; the base code
            // passes it on but does not use it.
            ++level;
            // The base adds nothing of its own, so a leaf returns 0 and any non-zero total comes
            // from overriding nodes.
            foreach(AcquisitionNode node in childList)
            {
                cnt += node.GetChildCountInfo(level);
            }
            return cnt;
        }
        /// <summary>
        /// GlobalChannels
        /// </summary>
        public virtual IList GlobalChannelArray
        {
            get
            {
                ChannelList list = new ChannelList();
                // Unlike LocalChannelArray, this goes through the overridable GetGlobalChannels,
                // so logger nodes report linked channels instead of their own subtree.
                this.GetGlobalChannels(list);
                return list;
            }
        }
        #endregion // GarleVia
        #endregion // Public methods

        #region Protected members
        /// <summary>
        /// defaultState
        /// </summary>
        protected bool defaultState = true;
        #region Construction/Destruction
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        protected AcquisitionNode() {}
        /// <summary>
        /// Konstruktor mit Objektreferenz Dokument-ID-Server
        /// </summary>
        protected AcquisitionNode(IDServer idServer) : base(idServer)
        {
            // Keeping the server lets InitAfterAdd give nodes added later ids from this document's
            // server.
            this.documentIdServer = idServer;
        }
        #endregion // Construction/Destruction
        #endregion // Protected members

        #region Public parameter list access
        /// <summary>
        /// Name
        /// </summary>
        public override string Name
        {
            get
            {
                // Without a stored name, the subclass's DefaultName is used, which is empty in
                // this base class.
                return  (string)GetValue("name", DefaultName);
            }
            set
            {
                // The equality check runs before the empty check, so assigning "" to a node whose
                // current name is already empty returns silently instead of throwing.
                if(value == this.Name)
                {
                    return;
                }
                // Only the empty string is rejected here; a null value passes this check.
                if(value == string.Empty)
                {
                    throw new ParameterValueInvalidException(Model.Properties.Resources.NAME_EMPTY);
                }
                this.SetOrAddRecordableValue("name", value);
                // NameChanged rather than Configured lets listeners tell renames apart from other
                // edits.
                this.FireNodeChange(ConfigurationActions.NameChanged);
            }
        }
        #endregion // Public parameter list access

        #region Public zusätzliche Info im Statusbaum
        /// <summary>
        /// Default-Name
        /// </summary>
        public virtual string DefaultName
        {
            get{return string.Empty;}
        }
        /// <summary>
        /// HasOwnSampleRate: standardmäßig false
        /// </summary>
        /// <returns></returns>
        public virtual bool HasOwnSampleRate()
        {
            return false;
        }
        /// <summary>
        /// Liefert den aktuellen Knotentyp
        /// </summary>
        public virtual AcquisitionNodeType AcquisitionNodeType
        {
            // Subclasses report their concrete type; Source compares this with
            // NODE_TYPE_MAL_SYSTEM to decide where its path stops.
            get{return AcquisitionNodeType.NODE_TYPE_UNDEFINED;}
        }
        /// <summary>
        /// Zugehörige ChangeGroup
        /// </summary>
        public virtual AcquisitionNodeGroups AcquisitionNodeGroup
        {
            // The group returned here is what FireNodeChange forwards to the configuration.
            get{return AcquisitionNodeGroups.Undefined;}
        }
        /// <summary>
        /// StatusSymbol
        /// </summary>
        public Bitmap StatusSymbol
        {
            get
            {
                // Inactivity takes precedence, so an inactive node with an error still shows the
                // inactive symbol.
                if(this.Active == false)
                {
                    return Resources.Inactive161;
                }
                switch(this.ConfigurationStatusType)
                {
                    case StatusType.STATUS_OK:
                        return Resources.Active161;
                    case StatusType.STATUS_INFORMATION:
                        return Resources.MessageInfo161;
                    case StatusType.STATUS_WARNING:
                        return Resources.MessageWarning161;
                    case StatusType.STATUS_ERROR:
                        return Resources.MessageError161;
                }
                // Status values not listed above fall back to the active symbol.
                return CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.Active161;
            }
        }
        /// <summary>
        /// StatusConsiderActive
        /// </summary>
        public StatusType StatusConsiderActive
        {
            get
            {
                // An OK node returns at once without walking the parents.
                if(this.ConfigurationStatusType == StatusType.STATUS_OK)
                {
                    return StatusType.STATUS_OK;
                }
                // The walk starts at this node, so its own inactivity counts too. Example: an
                // erroneous channel under an inactive board reports STATUS_OK, and the same
                // channel under active ancestors reports STATUS_ERROR. The walk ends when a parent
                // is not an AcquisitionNode.
                AcquisitionNode node = this;
                while(node != null)
                {
                    if(node.Active == false)
                    {
                        return StatusType.STATUS_OK;
                    }
                    node = node.Parent as AcquisitionNode;
                }
                return this.ConfigurationStatusType;
            }
        }
        /// <summary>
        /// Valid
        /// </summary>
        public virtual bool Valid
        {
            get
            {
                // Only errors make a node invalid; warnings and information still count as valid.
                return this.ConfigurationStatusType != StatusType.STATUS_ERROR;
            }
        }
        /// <summary>
        /// ValidWithoutWarning
        /// </summary>
        public virtual bool ValidWithoutWarning
        {
            // Relies on StatusType being ordered so that values below STATUS_WARNING are STATUS_OK and STATUS_INFORMATION.
            get{return this.ConfigurationStatusType < StatusType.STATUS_WARNING;}
        }
        /// <summary>
        /// GetStatusMessages
        /// </summary>
        /// <param name="statusLevel"></param>
        public override void GetStatusMessages(StatusType statusLevel)
        {
            if(this.Active == false)
            {
                // An inactive node has its messages gathered at information level, whatever level
                // the caller asked for.
                statusLevel = StatusType.STATUS_INFORMATION;
            }
            base.GetStatusMessages(statusLevel);
        }
        #endregion // Public zusätzliche Info im Statusbaum

        #region Public - Neukonfiguration zusammenfügen
        /// <summary>
        ///  Überträgt die Konfiguration der Kindknoten rekursiv auf die Kindknoten des Zielknotens.
        /// </summary>
        /// <param name="targetNode">Zielknoten, in den die Konfiguration übernommen wird.</param>
        ///
        public virtual bool Syncronize(AcquisitionNode targetNode, bool canAddChild)
        {
            // Starts true and is combined with &=, so any failed child sync or an erroneous target
            // makes the result false.
            bool syncronized = true;
            foreach (AcquisitionNode node in this.ChildList)
            {
                // Children are matched by id among the target's direct children only, so every
                // level of the recursion matches against the corresponding target level.
                AcquisitionNode targetChild = targetNode.FindChildById(node.id);
                if(targetChild == null)
                {
                    if (canAddChild)
                    {
                        // The source child itself is attached to the target; it then gets ids from
                        // the target document's server, and its status attributes are turned into
                        // messages.
                        targetNode.AddChild(node);
                        node.InitAfterAdd(targetNode.documentIdServer);
                        node.SyncronizeAttributes(true);
                    }
                    else //keine Synchronisierung moeglich
                    {
                        // Without permission to add, the unmatched child is only traced, and the
                        // result stays true unless something else fails.
                        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "ACQUISITION", "Zielknoten {0} von {1} wurde nicht gefunden", node.ID, node.Name);
                    }
                    // Added or skipped children are not recursed into; recursion happens only for
                    // matched pairs.
                    continue;
                }
                // Parameters are copied before recursing, so each target node is updated before
                // its descendants.
                node.SyncronizeParameter(targetChild, ConfigurationActions.Nothing);
                //rekursiv weiter durch das Model
                syncronized &= node.Syncronize(targetChild, canAddChild);
            }
            // The target's own status is checked after all its children have been merged.
            syncronized &= (targetNode.ConfigurationStatusType != StatusType.STATUS_ERROR);
            return syncronized;
        }
        /// <summary>
        /// FindChildById
        /// </summary>
        public AcquisitionNode FindChildById(int searchedId)
        {
            // Only direct children are searched, and the first match is returned.
            foreach (AcquisitionNode node in this.ChildList)
            {
                if (node.ID == searchedId)
                {
                    // the searched node id identifies the same node as the current one
                    // so we found the node we are looking for
                    return node;
                }
            }
            // there is no node located with the searched id in the current scope
            return null;
        }
        /// <summary>
        /// SyncronizeParameter
        /// </summary>
        /// <param name="targetNode"></param>
        /// <param name="actions"></param>
        public virtual void SyncronizeParameter(AcquisitionNode targetNode, ConfigurationActions actions)
        {
            if(this.Active != targetNode.Active)
            {
                actions |= ConfigurationActions.ActivityChanged;
            }
            if(this.Name != targetNode.Name)
            {
                actions |= ConfigurationActions.NameChanged;
            }
            // A status attribute on the source becomes a status message on the target, stored
            // under the fixed defaultStatusId so later syncs replace it rather than add
            // duplicates.
            if(this.HasAttribute(ATTRIBUTE_STATUS))
            {
                StatusType status;
                // A missing, non-numeric, or out-of-range status attribute is treated as STATUS_ERROR
                // instead of throwing.
                if (!ushort.TryParse((string)this.GetAttribute(ATTRIBUTE_STATUS), out ushort numStatus))
                {
                    status = StatusType.STATUS_ERROR;
                }
                else
                {
                    // The parsed number is cast without a range check, so a value such as 7
                    // becomes a StatusType even if no member has that value.
                    status = (StatusType)numStatus;
                }
                if(status != StatusType.STATUS_OK)
                {
                    string statusText = string.Empty;
                    if(this.HasAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT))
                    {
                        statusText = this.GetAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT).ToString();
                    }
                    // The flag is set only when the target reports that its status actually
                    // changed.
                    if (targetNode.SetOrAddConfigurationStatusInfo(new ConfigurationStatusInfo(status, Name, statusText, defaultStatusId, targetNode)))
                    {
                        actions |= ConfigurationActions.StatusChanged;
                    }
                }
                else // status kann sich in Synchronisierung geändert haben daher Status im Zielknoten löschen
                {
                    // A source now at OK clears a message stored under defaultStatusId by an
                    // earlier sync.
                    if(targetNode.RemoveConfigurationStatusInfo(defaultStatusId))
                    {
                        actions |= ConfigurationActions.StatusChanged;
                    }
                }
            }
            // The source's whole parameter list replaces the target's.
            targetNode.ParamList = this.ParamList;
            // The accumulated flags are sent together in one event. The status calls above also
            // fire StatusChanged on their own, so a target can receive that action twice.
            if(actions != ConfigurationActions.Nothing)
            {
              targetNode.FireNodeChange(actions);
            }
        }
        #endregion // Public - Neukonfiguration zusammenfügen
        #region Converting
        /// <summary>
        /// Aufgrund von Konvertierungsfehlern entstandene Attribute in Struktur auf Parameter umsetzen und Attribute löschen.
        /// </summary>
        public virtual void SyncronizeAttributes(bool assignTemplate)
        {

            // Converts this node's status attributes into status messages on the node itself and
            // removes the status attribute; Syncronize uses it on subtrees it attaches.
            if(this.HasAttribute(AcquisitionNode.ATTRIBUTE_STATUS))
            {
                StatusType status;
                // Parsing works as in SyncronizeParameter: text that is not a valid ushort counts
                // as STATUS_ERROR.
                if (!ushort.TryParse((string)this.GetAttribute(ATTRIBUTE_STATUS), out ushort numStatus))
                {
                    status = StatusType.STATUS_ERROR;
                }
                else
                {
                    status = (StatusType)numStatus;
                }
                // The attribute is removed before the status is evaluated, so a second call finds
                // nothing to convert.
                this.RemoveAttribute(ATTRIBUTE_STATUS);
                if(status != StatusType.STATUS_OK)
                {
                    string statusText = string.Empty;
                    if(this.HasAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT))
                    {
                        statusText = this.GetAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT).ToString();
                        // The text attribute is removed only on this non-OK path; with an OK
                        // status it is kept.
                        this.RemoveAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT);
                    }
                    SetOrAddConfigurationStatusInfo(new ConfigurationStatusInfo(status, Name, statusText, defaultStatusId, this));
                }
            }
            foreach (AcquisitionNode node in this.ChildList)
            {
                // Children are passed false for assignTemplate, so only the node where the call
                // starts gets true.
                node.SyncronizeAttributes(false);
            }
            // Created fires after the children have been processed, so descendants raise their
            // Created events before their ancestors do.
            this.FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// RemoveStatusAttribute: Statusattribute in Statusmeldungen umsetzen und Attribute löschen.
        /// </summary>
        public void RemoveStatusAttribute()
        {
            // Performs the same conversion as SyncronizeAttributes, but without the Created event;
            // only a status message that is actually set or added raises StatusChanged.
            if(this.HasAttribute(AcquisitionNode.ATTRIBUTE_STATUS))
            {
                StatusType status;
                if (!ushort.TryParse((string)this.GetAttribute(ATTRIBUTE_STATUS), out ushort numStatus))
                {
                    status = StatusType.STATUS_ERROR;
                }
                else
                {
                    status = (StatusType)numStatus;
                }
                this.RemoveAttribute(ATTRIBUTE_STATUS);
                if(status != StatusType.STATUS_OK)
                {
                    string statusText = string.Empty;
                    if(this.HasAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT))
                    {
                        statusText = this.GetAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT).ToString();
                        this.RemoveAttribute(AcquisitionNode.ATTRIBUTE_STATUS_TEXT);
                    }
                    SetOrAddConfigurationStatusInfo(new ConfigurationStatusInfo(status, Name, statusText, defaultStatusId, this));
                }
            }
            // Descends into every child whether or not this node had a status attribute.
            foreach (AcquisitionNode node in this.ChildList)
            {
                node.RemoveStatusAttribute();
            }
        }
        #endregion // Converting

        #region Public ExpressionBuilder Interface - provide the functions for the Interface of ExpressionBuilder
        /// <summary>
        /// ShownInSetupTree
        /// </summary>
        /// <returns></returns>
        public virtual int ShownInSetupTree()
        {
            // -1 means the node is not shown in the setup tree; UnselectInSetupTree clears
            // selection only for values of 0 or more.
            return -1;
        }
        /// <summary>
        /// SetupTreeChildNodeCount
        /// </summary>
        /// <returns></returns>
        public virtual int SetupTreeChildNodeCount()
        {
            // This is the only place shown that checks for a null childList; the other recursive
            // walks enumerate it directly.
            if (this.childList == null)
            {
                return 0;
            }
            return this.childList.Count;
        }
        /// <summary>
        /// IsChannel
        /// </summary>
        public virtual bool IsChannel()
        {
            return false;
        }
        /// <summary>
        /// IsChannelLinkContainer
        /// </summary>
        public virtual bool IsChannelLinkContainer()
        {
            return false;
        }
        /// <summary>
        /// HasMalDefinedGrid
        /// </summary>
        /// <returns></returns>
        public virtual bool HasMalDefinedGrid()
        {
            return false;
        }
        /// <summary>
        /// Is ProjetParameter
        /// </summary>
        public virtual bool HasProjectParameter()
        {
            return false;
        }
        /// <summary>
        /// Is ProjetParameter
        /// </summary>
        public virtual bool IsProjectParameter()
        {
            return false;
        }
        /// <summary>
        /// IsChannelLink
        /// </summary>
        public virtual bool IsChannelLink()
        {
            return false;
        }
        /// <summary>
        /// IsDiagnosticUnitContainer
        /// </summary>
        public virtual bool IsDiagnosticUnitContainer()
        {
            return false;
        }
        /// <summary>
        /// IsMalNode
        /// </summary>
        public virtual bool IsMalNode()
        {
            return false;
        }
        /// <summary>
        /// Selected is the marker that the node was selected in the hierarchical setup tree or by the grid for channels or channel links
        /// </summary>
        /// <value></value>
        public virtual bool Selected
        {
            // Selection bypasses the recordable path, so selecting a node creates no undo step.
            get{return (bool)GetValue("selected", false);} // attribute not persistent
            set{this.UpdateWithoutUndo("selected", value);}
        }
        /// <summary>
        /// UnselectAll
        /// </summary>
        public void UnselectAll()
        {
            // Clears the flag on every node in the subtree, whatever its kind.
            this.Selected = false;
            foreach(AcquisitionNode child in this.childList)
            {
                child.UnselectAll();
            }
        }
        /// <summary>
        /// UnselectInSetupTree
        /// </summary>
        public void UnselectInSetupTree()
        {
            // Each of these Unselect walks clears the flag only on matching nodes but always
            // visits all descendants, since matching nodes can sit below non-matching ones.
            if(ShownInSetupTree() >= 0)
            {
                this.Selected = false;
            }
            foreach(AcquisitionNode child in this.childList)
            {
                child.UnselectInSetupTree();
            }
        }
        /// <summary>
        /// UnselectInChannelGrid
        /// </summary>
        public void UnselectInChannelGrid()
        {
            if(IsChannel())
            {
                this.Selected = false;
            }
            foreach(AcquisitionNode child in this.childList)
            {
                child.UnselectInChannelGrid();
            }
        }
        /// <summary>
        /// UnselectInChannelLinkGrid
        /// </summary>
        public void UnselectInChannelLinkGrid()
        {
            if(IsChannelLink())
            {
                this.Selected = false;
            }
            foreach(AcquisitionNode child in this.childList)
            {
                child.UnselectInChannelLinkGrid();
            }
        }
        /// <summary>
        /// UnselectInProjectParameterGrid
        /// </summary>
        public void UnselectInProjectParameterGrid()
        {
            if (IsProjectParameter())
            {

                this.Selected = false;
            }
            foreach(AcquisitionNode child in this.childList)
            {
                child.UnselectInProjectParameterGrid();
            }
        }
        /// <summary>
        /// Expanded is the visibility marker that the node was expended in the hierarchical setup tree
        /// </summary>
        /// <value></value>
        public bool Expanded
        {
            // Nodes count as expanded until "expanded" is stored; like Selected, it is written
            // without undo.
            get{return (bool)GetValue("expanded", true);} // attribute not persistent
            set{this.UpdateWithoutUndo("expanded", value);}
        }
        /// <summary>
        /// <see cref="IpeMotionNode">
        /// Returns index of the icon that represents this node in the setup tree.
        /// Gives only the index into the default icon list. The node does not know anything about the icon list it is used in.
        /// </ see>
        /// </summary>
        public virtual int SymbolIndex
        {
            // The base index 0 is the default icon; subclasses override it.
            get{return 0;}
        }
        /// <summary>
        /// Symbol
        /// </summary>
        public virtual Bitmap Symbol
        {
            get
            {
                // The "symbol" value is read as Base64 text and decoded into a new Bitmap on every
                // access. A missing or empty string, or text that decodes to zero bytes, gives
                // null.
                string dataString = (string)GetValue("symbol");
                if (string.IsNullOrEmpty(dataString) == true)
                {
                    return null;
                }
                byte[] imageData = Convert.FromBase64String(dataString);
                if(imageData.Length > 0)
                {
                    return new Bitmap(new System.IO.MemoryStream(imageData, 0, imageData.Length));
                }
                return null;
            }
        }
        #endregion // Public ExpressionBuilder Interface
        #region Internal ExpressionBuilder Interface - provide functions for the Interface of ExpressionBuilder - not published Object Model
        #region Private properties
        /// <summary>
        /// Configuration
        /// </summary>
        internal AcquisitionConfiguration Configuration
        {
            get
            {
                // The walk starts at this node, so a configuration node returns itself. A node not
                // attached under a configuration returns null, and FireNodeChange then notifies
                // only local handlers.
                IParamObject po = this;
                while(po != null)
                {
                    if(po is AcquisitionConfiguration)
                    {
                        return po as AcquisitionConfiguration;
                    }
                    po = po.Parent;
                }
                return null;
            }
        }
        #endregion // Private properties

        #region InternalUsedMethods
        #region Construction/Destruction
        /// <summary>
        /// deprecated
        /// </summary>
        protected virtual void Cleanup() {}
        #endregion // Construction/Destruction
        #region Public  methods
        #region Child list construction
        /// <summary>
        /// GetLocalChannels
        /// </summary>
        /// <param name="list"></param>
        public virtual void GetLocalChannels(IList list)
        {
            // Channels end the descent: a visible channel is added, and an invisible one is
            // skipped along with its subtree. Non-channel nodes are searched recursively.
            foreach(AcquisitionNode child in this.childList)
            {
                if(child.IsChannel())
                {
                    if(child.IsVisible())
                    {
                        list.Add(child as MalNode);
                    }
                }
                else
                {
                    child.GetLocalChannels(list);
                }
            }
        }
        /// <summary>
        /// GetGlobalChannels
        /// </summary>
        /// <param name="list"></param>
        public virtual void GetGlobalChannels(IList list)
        {
            // A logger node reports the channels that the channel links under its MalService child
            // point to, not channels in its own subtree; links with no linked channel are skipped.
            if(this.AcquisitionNodeType == AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM_LOGGER)
            {
                MalService ms = (MalService)this.GetChildWithType(typeof(MalService));
                if(ms != null)
                {
                    IParamObjectList cl = ms.GetChildListWithType(typeof(MalChannelLink), true);
                    foreach(MalChannelLink cl2 in (IEnumerable)cl)
                    {
                        if (cl2.LinkedChannel != null)
                        {
                            list.Add(cl2.LinkedChannel as MalNode);
                        }
                    }
                }
                return;
            }
            // Unlike GetLocalChannels, channels are descended into as well, so channels nested
            // under channels are collected too.
            foreach(AcquisitionNode child in this.childList)
            {
                if(child.IsChannel() && child.IsVisible())
                {
                    list.Add(child as MalNode);
                }
                child.GetGlobalChannels(list);
            }
        }
        /// <summary>
        /// GetNonChannelMalNodes
        /// </summary>
        /// <param name="list"></param>
        public void GetNonChannelMalNodes(IList list)
        {
            foreach(AcquisitionNode child in this.childList)
            {
                // Every child is visited recursively; only MAL nodes that are not channels are
                // collected, and non-matching nodes are still searched beneath.
                if(true == child.IsMalNode() && false == child.IsChannel())
                {
                    list.Add(child);
                }
                child.GetNonChannelMalNodes(list);
            }
        }
        #region Id
        /// <summary>
        /// Id-Setter ...
        /// </summary>
        /// <param name="idServer">der aktuelle ID-Server für den das Document</param>
        public virtual void InitId(IDServer idServer)
        {
            // The server is stored on every node in the subtree, even on nodes that keep an
            // existing id.
            this.documentIdServer = idServer;
            // Only ids at or below the server's invalid marker are replaced; valid ids survive, so
            // ids loaded from storage keep their values.
            if (id <= idServer.InvalidId)
            {
                id = idServer.GetNextId();
            }
            foreach (AcquisitionNode node in this.childList)
            {
                node.InitId(idServer);
            }
        }
        /// <summary>
        /// InitAfterAdd
        /// </summary>
        /// <param name="idServer"></param>
        public void InitAfterAdd(IDServer idServer)
        {
            // A node brought in from another tree either gets a new id, or keeps its id and moves
            // the server forward. Example: with CurrentId 10, a node with id 15 keeps 15 and the
            // start id is set to 16, past the kept id.
            if (id <= idServer.InvalidId)
            {
                id = idServer.GetNextId();
            }
            else if (idServer.CurrentId <= id)
            {
                idServer.SetStartId(id+1);
            }
            foreach (AcquisitionNode node in this.childList)
            {
                node.InitAfterAdd(idServer);
            }
            // node.documentIdServer is null, or the id server of one of the old documents, during the first initialisation of the node.
            // Set documentIdServer to the correct id server
            InitId(idServer);
            // Created fires per node; children finish their InitAfterAdd first, so their events
            // come before their parent's.
            FireNodeChange(ConfigurationActions.Created);
        }
        /// <summary>
        /// MakeUniqueIds
        /// </summary>
        /// <param name="channelLinkList"></param>
        /// <param name="idServer"></param>
        public void MakeUniqueIds(IParamObjectList channelLinkList, IDServer idServer)
        {
            // An id below the server's current id is replaced. For example, with CurrentId 20, a
            // node with id 7 gets a new id, while a node with id 25 keeps it and the start id
            // becomes 26.
            if (id < idServer.CurrentId)
            {
                int oldId = id;
                id = idServer.GetNextId();
                // The list is walked backwards so that RemoveAt does not shift entries that have
                // not been visited yet. Each link learns of the old-to-new id change, and links
                // that report true are removed from the list.
                for (int i = channelLinkList.Count-1; i >= 0; --i)
                {
                    if(((MalChannelLink)((IList)channelLinkList)[i]).HandleIdChange(oldId, id))
                    {
                        channelLinkList.RemoveAt(i);
                    }
                }
            }
            else if (idServer.CurrentId <= id)
            {
                idServer.SetStartId(id+1);
            }
            foreach (AcquisitionNode node in this.childList)
            {
                node.MakeUniqueIds(channelLinkList, idServer);
            }
        }
        #endregion // Id

        /// <summary>
        /// InitAcquisition
        /// </summary>
        public virtual void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
        {
            // The base node only forwards to its children. The size is passed by ref, so any node
            // along the way can add its share and later nodes see the running total.
            foreach (AcquisitionNode node in this.childList)
            {
                node.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
            }
        }
        #endregion // Child list construction

        #region Metainformation
        /// <summary>
        /// IsParent
        /// </summary>
        public bool IsParent(AcquisitionNode node)
        {
            // The walk starts at the parent, so a node is never its own parent here; the result is
            // true for any ancestor, not only the direct parent.
            AcquisitionNode parent = (AcquisitionNode)this.Parent;
            while(parent != null)
            {
                if(parent == node)
                {
                    return true;
                }
                parent = (AcquisitionNode)parent.Parent;
            }
            return false;
        }
        #region NodeChanged EventHandling/Event-fired-Funktions behandlung
        /// <summary>
        /// EventHandler fro NodeChanged
        /// </summary>
        public event AcquisitionNodeChangedEventHandler NodeChanged;
        /// <summary>
        /// geerbte FireNodeChange überschreiben
        /// </summary>
        /// <param name="action"></param>
        public virtual void FireNodeChange(ConfigurationActions action)
        {
            // Local subscribers are notified first, then the enclosing configuration with this
            // node's group. Without a configuration ancestor, only the local event fires.
            if (this.NodeChanged != null)
            {
                this.NodeChanged(this, new AcquisitionNodeChangedEventArgs(action));
            }
            if(this.Configuration != null)
            {
                Configuration.FireConfigurationChange(this.AcquisitionNodeGroup, action);
            }
        }
        /// <summary>
        /// FireNodeChange mit Zusatzinformation
        /// </summary>
        /// <param name="action"></param>
        /// <param name="infoObject"></param>
        public virtual void FireNodeChange(ConfigurationActions action, object infoObject)
        {
            if (this.NodeChanged != null)
            {
                // The extra object reaches only local NodeChanged handlers; the configuration
                // receives just the group and the action.
                this.NodeChanged(this, new AcquisitionNodeChangedEventArgs(action, infoObject));
            }
            if (this.Configuration != null)
            {
                Configuration.FireConfigurationChange(this.AcquisitionNodeGroup, action);
            }
        }
        /// <summary>
        /// SetConfigurationStatusInfo
        /// </summary>
        /// <param name="statusInfo"></param>
        public override void SetConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            // Each status override here lets the base class update the status first and then
            // raises StatusChanged, so handlers see the new status.
            base.SetConfigurationStatusInfo(statusInfo);
            FireNodeChange(ConfigurationActions.StatusChanged);
        }
        /// <summary>
        /// AddConfigurationStatusInfo
        /// </summary>
        /// <param name="statusInfo"></param>
        public override void AddConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            base.AddConfigurationStatusInfo(statusInfo);
            FireNodeChange(ConfigurationActions.StatusChanged);
        }
        /// <summary>
        /// AddRangeConfigurationStatusInfo
        /// </summary>
        /// <param name="statusInfos"></param>
        public override void AddRangeConfigurationStatusInfo(List<ConfigurationStatusInfo> statusInfos)
        {
            base.AddRangeConfigurationStatusInfo(statusInfos);
            FireNodeChange(ConfigurationActions.StatusChanged);
        }
        /// <summary>
        /// SetOrAddConfigurationStatusInfo
        /// </summary>
        /// <param name="statusInfo"></param>
        public bool SetOrAddConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            // An event fires only when the status store reports a change, and the same result is
            // returned, which SyncronizeParameter uses to decide on StatusChanged.
            if(configurationStatus.SetOrAddStatus(statusInfo))
            {
                FireNodeChange(ConfigurationActions.StatusChanged);
                return true;
            }
            return false;
        }
        /// <summary>
        /// RemoveConfigurationStatusInfo
        /// </summary>
        /// <param name="statusId"></param>
        public override bool RemoveConfigurationStatusInfo(int statusId)
        {
            // Fires only if a status with that id existed and was removed; false otherwise.
            if(base.RemoveConfigurationStatusInfo(statusId))
            {
                FireNodeChange(ConfigurationActions.StatusChanged);
                return true;
            }
            return false;
        }
        #endregion // NodeChanged EventHandling/Event-fired-Funktions behandlung
        #region ProjectModel-Mechanismus
        /// <summary>
        /// NotifyUndoRedo
        /// </summary>
        /// <param name="command"></param>
        public override void NotifyUndoRedo(ICommand command)
        {
            base.NotifyUndoRedo(command);
            // After an undo or redo step, nodes report ConfiguredRtInit.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }
        #endregion // ProjectModel-Mechanismus
        #endregion // Metainformation

        #region Updating the node structure
        #region Copy/New/GetChildTypes
        #endregion // Copy/New/GetChildTypes
        #region Updating the node structure
        #region ExtendContextMenu
        #region DiscoverynewChannels
        #endregion // DiscoverynewChannels
        #region ProjectModel
        /// <summary>
        /// GetPropertySet
        /// </summary>
        /// <returns></returns>
        public virtual IpeMotionNodePropertySet GetPropertySet()
        {
            // Null means the node offers no property set; subclasses override this.
            return null;
        }
        /// <summary>
        /// IsReadOnlyMember
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public virtual bool IsReadOnlyMember(string fieldName)
        {
            // In the base class no member is read-only.
            return false;
        }
        #region ExtensedFields
        /// <summary>
        /// CalculationInstruction
        /// </summary>
        public virtual string CalculationInstruction
        {
            get{return string.Empty;}
            // The base setter discards the value, so the getter keeps returning an empty string
            // unless a subclass overrides both.
            set{}
        }
        #endregion // ExtensedFields
        #endregion // ProjectModel
        #endregion // ExtendContextMenu
        #endregion // Updating the node structure
        #endregion // Updating the node structure
        #endregion // InternalUsedMethods

        #region ExposedMethods

        /// <summary>
        /// GetSignalList
        /// </summary>
        /// <returns></returns>
        public ISignalArray GetSignalList()
        {
            ISignalArray list = new SignalArray();
            // Only direct children are checked. Signal children are added without further lookup,
            // ISignalList children supply their own lists, and other children and their subtrees
            // are ignored.
            foreach(IParamObject child in this.childList)
            {
                if(child is Signal)
                {
                    list.Add(child as Signal);
                    // The Signal check comes first, so a child that is both a Signal and an
                    // ISignalList is added only as a signal.
                    continue;
                }
                if(child is ISignalList)
                {
                    ISignalList signalList = (ISignalList) child;
                    list.AddRange(signalList.GetSignalList());
                }
            }
            return list;
        }

        /// <summary>
        /// Holt die Liste der aktiven Signale aus dem Modell
        /// </summary>
        /// <returns>SignalArray mit allen aktiven Signalen</returns>
        public ISignalArray GetActiveSignalList()
        {
            SignalArray result = new SignalArray();
            IEnumerable<ISignal> resultList = this.GetSignalList();
            // Each entry is cast to the concrete Signal type so that its Active flag can be read;
            // an entry of another ISignal type would fail this cast.
            foreach ( Signal signal in resultList )
            {
                if ( signal.Active )
                {
                    result.Add ( signal );
                }
            }
            return result;
        }
        #endregion // ExposedMethods
        #endregion // Internal ExpressionBuilder Interface - internal used

        #region Script-Recording
        /// <summary>
        /// RecordSetParameter
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual string RecordSetParameter(string key, object obj)
        {
            // Empty parameter code or an empty hierarchy path means nothing can be recorded, and
            // an empty string is returned.
            string cn = base.ConvertParameterToScriptCode(key, obj);
            if(cn.Length < 1)
            {
                return string.Empty;
            }
            string h = this.HierarchieToScriptCode();
            if(h.Length < 1)
            {
                return string.Empty;
            }
            ScriptLanguage sl = ScriptRecorder.Language;
            if(sl == ScriptLanguage.VBScript)
            {
                // Code that starts with a SetParameterValue(" call gets "Call " and the path in
                // front of it; anything else gets only the path. For example, with path "A.B",
                // SetParameterValue("x",1) becomes Call A.B.SetParameterValue("x",1), and Name =
                // "n" becomes A.B.Name = "n".
                cn = cn.StartsWith("SetParameterValue(\"") ? "Call " + h + "." + cn  : h + "." + cn ;
            }
            else
            {
                // Only VBScript is produced; for any other language nothing is recorded.
                cn = string.Empty;
            }
            return cn;
        }
        /// <summary>
        /// RecordCommand
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameter"></param>
        public void RecordCommand(string command, object[] parameter)
        {
            // The recorder state is checked before any code is generated, so an inactive recorder
            // costs nothing.
            if(ScriptRecorder.RecorderActive == false)
            {
                return;
            }
            string hierarchie = this.HierarchieToScriptCode();
            if(hierarchie.Length < 1)
            {
                return;
            }
            string code;
            ScriptLanguage sl = ScriptRecorder.Language;
            if(sl != ScriptLanguage.VBScript)
            {
                // Languages other than VBScript are skipped before the abstract generator runs, so
                // implementations only ever produce VBScript.
                return;
            }
            code = this.CommandToVBScriptCode(command, parameter, hierarchie);
            if(code.Length < 1)
            {
                return;
            }
            // Only non-empty generated code reaches the recorder.
            ScriptRecorder.AddScriptCode(code);
        }
        /// <summary>
        /// CommandToVBScriptCode
        /// </summary>
        /// <param name="hierarchie"></param>
        /// <param name="command"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected abstract string CommandToVBScriptCode(string command, object[] parameter, string hierarchie);
        /// <summary>
        /// SupportsSetPropertyValue
        /// </summary>
        public virtual bool SupportsSetPropertyValue
        {
            // The base node does not support setting property values.
            get{return false;}
        }
        #endregion // Script-Recording

        /// <summary>
        /// Builds in global channels access cross references for inner channel links
        /// </summary>
        public virtual void BuildChannelCrossReference(List<ChannelCrossReference>channelCrossReferenceList)
        {
            // The base node only recurses; nodes with inner channel links add their entries in
            // overrides.
            foreach (AcquisitionNode node in this.childList)
            {
                node.BuildChannelCrossReference(channelCrossReferenceList);
            }
            return;
        }
        /// <summary>
        /// ContainsChannel
        /// </summary>
        /// <param name="channelName"></param>
        /// <returns></returns>
        public bool ContainsChannel(string channelName)
        {
            // Only direct children are checked, using a case-sensitive, culture-aware
            // String.Compare; channels deeper in the tree are not found.
            foreach(ParamObject po in this.childList)
            {
                if( po is Channel  && String.Compare(po.Name, channelName) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// CheckConfiguration
        /// </summary>
        public virtual void CheckConfiguration()
        {
            // The base check has no rules of its own and only reaches every descendant, so checks
            // come from overriding nodes.
            foreach (AcquisitionNode node in this.childList)
            {
                node.CheckConfiguration();
            }
        }
        #endregion // Public  methods
    }
}
