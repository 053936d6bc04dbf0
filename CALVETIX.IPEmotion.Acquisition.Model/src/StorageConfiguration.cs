/*
 * Manages the storage groups that are children of this node. New groups come from an XML template,
 * get a generated unique name and new IDs, and are inserted at a given position; deleting a group
 * first sends Deleted to its channel children and then removes the group. InitAfterLoad and
 * InsertNewStorageGroup hold the group count and the total channel count to the license limits.
 * Creating and deleting turn the macro recorder off while the model changes, restore the caller's
 * setting, and record one AddNewStorageGroup or DeleteStorageGroup command. CommandToVBScriptCode
 * turns that command into a VBScript call on the path from HierarchieToScriptCode. EditPaste and
 * EditClear go through the same create and delete methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class StorageConfiguration : AcquisitionNode
	{
		/// <summary>
		/// Shared by all instances and filled on the first KnownProperties read; commandListInited
		/// marks that it is built.
		/// </summary>
		private static Dictionary<string, string> commands;
		private static Boolean commandListInited;

		#region public Properties
		public IList StorageGroupArray
		{
			get {return ChildList;}
		}

		/// <summary>
		/// Keeps only groups whose Selected flag is set, in the order GetChildListWithType returns
		/// them. The result is an empty list when none is selected.
		/// </summary>
		public List<StorageGroup> GetSelectedStorageGroups()
		{
			List<StorageGroup> result = new List<StorageGroup>();
			IParamObjectList storageGroupList = GetChildListWithType(typeof(StorageGroup), false);
			foreach (StorageGroup actualStorageGroup in storageGroupList)
			{
				if (actualStorageGroup.Selected)
				{
					result.Add(actualStorageGroup);
				}
				
			}
			return result;
		}
		#endregion

		#region IpeMotion Interface
		
		public override Boolean CanPaste(GroupType group)
		{
			// Only a storage group can be pasted here; EditPaste repeats this check and ignores
			// any other group type.
			return group == GroupType.StorageGroup;
		}
		
		public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
		{
			GroupType group = sourceNode.GetGroup();
			if (group != GroupType.StorageGroup)
			{
				return;
			}				
			// we just create a new storage-group and paste the node into the new storagegroup
			// this keeps the merge methods only in StorageGroup
			StorageGroup newStorageGroup = InsertNewStorageGroup(insertIndex);
			newStorageGroup.EditPaste(sourceNode, -1);
			newStorageGroup.Selected = true;
		}
		
		public override void EditClear()
		{
			// Walks backwards because DeleteStorageGroup removes the child from ChildList, and
			// going down keeps the indices still to be visited valid. Example: with 3 groups, i
			// runs 2, 1, 0.
			for (Int32 i = ChildList.Count - 1; i >= 0; i--)
			{
				DeleteStorageGroup(ChildList[i] as StorageGroup);
			}
		}
		#endregion
		
		#region AcquisitionNode Interface
		public override AcquisitionNodeType AcquisitionNodeType 
		{
			get {return AcquisitionNodeType.NODE_TYPE_STORAGE_CONFIGURATION;}
		}

		public override String Name 
		{
			get { return Properties.Resources.STORAGE_CONFIGURATION; }
		}

		public override Int32 ShownInSetupTree()
		{
			return 2;
		}
		
		public override void InitAfterLoad()
		{
			// Checks the license limits before base initialisation. More groups than
			// MaxStorageGroups, or more channels across all groups than MaxChannels, aborts the
			// load with an exception, and base.InitAfterLoad is not reached.
			if (StorageGroupArray.Count > IPEmotionLicense.MaxStorageGroups)
			{
				throw new UserOperationInvalidException(Properties.Resources.TOO_MANY_STORAGE_GROUPS);
			}
			if (GetCountOfChannelsInStorageGroups() > IPEmotionLicense.MaxChannels)
			{
				throw new UserOperationInvalidException(Properties.Resources.TOO_MANY_STORAGES);
			}
			base.InitAfterLoad();
		}

		#endregion AcquisitionNode Interface

		#region public methods

		public StorageGroup AddNewStorageGroup()
		{
			// The current child count as the insert position appends the new group at the end.
			return InsertNewStorageGroup(ChildList.Count);
		}

		public StorageGroup InsertNewStorageGroup(Int32 insertIndex)
		{
			// Uses >= because one more group is about to be added: with a limit of 4 and 4 groups
			// present, the call throws.
			if (StorageGroupArray.Count >= IPEmotionLicense.MaxStorageGroups)
			{
				throw new UserOperationInvalidException(Properties.Resources.MAX_STORAGE_GROUP_COUNT_REACHED);
			}					
			// load default storagegroup from template, add this to the configuration
			String fileName = ApplicationSettings.TemplatePath + "StorageGroup.xml";
			// Without the template file no group is created, null is returned and no command is
			// recorded.
			if (!System.IO.File.Exists(fileName))
			{
				return null;
			}
			// Saves the recorder state and turns it off so the template read and the property sets
			// below record nothing; finally restores it even when an exception escapes.
			Boolean bTmp = ScriptRecorder.RecorderActive;
			StorageGroup storageGroupTmp;
			try
			{
				ScriptRecorder.RecorderActive = false;
				XmlModelReader xmlModelReader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);
				storageGroupTmp = (StorageGroup)xmlModelReader.Read(AcquisitionConfiguration.Factory);
				// The name search starts at count + 1 and counts up until no group has that name.
				// Example: 2 groups, one already ending in -3, gives a try of 3 (taken), then 4,
				// which is used.
				Int32 nextTestValue = StorageGroupArray.Count + 1;
				String name;
				do
				{
					name = String.Format("{0}-{1}", Properties.Resources.STORAGE_GROUP, nextTestValue);
					nextTestValue++;
				}
				while (FindStorageGroup(name) != null);
				// IDs come from documentIdServer before the group is inserted into the tree.
				storageGroupTmp.InitId(documentIdServer);
				storageGroupTmp.Selected = true;
				storageGroupTmp.Parent = this;
				InsertChildAt(insertIndex, storageGroupTmp);									
				// If the Name setter throws, the name is written straight into the "name" value
				// and the error is traced, so the group still gets the generated name.
				try
				{
					storageGroupTmp.Name = name;
				}
				catch (Exception exceptCaught)
				{
					storageGroupTmp.SetOrAddValue("name", name);
					IpeTrace.Trace(
						IpeTrace.Severity.Error,	
						IpeTrace.Filter.Error,
						"ACQUISITION",
						"StorageGroupName {0}: {1}",
						name,
						exceptCaught.ToString());
				}
				// Each trigger name gets "-" and the group name appended. Example: a start trigger
				// T in group G-4 becomes T-G-4.
				ChannelFormulaTriggerStart startTrigger = storageGroupTmp.StorageTrigger.StartTrigger;
				startTrigger.Name = startTrigger.Name + "-" + storageGroupTmp.Name;
				ChannelFormulaTriggerStop stopTrigger = storageGroupTmp.StorageTrigger.StopTrigger;
				stopTrigger.Name = stopTrigger.Name + "-" + storageGroupTmp.Name;
				
				// If autoadmin flagged -> init autoadmin structure
				if (storageGroupTmp.AutoAdministration)
				{	
					storageGroupTmp.InitAutoAdministration(true);
				}
				
				// Created fires only after the group is placed, named and its triggers renamed, so
				// listeners see the finished group.
				storageGroupTmp.FireNodeChange(ConfigurationActions.Created);
			}
			finally
			{
				ScriptRecorder.RecorderActive = bTmp;
			}
			// Recording happens after finally has restored the caller's recorder state.
			// CommandToVBScriptCode later reads the group name from this array element.
			Object[] dataArray = new Object[] { storageGroupTmp };
			RecordCommand("AddNewStorageGroup", dataArray);
			return storageGroupTmp;
		}

		public void DeleteStorageGroup(StorageGroup deleteGroup)
		{
			// The recorder stays off during removal and is switched back to the caller's state
			// only around RecordCommand, which stores the group's index before the group is
			// removed.
			Boolean bTmp = ScriptRecorder.RecorderActive;
			try
			{
				ScriptRecorder.RecorderActive = false;
				for (Int32 i = 0; i < StorageGroupArray.Count; i++)
				{
					StorageGroup actualGroup = (StorageGroup)StorageGroupArray[i];
					// The match is by reference; a group that is not in the list leaves the loop
					// without any change.
					if (deleteGroup == actualGroup)
					{
						// script recording info...
						Object[] dataArray = new Object[] { i };
						ScriptRecorder.RecorderActive = bTmp;
						RecordCommand("DeleteStorageGroup", dataArray);
						ScriptRecorder.RecorderActive = false;
						// first delete all childs (Channels) in the group, need this for the storages in the global storage config
						for (Int32 j = 0; j < deleteGroup.ChildList.Count; j++)
						{
							Object child = deleteGroup.ChildList[j];							
							// Each Channel child has its variable removed from Configuration and
							// then gets a Deleted event. Non-Channel children are skipped, and so
							// is every child when Configuration is null.
							if (Configuration != null && child is Channel)
							{
								// first remove the variable in the configuration
								Configuration.RemoveVariable((Channel)child);
								// let the channels delete their events, but without deleting the storages, 
								// because we remove the whole group
								((Channel)child).FireNodeChange(ConfigurationActions.Deleted);
							}
						}													
						// The group's Deleted event and unregistering happen while it is still a
						// child. break then stops the loop, since index i no longer points at this
						// group.
						actualGroup.FireNodeChange(ConfigurationActions.Deleted);
						actualGroup.UnRegisterEvents();
						RemoveChildAt(i);						
						break;
					}
				}
			}
			finally
			{
				ScriptRecorder.RecorderActive = bTmp;
			}
		}

		private StorageGroup FindStorageGroup(String name)
		{
			foreach (StorageGroup group in StorageGroupArray)
			{
				// String.Compare with two arguments is case-sensitive and uses the current
				// culture; the first matching group is returned, otherwise null.
				if (String.Compare(name, group.Name) == 0)
				{
					return group;
				}
			}
			return null;
		}

		public Int32 GetCountOfChannelsInStorageGroups()
		{
			Int32 result = 0;
			foreach (StorageGroup group in StorageGroupArray)
			{
				// Sums ChannelCount over all groups; InitAfterLoad compares this total with
				// MaxChannels.
				result = result + group.ChannelCount;
			}
			return result;
		}

		/// <summary>
		/// checks, if there is any active storage that could be saved
		/// </summary>
		public Boolean CanRecord()
		{
			// A user without CanModifyStatus gets false even when active groups exist. Otherwise
			// the result is true as soon as one group is Active and holds at least one channel.
			if (!CALVETIX.IPEmotion.Base.UserAdministration.CurrentUser.CanModifyStatus)
			{
				return false;
			}
			foreach (StorageGroup storageGroup in StorageGroupArray)
			{
				if (storageGroup.Active && storageGroup.ChannelCount > 0)
				{
					return true;
				}
			}
			return false;
		}

		#endregion
		#region ImplementMacroRecording	
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (commandListInited == false)
				{
					commands = new Dictionary<string, string>();
					// Properties
					commands.Add("name", "");
					commandListInited = true;
				}
				return commands;
			}
		}

		public override String HierarchieToScriptCode()
		{
			String parentPath = String.Empty;
			IParamObject parentNode = Parent;
			if (parentNode != null)
			{
				switch (ScriptRecorder.Language)
				{
					case ScriptLanguage.VBScript :
						parentPath = ((IMacroRecording)parentNode).HierarchieToScriptCode();
						if ((parentPath).Length > 0)
						{
							// An empty parent path stays empty, so no bare ".StorageConfiguration"
							// is produced.
							parentPath = parentPath + ".StorageConfiguration";
						}
						break;
					default:
						break;
				}
			}
			return parentPath;
		}
	  
		protected override String CommandToVBScriptCode(
			String command, Object[] parameter, String hier)
		{
			String statement = String.Empty;
			// Methods
			switch (command)
			{
				case "AddNewStorageGroup":
					// Example: a group named X under path P gives Call P.AddStorageGroup("X"). The
					// name is inserted as it is.
					statement = "Call " + hier + ".AddStorageGroup(\"" + 
						((StorageGroup)parameter[0]).Name + "\")";
					break;
				case "DeleteStorageGroup":
					// Addresses the group by the index recorded before removal. Example: index 2
					// under P gives Call P.DeleteStorageGroup(P.StorageGroups.Item(2)). Any other
					// command gives an empty string.
					statement = "Call " + hier + ".DeleteStorageGroup(" + 
						hier + ".StorageGroups.Item(" + (Int32)parameter[0] + "))";
					break;
				default :
					break;
			}	// switch (command)
			return statement;
		}
		
		#endregion		
	}
}
