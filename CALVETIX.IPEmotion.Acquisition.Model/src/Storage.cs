using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// A recording entry for one channel inside a storage group; it tracks the channel through its
    /// NodeChanged event and reads its rate from the channel's transfer rate.
    /// </summary>
    public class Storage : AcquisitionNode
	{
		#region constants

		public const String PARAMETER_COMPRESSION = "compression";

		#endregion

        private Channel linkedChannel;

		private static Dictionary<string, string> commands;
		private static Boolean commandListInited;

		#region ImplementAcquisitionParamObject
		public override Boolean Active
		{
			// Without a linked channel the storage is never active; the setter ignores its value
			// so activity always follows the channel.
			get { return linkedChannel != null && linkedChannel.Active; }
			set {}
		}
		#endregion

		#region public properties
				
		/// <summary>
		/// added for macro,
		/// analog with cyclic rate for channels
		/// </summary>
		public Double StorageRate
		{
			get{return SampleRate / Compression;}
			set
			{
				// Rates above the sample rate would need a compression below 1, so they are
				// rejected; zero or negative rates are rejected too.
				if (value <= 0 || value > SampleRate)
				{
					throw new ParameterValueInvalidException(Properties.Resources.STORAGE_RATE_INVALID);
				}
				Double compression = SampleRate / value;
				// A fractional part of 0.5 or more takes Ceiling, any smaller one takes Floor, so
				// the compression rounds to nearest. Example: 100
				// Hz sample rate at 30 Hz gives 3.33, the remainder 0.33 takes Floor, compression
				// 3, stored rate 33.3 Hz.
				if (compression - Math.Floor(compression) >= 0.5)
				{
					Compression = Math.Ceiling(compression);
				}
				else 
				{
					Compression = Math.Floor(compression);
				}
			}
		}
		public Double Compression
		{
			get{ return (Double)GetValue(PARAMETER_COMPRESSION);}
			set
			{
				// Returning early on an unchanged value avoids recording a command and firing
				// ConfiguredRtInit for nothing.
				if (value == Compression)
				{
					return;
				}
				// A missing or non-cyclic channel has no adjustable rate, so the new value is
				// dropped silently with no exception.
				if (IsStorageRateFixed())
				{
					return;
				}
				SetRecordableValue(PARAMETER_COMPRESSION, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		#endregion

		#region ctor

		public Storage()
		{}

		public Storage(Channel linkedChannel, IDServer idServer, Boolean useReference)
			: base(idServer)
		{
			// The channel must not be null here, because its name, ID and reference are read at
			// once.
			this.linkedChannel = linkedChannel;
			// name from channel			
			Name = linkedChannel.Name; 
			AddValue("channelId", linkedChannel.ID);
			AddValue(PARAMETER_COMPRESSION, 1.0);
			if (useReference)
			{
				AddValue("reference", linkedChannel.Reference);
			}
			// The event link lets this storage follow renames, reference changes and deletion of
			// the channel; the finalizer releases it.
			this.linkedChannel.NodeChanged += OnChannelChanged;			
		}

		~Storage()
		{
			// unregister events
			if (linkedChannel != null)
			{
				linkedChannel.NodeChanged -= OnChannelChanged;
			}
		}
		#endregion ctor

		#region AcquisitionNode Interface	
		public override AcquisitionNodeGroups AcquisitionNodeGroup
		{
			get
			{
				return AcquisitionNodeGroups.Storage;
			}
		}

		public override AcquisitionNodeType AcquisitionNodeType
		{
			get
			{
				return AcquisitionNodeType.NODE_TYPE_STORAGE;
			}
		}

		public override void InitAfterLoad()
		{
			base.InitAfterLoad();
			if (Configuration != null)
			{
				// get the linked channel with the id
                linkedChannel = (Channel)Configuration.GetChannelById(ChannelId);
				
				if (linkedChannel != null)
				{
                    linkedChannel.NodeChanged += OnChannelChanged;
				}
			}
		}

		public override Boolean CanDelete()
		{
			return true;
		}

		public override void EditDelete()
		{
            // remove the storage from storagelist
			// first get the StorageGroup
            StorageGroup storageGroup = (StorageGroup)GetAncestorWithType(typeof(StorageGroup));
            if (storageGroup == null)
            {
                return;
            }
            storageGroup.RemoveStorage(this);
        }
        #endregion
        
        #region public properties
        public Channel Channel
		{
			get { return linkedChannel; }
		}

		/// <summary>
		/// channelID
		/// </summary>
		public Int32 ChannelId
		{
			get { return (Int32)GetValue("channelId"); }
			set { SetValue("channelId", value); }
		}
		
		public String ChannelName
		{
			get
			{
				if (linkedChannel == null)
				{
					return Name;
				}
				return linkedChannel.Name;
			}
		}
		
		public override String Reference
		{
			get
			{
				if (linkedChannel == null)
				{
					return Name;
				}
				return linkedChannel.Reference; 
			}
		}

		/// <summary>
		/// Throws if no channel is linked, since the channel's reference is read directly.
		/// </summary>
		public void AddReference()
		{
			// add reference if not yet set
			SetOrAddValue("reference", linkedChannel.Reference);
		}

		public Double SampleRate
		{
			get
			{
				// unit is Hz
				if (linkedChannel == null)
				{
					return 0;
				}
				return linkedChannel.TransferRate; 
			}
		}

		public String SampleRateString
		{
			get
			{
				if (linkedChannel == null)
				{
					return String.Empty;
				}
				return linkedChannel.TransferRateString; 
			}
		}

		/// <summary>
		/// A storage with no channel also counts as fixed, so Compression writes are ignored for
		/// it.
		/// </summary>
		public Boolean IsStorageRateFixed()
		{
			return (linkedChannel == null || !linkedChannel.Cyclic);
		}

		public String StorageRateString
		{
			get
			{
				if (linkedChannel != null && !linkedChannel.Cyclic)
				{
					return String.Empty;
				}
				return UnitConverter.PhysicalValueToDisplayString(StorageRate, PhysicalDimensionTypes.Frequency);
			}

			set
			{
				Double temp = UnitConverter.ScanUnitString(value, PhysicalDimensionTypes.Frequency);
                // A NaN result means the text could not be scanned, so it is rejected here.
                if (Double.IsNaN(temp))
                {
                    throw new ParameterValueInvalidException();
                }
                StorageRate = temp;
			}
		}

		#endregion public properties
		
		#region eventHandling
		
		private void OnChannelChanged(Object sender, AcquisitionNodeChangedEventArgs e)
		{
			
			// Deleted and GlobalLocalChanged are treated the same: a broken link holding the
			// position and compression is recorded before the storage is removed.
			if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
			  (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
			{
				StorageGroup storageGroupTmp = GetAncestorWithType(typeof(StorageGroup)) as StorageGroup;				
				if (storageGroupTmp != null)
				{
					IpeMotionNode.AddBrokenLink(
						storageGroupTmp, ChannelId,
						new BrokenStorageExtraInfo(
							storageGroupTmp.StorageArray.GetChildIndex(this), Compression));
					// channel is deleted, so delete also the storage
					storageGroupTmp.RemoveStorage(this);
				}
			}
			else if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
			{
				// if the channel that is linked changed its name, set the new meta data
				String oldName = Name;
				Name = linkedChannel.Name;
				// find the storegroup which contains the storage
				StorageGroup storageGroup = GetAncestorWithType(typeof(StorageGroup)) as StorageGroup;				
				if (storageGroup != null)
				{
					// first find an (if any) other storage with the same name

					Boolean sameNames = false;
					foreach (Storage actualStorage in storageGroup.StorageArray)
					{
						// Within one group, two storages may share a name only if their references
						// differ; a storage with the same name and reference is removed as a
						// duplicate.
						if (actualStorage.Name == linkedChannel.Name && actualStorage != this)
						{
							if (actualStorage.Reference == linkedChannel.Reference)
							{
								// storage with equal name and equal reference found, can't have two!
								storageGroup.AddConfigurationStatusInfo(new ConfigurationStatusInfo(Name, Properties.Resources.STORAGE_REMOVED, this));
								storageGroup.RemoveStorage(this);
								return;
							}
							sameNames = true;
						}
					}
		
					// we have no storage in this storagegroup with the same name
					// but maybe we should add the reference if we have 
					if (sameNames)
					{
						// there is a unresolveable conflict, so also add the reference
						SetOrAddValue("reference", linkedChannel.Reference);
					}
					else
					{
						// we have the situation, where we renamed this storage to a conflict free name
						// check if we have the reference, and ckeck if one of the remaining storages has a conflict with this old name
						// now free, then remove the reference of the other storage
						if (HasValue("reference"))
						{
							RemoveValue("reference");
							Storage candidate = null;
							foreach (Storage actualStorage in storageGroup.StorageArray)
							{
								if (actualStorage.Name == oldName && actualStorage != this)
								{
									if (candidate == null)
									{
										// if we prepared different severals or one, we have two with the old name
										candidate = actualStorage;
									}
									else
									{
										// A second match means the old name is still ambiguous, so
										// no reference is removed.
										candidate = null;
										break;
									}
								}
							}
							if (candidate != null)
							{
								// yes, thats the situaton,, delete the ref on the candidate
								candidate.RemoveValue("reference");
							}
						}
					}
				} // found parent storegroup
			}	//if namehanged
			else if ((e.ExecutedActions & ConfigurationActions.ReferenceChanged) == ConfigurationActions.ReferenceChanged &&
				HasValue("reference"))
			{
				// the channels reference have changed, so adjust the reference of this storage
				SetOrAddValue("reference", linkedChannel.Reference);
			}
		}
		#endregion
		
		#region ImplementMacroRecording
		
		/// <summary>
		/// The list is built once and held in static fields, so every Storage shares the same
		/// dictionary.
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (commandListInited == false)
				{
					commands = new Dictionary<string, string>();
					// Properties
					commands.Add("name", "");
					commands.Add("comment", "Description");
					commands.Add(PARAMETER_ACTIVE, "Active");
					commands.Add("storageRate", "");
					commands.Add(PARAMETER_COMPRESSION, "Compression");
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
				Int32 index = Parent.GetChildIndex(this);
				switch (ScriptRecorder.Language)
				{
					case ScriptLanguage.VBScript :
						parentPath = ((IMacroRecording)parentNode).HierarchieToScriptCode();
						if ((parentPath).Length > 0)
						{
							// The VBScript path addresses the storage by its current child index,
							// so a recorded script depends on the order of entries.
							parentPath = parentPath + ".StorageObjects.Item(" + index + ")";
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
			return String.Empty;
		}
		
		#endregion	
	}
}
