/*
 * Handles a measurement node's side of grid selection, sample rate, initial values, template
 * binding, child creation and import/export. A node is bound to its template when
 * AssignMalTemplate runs: it creates the node extension, walks the children and resolves each
 * child's template by its TypeId, and marks nodes without a template with an error status. The
 * capacity checks (MaxSubSystemCount, CanAddSubSystem) and both CreateSubSystem overloads read
 * this template, so they expect it to be assigned. Child creation turns off ScriptRecorder while
 * the child is built and restores it in a finally block, then records a single command. The import
 * and export methods call extension methods by reflection, using the method names stored in the
 * MalExternalFormat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalTestApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
	////////////////////////////////////////////////////////////////////////////////////////
	// MalNode
	////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Class that represents a node considering the measurement analysis layer
	/// </summary>
	public partial class MalNode : AcquisitionNode, 
        IMalNodeIPEmotion,
        IMalNodeUiCondition,
        IMalNodeEx, 
        IMalNode,
        IMalTestNode
	{				
		#region Parameters

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MalNode"/> is selected in the grid.
        /// </summary>
        /// <value><c>true</c> if selected in grid; otherwise, <c>false</c>.</value>
        public Boolean SelectedInGrid
        {
            get
            {
                // Reads the stored parameter and falls back to false when the node has never
                // stored a selection.
                return (Boolean)GetValue(PARAMETER_SELECTED_IN_GRID, false);
            }
            set
            {
                // Returns early when the value is unchanged, so setting the same selection twice
                // makes no UpdateWithoutUndo call.
                if (SelectedInGrid == value)
                {
                    return;
                }
                UpdateWithoutUndo(PARAMETER_SELECTED_IN_GRID, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has its own sample rate.
        /// </summary>
        /// <returns><c>true</c> if [has own sample rate]; otherwise, <c>false</c>.</returns>
        public override bool HasOwnSampleRate()
        {
            // The node counts as having its own rate only when it has a template and that template
            // declares a "SampleRate" property; with no template this is false.
            return malTemplate != null && malTemplate.FindProperty("SampleRate") != null;
        }

        /// <summary>
        /// Gets or sets the sample rate.
        /// </summary>
        /// <value>The sample rate.</value>
        [MalPropertyPublicValueWithUnit(MalPropertyTarget.External, PhysicalDimensionTypes.Frequency)]
        public double SampleRate
        {
            get
            {
                return SampleRateValue;
            }

            set
            {
                // Passes the value to SetSampleRate with the second argument set to false.
                SetSampleRate(value, false);
            }
        }

		/// <summary>
		/// Gets the mal node extension data.
		/// </summary>
		/// <value>The mal node extension data.</value>
		public MalNodeExtensionData MalNodeExtensionData
        {
            get
            {
                // Creates the extension data lazily on first read and stores it, so every later
                // read returns that same stored instance.
                if (!HasValue(PARAMETER_EXTENSION_DATA))
                {
                    MalNodeExtensionData extensionData = new MalNodeExtensionData();
                    AddValue(PARAMETER_EXTENSION_DATA, extensionData);
                    return extensionData;
                }
                return (MalNodeExtensionData)GetValue(PARAMETER_EXTENSION_DATA);
            }
        }

		#endregion
		#region Init-Functions
        /// <summary>
        /// Sets the init data.
        /// </summary>
        /// <param name="initProperties">if set to <c>true</c> [init properties].</param>
		/// <param name="childIndex">Index of the child in the parent.</param>
        public virtual void SetInitData(bool initProperties, int childIndex)
        {
            // When initProperties is false, only the template parameters' init values further down
            // are applied, and name, comment, active, sample rate and visibility are left
            // unchanged; malTemplate must be non-null on both paths.
            if (initProperties)
            {
                // An explicit init value on the template's "Name" property takes precedence over
                // the generated creation name.
                MalProperty property = malTemplate.FindProperty("Name");
                String name;
                if (property != null && property.HasInitValue)
                {
                    name = property.InitValue.ToString();
                }
                else
                {
					// CreationName is used as a format string with childIndex, which
					// CreateSubSystem passes one-based; for example "Channel {0}" with index 3
					// gives "Channel 3", and an empty result falls back to the NEW resource text.
					name = String.Format(malTemplate.CreationName, (childIndex));
					if (String.IsNullOrEmpty(name))
					{
						name = Acquisition.Model.Properties.Resources.NEW;
					}
                }
                // Makes the name unique by appending a growing number directly to the base name
                // until CheckName accepts it; if "Channel 3" is taken it tries "Channel 31", then
                // "Channel 32", and so on, with no separator.
                int index = 1;
                String baseName = name;
                while (!CheckName(name))
                {
                    name = baseName + index;
                    ++index;
                }
                SetOrAddValue("name", name);
                Comment = malTemplate.Description;
                property = malTemplate.FindProperty("Active");
                if (property != null && property.HasInitValue)
                {
                    SetOrAddValue(PARAMETER_ACTIVE, property.InitValue);
                }
                property = malTemplate.FindProperty("SampleRate");
                if (property != null && property.HasInitValue)
                {
                    SetOrAddValue(PARAMETER_SAMPLE_RATE, property.InitValue);
                }
                // Visible is first taken from the template and is then overwritten by an init
                // value on the "Visible" property, so that property wins when both are present.
                Visible = malTemplate.Visible;
                property = malTemplate.FindProperty("Visible");
                if (property != null && property.HasInitValue)
                {
                    SetOrAddValue(PARAMETER_VISIBLE, property.InitValue);
                }
            }
            // Applies every template parameter's init value to this node; a failing parameter is
            // only traced, so the remaining parameters are still initialized.
            foreach (MalParameter parameter in malTemplate.ParameterMap.Values)
            {
                try
                {
                    parameter.SetInitValue(this);
                }
                catch (Exception exception)
                {
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "ACQUISITION", "{0}: SetInitValue {1}: {2}", Name, parameter.Name, exception.Message);
                }
            }
        }
	    #endregion

		#region subsystem functions

		/// <summary>
		/// Get configuration node
		/// </summary>
		/// <returns>MalConfiguration</returns>
		public MalConfiguration GetMalConfiguration()
		{
			// Walks from this node up through its parents, starting with the node itself, and
			// returns the first one typed as a MAL configuration, or null when the root is passed
			// without finding one.
			for (AcquisitionNode node = this; node != null; node = (AcquisitionNode)node.Parent)
			{
				if (node.AcquisitionNodeType == AcquisitionNodeType.NODE_TYPE_MAL_CONFIGURATION)
				{
					return (MalConfiguration)node;
				}
			}
			return null;
		}
		#endregion

        #region MalInterface vs IPEmotion
        /// <summary>
        /// Gets the type id.
        /// </summary>
        /// <value>The type id.</value>
        public String TypeId
        {
            get
            {
                // Returns an empty string when the attribute is absent; the parent template looks
                // up this node's own template by this value.
                return (String)GetAttribute(ATTRIBUTE_TYPE_ID, String.Empty);
            }
        }

        /// <summary>
        /// MalTemplate.
        /// </summary>
        public MalTemplate MalTemplate
        {
            get
            {
                return malTemplate;
            }
            set
            {
                malTemplate = value;
            }
        }

        #endregion

        #region MalInterface

        /// <summary>
        /// Clears the template and the extension together; the import and export methods below then
        /// return null, because they need the extension.
        /// </summary>
        public void UnsetTemplate()
        {
            malTemplate = null;
            malNodeExtension = null;
        }

        /// <summary>
        /// Looks up this node's template among the parent template's children by TypeId; when there
        /// is no parent template, passes null, which puts this node into the error state.
        /// </summary>
        internal void TryAssignMalTemplate(MalTemplate parentTemplate)
        {
            if (parentTemplate == null)
            {
                AssignMalTemplate(null);
                return;
            }
            AssignMalTemplate(parentTemplate.FindChild(TypeId, false));
        }

        /// <summary>
        /// Sets the mal template of this node. If the template is null, an error status is set for this node.
        /// </summary>
        /// <param name="template">The template.</param>
        internal virtual void AssignMalTemplate(MalTemplate template)
        {
            // The extension is recreated from every non-null template and back-linked to this
            // node, and then each MalNode child resolves its template from this one, so one call
            // binds the whole subtree below.
            malTemplate = template;
            if (malTemplate != null)
            {
                if ((malNodeExtension = malTemplate.CreateMalNodeExtension()) != null)
                {
                    malNodeExtension.MalNode = this;
                }

                foreach (AcquisitionNode paramObject in childList)
                {
                    if (paramObject is MalNode)
                    {
                        ((MalNode)paramObject).TryAssignMalTemplate(malTemplate);
                    }
                }
                return;
            }
            //no template found
            
            String errorText;
            // With no template found, picks an error text by node type: packet and signal share
            // one text, channel link, ECU, protocol and message types share the component text,
            // and any other type gets the generic node text.
            switch (AcquisitionNodeType)
            {
                case AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM:
                case AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM_ACQUISITION:
                case AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM_LOGGER:
                    errorText = Properties.Resources.UNKNOWN_MAL_SYSTEM;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_SLOT:
                    errorText = Properties.Resources.UNKNOWN_MAL_SLOT;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_DEVICE:
                    errorText = Properties.Resources.UNKNOWN_MAL_DEVICE;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_CONNECTOR:
                    errorText = Properties.Resources.UNKNOWN_MAL_CONNECTOR;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_SERVICE:
                    errorText = Properties.Resources.UNKNOWN_MAL_SERVICE;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_MODULE:
                    errorText = Properties.Resources.UNKNOWN_MAL_MODULE;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_FEATURE:
                    errorText = Properties.Resources.UNKNOWN_MAL_FEATURE;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_PACKET:
                case AcquisitionNodeType.NODE_TYPE_MAL_SIGNAL:
                    errorText = Properties.Resources.UNKNOWN_MAL_PACKET;
                    break;
                case AcquisitionNodeType.NODE_TYPE_MAL_CHANNEL_LINK_CONTAINER:
                case AcquisitionNodeType.NODE_TYPE_MAL_CHANNEL_LINK:
                case AcquisitionNodeType.NODE_TYPE_MAL_ECU_CONFIGURATION:
                case AcquisitionNodeType.NODE_TYPE_MAL_ECU:
                case AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL:
                case AcquisitionNodeType.NODE_TYPE_MAL_MESSAGE:
                    errorText = Properties.Resources.UNKNOWN_MAL_COMPONENT;
                    break;
                default:
                    errorText = Properties.Resources.UNKNOWN_MAL_NODE;
                    break;
            }

            // Records the error status under the node's name with this node as the source.
            SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name,
                errorText, this));
        }


        public override void SyncronizeParameter(AcquisitionNode targetNode, ConfigurationActions actions)
        {
            // Adds the SampleRateChanged flag only when the target has its own rate and its rate
            // differs from this node's, then passes the combined actions to the base class.
            if (targetNode.HasOwnSampleRate() &&
                this.SampleRateValue != ((MalNode) targetNode).SampleRateValue)
            {
                actions |= ConfigurationActions.SampleRateChanged;
            }
            base.SyncronizeParameter(targetNode, actions);
        }

        public override void SyncronizeAttributes(bool assignTemplate)
        {
            // When a template is to be assigned and the parent is not a MalNode, this returns
            // before the base synchronization runs.
            if (assignTemplate)
            {
                MalNode parentNode = this.parent as MalNode;
                if (parentNode == null)
                {
                    return;
                }
                this.TryAssignMalTemplate(parentNode.malTemplate);
            }
            base.SyncronizeAttributes(assignTemplate);
        }

        /// <summary>
        /// Gets a value indicating the sub system count for the node.
        /// </summary>
        /// <value>The max sub system count.</value>
        public int MaxSubSystemCount
        {
            get
            {
                // With no template the count is 0; otherwise it is the template maximum minus the
                // current children, for example 8 - 3 = 5, and it can go negative when there are
                // more children than the maximum.
                if (malTemplate == null)
                {
                    return 0;
                }
                return (malTemplate.MaxSubSystemCount - childList.Count);
            }
        }

        /// <summary>
        /// Can the new subsystem be added or how many nodes can be added?
        /// </summary>
        /// <param name="templateChild">The template child.</param>
        /// <returns></returns>
        public int CanAddVisibleSubSystem(MalTemplateChild templateChild)
        {
            // Low-priority templates and invisible template children report 0 here; all other
            // cases use the general capacity check.
            if (templateChild.Template.Priority == ConfigurationPriority.Low)
            {
                return 0;
            }
            if (!templateChild.Visible)
            {
                return 0;
            }
            return this.CanAddSubSystem(templateChild);
        }


        /// <summary>
        /// Can the new subsystem be added or how many nodes can be added?
        /// </summary>
        /// <param name="templateChild">The template child.</param>
        /// <returns></returns>
        public int CanAddSubSystem(MalTemplateChild templateChild)
        {

            // The result is the smallest of three limits: free subsystem slots, free slots for
            // this template, and, for channels, free local channel slots up the parent chain; for
            // example 10 - 4 = 6, 5 - 2 = 3 and 16 - 15 = 1 give 1.
            if (!templateChild.IsAddable(this))
            {
                return 0;
            }

            //max count of same channels
            int maxChildTemplateCount;
            // Gives 0 as soon as the node has no free subsystem slot, before any children are
            // counted; this path reads malTemplate without a null check.
            if ((maxChildTemplateCount = CanAddSubSystem()) <= 0)
            {
                return 0;
            }
            int count = 0;
            // Counts the direct MalNode children whose template is the same instance as the
            // requested one.
            ParamObjectList paramObjectList = (ParamObjectList)GetChildListWithType(typeof(MalNode), false);
            foreach (MalNode childNode in paramObjectList)
            {
                if (childNode.MalTemplate == templateChild.Template)
                {
                    ++count;
                }
            }
            // GetMaxTemplateChildCount is virtual, so a subclass can change the per-template limit
            // used here.
            count = (GetMaxTemplateChildCount(templateChild) - count);
            //local channels
            if (templateChild.Template.IsChannel())
            {
                //foreach parent analysis
                //check max count of local channels
                MalNode node = this;
                // Starts at this node and climbs while the parent is still a MalNode; an ancestor
                // with no template is skipped, and each other ancestor can only lower the count.
                do
                {
                    if (node.MalTemplate != null)
                    {
                        count = Math.Min(count, node.MalTemplate.MaxChannelCount - node.LocalChannelArray.Count);
                    }
                    node = node.Parent as MalNode;
                } while (node != null);
            }
            // Returns the smaller of the per-template or channel limit and the total free slots.
            if (count < maxChildTemplateCount)
            {
                return count;
            }
            return maxChildTemplateCount;
        }

        /// <summary>
        /// Gets the max template child count.
        /// </summary>
        /// <param name="templateChild">The template child.</param>
        /// <returns>maximum count</returns>
        protected virtual int GetMaxTemplateChildCount(MalTemplateChild templateChild)
        {
            return templateChild.MaxCount;
        }

        /// <summary>
        /// Gets the max sub system count.
        /// </summary>
        /// <returns>maximum of subsystems</returns>
        private int CanAddSubSystem()
        {
            // Total free slots are the template maximum minus the existing children; a missing
            // child list counts as no children.
            int maxChildTemplateCount = malTemplate.MaxSubSystemCount;
            if (childList != null)
            {
                maxChildTemplateCount -= childList.Count;
            }
            return maxChildTemplateCount;
        }

        /// <summary>
        /// Gets the count of childs based on template.
        /// </summary>
        /// <param name="childTemplate">childTemplate</param>
        /// <returns>childCount</returns>
        private int GetChildrenCount(MalTemplate childTemplate)
        {
            // Counts direct MalNode children by reference equality with the given template;
            // children with other templates, or with no template, are not counted.
            int childCount = 0;
            ParamObjectList paramObjectList = (ParamObjectList)GetChildListWithType(typeof(MalNode), false);
            foreach (MalNode childNode in paramObjectList)
            {
                if (childNode.MalTemplate == childTemplate)
                {
                    ++childCount;
                }
            }
            return childCount;
        }

        /// <summary>
        /// Creates the sub system.
        /// </summary>
        /// <param name="childTemplate">ConfigurationType</param>
        /// <param name="childIndex">childIndex</param>
        /// <param name="select">select</param>
        /// <param name="noDefaultTemplate">with or without default templates</param>
        /// <returns>Child object.</returns>
        public MalNode CreateSubSystem(MalTemplate childTemplate, int childIndex, bool select, bool noDefaultTemplate)
        {
            // The recorder state is saved so that the finally block restores it even when creation
            // throws or returns null early; while it is off, the steps inside do not record their
            // own commands.
            bool recordState = ScriptRecorder.RecorderActive;
            MalNode malChild = null;

            try
            {
                //disable recording
                ScriptRecorder.RecorderActive = false;
                // A node from CreateFromDefault skips the whole attach-and-select block below;
                // this method itself only fires Created for it.
                if (!noDefaultTemplate)
                {
                    //check in extension-types
                    malChild = CreateFromDefault(childTemplate);
                }
                if (malChild == null)
                {
                    // A negative childIndex means append. The creation index is one-based either
                    // way: with 3 children, -1 gives 4 and 0 gives 1.
                    if (childIndex < 0)
                    {
                        malChild = CreateFromMalTemplate(childTemplate, childList.Count + 1, documentIdServer);
                    }
                    else
                    {
                        malChild = CreateFromMalTemplate(childTemplate, childIndex + 1, documentIdServer);
                    }
                    if (malChild == null)
                    {
                        // Returning here still restores the recorder through the finally block,
                        // but no command is recorded.
                        return null;
                    }
                    // The clone, not the node returned by CreateFromMalTemplate, is what gets its
                    // parent, its IDs and its place in the tree.
                    malChild = (MalNode)malChild.Clone(documentIdServer);
                    malChild.Parent = this;
                    malChild.InitId(documentIdServer);

                    //Logger-Channels are local
                    malChild.MakeLoggerChannelsLocal();

                    // Resolves the child's template from this node's template by TypeId, which
                    // also creates its extension and binds its descendants before
                    // InitAfterCreation runs.
                    malChild.TryAssignMalTemplate(malTemplate);
                    //IPEmotion init
                    malChild.InitAfterCreation();

                    // Appends with a negative index; otherwise inserts at childIndex, the same
                    // position used for the name index above.
                    if (childIndex < 0)
                    {
                        AddChild(malChild);
                    }
                    else
                    {
                        InsertChildAt(childIndex, malChild);
                    }
                    // A structural child is selected in the setup tree only when it is still empty
                    // and its template allows subsystems; channels, channel links and project
                    // parameters instead clear their own grid selection first, and without a
                    // configuration ancestor nothing is selected.
                    if (select)
                    {
                        if (!malChild.IsChannel() && !malChild.IsChannelLink() && !malChild.IsProjectParameter())
                        {
                            if (malChild.ChildList.Count == 0 && malChild.MalTemplate != null &&
                                malChild.MalTemplate.MaxSubSystemCount > 0)
                            {
                                MalConfiguration malConfiguration = GetMalConfiguration();
                                if (malConfiguration != null)
                                {
                                    malConfiguration.UnselectInSetupTree();
                                    malChild.Selected = true;
                                }
                            }
                        }
                        else if (malChild.IsChannel())
                        {
                            MalConfiguration malConfiguration = GetMalConfiguration();
                            if (malConfiguration != null)
                            {
                                malConfiguration.UnselectInChannelGrid();
                                malChild.Selected = true;
                            }
                        }
                        else if (malChild.IsChannelLink())
                        {
                            MalConfiguration malConfiguration = GetMalConfiguration();
                            if (malConfiguration != null)
                            {
                                malConfiguration.UnselectInChannelLinkGrid();
                                malChild.Selected = true;
                            }
                        }
                        else if (malChild.IsProjectParameter())
                        {
                            MalConfiguration malConfiguration = GetMalConfiguration();
                            if (malConfiguration != null)
                            {
                                malConfiguration.UnselectInProjectParameterGrid();
                                malChild.Selected = true;
                            }
                        }
                    }
                }
                // Fires Created after the child is inserted and selected, while recording is still
                // turned off.
                malChild.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = recordState;
            }
            
            // Only the child template is recorded, not the index or the flags.
            Object[] parameters = { childTemplate };
            RecordCommand("CreateSubSystem", parameters);
            return malChild;
        }

        /// <summary>
        /// Create subsystems that refer to other nodes in reference list
        /// </summary>
        /// <param name="childTemplate">The child template.</param>
        /// <param name="count">The count.</param>
        /// <param name="referenceList">The reference list.</param>
        /// <param name="select">if set to <c>true</c> [select].</param>
        /// <param name="noDefaultTemplate">if set to <c>true</c> [no default template].</param>
        /// <returns></returns>
        public MalNode CreateSubSystem(MalTemplate childTemplate, int count, IList referenceList, bool select, bool noDefaultTemplate)
        {
            // The template child is looked up only for batches; each iteration then checks
            // IsAddable and stops the batch once no further child fits, while a single creation
            // skips this check.
            MalTemplateChild templateChild = null;
            if (count > 1)
            {
                templateChild = malTemplate.FindTemplateChild(childTemplate.TypeId);
            }

            bool recordState = ScriptRecorder.RecorderActive;
            MalNode malChild = null;
            // Each iteration turns recording off only while it builds the child, so each created
            // child gets its own command after the finally block; a break skips recording for that
            // iteration.
            for (int i = 0; i < count; ++i)
            {
                try
                {
                    if (templateChild != null)
                    {
                        if (!templateChild.IsAddable(this))
                        {
                            break;
                        }
                    }

                    //disable recording
                    ScriptRecorder.RecorderActive = false;
                    if (!noDefaultTemplate)
                    {
                        //check in extension-types
                        malChild = CreateFromDefault(childTemplate);
                    }
                    // Unlike the single overload, the node from CreateFromMalTemplate is attached
                    // directly without cloning and always gets appended with index Count + 1.
                    if (noDefaultTemplate || malChild == null)
                    {
                        malChild = CreateFromMalTemplate(childTemplate, childList.Count + 1, documentIdServer);
                        malChild.Parent = this;
                        malChild.InitId(documentIdServer);

                        //Logger-Channels are local
                        malChild.MakeLoggerChannelsLocal();

                        malChild.TryAssignMalTemplate(malTemplate);
                        // Links the i-th created child to the i-th reference, so a non-null list
                        // must hold at least count MalNode entries.
                        if (referenceList != null)
                        {
                            malChild.SetLinkedNode((MalNode)referenceList[i]);
                        }
                        //IPEmotion init
                        malChild.InitAfterCreation();
                        AddChild(malChild);
                    }
                }
                finally
                {
                    ScriptRecorder.RecorderActive = recordState;
                }
                //reference IO
                if (childTemplate.IsChannelLink() && referenceList != null)
                {
                    Object[] parameters = { referenceList[i] };
                    RecordCommand("CreateChannelLink", parameters);
                }
                else
                {
                    Object[] parameters = { childTemplate, malChild };
                    RecordCommand("CreateSubSystem", parameters);
                }
            }
            // malChild is still null only when no child was created at all, for example with count
            // 0 or when the first IsAddable check fails; a batch that stops part-way returns its
            // last child.
            if (malChild == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.DEBUG,
                    "CONFIGURATION", "MalChildCreationFailed: {0}", childTemplate.TypeName);
                return null;
            }

            if (select)
            {
                // Selection looks only at the last created child. The setup-tree branch needs a
                // single-child batch and a child shown in the tree, and when it applies but the
                // child is not empty, no grid selection is tried.
                if (count == 1 && malChild.ShownInSetupTree() >= 0)
                {
                    if (malChild.ChildList.Count == 0 && malChild.MalTemplate != null &&
                        malChild.MalTemplate.MaxSubSystemCount > 0)
                    {
                        MalConfiguration malConfiguration = GetMalConfiguration();
                        if (malConfiguration != null)
                        {
                            malConfiguration.UnselectInSetupTree();
                            malChild.Selected = true;
                        }
                    }
                }
                else if (malChild.IsChannel())
                {
                    MalConfiguration malConfiguration = GetMalConfiguration();
                    if (malConfiguration != null)
                    {
                        malConfiguration.UnselectInChannelGrid();
                        malChild.Selected = true;
                    }
                }
                else if (malChild.IsChannelLink())
                {
                    MalConfiguration malConfiguration = GetMalConfiguration();
                    if (malConfiguration != null)
                    {
                        malConfiguration.UnselectInChannelLinkGrid();
                        malChild.Selected = true;
                    }
                }
            }
            // Created is fired once, for the returned last child only, and after recording has
            // been restored.
            malChild.FireNodeChange(ConfigurationActions.Created);
            return malChild;
        }

		#endregion

		#region Import/Export Handling

		///////////////////////////////////
		// Import Handling
		///////////////////////////////////

        /// <summary>
        /// Validate import source.
        /// </summary>
        /// <param name="importFormat">The import format.</param>
        /// <returns>error message</returns>
        public String ValidateImport(MalExternalFormat importFormat)
        {
			// Null means there is nothing to validate: no extension, or the format names no
			// validation method. An empty string means validation passed.
			if (malNodeExtension == null)
			{
				return null;
			}

			if (String.IsNullOrEmpty(importFormat.ImportValidation))
			{
				return null;
			}
			String errorMessage = String.Empty;
			try
			{
				IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
					"BeginValidateImport-{0}: {1}", Name, importFormat.TypeName);
				// Calls the parameterless extension method named by the format, and its string
				// result is the error message.
				errorMessage = (String)this.malNodeExtension.GetType().InvokeMember(importFormat.ImportValidation,
					BindingFlags.InvokeMethod, null, this.malNodeExtension, null);
				if (String.IsNullOrEmpty(errorMessage))
				{
					IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
						"EndValidateImport");
				}
				else
				{
					IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
						"EndValidateImport: {0}", errorMessage);
				}
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL",
					"{0}: ValidateImport {1}: {2}", Name, importFormat.Name, e.Message);
			}
			return errorMessage;
        }

        /// <summary>
        /// Select import source.
        /// </summary>
        /// <param name="importFormat">The import format.</param>
        /// <param name="fileName">Import file name.</param>
        /// <param name="malSelection">The mal selection.</param>
        /// <returns>error message</returns>
        public String SelectImport(MalExternalFormat importFormat, String fileName, ref MalSelection malSelection)
        {
            if (malNodeExtension == null)
            {
                return null;
            }

            if (String.IsNullOrEmpty(importFormat.ImportSelection))
            {
                return null;
            }
            String errorMessage = String.Empty;
            try
            {
                // The caller's selection is replaced with a fresh instance before the call, so the
                // caller gets the new instance back through ref even when the invocation throws.
                malSelection = new MalSelection();
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
                    "BeginSelectImport-{0}: {1} -> {2}", Name, importFormat.TypeName, fileName);
                // The named extension method receives the file name and the new selection object,
                // and its string result is returned as the error message.
                errorMessage = (String)malNodeExtension.GetType().InvokeMember(importFormat.ImportSelection,
                    BindingFlags.InvokeMethod, null,
                    malNodeExtension, new Object[] { fileName, malSelection });
                if (String.IsNullOrEmpty(errorMessage))
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
                        "EndSelectImport");
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
                        "EndSelectImport: {0}", errorMessage);
                }
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL",
                    "{0}: SelectImport {1}: {2}", Name, importFormat.Name, e.Message);
            }
            return errorMessage;
        }

        /// <summary>
        /// Executes the import.
        /// </summary>
        /// <param name="importFormat">The import format.</param>
        /// <param name="fileName">Import file name.</param>
        /// <returns>error message</returns>
        public String DoImport(MalExternalFormat importFormat, String fileName)
        {
            if (malNodeExtension == null)
            {
                return null;
            }
            bool errorHappend;
            String message;
            //check structural parameter permission
            if (operationPreImport != null)
            {
                operationPreImport(out errorHappend, out message);
                if (errorHappend)
                {
                    AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM",
                        message, this));
                    return String.Empty;
                }
            }
            
            String errorMessage = String.Empty;
            try
            {
                #region do import
				try
				{
					IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
						"BeginImport-{0}: {1}", Name, importFormat.TypeName);
					// Configuration changes are suspended for the whole import; the outer finally
					// block resumes them even when the post-import hook in the catch block throws.
					Configuration.SuspendConfigurationChange();
						
					// Invokes the extension's import method with the file name; a non-empty string
					// result is the import's error message.
					errorMessage =
						(String)malNodeExtension.GetType().InvokeMember(importFormat.ImportExecution,
						BindingFlags.InvokeMethod, null, malNodeExtension, new Object[] { fileName });
					if (String.IsNullOrEmpty(errorMessage))
					{
						IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
							"EndImport");
						// The command is recorded only for a successful import, with the format
						// type name and the file name.
						Object[] parameters = { importFormat.TypeName, fileName };
						RecordCommand("DoImport", parameters);
					}
					else
					{
						IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "EndImport: {0}",
							errorMessage);
					}
					// The post-import hook runs whether the extension reported an error or
					// returned cleanly.
					if (operationPostImport != null)
					{
						operationPostImport();
					}
				}
				catch (Exception e)
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: DoImport {1} -> {2}: {3}",
						Name, importFormat.Name, fileName, e.Message);
					// Unlike the validation methods, an exception here becomes the returned error
					// message.
					errorMessage = e.Message;
					if (operationPostImport != null)
					{
						operationPostImport();
					}
				}
				#endregion
            }
            finally
            {
                Configuration.ResumeConfigurationChange();
            }
            return errorMessage;			
		}

		///////////////////////////////////
		// Export Handling
		///////////////////////////////////

        /// <summary>
        /// Validates the export file.
        /// </summary>
        /// <param name="exportFormat">The export format.</param>
        /// <param name="initialFileName">Name of the initial file.</param>
        /// <returns>error message</returns>
        public String ValidateExport(MalExternalFormat exportFormat, ref String initialFileName)
		{
			// Returns null when there is no extension or the format names no export validation
			// method; an empty string means validation passed.
			if (malNodeExtension == null)
			{
				return null;
			}

			if (String.IsNullOrEmpty(exportFormat.ExportValidation))
			{
				return null;
			}
			String errorMessage = String.Empty;
			try
			{
				IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
					"BeginValidateExport-{0}: {1}", Name, exportFormat.TypeName);
				errorMessage = (String)this.malNodeExtension.GetType().InvokeMember(exportFormat.ExportValidation,
					BindingFlags.InvokeMethod, null, this.malNodeExtension, null);
				if (String.IsNullOrEmpty(errorMessage))
				{
					// After successful validation, an optional extension method can replace the
					// suggested file name, receiving the current name and returning the new one
					// through ref.
					if (!String.IsNullOrEmpty(exportFormat.ExportFileName))
					{
						initialFileName =
							(String)this.malNodeExtension.GetType().InvokeMember(exportFormat.ExportFileName,
							BindingFlags.InvokeMethod, null,
							this.malNodeExtension, new Object[] { initialFileName });
					}
					IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
						"EndValidateExport");
				}
				else
				{
					IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL",
						"EndValidateExport: {0}", errorMessage);
				}
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL",
					"{0}: ValidateExport {1}: {2}", Name, exportFormat.Name, e.Message);
			}
			return errorMessage;
		}
        #endregion
    }
}
