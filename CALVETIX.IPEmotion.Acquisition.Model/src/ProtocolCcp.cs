/*
 * Models a CCP protocol node under an ECU in the acquisition configuration. Its settings are
 * stored as named parameter values, read back with defaults and written through recordable setters
 * that fire a ConfiguredRtInit node change. Child DAQ lists and calibration pages are added and
 * removed through the interface methods, and the DAQ list CAN IDs together with CRO and DTO feed
 * the bus conflict check. Seed-and-key handling spans the UseSeedAndKey flag, the file name, a
 * platform-dependent extension (.dlm on a logger system, .dll otherwise), a status warning set by
 * CheckSeedAndKeyFile when the file cannot be found, and export of the file in GetExternalFiles.
 * The property set and the parameter-to-property map used for scripting are built once and cached
 * in static fields shared by all instances.
 */
#region UsedNamespaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class ProtocolCcp : Protocol, ICcpProtocol, IMalProtcolCcp
	{
		#region ConstsAndInits
		/// <summary>
		/// Parameter keys name the stored values; KnownProperties maps each key to the public
		/// property that exposes it.
		/// </summary>
		private const string PARAMETER_VERSION = "version";
	    /// <summary>
	    /// Default version 0x0201 holds major 2 in the high byte and minor 1 in the low byte, which
	    /// VersionUi shows as "2.1".
	    /// </summary>
	    private const ushort defaultVersion = 0x0201;
		private const string PARAMETER_BYTE_ORDER = "byteOrder";
		private const string PARAMETER_BYTES_ONLY = "bytesOnly";
		private const string PARAMETER_CRO = "CRO";
	    private const uint defaultCRO = 0;
		private const string PARAMETER_DTO = "DTO";
	    private const uint defaultDTO = 0;
		private const string PARAMETER_OPTIONAL_CMD_LIST = "optionalCmdList";
		private const string PARAMETER_RESUME_ON = "resumeOn";
	    private const string PARAMETER_SEED_AND_KAY_FILENAME = "seedAndKeyFileName";
		private const string PARAMETER_STATION_ID = "stationId";
	    private const uint defaultStationID = 0;
		private const string PARAMETER_USE_EPK = "useEpk";
		private const string PARAMETER_USE_OPTIONAL_CMDS = "useOptionalCms";
		private const string PARAMETER_USE_SEED_AND_KEY = "useSeedAndKey";

		/// <summary>
		/// Status code under which the missing seed-and-key file warning is added and later
		/// removed; both calls must use the same code so that a resolved warning disappears.
		/// </summary>
		private const int seedAndKeyWarning = 0x010000;

        /// <summary>
        /// Cache for KnownProperties, shared by all instances and filled on first access;
        /// commandListInited marks it as built.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        /// <summary>
        /// Property set shared by every instance, built on the first GetPropertySet call and
        /// returned unchanged afterwards.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetProtocolCcp;

		#endregion

        #region NodeHandling

        public ProtocolCcp()
        {
        }

        public ProtocolCcp(IDServer idServer)
            : base(idServer)
        {
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_CCP; }
        }

        public override int ShownInSetupTree()
        {
            return 17;
        }

        /// <summary>
        /// Runs the seed-and-key file check after loading so that a missing file shows up as a
        /// warning at once; a parent that is not an Ecu is passed as null, which skips the search
        /// next to the ECU file.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();

            CheckSeedAndKeyFile(this.parent as Ecu);
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            ProtocolCcp protocolCcp = sourceNode as ProtocolCcp;
            if (protocolCcp == null)
            {
                base.EditPaste(sourceNode, insertIndex);
                return;
            }

            // Copies every CCP setting from the source, and each setter fires its own node change;
            // any failure is traced instead of thrown, so the base paste still runs.
            try
            {
                Version = protocolCcp.Version;
                ByteOrder = protocolCcp.ByteOrder;
                BytesOnly = protocolCcp.BytesOnly;
                CRO = protocolCcp.CRO;
                DTO = protocolCcp.DTO;
                OptionalCmdList = protocolCcp.OptionalCmdList;
                // SeedAndKeyFilename is set before UseSeedAndKey, so if the flag changes, the file
                // check in its setter already sees the pasted file name.
                SeedAndKeyFilename = protocolCcp.SeedAndKeyFilename;
                StationID = protocolCcp.StationID;
                UseEpk = protocolCcp.UseEpk;
                UseOptionalCmds = protocolCcp.UseOptionalCmds;
                UseSeedAndKey = protocolCcp.UseSeedAndKey;
                ResumeOn = protocolCcp.ResumeOn;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION",
                                              "Paste-ProtocolCcp {0}: {1}", Name, e.ToString());
            }

            base.EditPaste(sourceNode, insertIndex);
        }

        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            // Base differences are collected first; only ResumeOn, UseEpk and UseSeedAndKey are
            // compared here, each reported as a ParameterChange with both values as boolean
            // strings.
            base.CompareNode(compareNode, differenceList);
            ProtocolCcp protocol = compareNode as ProtocolCcp;
            if (protocol == null)
            {
                return;
            }

            if (ResumeOn != protocol.ResumeOn)
            {
                NodeDifference difference = new NodeDifference();
                difference.ObjectId = Name;
                difference.DifferenceName = Properties.Resources.RESUME_ON;
                difference.Difference = DifferenceType.ParameterChange;
                difference.OriginalValue = ConvertTool.ConvertBooleanToString(ResumeOn);
                difference.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.ResumeOn);
                differenceList.Add(difference);
            }

            if (UseEpk != protocol.UseEpk)
            {
                NodeDifference difference = new NodeDifference();
                difference.ObjectId = Name;
                difference.DifferenceName = Properties.Resources.USE_EPK;
                difference.Difference = DifferenceType.ParameterChange;
                difference.OriginalValue = ConvertTool.ConvertBooleanToString(UseEpk);
                difference.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseEpk);
                differenceList.Add(difference);
            }

            if (UseSeedAndKey != protocol.UseSeedAndKey)
            {
                NodeDifference difference = new NodeDifference();
                difference.ObjectId = Name;
                difference.DifferenceName = Properties.Resources.USE_SEED_AND_KEY;
                difference.Difference = DifferenceType.ParameterChange;
                difference.OriginalValue = ConvertTool.ConvertBooleanToString(UseSeedAndKey);
                difference.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseSeedAndKey);
                differenceList.Add(difference);
            }
        }

        public override bool HasDialogTab(int tabIndex)
        {
            // Tab 10 is offered for every CCP protocol; all other tabs are decided by the base
            // class.
            if (tabIndex == 10)
            {
                return true;
            }

            return base.HasDialogTab(tabIndex);
        }

		/// <summary>
		/// Fills in flags that are missing after an import, deriving them from the ECU and the
		/// stored settings, and keeps any value already present. ecu is dereferenced when the EPK
		/// flag is missing, so it must not be null in that case.
		/// </summary>
		public override void InitNonImportMembers(Ecu ecu)
		{
		    if (!HasValue(PARAMETER_USE_EPK))
		    {
		        // EPK use is enabled when the ECU has a nonzero EPK address; an address of 0 gives
		        // false.
		        SetOrAddValue(PARAMETER_USE_EPK, ecu.EpkAddress != 0);
		    }

		    if (!HasValue(PARAMETER_USE_OPTIONAL_CMDS))
		    {
                // Optional commands are enabled only when a non-empty command list is stored; the
                // getter yields an empty array when none is.
                SetOrAddValue(PARAMETER_USE_OPTIONAL_CMDS, OptionalCmdList != null && OptionalCmdList.Length > 0);
		    }

		    if (!HasValue(PARAMETER_USE_SEED_AND_KEY))
		    {
                // Seed-and-key is enabled only when a file name is stored; the empty default gives
                // false.
                SetOrAddValue(PARAMETER_USE_SEED_AND_KEY, !String.IsNullOrEmpty(SeedAndKeyFilename));
		    }

		    CheckSeedAndKeyFile(ecu);
		}

		public override void CheckConfiguration()
		{
            CheckSeedAndKeyFile(this.parent as Ecu);

			base.CheckConfiguration();
		}

		private void CheckSeedAndKeyFile(Ecu ecu)
		{
			// The previous warning is removed first, so switching seed-and-key off or finding the
			// file clears it.
			RemoveStatusInternal(seedAndKeyWarning);
			if (!UseSeedAndKey)
			{
				return;
			}

			string fileName;

			// A logger system searches for the compiled file: "key.dll" becomes "key.dlm". Other
			// systems use the stored name unchanged.
			MalSystem malSystem = MalSystem as MalSystemLogger;
			if (malSystem != null)
			{
				fileName = Path.ChangeExtension(SeedAndKeyFilename, ".dlm");
			}
			else
			{
				fileName = SeedAndKeyFilename;
			}

			// First location is the SeedAndKey folder under the user's Custom data directory,
			// appended to that directory string without adding a separator.
			string fullPath = ApplicationSettings.GetUserDataDirectory("Custom") + "SeedAndKey" +
			                  Path.DirectorySeparatorChar + fileName;

			// Found in the custom folder, so the warning stays cleared.
			if (File.Exists(fullPath))
			{
				return;
			}

			// not found check next to ECU file
			string path = string.Empty;
		    // Second location is the ECU's source folder, with a trailing separator added if
		    // missing. Without an ECU, only the first location is tried and the folder in the
		    // message stays empty.
		    if (ecu != null)
		    {
		        path = ecu.SourcePath;
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    path += Path.DirectorySeparatorChar;
                }

		        fullPath = path + fileName;

		        if (File.Exists(fullPath))
		        {
		            return;
		        }
		    }
		    
			// The warning names the file and both folders that were searched.
			string message = string.Format(Properties.Resources.SEED_AND_KEY_FILE_NOT_EXISTING, fileName, path,
				ApplicationSettings.GetUserDataDirectory("Custom") + "SeedAndKey");

			AddStatusWarningInternal(seedAndKeyWarning, message);
		}

		/// <summary>
		/// ResumeOn goes through its property setter, so template validation, notification and a
		/// node change apply, and a failed cast is only traced. The three Use flags are written
		/// directly, with no change event and no seed-and-key file check.
		/// </summary>
		protected override void SetFromDefault(MalNode defaultNode)
		{
			if (defaultNode.HasValue(PARAMETER_RESUME_ON))
			{
				try
				{
					ResumeOn = (bool)defaultNode.GetValue(PARAMETER_RESUME_ON);
				}
				catch (Exception e)
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION",
												  "SetFromDefault::ResumeOn {0}: {1}", Name, e.ToString());
				}
			}
			if (defaultNode.HasValue(PARAMETER_USE_EPK))
			{
				SetOrAddValue(PARAMETER_USE_EPK, defaultNode.GetValue(PARAMETER_USE_EPK));
			}
			if (defaultNode.HasValue(PARAMETER_USE_SEED_AND_KEY))
			{
				SetOrAddValue(PARAMETER_USE_SEED_AND_KEY, defaultNode.GetValue(PARAMETER_USE_SEED_AND_KEY));
			}
			if (defaultNode.HasValue(PARAMETER_USE_OPTIONAL_CMDS))
			{
				SetOrAddValue(PARAMETER_USE_OPTIONAL_CMDS, defaultNode.GetValue(PARAMETER_USE_OPTIONAL_CMDS));
			}
		}

        public override bool IsSignalEcuIncluded(SignalEcu newSignalEcu)
        {
            // The argument must be a SignalCcp, otherwise the cast throws; every listed SignalEcu
            // is also cast to SignalCcp by the loop.
            SignalCcp newCcpSignal = (SignalCcp)newSignalEcu;

			IParamObjectList signalEcuList = GetChildListWithType(typeof(SignalEcu), true);
			foreach (SignalCcp signal in signalEcuList)
			{
			    // A signal counts as included only when both key and array index match, so the
			    // same key at another array index is treated as new.
			    if (newSignalEcu.SignalKey == signal.SignalKey && newCcpSignal.ArrayIndex == signal.ArrayIndex)
			    {
			        return true;
			    }
			}

			return false;
		}

        public override void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
        {
            // CRO and DTO are always reported, and DAQ lists add their CAN IDs except STIM lists.
            // Example: CRO 0x600, DTO 0x601, a DAQ list on 0x700 and a STIM list on 0x710 yield
            // 0x600, 0x601 and 0x700.
            canIdsForCheck.Add(new ProtocolRessource(CRO, ProtocolTypes.CCP));
            canIdsForCheck.Add(new ProtocolRessource(DTO, ProtocolTypes.CCP));

            IParamObjectList daqListsCcp = DaqLists;
            foreach (DaqListCcp daqListCcp in daqListsCcp)
            {
                if (daqListCcp.DaqType == DaqType.STIM)
                {
                    continue;
                }
                canIdsForCheck.Add(new ProtocolRessource(daqListCcp.CanId, ProtocolTypes.CCP));
            }
        }
        #endregion

        #region PublicInterface

        /// <summary>
        /// Packs major and minor into one ushort, with the major in the high byte. The setter skips
        /// storing and the change event when the value is unchanged.
        /// </summary>
        public ushort Version
        {
			get { return (ushort)GetValue(PARAMETER_VERSION, defaultVersion); }
			set
			{
				if (value == Version)
				{
					return;
				}
				SetOrAddRecordableValue(PARAMETER_VERSION, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Stored as an int under the same key as ByteOrderUi, so both properties read and write
		/// one value; INTEL when absent.
		/// </summary>
		public ByteOrder ByteOrder
		{
			get { return (ByteOrder)GetValue(PARAMETER_BYTE_ORDER, ByteOrder.INTEL); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Like ByteOrder, CRO, DTO, OptionalCmdList, StationID and SeedAndKeyFilename, this setter
		/// fires a node change on every assignment, even when the value is unchanged.
		/// </summary>
		public bool BytesOnly
		{
			get { return (bool)GetValue(PARAMETER_BYTES_ONLY, false); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_BYTES_ONLY, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Raw CAN identifier with no range check here; CroUi validates the value before assigning
		/// it.
		/// </summary>
		public uint CRO
		{
			get { return (uint)GetValue(PARAMETER_CRO, defaultCRO); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_CRO, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		public uint DTO
		{
            get { return (uint)GetValue(PARAMETER_DTO, defaultDTO); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_DTO, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

	    /// <summary>
	    /// The DaqListCcp children of this node, whose CAN IDs GetCanIdsForConflictCheck reports.
	    /// </summary>
	    public IParamObjectList DaqLists
	    {
            get { return GetChildListWithType(typeof(DaqListCcp), false); }
	    }

		/// <summary>
		/// Returns a new empty array when no list is stored, so a missing value never reaches
		/// callers as null.
		/// </summary>
		public byte[] OptionalCmdList
		{
			get
			{
				if (HasValue(PARAMETER_OPTIONAL_CMD_LIST))
				{
					return (byte[])GetValue(PARAMETER_OPTIONAL_CMD_LIST);
				}
				return new byte[0];
			}
			set
			{
				SetOrAddRecordableValue(PARAMETER_OPTIONAL_CMD_LIST, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
		public bool ResumeOn
		{
			get { return (bool)GetValue(PARAMETER_RESUME_ON, false); }
			set
			{
                // With a template that defines ResumeOn, the value is validated before it is
                // stored and the template is notified afterwards; without one, the value is stored
                // directly. A node change fires in every case.
                if (malTemplate != null)
                {
                    MalProperty property;
                    if ((property = malTemplate.FindProperty("ResumeOn")) != null)
                    {
                        property.Validate(this, value);
                        SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                        property.Notify(this, value);
                    }
                    else
                    {
                        SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                    }
                }
                else {
                    SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                }
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Setting the file name here does not re-run the file check; the SeedAndKey setter does.
		/// </summary>
		public string SeedAndKeyFilename
		{
            get { return (string)GetValue(PARAMETER_SEED_AND_KAY_FILENAME, String.Empty); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_SEED_AND_KAY_FILENAME, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}
		

		public uint StationID
		{
            get { return (uint)GetValue(PARAMETER_STATION_ID, defaultStationID); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_STATION_ID, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        /// <summary>
        /// The three Use flags skip storing and the change event when the value is unchanged.
        /// </summary>
        [MalPropertyPublicBoolean(MalPropertyTarget.External)]
		public bool UseEpk
		{
			get { return (bool)GetValue(PARAMETER_USE_EPK, false); }
			set
			{
				if (value == UseEpk)
				{
					return;
				}

				SetOrAddRecordableValue(PARAMETER_USE_EPK, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        [MalPropertyPublicBoolean(MalPropertyTarget.External)]
		public bool UseOptionalCmds
		{
			get { return (bool)GetValue(PARAMETER_USE_OPTIONAL_CMDS, false); }
			set
			{
				if (value == UseOptionalCmds)
				{
					return;
				}
				SetOrAddRecordableValue(PARAMETER_USE_OPTIONAL_CMDS, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        [MalPropertyPublicBoolean(MalPropertyTarget.External)]
		public bool UseSeedAndKey
		{
			get { return (bool)GetValue(PARAMETER_USE_SEED_AND_KEY, false); }
			set
			{
				if (value == UseSeedAndKey)
				{
					return;
				}

				SetOrAddRecordableValue(PARAMETER_USE_SEED_AND_KEY, value);
                // Only UseSeedAndKey re-runs the file check. It does so before the change event,
                // so the warning is already current when listeners react.
                CheckSeedAndKeyFile(this.parent as Ecu);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}
		/// <summary>
		/// Steps run in a fixed order: import mode starts, the parent is set and the list is
		/// initialized before it becomes a child, and Created fires last. The argument must be a
		/// DaqList, otherwise the casts throw.
		/// </summary>
		public void AddDaqList(ICcpDaqList daqList)
		{
            ((DaqList)daqList).BeginImport();
            daqList.Parent = this;
            ((DaqList)daqList).InitAfterCreation();
            AddChild(daqList);
            ((DaqList)daqList).FireNodeChange(ConfigurationActions.Created);
		}

        /// <summary>
        /// PrepareRemove runs while the list is still a child, and only then is the list detached.
        /// </summary>
        public void RemoveDaqList(ICcpDaqList daqList)
        {
            ((DaqList)daqList).PrepareRemove();
            RemoveChild(daqList);
        }

        public IParamObjectList CalibrationPages
        {
            get { return GetChildListWithType(typeof(CalibrationCcp), false); }
        }

        /// <summary>
        /// Same sequence as AddDaqList but without BeginImport; the page must be a CalibrationCcp,
        /// otherwise the casts throw.
        /// </summary>
        public void AddCalibrationPage(ICcpCalibrationPage page)
        {
            page.Parent = this;
            ((CalibrationCcp)page).InitAfterCreation();
            AddChild(page);
            ((CalibrationCcp) page).FireNodeChange(ConfigurationActions.Created);           
        }

        public void RemoveCalibrationPage(ICcpCalibrationPage page)
        {
            ((CalibrationCcp) page).PrepareRemove();
            RemoveChild(page);
        }

        /// <summary>
        /// Builds a new list on each call from the child list, keeping only DaqListCcp nodes.
        /// </summary>
        public List<IMalDaqListCcp> DaqListCcpList
        {
            get
            {
                List<IMalDaqListCcp> result = new List<IMalDaqListCcp>();
                foreach (AcquisitionNode node in childList)
                {
                    if (node is DaqListCcp)
                    {
                        result.Add(node as DaqListCcp);
                    }
                }
                return result;
            }
	    }

	    /// <summary>
	    /// Adds the seed-and-key file to the export list when the flag is set and the node sits
	    /// under an Ecu. Only the ECU source folder is searched here, and files that do not exist
	    /// are skipped.
	    /// </summary>
	    public override void GetExternalFiles(List<ExternalFile> fileNameList)
	    {
	        base.GetExternalFiles(fileNameList);

	        // basic seedandkey file
	        if (!UseSeedAndKey)
	        {
	            return;
	        }

	        Ecu ecu = GetAncestorWithType(typeof(Ecu)) as Ecu;
	        if (ecu == null)
	        {
	            return;
	        }

            string path = ecu.SourcePath;
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

	        // Example: ECU folder "ecus" and file "key.dll" give "ecus" + separator + "key.dll",
	        // exported to Custom/SeedAndKey.
	        path += SeedAndKeyFilename;
	        if (File.Exists(path))
	        {
                string destinationsPath = "Custom" + Path.DirectorySeparatorChar + "SeedAndKey";

                fileNameList.Add(new ExternalFile(path, destinationsPath));
	        }

	        // for logger the logger compiled file (.dlm)
	        MalSystemLogger malSystem = MalSystem as MalSystemLogger;
	        if (malSystem == null)
	        {
	            return;
	        }

	        // This .dlm path is the file path in the ECU folder above with the extension
	        // changed.
	        path = Path.ChangeExtension(path, ".dlm");
	        if (File.Exists(path))
	        {
	            string destinationsPath = "Custom" + Path.DirectorySeparatorChar + "SeedAndKey";

	            fileNameList.Add(new ExternalFile(path, destinationsPath));
	        }
	    }

	    #endregion

        #region Scripting

        /// <summary>
        /// BaudRate is always editable. Any other name is looked up by exact, case-sensitive match
        /// in the property set and is editable only when the property is not hidden and is setable;
        /// unknown names give false.
        /// </summary>
        public bool IsPropertyEditable(string propName)
        {
            switch (propName)
            {
                case "BaudRate" : return true;
            } 

            IpeMotionNodePropertySet properties = GetPropertySet();
            foreach (IpeMotionNodePropertyGroup group in properties.GroupList)
            {
                foreach (IpeMotionNodeProperty property in group.NodeList)
                {
                    if (property.Name.Equals(propName))
                    {
                        return !property.Hidden && property.Setable;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Built once from a copy of the base map plus this node's entries, each mapping a stored
        /// key to its property name; CRO and DTO map to themselves. Dictionary.Add throws if the
        /// base map already holds one of these keys.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commandListInited)
                {
                    return commands;
                }
                commands = new Dictionary<string, string>(base.KnownProperties);
                commands.Add(PARAMETER_VERSION, "Version");
                commands.Add(PARAMETER_BYTE_ORDER, "ByteOrder");
                commands.Add(PARAMETER_BYTES_ONLY, "BytesOnly");
                commands.Add(PARAMETER_CRO, PARAMETER_CRO);
                commands.Add(PARAMETER_DTO, PARAMETER_DTO);
                commands.Add(PARAMETER_OPTIONAL_CMD_LIST, "OptionalCmdList");
                commands.Add(PARAMETER_RESUME_ON, "ResumeOn");
                commands.Add(PARAMETER_SEED_AND_KAY_FILENAME, "SeedAndKeyFilename");
                commands.Add(PARAMETER_STATION_ID, "StationId");
                commands.Add(PARAMETER_USE_EPK, "UseEpk");
                commands.Add(PARAMETER_USE_OPTIONAL_CMDS, "UseOptionalCmds");
                commands.Add(PARAMETER_USE_SEED_AND_KEY, "UseSeedAndKey");

                commandListInited = true;
                return commands;
            }
        }

        /// <summary>
        /// Only Python produces a path, made of the parent's path plus ".ProtocolCCP". With no
        /// parent, an empty parent path or another language, the result is empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hierString = string.Empty;

            IParamObject parent = this.Parent;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case (ScriptLanguage.Python):
                    {
                        hierString = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (hierString.Length > 0)
                        {
                            hierString += ".ProtocolCCP";
                        }
                        break;
                    }
                }
            }
            return hierString;
        }

        /// <summary>
        /// Returns an empty string, so no VBScript is produced for commands on this node.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        public override string ProtocolTypeName
        {
            get
            {
                return "CCP";
            }
        }

        /// <summary>
        /// Built on the first call and cached for all instances; Init runs only after both groups
        /// have been added.
        /// </summary>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            if (propertySetProtocolCcp != null)
            {
                return propertySetProtocolCcp;
            }

            //*********************** General
            propertySetProtocolCcp = new IpeMotionNodePropertySet("ProtocolCcp");

            IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);
            group.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Properties.Resources.PROPERTY_PROTOCOL_TYPE, Properties.Resources.PROPERTY_PROTOCOL_TYPE));
            // Each entry pairs a property name with the property used for editing, e.g. Version is
            // edited through VersionUi and CRO through CroUi.
            group.AddNode(new IpeMotionNodePropertySetable("Version", "VersionUi", Properties.Resources.PROPERTY_VERSION, Properties.Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
            group.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Properties.Resources.PROPERTY_BYTE_ORDER, Properties.Resources.PROPERTY_DESCRIPTION_BYTE_ORDER));
            group.AddNode(new IpeMotionNodePropertySetable("BytesOnly", "BytesOnly", Properties.Resources.PROPERTY_BYTES_ONLY, Properties.Resources.PROPERTY_DESCRIPTION_BYTES_ONLY, ControlType.CheckBox));
            group.AddNode(new IpeMotionNodePropertySetable("StationID", "StationID", Properties.Resources.PROPERTY_STATION_ID, Properties.Resources.PROPERTY_DESCRIPTION_STATION_ID, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("SeedAndKey", "SeedAndKey", Properties.Resources.PROPERTY_SEED_AND_KEY, Properties.Resources.PROPERTY_DESCRIPTION_SEED_AND_KEY));

            propertySetProtocolCcp.AddGroup(group);

            group = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_ECU, Properties.Resources.GROUP_ECU);
            group.AddNode(new IpeMotionNodePropertySetable(PARAMETER_CRO, "CroUi", Properties.Resources.PROPERTY_CRO, Properties.Resources.PROPERTY_DESCRIPTION_CRO, ControlType.CanIdEdit));
            group.AddNode(new IpeMotionNodePropertySetable(PARAMETER_DTO, "DtoUi", Properties.Resources.PROPERTY_DTO, Properties.Resources.PROPERTY_DESCRIPTION_DTO, ControlType.CanIdEdit));
            group.AddNode(new IpeMotionNodePropertySetable("OptionalCommandList", "OptionalCmdListUi", Properties.Resources.PROPERTY_OPTIONAL_COMMAND_LIST, Properties.Resources.PROPERTY_DESCRIPTION_OPTIONAL_COMMAND_LIST));

            propertySetProtocolCcp.AddGroup(group);
            propertySetProtocolCcp.Init();

            return propertySetProtocolCcp;
        }
        #endregion

        #region MalProtocolCcp Ui

		/// <summary>
		/// Same stored int as ByteOrder, viewed as the UI enum.
		/// </summary>
		public ProtocolByteOrderUi ByteOrderUi
		{
			get { return (ProtocolByteOrderUi)GetValue(PARAMETER_BYTE_ORDER, ProtocolByteOrderUi.INTEL); }
			set
			{
				SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        /// <summary>
        /// Bit 31 marks an extended identifier, whose remaining bits must stay below 2^29
        /// (0x20000000); without it, the value must be below 0x800. Example: 0x80000100 passes,
        /// 0x900 throws. After storing, the enclosing bus connector, if there is one, re-runs its
        /// conflict check.
        /// </summary>
        public uint CroUi
		{
			get { return CRO; }
			set
			{
			    if ((value & 0x80000000) != 0)
			    {
			        if ((value & 0x7FFFFFFF) >= (1 << 29))
			        {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
			        }
			    }
			    else if (value >= 0x800)
			    {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
			    }

                // CanId is valid
				CRO = value;

                MalConnectorBus connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                if (connector != null)
                {
                    connector.CheckForConflicts();
                }
			}
		}

        /// <summary>
        /// Same validation and conflict check as CroUi, applied to DTO.
        /// </summary>
        public uint DtoUi
		{
			get { return DTO; }
			set
			{
                if ((value & 0x80000000) != 0)
                {
                    if ((value & 0x7FFFFFFF) >= (1 << 29))
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                else if (value >= 0x800)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                // CanId is valid
				DTO = value;

                MalConnectorBus connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                if (connector != null)
                {
                    connector.CheckForConflicts();
                }
			}
		}

		/// <summary>
		/// Converts between the stored byte array and its text form through MalDataType, in both
		/// directions.
		/// </summary>
		public string OptionalCmdListUi
		{
			get { return MalDataType.ByteArrayToString(OptionalCmdList); }
			set { OptionalCmdList = MalDataType.ByteArrayFromString(value); }
		}
		public string VersionUi
		{
			get
			{
				// Example: 0x0201 = 513 gives 513 / 256 = 2 and 513 % 256 = 1, so the text is
				// "2.1".
				return (Version / 256).ToString() + "." + (Version % 256).ToString();
			}
			// Accepts only version 2.0 or 2.1 written with a dot. The text after the dot is parsed
			// as a plain unsigned integer, so "2.01" also gives minor 1.
			set
			{
				double doubleValue;
				NumberFormatInfo numberFormat = new NumberFormatInfo{ NumberDecimalSeparator = "." };

				// AllowDecimalPoint rejects signs, spaces and thousands separators, and the dot is
				// fixed regardless of the current culture.
				if (!double.TryParse(value, NumberStyles.AllowDecimalPoint, numberFormat, out doubleValue))
				{
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
				}

				if (doubleValue < 2.0)
				{
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
				}

				// The major part is the truncated double, so 2.9 gives major 2, but its minor text
				// "9" then fails the minor check.
				uint majorVersion = (uint)doubleValue;
				uint minorVersion = 0;

                // only major version 2 allowed
                if (majorVersion != 2)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

				// Without a dot the minor version stays 0, so "2" stores 0x0200.
				int index = value.IndexOf(".");
				if (index >= 0)
				{
					string minor = value.Remove(0, index + 1);
					if (!uint.TryParse(minor, NumberStyles.None, null, out minorVersion))
					{
						throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
					}
					if (minorVersion > 1)
					{
						throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
					}
				}
				// Example: "2.1" stores 2 * 256 + 1 = 513 = 0x0201; the Version setter skips the
				// change event if that equals the current value.
				Version = (ushort)(majorVersion * 256 + minorVersion);
			}
		}

        /// <summary>
        /// Shows the stored file name with the platform's extension, so "key.dll" appears as
        /// "key.dlm" on a logger. The setter stores the text as given and re-runs the file check.
        /// </summary>
        [MalPropertyPublicString(MalPropertyTarget.External)]
		public string SeedAndKey
		{
			get { return Path.ChangeExtension(SeedAndKeyFilename, SeedAndKeyExtension); }
			set
			{
				SeedAndKeyFilename = value;
				CheckSeedAndKeyFile(this.parent as Ecu);
			}
		}

		/// <summary>
		/// A logger system uses the compiled .dlm file; every other system uses a .dll.
		/// </summary>
		public string SeedAndKeyExtension
		{
		    get
		    {
				MalSystem malSystem = MalSystem as MalSystemLogger;

				if (malSystem != null)
				{
					return ".dlm";
				}
		        // all system without logger platform specific functions
                return ".dll";
            }
		}
        #endregion

		/// <summary>
		/// These two values are stored without a node change, and absent values read as 0 and
		/// 100.0.
		/// </summary>
		public byte AddrExtensionType
		{
			get { return (byte)GetValue("addrExtensionType", (byte)0); }
			set { SetOrAddRecordableValue("addrExtensionType", value); }
		}

		public double MaxBusLoad
		{
			get { return (double)GetValue("maxBusLoad", 100.0); }
			set { SetOrAddRecordableValue("maxBusLoad", value); }
		}
    }
}
