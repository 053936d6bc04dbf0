/*
 * Models one node of the acquisition configuration tree, whose behaviour is looked up by name in
 * its MalTemplate: parameters, properties, commands, functions, external formats and allowed child
 * templates. The test-facing members wrap these lookups and, on a miss, throw, return null or
 * write a trace. Commands are checked against the acquisition state and sent to the native
 * RtKernel library. Imports and exports run a validate step and then an execute step, and any
 * non-empty message becomes an exception. The Name and Active setters validate, store a recordable
 * value, notify the template property and then fire a node change event. Sample rates are resolved
 * by walking up the parent chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalTestApi;

using CALVETIX.IPEmotion.Acquisition.MalPool;

using CALVETIX.IPEmotion.Acquisition.Model.Properties;

using CALVETIX.IPEmotion.Model;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;

using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public partial class MalNode : AcquisitionNode, IMalNodeIPEmotion, IMalNodeUiCondition, IMalNodeEx, IMalNode, IMalTestNode
	{
		#region constants

		/// <summary>
		/// Name of the attribute for the type of a MalNode.
		/// </summary>
		public const string ATTRIBUTE_TYPE_ID = "typeId";

		/// <summary>
		/// Name of the parameter for the sample rate of a MalNode.
		/// </summary>
		public const string PARAMETER_SAMPLE_RATE = "sampleRate";

		/// <summary>
		/// Name of the parameter for the visible state of a node.
		/// </summary>
		public const string PARAMETER_VISIBLE = "visible";

		/// <summary>
		/// Name of the parameter for the extension data of a node.
		/// </summary>
		public const string PARAMETER_EXTENSION_DATA = "ExtensionData";

		/// <summary>
		/// Attribute name for selection state.
		/// </summary>
		public const string PARAMETER_SELECTED_IN_GRID = "selectedInGrid";
		public const string PARAMETER_USER_DEFINED_KEY_VALUES = "userDefinedKeyValues";

		#region operation

		private OperationPreImport operationPreImport;

		private OperationPostImport operationPostImport;

		private OperationPreExport operationPreExport;

		private OperationPostExport operationPostExport;

		#endregion

		#endregion

		#region variables

		/// <summary>
		/// Template for this object.
		/// </summary>
		protected MalTemplate malTemplate = null;

		/// <summary>
		/// IMalNodeExtension for this MalNode
		/// </summary>
		protected IMalNodeExtension malNodeExtension = null;

		#region events

		private MalNodeDeletionEventHandler malNodeDeletionEventHandler = null;

		#endregion

		#region lists

		/// <summary>
		/// static map of Commands to hndl state/error for the RunTime
		/// </summary>
		private static Dictionary<string, string> commands;

		/// <summary>
		/// static map of Commands to hndl state/error for the Setup
		/// </summary>
		private static Dictionary<string, string> malNodeCommands;

		/// <summary>
		/// Static flag shared by every MalNode instance, kept alongside the two static command maps
		/// above.
		/// </summary>
		private static bool commandListInited;

		#endregion
		#endregion

		#region imports

		/// <summary>
		/// Native RtKernel entry points. ExecuteCommand treats a return of 0 as success and
		/// anything else as failure. Because dataSize is a ushort, the declared payload size can be
		/// at most 65535 bytes.
		/// </summary>
		[DllImport("RtKernel.dll")]
		protected static extern uint RtExecuteCommand(
			uint nodeId,
			uint codeId,
			ushort dataSize,
			byte[] data);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtExecuteCommandEx(
			string plugInTypeId,
			uint nodeId,
			uint codeId,
			ushort dataSize,
			byte[] data,
			string fileName);
		#endregion

		#region access

		#region IMalNode

		/// <summary>
		/// Gets the value of the this mal nodes parameter named as specified.
		/// </summary>
		/// <param name="parameterName">The parameters name to get the value from.</param>
		/// <returns>the parameters value as an object.</returns>
		public object GetParameterValue(string parameterName)
		{
			// Resolves the name through the template, so this returns null when there is no
			// template or the name is unknown.
			return GetParameter(parameterName);
		}

		/// <summary>
		/// Sets a parameters value of the node that gets this method called.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to be set.</param>
		/// <param name="valueToSet">The value to set. The type of the object needs to fit the parameters type.</param>
		public void SetParameterValue(string parameterName, object valueToSet)
		{
			// Unlike SetParameter, this throws on a missing template, an unknown parameter or a
			// read-only parameter instead of silently doing nothing.
			if (malTemplate == null)
			{
				throw new InvalidOperationException();
			}

			MalParameter parameter = malTemplate.FindParameter(parameterName);

			if (parameter == null)
			{
				throw new InvalidOperationException(Resources.PARAMETER_NOT_EXISTING);
			}

			if (parameter.ReadOnly)
			{
				throw new InvalidOperationException(Resources.PARAMETER_READ_ONLY);
			}

			parameter.SetParameterValue(this, valueToSet);
		}

		#endregion IMalNode

		#region IMalTestNode

		/// <summary>
		/// Provides the IMalTestNodes of all the child nodes of this test MalNode.
		/// </summary>
		public List<IMalTestNode> ChildTestMalNodeList
		{
			get
			{
				List<IMalTestNode> outList = new List<IMalTestNode>();
				// Keeps only the direct children that implement IMalTestNode, in child-list order;
				// other children are skipped.
				foreach (AcquisitionNode node in childList)
				{
					if (node is IMalTestNode)
					{
						outList.Add(node as IMalTestNode);
					}
				}

				return outList;
			}
		}

		/// <summary>
		/// Provides the IMalTestNodes of the parent node of this test MalNode.
		/// </summary>
		public IMalTestNode ParentTestMalNode
		{
			get
			{
				return parent as IMalTestNode;
			}
		}

		/// <summary>
		/// Picks the first template child, from the template's full child-and-group list, whose
		/// TypeName equals subSystemType. It returns null, with a trace, when there is no template,
		/// no child list, no match, or when CanAddSubSystem reports fewer than 1 addable instance.
		/// </summary>
		public IMalTestNode AddSubSystem(string subSystemType, IMalTestChannel linkedChannel = null)
		{
			if (malTemplate == null)
			{
				return null;
			}

			if (malTemplate.TemplateChildAndGroupList == null)
			{
				return null;
			}

			List<MalTemplateChild> outList = malTemplate.TemplateChildAndGroupList.GetCompleteTemplateChildList();

			MalTemplateChild newTemplChild = null;
			foreach (MalTemplateChild tmplChild in outList)
			{
				if (tmplChild.Template.TypeName.Equals(subSystemType))
				{
					newTemplChild = tmplChild;
					break;
				}
			}

			if (newTemplChild == null)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "MalNode {0}: CreateSubSystem {1} invalid", Name, subSystemType);
				return null;
			}

			int addable = CanAddSubSystem(newTemplChild);
			if (addable < 1)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "MalNode {0}: CreateSubSystem {1} not addable", Name, subSystemType);
				return null;
			}

			// The first matching template child's template is created as the new sub system; the
			// extra arguments are passed through to CreateSubSystem unchanged.
			return CreateSubSystem(newTemplChild.Template, -1, false, false);
		}

		public void DeleteSubSystem(IMalTestNode subSystemNode)
		{
			//use the method from the pool for deletion --  no confirmation
			DeleteChildNode(subSystemNode as MalNode, true);
		}

		public string DoExecuteFunction(string functionName, bool configuration)
		{
			// The function must be allowed for the requested mode (configuration or acquisition).
			// On success the returned string is ExecuteFunction's message, which is empty when
			// nothing went wrong.
			if (!CanExecuteFunction(functionName, configuration))
			{
				throw new InvalidOperationException();
			}
			else
			{
				return ExecuteFunction(functionName);
			}
		}


		public void DoExecuteCommand(string commandName, ushort dataSize, ref byte[] data)
		{
			// Only the array reference is passed on, so the caller sees only changes that
			// ExecuteCommand makes inside that same array.
			ExecuteCommand(commandName, dataSize, data);
		}

		public void DoImport(string importFormatName, string fileName)
		{
			//get the external format from the pools template list
			MalExternalFormat extFormat;

			// The format has to be present in the template's map and also carry an import
			// execution; both misses produce the same "not supported" message.
			if (!malTemplate.ExternalFormatMap.TryGetValue(importFormatName, out extFormat))
			{
				throw new ApplicationException(String.Format(Resources.ERROR_IMPORT_FORMAT_NOT_SUPPORTED, importFormatName));
			}

			if (extFormat == null || String.IsNullOrEmpty(extFormat.ImportExecution))
			{
				throw new ApplicationException(String.Format(Resources.ERROR_IMPORT_FORMAT_NOT_SUPPORTED, importFormatName));
			}

			//call pre...
			string message = ValidateImport(extFormat);
			if (!String.IsNullOrEmpty(message))
			{
				throw new ApplicationException(message);
			}

			//and execute external format
			message = DoImport(extFormat, fileName);
			if (!String.IsNullOrEmpty(message))
			{
				throw new ApplicationException(message);
			}
		}

		public void DoExport(string exportFormatName, string fileName, ref string initialFileName)
		{
			//get the external format from the pools template list
			MalExternalFormat extFormat;

			if (!malTemplate.ExternalFormatMap.TryGetValue(exportFormatName, out extFormat))
			{
				throw new ApplicationException(String.Format(Resources.ERROR_EXPORT_FORMAT_NOT_SUPPORTED, exportFormatName));
			}

			if (extFormat == null || String.IsNullOrEmpty(extFormat.ExportExecution))
			{
				throw new ApplicationException(String.Format(Resources.ERROR_EXPORT_FORMAT_NOT_SUPPORTED, exportFormatName));
			}

			//call pre...
			string message = ValidateExport(extFormat, ref initialFileName);
			if (!String.IsNullOrEmpty(message))
			{
				throw new ApplicationException(message);
			}

			//and execute external format
			if (Configuration != null)
			{
				// Configuration change notifications are held back while the export runs, and the
				// finally block resumes them even if DoExport throws.
				try
				{
					Configuration.SuspendConfigurationChange();
					message = DoExport(extFormat, fileName);
				}
				finally
				{
					Configuration.ResumeConfigurationChange();
				}
			}
			else
			{
				message = DoExport(extFormat, fileName);
			}

			if (!String.IsNullOrEmpty(message))
			{
				throw new ApplicationException(message);
			}
		}

		public IMalTestNode ChangeType(string newTypeName)
		{
			//get MalNode parent
			MalNode pnode = ParentNode as MalNode;
			if (pnode == null)
			{
				throw new InvalidOperationException();
			}

			if (pnode.MalTemplate == null)
			{
				throw new InvalidOperationException();
			}

			MalTemplate newMalTemplate = pnode.MalTemplate.FindChild(newTypeName);
			if (newMalTemplate == null)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "MalNode {0}: ChangeType {1} invalid", Name, newTypeName);
				return null;
			}

			//use the method from the pool for changing component --  no confirmation
			return pnode.ChangeComponent(this, newMalTemplate);
		}

		public IMalTestNode GetAncestorTestNodeOfType(string typeName)
		{
			// The search starts at the parent, so this node itself is never returned even when its
			// TypeName matches.
			IMalTestNode findTestNode = this;
			while ((findTestNode = findTestNode.ParentTestMalNode) != null)
			{
				if (findTestNode.TypeName == typeName)
				{
					return findTestNode;
				}
			}

			return null;
		}

		public List<IMalTestNode> GetChildTestNodeListOfType(string typeName, bool withDescandant)
		{
			List<IMalTestNode> ret = new List<IMalTestNode>();

			// Collects children implementing IMalTestNode, including all descendants when
			// withDescandant is true, and keeps those whose TypeName matches exactly.
			IParamObjectList childList = GetChildListWithType(typeof(IMalTestNode), withDescandant);
			foreach (MalNode node in childList)
			{
				if (node.TypeName == typeName)
				{
					ret.Add(node);
				}
			}

			return ret;
		}

		#endregion IMalTestNode

		#region IMalNodeEx

		public int StatusMessageCount
		{
			get
			{
				return configurationStatus.StatusList.Count;
			}
		}

		public void GetStatusMessageData(int index, out ushort statusId, out string statusMessage)
		{
			// index addresses the configuration status list directly, so valid values run from 0
			// to StatusMessageCount - 1.
			ObjectStatusInfo info = configurationStatus.StatusList[index];

			// Convert.ToUInt16 throws an OverflowException when a numeric StatusId lies outside
			// 0..65535.
			statusId = Convert.ToUInt16(info.StatusId);
			statusMessage = info.StateInformation;
		}

		public int ConnectorIndex
		{
			get
			{
				if (parent == null)
				{
					return -1;
				}

				// The position counts only the parent's direct MalConnector children, not all of
				// its children; without a parent the result is -1.
				IParamObjectList childConnectorList = parent.GetChildListWithType(typeof(MalConnector), false);
				return childConnectorList.IndexOf(this);
			}
		}

		#endregion IMalNodeEx

		#endregion access

		#region subPlugInNode methods

		public virtual void ConfigureSubPlugInNode(MalSubPlugInNode subPlugInNode, MalNode rtNode)
		{
			// Every sub plug-in parameter is evaluated against this node and written by name into
			// the runtime node's extension data, overwriting an existing entry or adding a new
			// one.
			foreach (MalSubPlugInParameter subPlugInNodeParameter in subPlugInNode.ParameterList)
			{
				rtNode.MalNodeExtensionData.SetOrAddValue(subPlugInNodeParameter.Name,
					subPlugInNodeParameter.GetActualValue(this));
			}
		}
		#endregion subPlugInNode methods

		#region node methods
		/// <summary>
		/// Returns -1 when the node belongs to no configuration, otherwise 1 after the selection
		/// has been applied.
		/// </summary>
		public override int SelectNode()
		{
			if (Configuration == null)
			{
				return -1;
			}

			// Clears the whole setup tree's selection first, so this node ends up the only
			// selected node.
			Configuration.HardwareConfiguration.UnselectInSetupTree();
			Selected = true;
			// When the owning MalConfiguration is already selected, only this node announces the
			// status change. Otherwise the owning configuration is selected and fires the event,
			// and every other configuration in the array is deselected.
			if (MalConfiguration.Selected)
			{
				FireNodeChange(ConfigurationActions.StatusChanged);
			}
			else
			{
				foreach (MalConfiguration malConfig in Configuration.HardwareConfiguration.MalConfigurationArray)
				{
					if (malConfig == MalConfiguration)
					{
						malConfig.Selected = true;
						malConfig.FireNodeChange(ConfigurationActions.StatusChanged);
					}
					else
					{
						malConfig.Selected = false;
					}
				}
			}
			return 1;
		}


		/// <summary>
		/// At most one out flag is set. An XCP-on-Ethernet service node reports XCP without
		/// checking its formats. Any other node reports CAN only if one of its template's formats
		/// has TypeName "XMLCanDbExport" and an export execution.
		/// </summary>
		public bool IsSuitableForExportApp(out bool appExportCan, out bool appExportXcp)
		{
			appExportCan = false;
			appExportXcp = false;

			MalServiceXcpOnEthernet xcpClientNode = this as MalServiceXcpOnEthernet;

			if (xcpClientNode != null)
			{
				appExportXcp = true;
				return true;
			}

			//get the external format from the pools template list
			if (malTemplate.ExternalFormatMap != null)
			{
				foreach (MalExternalFormat format in malTemplate.ExternalFormatMap.Values)
				{
					if (string.Compare(format.TypeName, "XMLCanDbExport") == 0 && (!String.IsNullOrEmpty(format.ExportExecution)))
					{
						appExportCan = true;
						return true;
					}
				}
			}
			return false;
		}



		/// <summary>
		/// Gets the value of the this mal nodes parameter named as specified considering changable strings.
		/// </summary>
		/// <param name="parameterName">The parameters name to get the value from.</param>
		/// <returns>the parameters value as an object.</returns>
		public object GetFormattedParameterValue(string parameterName)
		{
			// Returns null on a missing template or parameter; otherwise the raw member value from
			// GetParameter is passed through the parameter's formatting.
			if (malTemplate == null)
			{
				return null;
			}

			MalParameter parameter = malTemplate.FindParameter(parameterName);

			if (parameter == null)
			{
				return null;
			}

			return parameter.GetFormattedValue(GetParameter(parameterName));
		}

		[MalPropertyPublicString(MalPropertyTarget.All)]
		public override string Name
		{
			get
			{
				return base.Name;
			}

			set
			{
				string name = Name;

				// Assigning the current name is a no-op, so no validation runs and no event fires.
				if (name == value)
				{
					return;
				}

				// An empty name is accepted only for nodes that are not visible. A non-empty name
				// must pass CheckName, otherwise NAME_IN_USE is thrown.
				if (value == string.Empty)
				{
					if (Visible)
					{
						throw new ParameterValueInvalidException(Resources.NAME_EMPTY);
					}
				}
				else
				{
					if (!CheckName(value))
					{
						throw new ParameterValueInvalidException(Resources.NAME_IN_USE);
					}
				}

				if (malTemplate != null)
				{
					MalProperty property = malTemplate.FindProperty("Name");
					if (property != null)
					{
						property.Validate(this, value);
						//set value before notify because reference parts need new name
						SetOrAddRecordableValue("name", value);
						property.Notify(this, value);
					}
					else
					{
						SetOrAddRecordableValue("name", value);
					}

					//take care of references if reference part
					if (malTemplate.ReferencePart)
					{
						//change names of child channels
						IList childList = GetChildListWithType(typeof(Channel), true);
						foreach (Channel childChannel in childList)
						{
							childChannel.AdaptReference(Name);
						}
					}
				}
				else
				{
					SetOrAddRecordableValue("name", value);
				}

				// The event carries the previous name so listeners can match the old entry.
				FireNodeChange(ConfigurationActions.NameChanged, name);
			}
		}

		[MalPropertyPublicBoolean(MalPropertyTarget.All)]
		[MalUiConditionPropertyBoolean]
		public override bool Active
		{
			get
			{
				return base.Active;
			}
			set
			{
				// An unchanged value returns early, so validation, recording and ActivityChanged
				// happen only on a real change.
				if (value == Active)
				{
					return;
				}

				if (malTemplate != null)
				{
					MalProperty property = malTemplate.FindProperty("Active");
					if (property != null)
					{
						// Validation runs before the value is stored; if it throws, the stored
						// value and the event are left untouched.
						property.Validate(this, value);
						SetOrAddRecordableValue(PARAMETER_ACTIVE, value);
						property.Notify(this, value);
					}
					else
					{
						SetOrAddRecordableValue(PARAMETER_ACTIVE, value);
					}
				}
				else
				{
					SetOrAddRecordableValue(PARAMETER_ACTIVE, value);
				}

				FireNodeChange(ConfigurationActions.ActivityChanged);
			}
		}




		#endregion node methods

		#region sample rate stuff

		[MalUiConditionPropertyDouble]
		public virtual double SampleRateValue
		{
			get
			{
				//provide sample rate value
				//if any implementing element holds sample rate value, use it
				AcquisitionNode curNode = this;
				// Walks up through AcquisitionNode parents until one holds a sampleRate value; for
				// example, a channel without its own rate reports its module's rate.
				while ((curNode != null) && (!curNode.HasValue(PARAMETER_SAMPLE_RATE)))
				{
					curNode = (AcquisitionNode)curNode.Parent;
				}

				if (curNode == null)
				{
					//stub
					return 1;
				}

				return (double)curNode.GetValue(PARAMETER_SAMPLE_RATE);
			}
			set
			{
				// Stores through SetSampleRate with true as its second argument;
				// SetBestMatchingSampleRate assigns through this setter.
				SetSampleRate(value, true);
			}
		}

		/// <summary>
		/// set best matching sample rate
		/// </summary>
		/// <param name="requestedSampleRate">the requested rate</param>
		public virtual double SetBestMatchingSampleRate(
			double requestedSampleRate)
		{
			//find object with sample rates
			MalNode node = this;
			// Finds the nearest MalNode, this one or an ancestor, that has its own sample rate.
			// The walk gives up and returns 0.0 as soon as a parent is missing or is not a
			// MalNode.
			while (node != null && !node.HasOwnSampleRate())
			{
				if (node.Parent == null || !(node.Parent is MalNode))
				{
					node = null;
					break;
				}
				node = (MalNode)node.Parent;
			}

			if (node == null)
			{
				return 0.0;
			}

			if (node.MalTemplate != null)
			{
				MalTemplate template = node.MalTemplate;
				MalPropertyDouble sampleRateProperty = (MalPropertyDouble)template.FindProperty("SampleRate");
				if (sampleRateProperty != null)
				{
					double selectedSampleRate = double.MaxValue;
					double maxSelectableSampleRate = 0;
					if (sampleRateProperty.ValueList != null)
					{
						//check list of sample rates
						//get lower request rate
						requestedSampleRate -= 0.000001;

						//iterate list and find best match
						MalValueList valueList = sampleRateProperty.GetAdaptedValueList(this);

						// Keeps the smallest listed rate at or above the request and tracks the
						// largest listed rate. For the list {100, 200, 500} a request of 150
						// selects 200, while a request of 1000 matches nothing and falls back to
						// 500.
						foreach (MalValue item in valueList)
						{
							double availableSampleRate = (double)item.Value;
							if ((availableSampleRate >= requestedSampleRate) && (availableSampleRate < selectedSampleRate))
							{
								selectedSampleRate = availableSampleRate;
							}

							maxSelectableSampleRate = Math.Max(availableSampleRate, maxSelectableSampleRate);
						}
					}
					else
					{
						//check max value
						if (sampleRateProperty.MaxValue >= requestedSampleRate)
						{
							selectedSampleRate = Math.Max(sampleRateProperty.MinValue, requestedSampleRate);
						}

						maxSelectableSampleRate = Math.Max(sampleRateProperty.MaxValue, maxSelectableSampleRate);
					}

					if (selectedSampleRate < double.MaxValue)
					{
						node.SampleRateValue = selectedSampleRate;
					}
					else if (maxSelectableSampleRate > 0)
					{
						node.SampleRateValue = maxSelectableSampleRate;
					}
					else
					{
						// An empty list or a non-positive maximum leaves the rate unchanged and
						// reports 0.0.
						return 0.0;
					}

					return (double)node.GetValue(PARAMETER_SAMPLE_RATE);
				}
			}

			// When the node has no template or no SampleRate property, the request is applied
			// exactly as given.
			node.SampleRateValue = requestedSampleRate;

			return (double)node.GetValue(PARAMETER_SAMPLE_RATE);
		}

		#endregion sample rate stuff

		#region convenience methods

		public string TypeName
		{
			get
			{
				// A node without a template has an empty TypeName, so type comparisons against
				// real type names fail.
				if (malTemplate == null)
				{
					return string.Empty;
				}

				return malTemplate.TypeName;
			}
		}

		/// <summary>
		/// Silently ignores a missing template or unknown parameter and does not check ReadOnly,
		/// unlike SetParameterValue.
		/// </summary>
		public void SetParameter(string parameterName,
			object newValue)
		{
			if (malTemplate == null)
			{
				return;
			}

			MalParameter malParameter = malTemplate.FindParameter(parameterName);
			if (malParameter == null)
			{
				return;
			}

			malParameter.SetParameterValue(this, newValue);
		}

		public object GetParameter(string parameterName)
		{
			if (malTemplate == null)
			{
				return null;
			}

			MalParameter malParameter = malTemplate.FindParameter(parameterName);
			if (malParameter == null)
			{
				return null;
			}

			return malParameter.GetMemberValue(this);
		}

		public void ExecuteCommand(string commandName,
			ushort dataSize, byte[] data)
		{
			// Every failure inside the try, including the InvalidOperationExceptions raised there,
			// ends up as the same nonzero result. The caller then sees one RuntimeException with a
			// generic description, and the detailed reason is only in the trace.
			uint executionResult;
			try
			{
				IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command: {1}", Name, commandName);

				if (malTemplate == null)
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} not available", Name, commandName);

					executionResult = 0x80004005;
				}
				else
				{
					MalCommand command = malTemplate.FindCommand(commandName);
					if (command != null)
					{
						if (Configuration == null)
						{
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} no configuration", Name, commandName);
							throw new InvalidOperationException();
						}

						// A command must be allowed for the current mode: its Acquisition flag
						// while acquisition is running, its Configuration flag otherwise.
						bool running = Configuration.IsAcquisitionRunning();

						if (running && (!(command.Acquisition)))
						{
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} not allowed in mode acquisition", Name, commandName);
							throw new InvalidOperationException();
						}

						if ((!running) && (!(command.Configuration)))
						{
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} not allowed in mode configuration", Name, commandName);
							throw new InvalidOperationException();
						}

						// ValidateCommand must return an empty message before the native call is
						// made.
						string message = ValidateCommand(command, data);
						if (!String.IsNullOrEmpty(message))
						{
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} not valid:{2}", Name, commandName, message);
							throw new InvalidOperationException();
						}

						// The node's ID is narrowed to uint and the template's command code
						// selects the native operation.
						executionResult = RtExecuteCommand((uint)ID, command.Code, dataSize, data);
						// NotifyCommand runs only when the native call returned 0, but the command
						// is recorded whether or not it succeeded.
						if (executionResult == 0)
						{
							NotifyCommand(command, data);
						}
						else
						{
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} error: {2}", Name, commandName, executionResult);
						}

						object[] parameters ={ commandName, dataSize, data };
						RecordCommand("ExecuteCommand", parameters);
					}
					else
					{
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} not found", Name, commandName);

						executionResult = 0x80004005;
					}
				}
			}
			catch (Exception ex)
			{
				executionResult = 0x80004005;

				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Command {1} exception: {2}", Name, commandName, ex.ToString());
			}

			if (executionResult != 0)
			{
				throw new RuntimeException()
				{
					Description = Resources.COMMAND_EXECUTION_FAILED
				};
			}
		}

		/// <summary>
		/// Returns false when there is no template or no such function; otherwise returns the
		/// function's flag for the requested mode.
		/// </summary>
		public bool CanExecuteFunction(string functionName, bool configuration)
		{
			if (MalTemplate == null)
			{
				return false;
			}

			MalFunction function = MalTemplate.FindFunction(functionName);
			if (function == null)
			{
				return false;
			}

			if (configuration)
			{
				return function.Configuration;
			}
			else
			{
				return function.Acquisition;
			}
		}

		/// <summary>
		/// Returns an empty string on success and also when the template or function is missing, so
		/// an empty result does not prove that anything ran.
		/// </summary>
		public string ExecuteFunction(string functionName)
		{
			try
			{
				if (MalTemplate == null)
				{
					return string.Empty;
				}

				MalFunction malFunction = MalTemplate.FindFunction(functionName);
				if (malFunction == null)
				{
					return string.Empty;
				}

				IList nodeList = new ArrayList();
				nodeList.Add(this);

				DoExecuteFunction(malFunction, nodeList);
				return string.Empty;
			}
			catch (ParameterValueInvalidException parValueExc)
			{
				// Validation failures return their message without a trace. Any other exception is
				// traced and returns its message, or its type name when the message is empty.
				return parValueExc.Message;
			}
			catch (Exception ex)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL-POOL", "{0}-Function {1} exception: {2}", Name, functionName, ex.ToString());
				return String.IsNullOrEmpty(ex.Message) ? ex.GetType().Name : ex.Message;
			}
		}

		/// <summary>
		/// save dmt file as Application
		/// </summary>
		public void SaveAsDefault()
		{
			if (malTemplate == null)
			{
				return;
			}

			// save DMT
			string fileName = malTemplate.MalDescription.ApplicationDataDirectory + malTemplate.TypeName + ".dmt";
			WriteToFile(fileName);
		}

		protected void AddSelectedMalNodes(List<MalNode> selectedNodeList)
		{
			IParamObjectList childList = GetChildListWithType(typeof(MalNode), false);
			foreach (MalNode node in childList)
			{
				// ShownInSetupTree of -1 hides a node but still scans its subtree; values below -1
				// skip the whole subtree. Only nodes at 0 or above that are selected are added, in
				// depth-first pre-order.
				if (node.ShownInSetupTree() >= -1)
				{
					if (node.ShownInSetupTree() >= 0 && node.Selected)
					{
						selectedNodeList.Add(node);
					}
					node.AddSelectedMalNodes(selectedNodeList);
				}
			}
		}

		[ToBeDone("XX", "YY", "Test ob das zu verschiebende Objekt aus der gleichen Objekthierarchie kommt (z.B. CCP-Signal vom gleichen Protokoll).")]
		protected virtual bool CanMoveHere(IpeMotionNode newChildNode)
		{
			MalNode malNode = newChildNode as MalNode;
			if (malNode == null)
			{
				return false;
			}

			// The move is allowed only when this template lists the node's TypeId as a child type
			// and CanAddSubSystem reports at least one free slot.
			MalTemplateChild child = malTemplate.FindTemplateChild(malNode.TypeId);

			if (child == null || child.Template == null)
			{
				return false;
			}

			return CanAddSubSystem(child) > 0;
		}

		public IpeMotionNode Move(
			IpeMotionNode newChildNode)
		{
			if (newChildNode == null)
			{
				throw new InvalidOperationException();
			}

			// Rejected moves are reported with a more specific message: wrong object type, type
			// not allowed here, or no room.
			if (!CanMoveHere(newChildNode))
			{
				MalNode oldNode = newChildNode as MalNode;
				if (oldNode == null)
				{
					throw new InvalidOperationException(Resources.ERROR_OBJECT_TO_MOVE_OF_WRONG_TYPE);
				}

				MalTemplateChild child = malTemplate.FindTemplateChild(oldNode.TypeId);
				if (child == null || child.Template == null)
				{
					throw new InvalidOperationException(Resources.ERROR_OBJECT_TO_MOVE_OF_WRONG_TYPE);
				}

				throw new InvalidOperationException(Resources.ERROR_MOVE_OPERATION_NOT_POSSIBLE);
			}

			MalNode oldParent = newChildNode.Parent as MalNode;
			if (oldParent == null)
			{
				throw new InvalidOperationException();
			}

			// Moving a node onto its current parent changes nothing and returns the same node.
			if (oldParent == this)
			{
				//object already as equal parent
				return newChildNode;
			}

			try
			{
				//suspend change notification
				Configuration.SuspendConfigurationChange();
				//create list of values, that point to object outside the copied tree
				IpeMotionNode.CreateBrokenLinkList();

				//delete from old parent
				//use the method from the pool for deletion --  no confirmation
				oldParent.DeleteChildNode(newChildNode as MalNode, true);

				// The pasted node is appended, so the old child count becomes its index and is
				// used to fetch it afterwards.
				int oldCount = childList.Count;

				//add at new position
				EditPaste(newChildNode, oldCount);

				//restores links by referencing broken links
				IpeMotionNode.RestoreBrokenLinkList();
				//dispose broken link list
				IpeMotionNode.DeleteBrokenLinkList();

				//copy was only done if newChildElement is null
				return childList[oldCount] as IpeMotionNode;
			}
			catch
			{
				throw new InvalidOperationException();
			}
			finally
			{
				Configuration.ResumeConfigurationChange();
			}
		}

		public MalProjectSettings Parameters
		{
			get
			{
				// Returns the first direct child that is a MalProjectSettings, or null when there
				// is none.
				foreach (MalNode node in ChildList)
				{
					if (node is MalProjectSettings)
					{
						return node as MalProjectSettings;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Get count of user defined key values.
		/// </summary>
		/// <returns>Count of user defined key values.</returns>
		public int GetUserDefinedKeyValueCount()
		{
			return UserDefinedKeyValues.GetUserDefinedKeyValueCount();
		}

		#endregion convenience methods

		public IMalTestNode GetFirstChildTestNodeOfType(string typeName, bool withDescandant)
		{
			// Null when no child or descendant matches; otherwise the first match in the order
			// GetChildListWithType returns them.
			return GetChildTestNodeListOfType(typeName, withDescandant).FirstOrDefault();
		}

		/// <summary>
		/// Exports through the template's external format of the given type; null when the node has none.
		/// </summary>
		public string DoExportToCanDb(string fileName, string typeName, double baudRate)
		{
			MalExternalFormat format;
			// Unlike DoExport(string, string, ref string), this skips ValidateExport, does not
			// suspend configuration changes and does not check ExportExecution. The message from
			// the export step is returned instead of thrown.
			if (malTemplate == null || malTemplate.ExternalFormatMap == null || !malTemplate.ExternalFormatMap.TryGetValue(typeName, out format))
				return null;
			return DoExport(format, fileName);
		}
	}
}
