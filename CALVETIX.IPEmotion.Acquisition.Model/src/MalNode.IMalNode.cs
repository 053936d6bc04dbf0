/*
 * Implements the MAL node interfaces on top of the acquisition tree. It walks the parent and child
 * hierarchy to find ancestors, children, extensions and channels. Parameter values are read and
 * written in the node's extension data store, while formatting, checking, listing and defining
 * parameters go through the template that describes the node's type. Template lookups give null,
 * an empty string or an empty list when no template is attached. Status and log calls go to the
 * shared handlers under the node's Name, and commands go to the runtime with the node's ID,
 * sometimes with the configuration written to a temporary file first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalTestApi;
using CALVETIX.IPEmotion.Model;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public partial class MalNode : AcquisitionNode, IMalNodeIPEmotion, IMalNodeUiCondition, IMalNodeEx, IMalNode, IMalTestNode
	{
		#region name and parameters
        #region IMalNodeEx
        /// <summary>
        /// Looking up a key by position and a value by key both go to UserDefinedKeyValues, so what
        /// happens for an index out of range or an unknown key is decided by that store.
        /// </summary>
        public string GetUserDefinedKey(int index)
        {
            return UserDefinedKeyValues.GetUserDefinedKey(index);
        }
        public object GetUserDefinedValue(string key)
        {
            return UserDefinedKeyValues.GetUserDefinedValue(key);
        }

        public void SetUserDefindedValue(string key, object value)
        {
            UserDefinedKeyValues.SetUserDefindedValue(key, value);
        }

        
        #endregion

        #endregion
        #region events
		
		
		/// <summary>
		/// Each accessor adds a handler to, or removes it from, the matching backing delegate
		/// field, so subscribers build up on the field that the import and export code invokes.
		/// </summary>
		public event OperationPreImport 	OnPreImport
		{
			add { operationPreImport += value; }
			remove { operationPreImport -= value; }
		}
		public event OperationPostImport	OnPostImport
		{
			add { operationPostImport += value; }
			remove { operationPostImport -= value; }
		}
		public event OperationPreExport 	OnPreExport
		{
			add { operationPreExport += value; }
			remove { operationPreExport -= value; }
		}
		public event OperationPostExport	OnPostExport
		{
			add { operationPostExport += value; }
			remove { operationPostExport -= value; }
		}
		#endregion
		#region other interface implementations
		public IMalNodeExtension Extension
		{
			get 
			{
				return malNodeExtension;
			}
		}
		
		/// <summary>
		/// Returns null when there is no parent or the parent is not a MAL node, so a top-level MAL
		/// node reports no parent extension.
		/// </summary>
		public IMalNodeExtension ParentExtension
		{
			get 
			{
				if (parent == null)
					return null;
				
				AcquisitionNode parentC = parent as AcquisitionNode;

				if (!parentC.IsMalNode())
					return null;
				
				MalNode parentMalNode = parentC as MalNode;
				
				return parentMalNode.malNodeExtension;
			}
		}
		
		/// <summary>
		/// Builds a new list on each read from direct children only. Children that are not MAL
		/// nodes, and MAL children without an extension, are skipped, so the count can be lower
		/// than the child count.
		/// </summary>
		public List<IMalNodeExtension> ChildExtensionList
		{
			get 
			{
				List<IMalNodeExtension> extensionList = new List<IMalNodeExtension>();
				foreach (AcquisitionNode child in childList)
				{
					if (child.IsMalNode())
					{
						MalNode childNode = child as MalNode;

						if (childNode.malNodeExtension != null)
							extensionList.Add(childNode.malNodeExtension);
					}
				}
				
				return extensionList;
			}
		}

		/// <summary>
		/// Filters direct children by the IMalNode interface rather than by IsMalNode. The list is
		/// new on each call, so changing it does not change the tree.
		/// </summary>
		public List<IMalNode> ChildMalNodeList
		{
			get 
			{
				List<IMalNode> edObjects = new List<IMalNode>();
				
				foreach (AcquisitionNode child in childList)
				{
					if (child is IMalNode)
						edObjects.Add(child as IMalNode);
				}
				
				return edObjects;
			}
		}
		
		/// <summary>
		/// Null when there is no parent or the parent does not implement IMalNode.
		/// </summary>
		public IMalNode ParentMalNode
		{
			get 
			{
				return parent as IMalNode;
			}
		}
		
		[ MalPropertyPublicBoolean(MalPropertyTarget.Internal) ]
		#endregion
        public bool Visible
		{
			get
			{
				// An explicitly stored value wins, then the template's value, and without either
				// the node is visible. Example: the template says false and the node stores true,
				// so the result is true.
				if (HasValue(PARAMETER_VISIBLE))
					return (bool)GetValue(PARAMETER_VISIBLE);
				
				if (malTemplate == null)
					return true;
				
				return malTemplate.Visible;
			}
			
			set
			{
				// The new value is compared with the effective value, which includes the template
				// fallback. Setting the value the node already shows therefore neither stores an
				// override nor fires a change.
				if (value == Visible)
					return;
				
				SetOrAddValue(PARAMETER_VISIBLE, value);
				FireNodeChange(ConfigurationActions.VisibilityChanged);
			}
		}
		
		public IMalDescription MalDescription
		{
			get 
			{
				// Null when no enclosing configuration is found.
				MalConfiguration parentConfiguration = GetMalConfiguration();
				
				if (parentConfiguration == null)
					return null;
				
				return parentConfiguration.MalConnection.MalDescription;
			}
		}
		
		public IMalConfiguration MalConfiguration
		{
			get 
			{
				return (IMalConfiguration)GetAncestorWithType(typeof(IMalConfiguration));
			}
		}
		
		public IMalSystem MalSystem
		{
			get 
			{
				// A system node counts as its own system, while MalConfiguration only searches
				// ancestors.
				if (this is IMalSystem)
					return this as IMalSystem;
				
				return (IMalSystem)GetAncestorWithType(typeof(IMalSystem));
			}
		}
		
		#region other MalNode functions
		// ancestor
		public IMalNode GetAncestorOfType(string typeName)
		{
			IMalNode ancestorNode = this;
			
			// The search starts at the parent, so the node itself never matches. It returns the
			// nearest ancestor whose TypeName is equal, and it stops with null at the root or at
			// the first parent that is not an IMalNode.
			while ((ancestorNode = ancestorNode.ParentMalNode) != null)
			{
				if (ancestorNode.TypeName == typeName)
					return ancestorNode;
			}
			
			return null;
		}
		
		public IMalNode GetAncestorOfType(Type nodeType)
		{
			return GetAncestorWithType(nodeType) as IMalNode;
		}
		
		// child
		public List<IMalNode> GetChildListOfType(string typeName, bool withDescandant)
		{
			List<IMalNode> edObjects = new List<IMalNode>();
			
			// Collects IMalNode children, direct ones only or all descendants depending on the
			// flag, then keeps only those whose TypeName matches exactly.
			IParamObjectList childList = GetChildListWithType(typeof(IMalNode), withDescandant);
			
			foreach (MalNode node in childList)
			{
				if (node.TypeName == typeName)
					edObjects.Add(node);
			}
			
			return edObjects;
		}
		
		public List<IMalNode> GetChildListOfType(Type nodeType, bool withDescandant)
		{
			List<IMalNode> edObjects = new List<IMalNode>();
			
			IParamObjectList childList = GetChildListWithType(nodeType, withDescandant);
			
			foreach (IMalNode edObject in childList)
				edObjects.Add(edObject);
			
			return edObjects;
		}
		
		// child channels
		public List<IMalChannel> GetChannelList()
		{
			List<IMalChannel> channelList = new List<IMalChannel>();
			
			// The node itself comes first when it is a channel, followed by every descendant
			// channel whether or not it is active.
			if (this is IMalChannel)
				channelList.Add(this as IMalChannel);
			
		   	IParamObjectList childList = GetChildListWithType(typeof(IMalChannel), true);
		   		foreach (IParamObject edObject in childList) 
		   			channelList.Add(edObject as IMalChannel);
		   	
		   	return channelList;
		}
		
		public List<IMalChannel> GetActiveChannelList()
		{
		   	List<IMalChannel> channelList = new List<IMalChannel>();

		   	AddActiveChannels(channelList);
		   	
		   	return channelList;
		}
		
		/// <summary>
		/// Unlike GetChannelList, this recursion skips an inactive child together with its whole
		/// subtree, and it does not descend into children that are not MAL nodes. The node it
		/// starts from is added whatever its own Active flag. Example: channel A has an inactive
		/// child B holding channel C, and an active channel child D, so the result is [A, D].
		/// </summary>
		private void AddActiveChannels(List<IMalChannel> channelList)
		{
			if (this is IMalChannel)
				channelList.Add(this as IMalChannel);
		   	
			foreach (AcquisitionNode child in childList)
			{
				if (!child.Active)
					continue;
				
				if (child.IsMalNode())
				{
					MalNode childMalNode = child as MalNode;
					
					childMalNode.AddActiveChannels(channelList);
				}
			}
		}
		#endregion
		#region IMalNode members
		public IMalNode AddComponent(string typeName)
		{
			// The one-argument overload passes true for noDefaultTemplate.
			return AddComponent(typeName, true);
		}

		public IMalNode AddComponent(string typeName, bool noDefaultTemplate)
		{
			if (malTemplate == null)
				return null;
			
			// Only types that the template lists as children can be added. An unknown type name
			// returns null and leaves the tree unchanged.
			MalTemplate template = malTemplate.FindChild(typeName);
			
			if (template == null)
				return null;
			
			return CreateSubSystem(template, -1, false, noDefaultTemplate);
		}
		
		// parameters
		public bool HasParameterValue(string parameterName)
		{
			// Values live in MalNodeExtensionData, not in the template. The template only
			// describes parameters for formatting, checking and definitions.
			return MalNodeExtensionData.HasValue(parameterName);
		}

		public object ReadParameterValue(string parameterName, object defaultValue)
		{
			return MalNodeExtensionData.GetValue(parameterName, defaultValue);
		}

		public void WriteParameterValue(string parameterName, object newValue)
		{
			MalNodeExtensionData.SetOrAddValue(parameterName, newValue);
		}
		
		public void RemoveParameterValue(string parameterName)
		{
			MalNodeExtensionData.RemoveValue(parameterName);
		}

		/// <summary>
		/// Formatting and checking both take the parameter definition from the template. A null
		/// result can mean the template is missing, the parameter is unknown, or the parameter
		/// itself returned null.
		/// </summary>
		public string FormatParameterValue(string parameterName, object value)
		{
			if (malTemplate == null)
				return null;

			MalParameter parameter = malTemplate.FindParameter(parameterName);
			
			if (parameter == null)
				return null;
			
			return parameter.GetDisplayValue(value);
		}
		
		public object ScanParameterValue(string parameterName, object value, ref string errorDescription)
		{
			if (malTemplate == null)
				return null;

			MalParameter parameter = malTemplate.FindParameter(parameterName);
			
			if (parameter == null)
				return null;
			
			// errorDescription is passed through by reference, and the parameter's GetCheckedValue
			// decides whether to fill it.
			return parameter.GetCheckedValue(value, ref errorDescription);
		}
		
		public List<string> GetParameterList()
		{
			List<string> namesList = new List<string>();
			
			if (malTemplate == null)
				return namesList;
			
			Dictionary<string, MalParameter> parameterMap = malTemplate.ParameterMap;
			
			// Parameters marked Internal are left out, and the order follows the dictionary's
			// enumeration.
			foreach (KeyValuePair<string, MalParameter> parPair in parameterMap)
			{
				if (parPair.Value.Internal)
					continue;
				
				namesList.Add(parPair.Key);
			}

			return namesList;
		}
		
		public string GetParameterUserData(string parameterName)
		{
			// Unlike the other template lookups, this one returns string.Empty rather than null
			// when the template or the parameter is missing.
			if (malTemplate == null)
				return string.Empty;
			
			MalParameter parameter = malTemplate.FindParameter(parameterName);
			
			if (parameter == null)
				return string.Empty;

			return parameter.UserData; 
		}
		
		public IMalParameterDefinition GetParameterDefinition(string parameterName)
		{
			if (malTemplate == null)
				return null;

			MalParameter parameter = malTemplate.FindParameter(parameterName);
			
			if (parameter == null)
				return null;
			
			return parameter;
		}
		
		// Environment
		public string ConfigurationDirectory
		{
			get 
			{
				// Both directories are the user data directory with a fixed subfolder name added.
				return ApplicationSettings.GetUserDataDirectory("Configuration");
			}
		}
		public string CustomDirectory
		{
			get 
			{
				return ApplicationSettings.GetUserDataDirectory("Custom");
			}
		}
		public bool ErrorFreeeMeasurementChain
		{
			get 
			{
				return Settings.ErrorFreeMeasurementChainAtInit;
			}
		}
		
		// Script editing
		public void RemoveComponent(IMalNode childNode)
		{
			// The child is cast to MalNode before deletion, with true passed as the second
			// argument.
			DeleteChildNode(childNode as MalNode, true);
		}
		
		// UI
		public void SetHardwareStatus(StatusType statusType, DateTime time, string infoText)
		{			
			// The status entry carries this node's Name and id, so the status is tied to this
			// node.
			ObjectStatusHandler.SetHardwareStatus(new HardwareStatusInfo(statusType, Name, infoText, id, time, this));
		}
		
		public void AddPopupMessage(StatusType statusType, string messageText)
		{			
			MessageType msgType;
			
			// Error and warning map directly, and every other status becomes Info. The two
			// overloads share this mapping but use different sinks: this one writes to the output
			// window, while the Guid overload writes to the trace sink tagged with uniqueId. Both
			// use the current time.
			switch (statusType)
			{
				case StatusType.STATUS_ERROR:
					msgType = MessageType.Error;
					break;
				case StatusType.STATUS_WARNING:
					msgType = MessageType.Warning;
					break;
				default:
					msgType = MessageType.Info;
					break;
			}
			
			LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, msgType, messageText, Name);
		}
		
		public void AddPopupMessage(StatusType statusType, string messageText, Guid uniqueId)
		{			
			MessageType msgType;
			
			switch (statusType)
			{
				case StatusType.STATUS_ERROR:
					msgType = MessageType.Error;
					break;
				case StatusType.STATUS_WARNING:
					msgType = MessageType.Warning;
					break;
				default:
					msgType = MessageType.Info;
					break;
			}
			
			LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, DateTime.Now, msgType, messageText, Name, uniqueId);
		}
		
		// Advanced component handling
		public void MoveComponent(IMalNode childComponent, int newIndex)
		{
			int actualIndex = childList.IndexOf(childComponent);
			
			// An unknown child, a move to the same index, or an index at or past Count returns
			// without changing anything. Example: with [A,B,C] and A moved to 2, removing A gives
			// [B,C], and inserting at 2 gives [B,C,A]. The bound is checked against Count before
			// the removal.
			if (actualIndex == -1 || actualIndex == newIndex || newIndex >= childList.Count)
				return;
			
			childList.RemoveAt(actualIndex);
			childList.Insert(newIndex, childComponent);
			
			// A change is only fired after the order has actually changed.
			FireNodeChange(ConfigurationActions.Configured);
		}
		
		public void ChangeComponent(IMalNode childComponent, string newTypeName)
		{
			// The new type must be a child type in this node's template, otherwise nothing
			// changes.
			MalTemplate template = malTemplate.FindChild(newTypeName);
			
			if (template != null)
				ChangeComponent(childComponent as MalNode, template);
		}
		
		// Misc
		public bool UseStandardDialogs
		{
			get 
			{
				return Settings.UseStandardDialogs;
			}
		}
		
		public string SkinName
		{
			get 
			{
				return Settings.ApplicationSkin;
			}
		}
		
		/// <summary>
		/// These three methods write to the trace sink with a time given by the caller, unlike
		/// AddPopupMessage, which uses the current time.
		/// </summary>
		public void AddLoggingInformation(DateTime time, string messageText)
		{
			LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, time, MessageType.Info, messageText, Name);
		}
		
		public void AddLoggingWarning(DateTime time, string messageText)
		{
			LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, time, MessageType.Warning, messageText, Name);
		}
		
		public void AddLoggingError(DateTime time, string messageText)
		{
			LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, time, MessageType.Error, messageText, Name);
		}
		
		// night hack
		public void ExecuteCommand(uint commandId, UInt16 dataSize, byte[] data)
		{
			try 
			{
				// A nonzero result code or any exception is traced and then swallowed, so the
				// caller gets no result.
				uint resultCode = RtExecuteCommand((uint)ID, commandId, dataSize, data);
				
				if (resultCode != 0)
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL-POOL", "{0}-Command: {1} Result: {2}", Name, commandId, resultCode);
			} 
			catch (Exception ex) 
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL-POOL", "{0}-Command: {1} Exception: {2}", Name, commandId, ex.ToString());
			}
		}

		// night hack
		public void ExecuteCommandEx(uint commandId, UInt16 dataSize, byte[] data, bool updateConfiguration)
		{
			try 
			{
				// A request to update the configuration is narrowed to whether the parent system
				// still needs initialization. Without a parent system the request stands.
				if (updateConfiguration)
				{
					MalSystem malSystem = GetParentSystem();
					if (malSystem != null)
						updateConfiguration = malSystem.InitNeeded;
				}
				// A temporary file name is created and passed to the runtime every time, even when
				// no configuration is written into it.
				string fileName = System.IO.Path.GetTempFileName();
				if (updateConfiguration)
					WriteToFile(fileName);

				uint resultCode = RtExecuteCommandEx(malTemplate.MalDescription.TypeId, (uint)ID, commandId, dataSize, data, fileName);
				
				// When no configuration was written and the runtime returns this one code, the
				// configuration is written and the command is retried once. Any other nonzero code
				// is traced, and so is a nonzero code from the retry.
				if (resultCode != 0)
				{
					// Workaround please do not externalize yet
					if (!updateConfiguration && resultCode == 0x6001000b)
					{
						// Start a second atempt during start with saved configuration parameters
						WriteToFile(fileName);
						resultCode = RtExecuteCommandEx(malTemplate.MalDescription.TypeId, (uint)ID, commandId, dataSize, data, fileName);
						if (resultCode != 0)
							IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL-POOL", "{0}-Command: {1} Result: {2}", Name, commandId, resultCode);
					}
					else
					{
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL-POOL", "{0}-Command: {1} Result: {2}", Name, commandId, resultCode);
					}
				}

				// The temporary file is deleted after the success path and after the retry path.
				File.Delete(fileName);
			} 
			catch (Exception ex) 
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "MAL-POOL", "{0}-Command: {1} Exception: {2}", Name, commandId, ex.ToString());
			}
		}

		#endregion
		#region construction
		public MalNode()
		{
		}
		
		public MalNode(IDServer idServer) 
			: base(idServer)
		{
		}
		#endregion
		#region override of AcquisitionNode and ParamObject members
		public override GroupType GetGroup()
		{
			return GroupType.MalNode;
		}
		
		/// <summary>
		/// Builds a path from the node upward: the node's name, then each ancestor's name after a
		/// "/", stopping after the first MalSystem, which is included, or at the root. Example:
		/// channel "Ch1" under "ModuleA" under system "Sys" gives "Ch1/ModuleA/Sys".
		/// </summary>
		public override string Source
		{
			get 
			{
				string sourceName = Name;
				AcquisitionNode parentNode = Parent as AcquisitionNode;
				
				while (parentNode != null)
				{
					sourceName += "/";
					sourceName += parentNode.Name;
					
					if (parentNode is MalSystem)
						break;
					
					parentNode = parentNode.Parent as AcquisitionNode;
				}

				return sourceName;
			}
		}

		/// <summary>
		/// Follows Visible, so the template default applies here too.
		/// </summary>
		public override bool IsVisible()
		{
		    return Visible;
		}
		#endregion

		public override bool CanPaste(GroupType group)
		{
			// The base class decides first. The MalNode group is always accepted, and the sensor,
			// measurement area and channel groups are accepted only when the template allows a
			// child of the matching class.
			if (base.CanPaste(group))
				return true;

			MalClassType classType;

			switch (group)
			{
				case GroupType.MalNode:
					return true;

				case GroupType.SENSORS:
					classType = MalClassType.Sensor;
					break;

				case GroupType.MEASUREMENTAREAS:
					classType = MalClassType.MeasurementArea;
					break;

				case GroupType.Channel:
					classType = MalClassType.MalSignal;
					break;

				default:
					return false;
			}

			// The MalNode case returns before this check, so that group is accepted even without a
			// template.
			if (malTemplate == null)
				return false;

			return (malTemplate.FindTemplateChildFromClass(classType, false) != null);
		}
	}
}
