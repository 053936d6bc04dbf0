/*
 * Implements the parts of a node in the acquisition configuration tree that rebuild, configure and
 * describe child nodes, and the parts that turn edits into VBScript lines for macro recording.
 * Several methods create or replace children from templates, carry data over with EditPaste or
 * PasteParameter, and fire node-change notifications once the data is in place. Template-named
 * notification methods are called by name through reflection on a node's extension object, and
 * reflection failures are traced or converted rather than left to surface raw. The sample rate is
 * held by the nearest node up the parent chain that has its own rate. Script paths are built by
 * walking up the parents and adding ".MalNodes.Item(index)" at each level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Acquisition.MalTestApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public partial class MalNode : AcquisitionNode, IMalNodeIPEmotion, IMalNodeEx, IMalTestNode
    {
        #region ChangeComponent

        /// <summary>
        /// Swaps oldChildNode for a child built from newTemplate at the same position, copies the
        /// old content into it, selects it, then calls this node's change-component notification
        /// with (new, old). The broken-link list is opened before the delete and restored before
        /// each return, so links cut by deleting the old child can be reattached to the new one.
        /// Returns null only when the new child cannot be created.
        /// </summary>
        public MalNode ChangeComponent(MalNode oldChildNode, MalTemplate newTemplate)
        {
            // The index is read before the delete, while the old child is still in the list, so
            // the replacement lands in the same slot.
            int index = childList.IndexOf(oldChildNode);
            // Detaches notifications from the whole MalNode subtree under the old child before it
            // is removed.
            oldChildNode.RemoveChangeNotification();

            IpeMotionNode.CreateBrokenLinkList();

            DeleteChildNode(oldChildNode, false);
            MalNode newChildNode = CreateSubSystem(newTemplate, index, true, true);
            // If creation fails, the broken links are restored and null is returned; the old child
            // has already been deleted.
            if (newChildNode == null)
            {
                IpeMotionNode.RestoreBrokenLinkList();
                return null;
            }

            // The deleted node is still the paste source here, so its data has to remain readable
            // after DeleteChildNode.
            newChildNode.EditPaste(oldChildNode, -1);
            newChildNode.FinishPaste();
            newChildNode.Selected = true;

            // The notification name comes from this node's template, the parent of both children,
            // not from newTemplate.
            string notification = malTemplate.TemplateChildAndGroupList.ChangeComponentNotification;

            if (string.IsNullOrEmpty(notification))
            {
                IpeMotionNode.RestoreBrokenLinkList();
                return newChildNode;
            }

            try
            {
                // Looks the method up by name on the extension's runtime type and passes
                // (newChild, oldChild). Any failure, including a missing method, is only traced,
                // and the new child is still returned.
                malNodeExtension.GetType().InvokeMember(notification,
                    BindingFlags.InvokeMethod, null, malNodeExtension,
                    new object[] { newChildNode, oldChildNode });
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base,
                    "MAL", "{0}: DoChangeComponent {1}: {2}",
                    new object[] { Name, notification, e.Message });
            }
            finally
            {
                IpeMotionNode.RestoreBrokenLinkList();
            }
            return newChildNode;
        }

        /// <summary>
        /// Recurses depth first through the children. Children that are not MalNode are skipped.
        /// Because the call is virtual, each child runs its own override.
        /// </summary>
        protected virtual void RemoveChangeNotification()
        {
            foreach (AcquisitionNode child in childList)
            {
                MalNode childNode = child as MalNode;
                if (childNode != null)
                {
                    childNode.RemoveChangeNotification();
                }
            }
        }
        #endregion

        #region ResolveBrokenLink

        /// <summary>
        /// Rebuilds a subsystem for a broken channel link. It creates a child from the link's
        /// template at the recorded index, pastes the node into it, links it to the channel, and
        /// restores the parameters saved with the link. If the extra info is of another type, the
        /// link has no template, or creation fails, it returns without doing anything.
        /// </summary>
        protected override void ResolveBrokenLink(IpeMotionNode node,
            object extraInfo)
        {
            Channel channel = node as Channel;
            if (node == null)
            {
                return;
            }
            BrokenMalChannelLinkExtraInfo ei = extraInfo as BrokenMalChannelLinkExtraInfo;
            if (ei == null)
            {
                return;
            }
            MalChannelLink channelLink = ei.ChannelLink;
            if (channelLink.MalTemplate == null)
            {
                return;
            }
            // create a new system
            MalNode newChild = CreateSubSystem(channelLink.MalTemplate, ei.Index,
                false, true);
            if (newChild == null)
            {
                return;
            }

            // assign the channels to the new system
            newChild.EditPaste(node, -1);

            // create a link from the new system channel to our channel
            newChild.SetLinkedNode(channel);

            // import properties to the new system channel
            List<string> parameterList = newChild.GetParameterList();
            // Only keys that the new child declares and the saved link data also holds are pasted.
            // For example, with declared keys {a, b} and saved keys {b, c}, only b is restored,
            // and a keeps whatever creation or EditPaste gave it.
            foreach (string key in parameterList)
            {
                if (channelLink.MalNodeExtensionData.HasValue(key))
                {
                    newChild.PasteParameter(key,
                        channelLink.MalNodeExtensionData.GetValue(key));
                }
            }
        }
        #endregion

        #region PrepareRemove

        /// <summary>
        /// Runs in a fixed order: extension cleanup first, then PrepareRemove on each Signal
        /// returned for this node, and finally the Deleted notification. Listeners therefore see
        /// the deletion only after all cleanup has run.
        /// </summary>
        public virtual void PrepareRemove()
        {
            if (malNodeExtension != null)
            {
                malNodeExtension.CleanupBeforeUserDelete();
            }

            IParamObjectList channelList = GetChildListWithType(typeof(Signal), true);
            foreach (Signal channel in channelList)
            {
                channel.PrepareRemove();
            }

            FireNodeChange(ConfigurationActions.Deleted);
        }
        #endregion

        #region HandleChildDeletion

        /// <summary>
        /// Empty in this class. It is a virtual hook for derived nodes.
        /// </summary>
        public virtual void HandleChildDeletion()
        {
        }
        #endregion

        #region SensorMode

        /// <summary>
        /// This class reports Undefined and ignores assignments. Only overrides give the property
        /// meaning.
        /// </summary>
        public virtual SensorMode SensorMode
        {
            get
            {
                return SensorMode.Undefined;
            }
            set
            {
            }
        }
        #endregion
        #region IsAncestorIncluded

        /// <summary>
        /// Starts at the parent, so the node itself being in nodeList does not count, and compares
        /// by reference at each level up to the root. An empty list gives false. For example, if
        /// the list holds the grandparent, the second step of the walk returns true.
        /// </summary>
        public bool IsAncestorIncluded(IList nodeList)
        {
            for (IParamObject ancestor = parent; ancestor != null; ancestor = ancestor.Parent)
            {
                foreach (IParamObject node in nodeList)
                {
                    if (node == ancestor)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region undo/redo notification event

        /// <summary>
        /// The base class is notified before the type check, so an UpdateCommand still reaches this
        /// node's base handling. Each forwarded child runs this same method, so other commands
        /// travel down the whole MalNode tree.
        /// </summary>
        public override void NotifyUndoRedo(ICommand command)
        {
            base.NotifyUndoRedo(command);
            // Update-Kommandos werden nicht an die Kinder weitergegeben
            if (command is UpdateCommand)
            {
                return;
            }
            // alle MalNode-Kinder deren Parameer Änderungen unterworfen 
            // sein können weitergeben
            IParamObjectList childList = GetChildListWithType(typeof(MalNode),
                false);
            foreach (MalNode child in childList)
            {
                child.NotifyUndoRedo(command);
            }
        }
        #endregion

        #region Operations on the current object

        /// <summary>
        /// Loads a fresh node from the template's default file using the current model version,
        /// then runs the child import steps on it. Returns null when the file is missing or when
        /// reading, casting the root to MalNode, or importing fails. Failures are traced.
        /// </summary>
        protected MalNode CreateFromDefault(MalTemplate template)
        {
            string fileName = template.DefaultTemplateFileName;
            if (!File.Exists(fileName))
            {
                return null;
            }
            try
            {
                XmlModelReader xr = new XmlModelReader(fileName,
                    AcquisitionConfiguration.ModelVersion);
                MalNode defaultNode = (MalNode)xr.Read(AcquisitionConfiguration.Factory);

                // call MalTemplate.PostImport, MalTemplate.RtImport
                DoImportChild(defaultNode);
                return defaultNode;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base, "CONFIGURATION",
                    "CreateFromDefault {0}: {1}", new object[] { Name, e.ToString() });
            }
            return null;
        }

        /// <summary>
        /// Applies default values to this existing node rather than creating one. The loaded node
        /// serves only as a value source and goes through no import step. Only parameters in this
        /// node's list that the default data holds are pasted. If an exception occurs midway, the
        /// pastes already made stay in place and SetFromDefault is skipped.
        /// </summary>
        public void ConfigureFromDefault()
        {
            string fileName = malTemplate.DefaultTemplateFileName;
            if (!File.Exists(fileName))
            {
                return;
            }
            try
            {
                XmlModelReader xr = new XmlModelReader(fileName,
                    AcquisitionConfiguration.ModelVersion);
                MalNode defaultNode = (MalNode)xr.Read(AcquisitionConfiguration.Factory);
                List<string> keyList = GetParameterList();
                foreach (string key in keyList)
                {
                    if (defaultNode.MalNodeExtensionData.HasValue(key))
                    {
                        PasteParameter(key, defaultNode.MalNodeExtensionData.GetValue(key));
                    }
                }

                SetFromDefault(defaultNode);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base, "CONFIGURATION",
                    "ConfigureFromDefault {0}: {1}", new object[] { Name, e.ToString() });
            }
        }

        /// <summary>
        /// Empty hook, called last by ConfigureFromDefault with the loaded default node.
        /// </summary>
        protected virtual void SetFromDefault(MalNode defaultNode)
        {
        }

        #endregion Operations on the current object

        #region ChannelPool

        /// <summary>
        /// Formulas can come in from the pool only if this template declares a child type flagged
        /// FormulaOwner.
        /// </summary>
        public bool CanAddFromChannelPool()
        {
            return GetFormulaOwnerTemplateChild() != null;
        }

        /// <summary>
        /// Returns null when there is no template, no child list, or no child template with the
        /// FormulaOwner bit set in its options.
        /// </summary>
        protected MalTemplateChild GetFormulaOwnerTemplateChild()
        {
            if (malTemplate == null)
            {
                return null;
            }
            List<MalTemplateChild> templateChildList = malTemplate.TemplateChildList;
            if (templateChildList == null)
            {
                return null;
            }
            // The first template child flagged FormulaOwner wins. That is the child type used
            // to hold pool formulas.
            foreach (MalTemplateChild templateChild in templateChildList)
            {
                if ((templateChild.Template.Options & TemplateOptions.FormulaOwner) != 0)
                {
                    return templateChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Reuses the first existing child whose template matches the default service template, and
        /// otherwise appends a new one at the end of the list. Returns null when the template
        /// defines no default service child.
        /// </summary>
        internal MalNode GetDefaultServiceObject()
        {
            MalTemplateChild templateChild = malTemplate.DefaultServiceTemplateChild;
            if (templateChild == null)
            {
                return null;
            }

            foreach(MalNode node in ChildList)
            {
                if(node.MalTemplate == malTemplate.DefaultServiceTemplateChild.Template)
                    return node;
            }
            return CreateSubSystem(templateChild.Template, childList.Count, false,
                false);
        }

        /// <summary>
        /// The opposite side of CanAddFromChannelPool: this node can give its formula to the pool
        /// when its own template carries the FormulaOwner flag.
        /// </summary>
        public bool CanAddToChannelPool()
        {
            return malTemplate != null &&
                (malTemplate.Options & TemplateOptions.FormulaOwner) != 0;
        }

        /// <summary>
        /// Applies a pool formula through a formula-owner child. With replaceFormula it first looks
        /// for a child with the same name, compared case-sensitively, whose extension owns
        /// formulas. Otherwise it appends a new owner child. It then sets the formula and, if the
        /// owner is a Channel, copies the name and display settings.
        /// </summary>
        public void CreateFormulaFromPool(ChannelFormula formula, bool replaceFormula)
        {
            // find existing subsystem
            IMalFormulaOwnerExtension ownerExtension = null;
            MalNode ownerNode = null;
            if (replaceFormula)
            {
                // Only the first child that matches by name and also has a formula-owner extension
                // is used. A same-named child without one is skipped.
                foreach (MalNode node in childList)
                {
                    if (String.Compare(node.Name, formula.Name) == 0)
                    {
                        ownerExtension = node.malNodeExtension as IMalFormulaOwnerExtension;
                        if (ownerExtension != null)
                        {
                            ownerNode = node;
                            break;
                        }
                    }
                }
            }

            // subsystem not found, create new subsystem
            if (ownerExtension == null)
            {
                // find template index
                MalTemplateChild templateChild = GetFormulaOwnerTemplateChild();
                if (templateChild == null)
                {
                    return;
                }
                // A result of zero or less stops without creating a child, so the formula is
                // silently dropped.
                if (CanAddSubSystem(templateChild) <= 0)
                {
                    return;
                }
                ownerNode = CreateSubSystem(templateChild.Template, childList.Count, true, false);
                if (ownerNode == null)
                {
                    return;
                }
                ownerExtension = ownerNode.malNodeExtension as IMalFormulaOwnerExtension;
                if (ownerExtension == null)
                {
                    return;
                }
            }

            // set formula
            try
            {
                // Problems with the formula come back as text instead of an exception, and a
                // non-empty message becomes status information on the owner node.
                string error = ownerExtension.SetFormula(formula.Formula);
                if(!string.IsNullOrEmpty(error))
                    ownerNode.AddStatusInformation(error);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base, "CONFIGURATION",
                    "SetFormulaFromPool {0}: {1}", new object[] { ownerNode.Name, e.ToString() });
            }

            // name and additional parameter, not extension, channel specific
            try
            {
                Channel channel = ownerNode as Channel;
                if (channel != null)
                {
                    // don't set name>> error if editing an existing channel >> dublicate channel
                    try
                    {
                        // A failed rename is caught on its own, so the comment, unit, display
                        // range, digits and sample rate are still copied.
                        channel.Name = formula.Name;
                    }
                    catch (Exception e)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Error,
                        IpeTrace.Filter.Base, "CONFIGURATION",
                        "SetFormulaNameFromPool {0}: {1}", new object[] { ownerNode.Name, e.ToString() });
                    }
                    // An exception from any of these assignments skips the rest of them and is
                    // traced by the outer catch.
                    channel.Comment = formula.Comment;
                    channel.PhysicalUnit = formula.PhysicalUnit;
                    channel.DisplayMin = formula.DisplayMin;
                    channel.DisplayMax = formula.DisplayMax;
                    channel.DigitsAfterDecimalPoint =
                        formula.DigitsAfterDecimalPoint;
                    channel.SampleRateValue = formula.SampleRateValue;
                }
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base, "CONFIGURATION",
                    "SetFormulaFromPool {0}: {1}", new object[] { ownerNode.Name, e.ToString() });
            }
        }

        /// <summary>
        /// Returns the empty string both when this node's extension does not own formulas and when
        /// reading fails, so callers cannot tell these cases apart from an empty formula.
        /// </summary>
        public string GetFormulaForPool()
        {
            IMalFormulaOwnerExtension ownerExtension =
                malNodeExtension as IMalFormulaOwnerExtension;
            if (ownerExtension == null)
            {
                return string.Empty;
            }
            try
            {
                return ownerExtension.GetFormula();
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base, "CONFIGURATION",
                    "AddFormulaToPool {0}: {1}", new object[] { Name, e.ToString() });
            }
            return string.Empty;
        }
        #endregion

        #region Sample rate

        [MalPropertyPublicCaption(MalPropertyTarget.Internal, "SampleRate")]
        public string SampleRateCaption
        {
            get
            {
                // When the cyclic value is false, the caption reads as a maximum rate. Otherwise
                // it reads as a sampling rate.
                bool cyclic = (bool)GetValue("cyclic", true);
                if (!cyclic)
                {
                    return CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.MAXIMUM_RATE;
                }
                return CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.SAMPLING_RATE;
            }
        }


        /// <summary>
        /// Return node, which has own sample rate in hierarchie. Only node have sample rate
        /// can call this method for 'GetSampleRate' MAL command, otherwise there would be a bug.
        /// If there is no node in hierarchie having sample rate, null is returned to prevent 
        /// an exception in the caller side.
        /// </summary>
        /// <returns></returns>
        public MalNode GetSampleRateNode()
        {
            // The walk starts with this node, so a node with its own rate returns itself. It stops
            // at the first parent that is not a MalNode.
            for (MalNode node = this; node != null; node = node.Parent as MalNode)
            {
                if (node.HasOwnSampleRate())
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Sample rate set directly as property
        /// </summary>
        /// <param name="value"></param>
        internal protected void SetSampleRate(double value, bool checkReadOnly)
        {
            // Search for node with sample rate in hierarchy
            MalNode self = this;
            // Same upward search as GetSampleRateNode: the rate is written to the nearest node
            // that has its own rate. For example, a channel without its own rate under a module
            // that has one sets the module's value.
            while (self != null && !self.HasOwnSampleRate())
            {
                if (self.Parent == null || !(self.Parent is MalNode))
                {
                    self = null;
                    break;
                }
                self = self.Parent as MalNode;
            }

            if (self == null)
            {
                // self is not available
                return;
            }
            // Setting the current value again is a no-op, so no change notification fires. The
            // comparison is exact double equality.
            if (value == self.SampleRateValue)
            {
                return;
            }

            // The read-only check is skipped when the caller passes false. A read-only member
            // otherwise makes the call return silently.
            if (checkReadOnly == true && self.IsReadOnlyMember("SampleRate") == true)
            {
                return;
            }

            if (self.MalTemplate != null)
            {

                MalProperty property;
                // When the template defines a SampleRate property, the steps run in this order:
                // validate, store, fire the change, then notify the property. Property listeners
                // therefore see the value already stored.
                if ((property = self.MalTemplate.FindProperty("SampleRate")) != null)
                {
                    property.Validate(self, value);
                    self.SetOrAddRecordableValue(PARAMETER_SAMPLE_RATE, value);
                    self.FireNodeChange(ConfigurationActions.SampleRateChanged);
                    property.Notify(self, value);

                    return;
                }
            }
            // Without a template property, the value is stored and announced with no validation.
            self.SetOrAddRecordableValue(PARAMETER_SAMPLE_RATE, value);
            self.FireNodeChange(ConfigurationActions.SampleRateChanged);
        }

        #endregion

        #region External file usage
        #region GetSupfilesList

        /// <summary>
        /// Collects the files named by this node's file-type parameters, adding each one only if
        /// its name is non-empty and the file exists, and tags it "Custom". Then it lets the base
        /// class add its own files. This method does not filter duplicates.
        /// </summary>
        public override void GetExternalFiles(List<ExternalFile> fileNameList)
        {
            if (malTemplate == null)
            {
                return;
            }
            foreach (MalParameter mapping in malTemplate.ParameterMap.Values)
            {
                if (mapping is MalParameterFile
                    && MalNodeExtensionData.HasValue(mapping.Name))
                {
                    string fileName = (string)MalNodeExtensionData.GetValue(mapping.Name);
                    if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    {
                        fileNameList.Add(new ExternalFile(fileName, "Custom"));
                    }
                }
            }
            base.GetExternalFiles(fileNameList);
        }
        #endregion

        #region GetRtFilesList

        /// <summary>
        /// The runtime file list equals the external file list. The call is virtual, so an override
        /// of GetExternalFiles also shapes this result.
        /// </summary>
        public override void GetRtFiles(List<ExternalFile> fileNameList)
        {
            GetExternalFiles(fileNameList);
        }
        #endregion
        #endregion

        #region UserDefinedKeyValues

        /// <summary>
        /// Created on first read and stored without an undo entry, so merely reading the property
        /// never adds to the undo history. Later reads return whatever is stored under the key.
        /// </summary>
        public UserDefinedKeyValues UserDefinedKeyValues
        {
            get
            {
                if (!HasValue(PARAMETER_USER_DEFINED_KEY_VALUES))
                {
                    UserDefinedKeyValues keyValues = new UserDefinedKeyValues();
                    UpdateWithoutUndo(PARAMETER_USER_DEFINED_KEY_VALUES, keyValues);
                    return keyValues;
                }
                else
                {
                    return (UserDefinedKeyValues)GetValue(PARAMETER_USER_DEFINED_KEY_VALUES);
                }
            }
        }

        /// <summary>
        /// Key values 1 to 3 use the key names at indexes 0 to 2 from UserDefinedKeyValueView. A
        /// missing value reads as an empty string. Each set fires ConfiguredRtInit after the value
        /// is stored.
        /// </summary>
        public string UserDefinedKeyValue1
        {
            get
            {
                object udValue = GetUserDefinedValue(
                    UserDefinedKeyValueView.GetUserDefinedKeyName(0));
                if (udValue == null)
                {
                    return String.Empty;
                }
                return udValue.ToString();
            }

            set
            {
                SetUserDefindedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(0),
                    value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public string UserDefinedKeyValue2
        {
            get
            {
                object udValue = GetUserDefinedValue(
                    UserDefinedKeyValueView.GetUserDefinedKeyName(1));
                if (udValue == null)
                {
                    return String.Empty;
                }
                return udValue.ToString();
            }

            set
            {
                SetUserDefindedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(1),
                    value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public string UserDefinedKeyValue3
        {
            get
            {
                object udValue = GetUserDefinedValue(
                    UserDefinedKeyValueView.GetUserDefinedKeyName(2));
                if (udValue == null)
                {
                    return String.Empty;
                }
                return udValue.ToString();
            }

            set
            {
                SetUserDefindedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(2),
                    value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region Script macro recording

        public override bool SupportsSetPropertyValue
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Built once, on first read. Keys are parameter names and values are script property
        /// names. An empty value marks a parameter that has no named script property.
        /// malNodeCommands is filled only here, so RecordSetParameter depends on this property
        /// having been read first.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "Name");
                    commands.Add("comment", "Description");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add(PARAMETER_SAMPLE_RATE, "SampleRate");
                    commands.Add(PARAMETER_VISIBLE, "");
                    commands.Add(PARAMETER_EXTENSION_DATA, "");

                    commandListInited = true;

                    malNodeCommands = new Dictionary<string, string>();
                    foreach (string key in commands.Keys)
                    {
                        malNodeCommands.Add(key, commands[key]);
                    }
                }
                return commands;
            }
        }

        /// <summary>
        /// Turns a parameter change into one VBScript line, or the empty string when the key cannot
        /// be converted, no path can be built, or the language is not VBScript.
        /// </summary>
        public override String RecordSetParameter(string key, object obj)
        {
            string vbCommand = base.ConvertParameterToScriptCode(key, obj);
            // given key is unknown or not supported
            if (vbCommand.Length < 1)
            {
                return string.Empty;
            }

            // decide which hierarchy is to use for full command
            // e.g for sample rate it must be GetSampleRateNode
            string hier;
            // Keys known to MalNode, and generic SetParameterValue calls, use the MAL-node path.
            // Everything else uses the general hierarchy path.
            if (malNodeCommands.ContainsKey(key) || vbCommand.StartsWith("SetParameterValue(\""))
            {
                hier = MalNodeHierarchieToScriptCode();
            }
            else
            {
                hier = HierarchieToScriptCode();
            }

            if (hier.Length < 1)
            {
                return string.Empty;
            }
            // for now only support for vb
            ScriptLanguage lang = ScriptRecorder.Language;
            if (lang == ScriptLanguage.VBScript)
            {
                // A SetParameterValue call gets a Call prefix because VBScript needs Call to
                // invoke a procedure with parenthesized arguments. For example, the path P and
                // SetParameterValue("k", 5) become Call P.SetParameterValue("k", 5).
                vbCommand = vbCommand.StartsWith("SetParameterValue(\"") ?
                    "Call " + hier + "." + vbCommand :
                    hier + "." + vbCommand;
            }
            else
            {
                vbCommand = string.Empty;
            }
            return vbCommand;
        }

        /// <summary>
        /// Recursively appends this node's index to the parent's path. For example, a parent path P
        /// and index 3 give P.MalNodes.Item(3). The result is empty when there is no parent, when
        /// the language is not VBScript, or when the parent's path is empty. An empty result
        /// propagates to every descendant.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hier = String.Empty;
            IParamObject parent = base.Parent;
            if (parent != null)
            {
                int index = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                if (lang == ScriptLanguage.VBScript)
                {
                    hier = parent.HierarchieToScriptCode();
                    if (hier.Length > 0)
                    {
                        hier += ".MalNodes.Item(" + index + ")";
                    }
                }
            }
            return hier;
        }

        /// <summary>
        /// Like HierarchieToScriptCode, except that MalNode parents are asked for their MAL-node
        /// path, which is virtual, so overrides in ancestors shape the result. The walk switches to
        /// the general path at the first parent that is not a MalNode.
        /// </summary>
        public virtual string MalNodeHierarchieToScriptCode()
        {
            string hier = String.Empty;
            IParamObject parent = base.Parent;
            if (parent != null)
            {
                int index = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                if (lang == ScriptLanguage.VBScript)
                {
                    if (parent is MalNode)
                    {
                        hier = (parent as MalNode).MalNodeHierarchieToScriptCode();
                    }
                    else
                    {
                        hier = parent.HierarchieToScriptCode();
                    }
                    if (hier.Length > 0)
                    {
                        hier += ".MalNodes.Item(" + index + ")";
                    }
                }
            }
            return hier;
        }

        /// <summary>
        /// Records a direct SetParameterValue call on this node. Nothing is recorded when the path
        /// or the converted value is empty. For languages other than VBScript, cmd stays empty and
        /// is still passed to the recorder.
        /// </summary>
        protected void RecordSetParameterValue(object key, object newValue)
        {
            string hier = MalNodeHierarchieToScriptCode();
            if (hier.Length > 0)
            {
                string value = ValueToVBScriptCode(key.ToString(), newValue);
                if (value.Length > 0)
                {
                    string cmd = String.Empty;
                    ScriptLanguage lang = ScriptRecorder.Language;
                    if (lang == ScriptLanguage.VBScript)
                    {
                        cmd = "Call " + hier + ".SetParameterValue(\"" +
                            key.ToString() + "\", " + value + ")";
                    }
                    ScriptRecorder.AddScriptCode(cmd);
                }
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits in array order. For example, the bytes 0x0A
        /// and 0xFF give "0AFF". An empty array gives an empty string.
        /// </summary>
        internal static String ByteArray2HexEncodedString(byte[] array)
        {
            string result = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                result += string.Format("{0:X02}", array[i]);
            }
            return result;
        }


        /// <summary>
        /// The incoming hier argument is replaced by the MAL-node path, so every command is
        /// recorded against this node's MAL path. Commands that return objects are assigned to x
        /// with Set. Commands not listed here produce an empty string.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter,
            string hier)
        {
            // hier will be node itself, has to be malNodeHierarchy
            hier = MalNodeHierarchieToScriptCode();
            string ps = string.Empty;
            switch (command)
            {
                case "CreateSubSystem":
                    ps = "Set x = " + hier + ".CreateSubSystem(\"" +
                        (parameter[0] as MalTemplate).TypeName + "\")";
                    break;

                case "CreateChannelLink":
                    ps = "Set x = " + hier + ".CreateChannelLink(" +
                        (parameter[0] as MalNode).MalNodeHierarchieToScriptCode() + ")";
                    break;

                case "CreateChannel":
                    ps = "Set x = " + hier + ".CreateChannel(\"" +
                        (parameter[0] as MalTemplate).TypeName + "\")";
                    break;

                case "ExecuteCommand":
                    byte[] data = parameter[2] as byte[];
                    // second parameter is of type byte[]. I.e. a real script program would have to
                    // handle here an byte array. Instead here the emotion doesn't start the script
                    // program but fills in some byteArray into the script. Thereby it doesn't do the
                    // replacement of some function calls only, but it replaces a whole set of BYTE send
                    // commands. So for MAL script supporting computer a program shall have an own interpreter
                    // which seperates the two instances successively
                    // for a better support we use a converter function. If we would like to doing it without, then
                    // we need to prepare data by ourself in script ... So this enables an easier preparing in emotion
                    if (data != null)
                    {
                        // The payload is passed as hex text that the script rebuilds with
                        // CreateByteArray. For example, the bytes 0x01 and 0x02 are written as
                        // IPEmotion.CreateByteArray("0102"). parameter[0] is quoted, while
                        // parameter[1] is inserted unquoted.
                        ps = "Call " + hier + ".ExecuteCommand(\"" + parameter[0] + "\", " + parameter[1] + ", IPEmotion.CreateByteArray(\"" + ByteArray2HexEncodedString(data) + "\"))";
                    }
                    else
                    {
                        // A payload that is not a byte array is inserted through its string form.
                        // A null value adds no text, following string concatenation rules.
                        ps = "Call " + hier + ".ExecuteCommand(\"" + parameter[0] + "\", " + parameter[1] + ", " + parameter[2] + ")";
                    }

                    break;

                case "DeleteSubSystem":
                    ps = "Call " + hier + ".DeleteSubSystem(" +
                        (parameter[0] as MalNode).MalNodeHierarchieToScriptCode() + ")";
                    break;

                case "DeleteChannel":
                    ps = "Call " + hier + ".DeleteChannel(" +
                        (parameter[0] as Channel).MalNodeHierarchieToScriptCode() + ")";
                    break;

                case "Clear":
                    // The emitted loop deletes from the last index down to 0, so each removal
                    // leaves the indexes of the items still to visit unchanged.
                    ps = "For i = " + hier + ".MalNodes.Count-1 to 0 step -1\r\n" +
                         "  Call " + hier + ".DeleteSubSystem(" + hier + ".MalNodes.Item(i))\r\n" +
                         "Next";
                    break;

                case "DoImport":
                    // Import and Export take parameter[0] and parameter[1] as two quoted string
                    // arguments, inserted unchanged.
                    ps = "Call " + hier + ".Import(\"" + parameter[0] +
                        "\", \"" + parameter[1] + "\")";
                    break;

                case "DoExport":
                    ps = "Call " + hier + ".Export(\"" + parameter[0] +
                        "\", \"" + parameter[1] + "\")";
                    break;

                case "ExecuteFunction":
                    ps = "x = " + hier + ".ExecuteFunction(\"" + parameter[0] + "\")";
                    break;

            }
            return ps;
        }
        #endregion Script macro recording

        #region ExecuteFunction

        /// <summary>
        /// Triggers the execution of the corresponding notification method.
        /// </summary>
        /// <param name="function"></param>
        public void DoExecuteFunction(MalFunction function, IList ipeNodeList)
        {
            // An empty node list does nothing and records nothing.
            if (ipeNodeList.Count < 1)
            {
                return;
            }
            // get notification and parameter array

            IMalNode[] param = new IMalNodeIPEmotion[ipeNodeList.Count];
            // The casts run before the try block, so an entry that is not IMalNodeIPEmotion
            // escapes as an InvalidCastException rather than being converted below.
            param[0] = (IMalNodeIPEmotion)ipeNodeList[0];
            for (int i = 1; i < ipeNodeList.Count; ++i)
            {
                param[i] = (IMalNodeIPEmotion)ipeNodeList[i];
            }
            try
            {
                string file;
                // Script functions run the file named by the notification, found through the
                // template description, and wait for it to finish. Other functions call the
                // notification method on the first node's extension, passing the whole node array
                // as one argument.
                if (function is MalFunctionScript)
                {
                    // The notification field contains the name of
                    // the script file
                    file = malTemplate.MalDescription.FindFile(function.Notification);
                    Configuration.ApplicationData.RunProgram(file, string.Empty,
                        ProgramType.Script, ProgramMode.Synchron);
                }
                else
                {
                    param[0].Extension.GetType().InvokeMember(function.Notification,
                        BindingFlags.InvokeMethod, null, param[0].Extension, new object[] { param });
                }
                object[] name = { function.Name };
                // The function is recorded only after it ran without an exception.
                RecordCommand("ExecuteFunction", name);
            }
            catch (TargetInvocationException e)
            {
                // Only reflection-wrapped failures are handled here. A
                // ParameterValueInvalidException from the invoked method is rethrown as is, and
                // any other inner exception becomes one with the invalid-format text. Other
                // exception types, such as ones from RunProgram, pass through unchanged.
                if (e.InnerException is ParameterValueInvalidException)
                {
                    throw e.InnerException;
                }
                else
                {
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
                }
            }
        }
        #endregion ExecuteFunction

        #region Parent

        public IMalNodeIPEmotion ParentNode
        {
            get
            {
                // Null when the parent does not implement IMalNodeIPEmotion.
                return Parent as IMalNodeIPEmotion;
            }
        }
        #endregion Parent
        #region ParentSystem

        public IMalNodeIPEmotion ParentSystem
        {
            get
            {
                return GetParentSystem();
            }
        }
        #endregion ParentSystem
        #region ParentModule

        public IMalNodeIPEmotion ParentModule
        {
            get
            {
                // This is a hard cast, so a found ancestor has to implement IMalNodeIPEmotion. A
                // null result passes through as null.
                return (IMalNodeIPEmotion)GetAncestorWithType(typeof(MalModule));
            }
        }
        #endregion ParentModule

        #region Operations

        // operations to allow the module a control over subsystems
        // and the master system concerning import and export to files
        // there has to be two or three steps by calling from outside in
        // Since command handling is only one step at a time for example and 
        // after pre operations no man machine interaction is possible
        public delegate void OperationPreImport(out bool cancel, out string reason);
        public delegate void OperationPostImport();
        /// <summary>
        /// The pre-step delegates report a cancel flag and a reason through out parameters, which
        /// every handler must assign. The post-step delegates take no arguments.
        /// </summary>
        public delegate void OperationPreExport(out bool cancel, out string reason);
        public delegate void OperationPostExport();
        #endregion Operations
    }
}
