using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Class to model a daq list
    /// </summary>
    public class DaqList : MalNode, IMalDaqList, IDaqList
    {
        #region attribute names of dictionary

        private const string PARAMETER_DAQ_TYPE = "daqType";

        #endregion

        #region status id

        private const int fillLevelWarning = 65536;

        #endregion

        #region protected and internal members

        protected List<IImportedSignal> importedSignalList;

        #endregion

        #region constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DaqList()
        {
            // do nothing, just for message catalog
        }

        /// <summary>
        /// Constructor with given parameters (used at cloning)
        /// </summary>
        /// <param name="idServer"></param>
        public DaqList(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion

        #region MalNode overrides

        public override GroupType GetGroup()
        {
            return GroupType.Undefined;
        }

        /// <summary>
        /// Returns the type of this node
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_DAQ_LIST; }
        }

        /// <summary>
        /// Can be used to initiate functions after the whole project has been loaded
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            UpdateFillLevelStatus();
        }

        protected override int GetMaxTemplateChildCount(MalTemplateChild templateChild)
        {
            // A daq type that is set lifts the template's limit on children to 0xFFFF; only while
            // the type is NotAssigned does the template's own MaxCount apply.
            return DaqType != DaqType.NotAssigned ? 0xFFFF : templateChild.MaxCount;
        }

        public override void HandleChildDeletion()
        {
            UpdateFillLevelStatus();
        }

        #endregion

        #region IMalDaqList members

        /// <summary>
        /// Notifies the DaqList that the import of the Signals begins
        /// </summary>
        public void BeginImport()
        {
            // Creating the list marks the import as running. UpdateFillLevelStatus returns early
            // while it is not null, and InsertSignal records each newly created signal in it.
            importedSignalList = new List<IImportedSignal>();
        }
        /// <summary>
        /// Notifies the DaqList that the import of the Signals has been finished
        /// </summary>
        /// <returns>True if signals have been deactivated</returns>
        public bool FinishImport()
        {
            // When nothing was imported, the list is cleared so that fill level updates resume,
            // and no signals are reported as deactivated.
            if (importedSignalList.Count < 1)
            {
                importedSignalList = null;
                return false;
            }

            // Static lists take imported signals as non-cyclic. Only the first entry's template is
            // checked, so the list is assumed to hold one kind of signal. The foreach cast to
            // Signal will throw if an entry is not a Signal.
            if (DaqType == DaqType.TimeSync)
            {
                Channel ch = importedSignalList[0] as Channel;
                if ((ch != null) && (ch.MalTemplate != null) && ch.MalTemplate.CanBeCyclicOrEventControlled())
                {
                    foreach (Signal s in importedSignalList)
                    {
                        s.Cyclic = false;
                    }
                }
            }

            // On overflow, when the settings forbid it, the signals that no longer fit are set
            // inactive and the method returns true so the caller can report this. A list that is
            // valid, or one allowed to overflow, keeps every signal active.
            if ((IsValid == false) && (Settings.AllowDaqListOverflow == false))
            {
                IList<ISignal> overflowList;
                DaqListFillLevelInfo.GetDtoList(this, out overflowList);
                if ((overflowList != null) && (overflowList.Count > 0))
                {
                    foreach (ISignal s in overflowList)
                    {
                        s.Active = false;
                    }
                    // Every return path resets the list to null, because a list that stays set
                    // would leave fill level updates blocked for good.
                    importedSignalList = null;
                    return true;
                }
            }
            importedSignalList = null;
            return false;
        }

        public bool UpdateFillLevelStatus()
        {
            if (importedSignalList != null)
            {
                // While an import is running, the status is not evaluated and the list counts as
                // fine; FinishImport decides at the end of the import.
                return true;
            }
            // The old warning is always removed first, so at most one fill level status entry
            // exists at any time.
            RemoveStatusInternal(fillLevelWarning);
            if (IsValid == false)
            {
                int availableBits, usedBits;
                DaqListFillLevelInfo.FillLevel(this, out availableBits, out usedBits);
                // A negative difference means the bytes needed exceed the bytes available. For
                // example, 8 available and 10 used gives an overflow of 2, which is reported in
                // the message.
                if (availableBits - usedBits < 0)
                {
                    AddStatusErrorInternal(fillLevelWarning, string.Format(Resources.DAQ_LIST_OVERFLOW, FillLevel, usedBits - availableBits));
                }
                else
                {
                    int[] freeCounts = DaqListFillLevelInfo.FillLevelInfo(this).FreeSignals;
                    // Negative free counts mean signals that must go. The largest deficit is
                    // reported; for example, counts {2, -3, -1} give 3.
                    int maxDtoDiff = 0;
                    for (int i = 0; i < freeCounts.Length; i++)
                    {
                        if (maxDtoDiff < -freeCounts[i])
                        {
                            maxDtoDiff = -freeCounts[i];
                        }
                    }
                    this.AddStatusErrorInternal(fillLevelWarning, string.Format(Resources.DAQ_LIST_SIGNALS_TO_BE_DEACTIVATED, maxDtoDiff));
                }
                return false;
            }
            // A valid list returns IsDynamic, which is false in this base class.
            return this.IsDynamic;
        }

        /// <summary>
        /// Is some fill level evaluation seen as an error (true -> everything ok)
        /// </summary>
        public bool FillLevelStatus
        {
            get { return this.IsValid; }
        }

        public virtual bool IsDynamic { get { return false; } set { } }

        /// <summary>
        /// Gets or sets the daq type of the list
        /// </summary>
        public DaqType DaqType
        {
            get { return (DaqType)GetValue(PARAMETER_DAQ_TYPE, DaqType.NotAssigned); }
            set
            {
                // The value is written, and the change fired, only when it differs, so setting the
                // same daq type does not trigger an RT init.
                if (value != DaqType)
                {
                    SetOrAddValue(PARAMETER_DAQ_TYPE, (int)value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        /// <summary>
        /// Get or set the sample period of this daq list (inverse value of sample rate)
        /// </summary>
        public UInt32 SamplePeriod
        {
            get
            {
                // With no stored rate, 1000 is returned as the default period, in the same unit
                // the getter uses.
                if (!HasValue(PARAMETER_SAMPLE_RATE))
                {
                    return 1000;
                }
                // The period is 1000 divided by the rate, rounded by Convert.ToUInt32. For
                // example, a rate of 3 gives 333.33, which becomes 333. A rate of zero gives
                // infinity, and the conversion throws.
                double sampleInverse = 1000d / SampleRateValue;
                return Convert.ToUInt32(sampleInverse);
            }
            set
            {
                // A period of 0 stores an infinite rate.
                SampleRateValue = 1000d / value;
            }
        }

        public double SampleInterval
        {
            get
            {
                if (!HasValue(PARAMETER_SAMPLE_RATE))
                {
                    return 1000;
                }
                return 1000d / SampleRateValue;
            }
            set
            {
                // Unlike SamplePeriod, this keeps the fraction. An interval of 4 stores a rate of
                // 250.
                SampleRateValue = 1000 / value;
            }
        }

        public virtual bool IsValid
        {
            get
            {
                return true; 
            }
        }

        /// <summary>
        /// Set sample period of this daq list and all it's parent nodes
        /// until we find one, owning the sample period.
        /// </summary>
        /// <param name="period">Sample period to set</param>
        public void SetSamplePeriod(double period)
        {
            double sampleRate = 1000d / period;
            MalNode malSampleRateRelativeOwner = this;
            // The loop walks up the parents to the first MalNode that owns its own sample rate. If
            // a parent is missing or is not a MalNode, nothing is set.
            while ((malSampleRateRelativeOwner != null) && (!malSampleRateRelativeOwner.HasOwnSampleRate()))
            {
                if ((malSampleRateRelativeOwner.Parent == null) || (!(malSampleRateRelativeOwner.Parent is MalNode)))
                {
                    malSampleRateRelativeOwner = null;
                    break;
                }
                malSampleRateRelativeOwner = (MalNode)malSampleRateRelativeOwner.Parent;
            }
            if (malSampleRateRelativeOwner == null)
            {
                return;
            }
            if (malSampleRateRelativeOwner.MalTemplate != null)
            {
                MalPropertyDouble sampleRateProperty = (MalPropertyDouble)malSampleRateRelativeOwner.MalTemplate.FindProperty("SampleRate");
                if (sampleRateProperty != null)
                {
                    double bestMatchRate = double.MaxValue;
                    double maxMatchRate = 0d;
                    if (sampleRateProperty.ValueList != null)
                    {
                        // The small offset lets a listed rate that differs only by rounding from
                        // the request still count as "at or above" it.
                        sampleRate -= 1e-6;
                        foreach (MalValue item in sampleRateProperty.ValueList)
                        {
                            double rate = (double)item.Value;
                            // The smallest allowed rate at or above the request is chosen. For
                            // example, with values {10, 100, 1000} and a request of 50, the result
                            // is 100.
                            if (rate >= sampleRate && rate < bestMatchRate)
                            {
                                bestMatchRate = rate;
                            }
                            maxMatchRate = Math.Max(rate, maxMatchRate);
                        }
                    }
                    else
                    {
                        if (sampleRateProperty.MaxValue >= sampleRate)
                        {
                            // For a continuous range, the request is raised to MinValue if it is
                            // below it. Above MaxValue there is no match, and the code falls back
                            // to the maximum.
                            bestMatchRate = Math.Max(sampleRateProperty.MinValue, sampleRate);
                        }
                        maxMatchRate = Math.Max(sampleRateProperty.MaxValue, maxMatchRate);
                    }
                    if (bestMatchRate < double.MaxValue)
                    {
                        malSampleRateRelativeOwner.SetSampleRate(bestMatchRate, false);
                    }
                    else if (maxMatchRate > 0)
                    {
                        malSampleRateRelativeOwner.SetSampleRate(maxMatchRate, false);
                    }
                    return;
                }
            }
            // Without a template or SampleRate property, the rate is applied as requested.
            malSampleRateRelativeOwner.SetSampleRate(sampleRate, false);
        }

        #endregion

        #region IMalDaqListImporter members

        /// <summary>
        /// Gets the maximum channels per DaqList defined by ATL. May return NOTVAL
        /// </summary>
        public virtual int MaxPollingChannelCount
        {
            get { return defaultStatusId; }
        }

        public virtual bool CanCombineSignals
        {
            get { return false; }
        }

        public virtual bool ConsiderBitMask
        {
            get { return false; }
        }

        public virtual bool CanSplitSignals
        {
            get { return false; }
        }

        public virtual int GetMaxPolllingChannelCount()
        {
            return defaultStatusId;
        }

        #endregion

        #region scripting

        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The cache is static and shared across instances, and it is filled once from the
                // base entries plus daqType. The check-then-set is not synchronized.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_DAQ_TYPE, "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Returns the absolute path of this node in the name tree starting at the project node starting with "IPEmotionProject"
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string path = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                // The index counts only the DaqList siblings in front of this node, so other kinds
                // of children do not shift the Item() index.
                int nodeIndex = ((ITraversable)parent).GetChildIndex(this);
                int daqListIndex = 0;
                for (int i = 0; i < nodeIndex; i++)
                {
                    DaqList list = parent.GetChildAt(i) as DaqList;
                    if (list != null)
                    {
                        daqListIndex++;
                    }
                }
                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        {
                            path = ((IMacroRecording)parent).HierarchieToScriptCode();
                            // An empty parent path gives an empty result. Languages other than
                            // VBScript also return an empty string.
                            if (path.Length > 0)
                            {
                                object p = path;
                                path = p + ".DaqLists.Item(" + daqListIndex + ")";
                            }
                        }
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// indicates if the node should be shown in the setup tree (index > 0) and sorts it (0 -> invisble)
        /// </summary>
        /// <returns>visibiliy indicator and position in the setup tree</returns>
        public override int ShownInSetupTree()
        {
            return 10;
        }

        /// <summary>
        /// Indicates that the given member is a read only member of this object.
        /// If so it can be shown in XML and information output but not in editable member list or dialogs
        /// </summary>
        /// <param name="fieldName">Member name</param>
        /// <returns>True if member is read only, false of member is normal</returns>
        public override bool IsReadOnlyMember(string fieldName)
        {
            switch (fieldName)
            {
                case "SampleRate":
                case "SampleRateString":
                    // The sample rate fields are read only for AngularSync lists.
                    return (DaqType == DaqType.AngularSync);
                default:
                    return base.IsReadOnlyMember(fieldName);
            }
        }

        #endregion
        #region Load signals dialog interface

        public virtual string FillLevel
        {
            get
            {
                return DaqListFillLevelInfo.FillLevelInfo(this).FillLevel;
            }
        }

        public string Free64BitSignalCount
        {
            get
            {
                // Free signal counts are not computed under XCP on Ethernet; a fixed text is shown
                // instead.
                if (Parent is MalServiceXcpOnEthernet)
                {
                    return Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
                }
                return DaqListFillLevelInfo.FillLevelInfo(this).Free64BitSignalCount;
            }
        }

        public string Free32BitSignalCount
        {
            get
            {
                if (Parent is MalServiceXcpOnEthernet)
                {
                    return Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
                }
                return DaqListFillLevelInfo.FillLevelInfo(this).Free32BitSignalCount;
            }
        }

        public string Free16BitSignalCount
        {
            get
            {
                if (Parent is MalServiceXcpOnEthernet)
                {
                    return Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
                }
                return DaqListFillLevelInfo.FillLevelInfo(this).Free16BitSignalCount;
            }
        }

        public string Free8BitSignalCount
        {
            get
            {
                if (Parent is MalServiceXcpOnEthernet)
                {
                    return Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
                }
                return DaqListFillLevelInfo.FillLevelInfo(this).Free8BitSignalCount;
            }
        }
        #endregion

        public string ListKey
        {
            get { return (string)GetValue("listKey", string.Empty); }
            set { SetOrAddValue("listKey", value); }
        }
    }
}
