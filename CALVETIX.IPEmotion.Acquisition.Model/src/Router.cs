/*
 * Models a router node in the acquisition tree whose route elements live in a single
 * RouterElementArray child, which the property of that name finds or creates on demand. Adding,
 * inserting, deleting and pasting elements all go through that array, then refresh the router's
 * status message and fire node-change events so views update. Insertions and deletions are
 * recorded as script commands; CommandToVBScriptCode turns them into VBScript, using
 * HierarchieToScriptCode to build the object path. The router's reported status is the highest
 * status among itself and its active elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// This class represents a router.
    /// </summary>
    /// <seealso cref="RouterElement"/>
    /// <seealso cref="ControlNode"/>
    public class Router : ControlNode
    {
        /// <summary>
        /// Gets the route elements.
        /// </summary>
        /// <value>
        /// The route elements.
        /// </value>
        public RouterElementArray RouterElementArray
        {
            // Reading this property can change the tree: it returns the first RouterElementArray
            // child, or creates one and adds it as a child when none exists. Every caller below
            // rescans the child list on each access.
            get
            {
                foreach (IParamObject child in childList)
                {
                    if (child is RouterElementArray)
                        return child as RouterElementArray;
                }

                RouterElementArray elementArray = new RouterElementArray(documentIdServer);
                AddChild(elementArray);
                return elementArray;
            }
        }

        /// <summary>
        /// Add a new route element.
        /// </summary>
        /// <returns></returns>
        public RouterElement AddRouterElement()
        {
            // Appends at the end, because the current element count is the index just past the
            // last element.
            return InsertRouterElement(RouterElementArray.GetChildCount());
        }

        /// <summary>
        /// Remove a route element.
        /// </summary>
        /// <param name="deleteRouterElement">The delete router element.</param>
        public void DeleteRouterElement(RouterElement deleteRouterElement)
        {
            // Elements are matched by reference, not by name. Only the first match is removed; an
            // element that is not in the array leaves everything unchanged.
            for (int index = RouterElementArray.GetChildCount() - 1; index >= 0; index--)
            {
                RouterElement routerElement = (RouterElement)RouterElementArray.GetChildAt(index);

                if (deleteRouterElement == routerElement)
                {
                    object[] parameter = new object[] {routerElement};
                    // Recorded before removal, while the element is still in the array.
                    RecordCommand("DeleteRouterElement", parameter);

                    // The element announces its own deletion before it leaves the array; the
                    // router then fires its own Deleted event after the removal.
                    deleteRouterElement.FireNodeChange(ConfigurationActions.Deleted);

                    RouterElementArray.RemoveChildAt(index);

                    Selected = true;

                    // Recomputed so a router left with zero elements shows its information status.
                    SetStatusMessages(null);

                    FireNodeChange(ConfigurationActions.Deleted);

                    // An extra StatusChanged is needed only when the removed element carried a
                    // status above STATUS_OK, because the router's aggregated status may now drop.
                    if (deleteRouterElement.ConfigurationStatusType > StatusType.STATUS_OK)
                    {
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Returns the acquisition node type.
        /// </summary>
        /// <value>The acquisition node type.</value>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_ROUTER; }
        }

        /// <summary>
        /// Returns the acquisition node group.
        /// </summary>
        /// <value>The acquisition node group.</value>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Router; }
        }

        /// <summary>
        /// Determines whether this object is shown in the setup tree (AcquisitionTreeView)
        /// </summary>
        public override int ShownInSetupTree()
        {
            return (int)ConfigurationTreeImageIndex.BASIC_CONFIGURATION_ROUTER;
        }


        /// <summary>
        /// Returns the number of child nodes shown in tree
        /// </summary>
        public override int SetupTreeChildNodeCount()
        {
            return RouterElementArray.GetChildCount();
        }


        /// <summary>
        /// Determines whether this node can be deleted or not
        /// </summary>
        public override bool CanDelete()
        {
            return true;
        }


        /// <summary>
        /// Notice this node that user has deleted it
        /// Call delete on parent with children list
        /// </summary>
        public override void EditDelete()
        {
            // Deletion is delegated to the owning RouterConfiguration so that it records and
            // removes the router. Under any other parent this does nothing.
            AcquisitionNode parentClass = parent as AcquisitionNode;

            if (parentClass == null)
                return;

            // Call delete on parent with children list
            RouterConfiguration configuration = parentClass as RouterConfiguration;

            if (configuration != null)
                configuration.DeleteRouter(this);
        }

		public override bool CanPaste(CALVETIX.IPEmotion.Model.GroupType group)
		{
			// Pasting is refused while acquisition is running; otherwise whole routers and single
			// router elements are accepted.
			if (this.Configuration.IsAcquisitionRunning() == true)
				return false;

			if (group == GroupType.Router || group == GroupType.RouterElement)
				return true;

			return false;
		}

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            CALVETIX.IPEmotion.Model.GroupType source = sourceNode.GetGroup();

            switch (source)
            {
                case GroupType.Router:
                    {
                        // A pasted router replaces this router's contents. The base copies the
                        // router itself, then the current elements are cleared and each source
                        // element is appended in order and copied into a fresh element.
                        base.EditPaste(sourceNode, insertIndex);

                        Router pasteOwner = sourceNode as Router;

                        if (pasteOwner != null)
                        {
                            RouterElementArray.ClearChildList();

                            int index;

                            foreach (RouterElement routerElement in pasteOwner.RouterElementArray)
                            {
                                index = RouterElementArray.GetChildCount();
                                // The index is re-read on each pass, so every copy lands at the
                                // end and the source order is kept.
                                RouterElement newRouterElement = InsertRouterElement(index);
                                newRouterElement.EditPaste(routerElement, -1);
                            }
                        }

                        break;
                    }

                case GroupType.RouterElement:
                    {
                        RouterElement routerElement = sourceNode as RouterElement;

                        if (routerElement != null)
                        {
                            // A single element goes in at the requested position and then receives
                            // the source element's settings.
                            RouterElement newRouterElement = InsertRouterElement(insertIndex);
                            newRouterElement.EditPaste(sourceNode, -1);
                        }
                        break;
                    }
            }

            SetStatusMessages(null);

            // Fired for both paste cases, including sources of any other group, which leave the
            // router unchanged.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

		public override void SetStatusMessages(object invalidObject)
		{
			ConfigurationStatusInfo statusInfoInfo = null;

			// The invalidObject argument is not used. With zero elements an information status is
			// set; otherwise null is passed, which the base receives in place of a status.
			if (RouterElementArray.GetChildCount() == 0)
			{
				statusInfoInfo = new ConfigurationStatusInfo(StatusType.STATUS_INFORMATION, Name, Resources.ROUTER_DEFINES_NO_ROUTER_ELEMENTS, this);
			}

			SetConfigurationStatusInfo(statusInfoInfo);
        }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <returns></returns>
        public override GroupType GetGroup()
        {
            return GroupType.Router;
        }


        /// <summary>
        /// Gets a list, which contains all internal channels.
        /// </summary>
        /// <value>
        /// The internal channels.
        /// </value>
        public IList InternalChannelArray
        {
            get
            {
                // Only direct children are searched; formula channels are left out.
                IList strategyChannelList = new List<Channel>();

                foreach (AcquisitionNode node in childList)
                {
                    if (node is Channel && (!(node is ChannelFormula)))
                        strategyChannelList.Add(node as Channel);
                }

                return strategyChannelList;
            }
        }

        /// <summary>
        /// Insert a new router element with defined insert index.
        /// </summary>
        /// <param name="insertIndex">Index of the insert.</param>
        /// <returns></returns>
        public RouterElement InsertRouterElement(int insertIndex)
        {
            // The new element is built while script recording is off, and the finally block
            // restores the previous recorder state even if setup throws. A single AddRouterElement
            // command is recorded afterwards, once the final name is known.
            RouterElement newRouterElement = new RouterElement(documentIdServer);

            bool currentRecordState = ScriptRecorder.RecorderActive;

            try
            {
                ScriptRecorder.RecorderActive = false;

                // Init the id's of this acquisition tree object
                newRouterElement.InitId(documentIdServer);

                // Select the new router channel
                newRouterElement.Selected = true;

                // Select the router
                Selected = true;

                // Set the parent of the new router channel
                newRouterElement.Parent = RouterElementArray;

                // Unselect the other router channels
                foreach (RouterElement item in RouterElementArray)
                {
                    // This loop runs before InsertChildAt, so the new element is not yet in the
                    // array and keeps the Selected flag set above.
                    item.Selected = false;
                }

                // Add the route channel to the list
                RouterElementArray.InsertChildAt(insertIndex, newRouterElement);

                // Go all to the index of next router channel
                int index = 1;
                string name;

                // The first free numbered name is chosen. For example, with elements named "X-1"
                // and "X-3", the loop tries "X-1" (taken), then "X-2", which is free, so the new
                // element becomes "X-2". The new element is already in the array, so the search
                // also compares against its pre-naming name.
                do
                {
                    name = string.Format("{0}-{1}", Resources.ROUTER_ELEMENT, index);
                    index++;
                } while (FindRouterElement(name) != null);

                // Create the name
                newRouterElement.Name = name;

                newRouterElement.SetStatus();

                SetStatusMessages(null);

                newRouterElement.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = currentRecordState;
            }

            object[] aobjParam = new object[] { newRouterElement };
            RecordCommand("AddRouterElement", aobjParam);

            return newRouterElement;
        }

        /// <summary>
        /// Get the router with the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private RouterElement FindRouterElement(string name)
        {
            foreach (RouterElement routerElement in RouterElementArray)
            {
                // A string.Compare result of 0 means the names match using the current culture,
                // case-sensitively; the first match wins.
                if (string.Compare(name, routerElement.Name) == 0)
                {
                    return routerElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the configuration status type.
        /// </summary>
        /// <value>The type of the configuration status.</value>
        public override StatusType ConfigurationStatusType
        {
            get
            {
                // Starts from the router's own status and raises it to the highest status found
                // among active elements. For example, an OK router with an inactive element in
                // error and an active element at information level reports information. Inactive
                // elements never count.
                StatusType statusType = base.ConfigurationStatusType;

                foreach (object node in RouterElementArray)
                {
                    if (node is RouterElement &&
                        (node as RouterElement).Active == true &&
                        (node as RouterElement).ConfigurationStatusType > statusType)
                    {
                        statusType = (node as RouterElement).ConfigurationStatusType;
                    }
                }

                return statusType;
            }
        }

        /// <summary>
        /// The static state is shared by every Router. The dictionary is built only once, from
        /// base.KnownProperties as it is at the first access, and later instances reuse it.
        /// </summary>
        static Dictionary<string, string> commands;
        static bool commandListInited = false;

        /// <summary>
        /// This dictionary translates all properties from the telegram to strings in VBScript
        /// Set by each class, given commands
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commandListInited == false)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // Properties mapped to an empty string have no VBScript property name.
                    commands[PARAMETER_OUTPUT_CHANNEL] = string.Empty;
                    commands[PARAMETER_END_VALUE] = string.Empty;
                    commands[PARAMETER_WORKING_FREQUENCY] = "WorkingFrequency";
                    commands[PARAMETER_END_VALUE_STATUS] = string.Empty;
                    commands[COM_PARAMETER_USE_START_TRIGGER] = "UseStartTrigger";
                    commands[COM_PARAMETER_USE_STOP_TRIGGER] = "UseStopTrigger";
                    commands[COM_PARAMETER_USE_HOLD_TRIGGER] = "UseHoldTrigger";
                    commands[COM_PARAMETER_START_TRIGGER_FORMULA] = "StartTriggerFormula";
                    commands[COM_PARAMETER_STOP_TRIGGER_FORMULA] = "StopTriggerFormula";
                    commands[COM_PARAMETER_HOLD_TRIGGER_FORMULA] = "HoldTriggerFormula";

                    commandListInited = true;
                }
                return commands;
            }
        }


        /// <summary>
        /// Convert the hierarchie to vb script code.e.g. Acquisition.Routers.Item(0)...
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;

            IParamObject parent = Parent;

            if (parent != null)
            {
                // The index is this router's position in the parent's child list. For example, a
                // parent path "Acquisition.RouterConfiguration" and index 0 give
                // "Acquisition.RouterConfiguration.Routers.Item(0)".
                int index = parent.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;

                // Paths are built only for VBScript. The result is empty when there is no parent,
                // the language differs, or the parent's own path is empty.
                if (language == ScriptLanguage.VBScript)
                {
                    hier = (parent as IMacroRecording).HierarchieToScriptCode();

                    if (hier.Length > 0)
                        hier += ".Routers.Item(" + index + ")";
                }
            }
            return hier;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;

            switch (command)
            {
                case "AddRouterElement":
                    RouterElement routerElement = parameter[0] as RouterElement;
                    // Emits a creation call that passes the element name in quotes and the script
                    // paths of its source and target channels, with Nothing for a missing channel.
                    code = "Set x = " + hier + ".CreateRouterElementWithName(\"" + routerElement.Name + "\", " + (routerElement.SourceChannel == null ? "Nothing" : routerElement.SourceChannel.HierarchieToScriptCode()) + ", " + (routerElement.TargetChannel != null ? routerElement.TargetChannel.HierarchieToScriptCode() : "Nothing") + ")";
                    break;
                case "DeleteRouterElement":
                    // The element's script path is computed when this code is generated, so it
                    // reflects the element's position at that moment.
                    code = "Call " + hier + ".DeleteRouterElement(" + (parameter[0] as RouterElement).HierarchieToScriptCode() + ")";
                    break;
            }

            return code;
        }


        public override int SelectNode()
        {
            // Returns -1 without selecting anything when the node has no configuration. Otherwise
            // it clears every selection in the acquisition tree before selecting this router, so
            // that only this router stays selected.
            if (Configuration == null)
                return -1;

            Configuration.UnselectInAcquisitionTree();
            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return (int)ConfigurationSelectResult.CHANGED;
        }

    }
}
