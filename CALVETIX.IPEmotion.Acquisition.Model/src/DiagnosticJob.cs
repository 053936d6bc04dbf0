/*
 * A diagnostic job node that keeps its settings (ident, request rate, type, mode, key and a
 * trouble-code DOP list) as named values through GetValue/SetOrAddValue, and keeps job parameters
 * and positive/negative responses as child nodes. Each job-setting setter first compares the new
 * value with the stored one, so a write only stores data and raises a ConfiguredRtInit change when
 * the value actually differs. The property-sheet description and the script command table are each
 * built once, on first use, into static fields shared by every DiagnosticJob. Parameters pass
 * through AddParameter/RemoveParameter, which run their setup and teardown around attaching and
 * detaching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJob : MalNode, IDiagnosticJob, IMalDiagnosticJob
    {
        /// <summary>
        /// Keys in the node's value store; all but the DOP-list key are also registered as script
        /// commands in KnownProperties.
        /// </summary>
        private const string PARAMETER_JOB_IDENT = "jobIdent";
        private const string PARAMETER_JOB_REQUEST_RATE = "jobRequestRate";
        private const string PARAMETER_JOB_TYPE = "jobType";
        private const string PARAMETER_JOB_MODE = "jobMode";
        private const string PARAMETER_DIAGNOSTIC_TROUBLE_CODE_DOP_LIST = "diagnosticTroubleCodeDopList";

        // Default values
        private const UInt16 defaultJobIdent = 0;
        /// <summary>
        /// Fallbacks for GetValue when nothing is stored; their types match the getters' casts,
        /// because unboxing needs the exact boxed type.
        /// </summary>
        private const Int16 defaultJobType = 0;

        #region Property-Implementation

        /// <summary>
        /// Shared by all DiagnosticJob instances and built on the first GetPropertySet call, then
        /// reused.
        /// </summary>
        private static IpeMotionNodePropertySet jobSequencePropertySet;

        public override IpeMotionNodePropertySet GetPropertySet()
        {
            if (jobSequencePropertySet == null)
            {
                jobSequencePropertySet = new IpeMotionNodePropertySet("DiagnosticJob");
                // One group under the diagnostics heading holding four properties; each entry's
                // second string equals the name of a property below (Mode, not JobMode), so keep
                // them in step when renaming.
                IpeMotionNodePropertyGroup parameters = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_DIAGNOSTICS, Properties.Resources.GROUP_DIAGNOSTICS);
                parameters.AddNode(new IpeMotionNodePropertySetable("JobType",
                                        "JobType",
                                        Properties.Resources.PROPERTY_JOB_TYPE,
                                        Properties.Resources.PROPERTY_DESCRIPTION_JOB_TYPE));

                parameters.AddNode(new IpeMotionNodePropertySetable("JobMode",
                                        "Mode",
                                        Properties.Resources.PROPERTY_JOB_MODE,
                                        Properties.Resources.PROPERTY_DESCRIPTION_JOB_MODE));

                parameters.AddNode(new IpeMotionNodePropertySetable("JobIdentifier",
                                        "JobIdent",
                                        Properties.Resources.PROPERTY_JOB_IDENT,
                                        Properties.Resources.PROPERTY_DESCRIPTION_JOB_IDENT));

                parameters.AddNode(new IpeMotionNodePropertySetable("JobRequestRate",
                                        "JobRequestRate",
                                        Properties.Resources.PROPERTY_JOB_REQUEST_RATE,
                                        Properties.Resources.PROPERTY_DESCRIPTION_JOB_REQUEST_RATE));

                jobSequencePropertySet.AddGroup(parameters);
                // Init runs only after the group has been added, so it sees the complete set.
                jobSequencePropertySet.Init();
            }
            return jobSequencePropertySet;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DiagnosticJob()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="idServer">ID-Server</param>
        public DiagnosticJob(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Identifies the Type of the node, important for cloning etc.
        /// </summary>
        public override GroupType GetGroup()
        {
            return GroupType.MalNode;
        }

        /// <summary>
        /// Clone final template method for complex inheritance structures. Sets reference to parent directly.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base part of the source is pasted first; only the four job settings are copied
            // here, while JobKey and the trouble-code list are not.
            base.EditPaste(sourceNode, insertIndex);
            DiagnosticJob sourceJob = sourceNode as DiagnosticJob;
            // error checking
            if (sourceJob == null)
            {
                // A source that is not a DiagnosticJob gets only the base paste.
                return;
            }
            // Each assignment goes through its setter, so unchanged values raise nothing; an
            // exception stops the remaining copies and is only traced.
            try
            {   // copy the job
                this.JobIdent = sourceJob.JobIdent;
                this.JobRequestRate = sourceJob.JobRequestRate;
                this.JobType = sourceJob.JobType;
                this.Mode = sourceJob.Mode;
            }
            catch (Exception e)
            {
                // The trace names this node, not the source.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "CONFIGURATION", "Paste-Job {0}: {1}", Name, e.ToString());
            }
        }
        #endregion

        #region DiagnosticJobParameter

        /// <summary>
        /// Add new job parameter to Job object
        /// </summary>
        public void AddParameter(IDiagnosticJobParameter parameter)
        {
            // Order matters: the parent is assigned, the parameter is initialised, it is attached
            // as a child, and only then is it announced as Created. The casts require a
            // DiagnosticJobParameter; any other implementation throws InvalidCastException.
            parameter.Parent = this;
            ((DiagnosticJobParameter)parameter).InitAfterCreation();
            AddChild(parameter);
            ((DiagnosticJobParameter)parameter).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Returns list of job parameters
        /// </summary>
        public IGenericParamObjectCollection<IDiagnosticJobParameter> ParameterList
        {
            get
            {
                // A new collection is filled on every read, so parameters are added or removed
                // through AddParameter/RemoveParameter.
                DiagnosticJobParameterCollection jobParameters = new DiagnosticJobParameterCollection();
                IParamObjectList jobParameterList = GetChildListWithType(typeof(DiagnosticJobParameter), true);
                foreach (DiagnosticJobParameter jobParameter in jobParameterList)
                {
                    jobParameters.Add(jobParameter);
                }
                return jobParameters;
            }
            // Assigning the list is not supported and always throws.
            set { throw new NotAvailableException(this, "ParameterList", value); }
        }


        /// <summary>
        /// Remove job parameter from Job object
        /// </summary>
        public void RemoveParameter(IDiagnosticJobParameter parameter)
        {
            ((DiagnosticJobParameter)parameter).PrepareRemove();
            // PrepareRemove runs while the parameter is still a child, before it is detached.
            RemoveChild(parameter);
        }

        #endregion

        #region Interface IDiagnosticJob

        /// <summary>
        /// GetByteStream and InsOrder are not supported for this node and always throw.
        /// </summary>
        public byte[] GetByteStream()
        {
            throw new NotAvailableException(this, "GetByteStream");
        }

        public int InsOrder { get { throw new NotAvailableException(this, "InsOrder"); } }


        public UInt16 JobIdent
        {
            get
            {
                // With no stored value this reads 0.
                return (UInt16)GetValue(PARAMETER_JOB_IDENT, defaultJobIdent);
            }
            set
            {
                // Setting JobIdent to 5 when it already reads 5 returns here without writing or
                // notifying.
                if (value == JobIdent)
                {
                    return;
                }
                SetOrAddValue(PARAMETER_JOB_IDENT, value);
                // Changing the ident marks the configuration as needing a runtime
                // re-initialisation.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }


        public UInt32 JobRequestRate
        {
            get
            {
                // The fallback is cast to UInt32 so the unboxing cast succeeds when nothing is
                // stored.
                return (UInt32)GetValue(PARAMETER_JOB_REQUEST_RATE, (UInt32)0);
            }
            set
            {
                if (value == JobRequestRate)
                {
                    return;
                }
                SetOrAddValue(PARAMETER_JOB_REQUEST_RATE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }


        public Int16 JobType
        {
            get
            {
                // Unset reads as 0 via defaultJobType.
                return (Int16)GetValue(PARAMETER_JOB_TYPE, defaultJobType);
            }
            set
            {
                if (value == JobType)
                {
                    return;
                }
                SetOrAddValue(PARAMETER_JOB_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        ///     Gets or sets the mode.
        /// </summary>
        public JobMode Mode
        {
            get
            {
                // An unset mode reads as PeriodicallyMea.
                return (JobMode)GetValue(PARAMETER_JOB_MODE, JobMode.PeriodicallyMea);
            }

            set
            {
                if (value == Mode)
                {
                    return;
                }
                // The mode is written as its UInt16 number rather than as the enum value.
                SetOrAddValue(PARAMETER_JOB_MODE, (UInt16)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public IList<IDtcDop> DtcDops
        {
            get
            {
                // Returns null, not an empty list, while no DOP list has been stored yet.
                return this.DiagnosticTroubleCodeDopList == null ? null : this.DiagnosticTroubleCodeDopList.DiagnosticTroubleCodeDops;
            }
        }

        public void ClearDtcDops()
        {
            // Without a stored list there is nothing to clear, and no list is created.
            if (this.DiagnosticTroubleCodeDopList != null)
            {
                this.DiagnosticTroubleCodeDopList.ClearDtcDops();
            }
        }

        public void AddDtcDop(IDtcDop dtcDop)
        {
            var dtcDopList = this.DiagnosticTroubleCodeDopList;
            // The list is created and stored on the first add, so later reads find it.
            if (dtcDopList == null)
            {
                dtcDopList = new DiagnosticTroubleCodeDopList();
                this.DiagnosticTroubleCodeDopList = dtcDopList;
            }
            dtcDopList.AddDtcDop(dtcDop);
        }

        /// <summary>
        /// Kept as a node value rather than as a child; a missing value, or one of another type,
        /// reads as null through the as cast.
        /// </summary>
        private DiagnosticTroubleCodeDopList DiagnosticTroubleCodeDopList
        {
            get
            {
                return GetValue(PARAMETER_DIAGNOSTIC_TROUBLE_CODE_DOP_LIST) as DiagnosticTroubleCodeDopList;
            }
            set
            {
                // Unlike the job settings, storing the list raises no node change.
                SetOrAddValue(PARAMETER_DIAGNOSTIC_TROUBLE_CODE_DOP_LIST, value);
            }
        }
        #endregion

        #region IMalDiagnosticJob

        public List<IMalDiagnosticJobParameter> DiagnosticJobParameterList
        {
            get
            {
                List<IMalDiagnosticJobParameter> returnList = new List<IMalDiagnosticJobParameter>();
                // Filters the children by interface, keeping child order; ParameterList filters by
                // the concrete type instead.
                foreach (AcquisitionNode childIter in childList)
                {
                    if (childIter is IMalDiagnosticJobParameter)
                    {
                        returnList.Add((IMalDiagnosticJobParameter)childIter);
                    }
                }
                return returnList;
            }
        }
        #endregion

        #region Interface IScriptable

        /// <summary>
        /// Built once and shared by all instances; after the first read, later changes to
        /// base.KnownProperties are not picked up.
        /// </summary>
        private static bool commandListInited = false;
        private static Dictionary<string, string> commands = null;
        /// <summary>
        /// Lists all commands this object can serve. String is key to mapping.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Copies the base table so the base dictionary stays unchanged; the indexer
                    // writes below overwrite inherited keys without throwing.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands["name"] = string.Empty;
                    commands["comment"] = string.Empty;
                    commands[PARAMETER_ACTIVE] = string.Empty;
                    commands[PARAMETER_SAMPLE_RATE] = string.Empty;
                    commands[PARAMETER_VISIBLE] = string.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = string.Empty;
                    // Add throws ArgumentException if the base table already contains one of these
                    // job keys.
                    commands.Add(PARAMETER_JOB_IDENT, "");
                    commands.Add(PARAMETER_JOB_REQUEST_RATE, "");
                    commands.Add(PARAMETER_JOB_TYPE, "");
                    commands.Add(PARAMETER_JOB_MODE, "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // Only delegates to the base implementation.
            return base.HierarchieToScriptCode();
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Only delegates to the base implementation.
            return base.CommandToVBScriptCode(command, parameter, hier);
        }

        #endregion

        #region IMalDiagnosticJob Members

        public List<IMalDiagnosticTroubleCodeDop> TroubleCodeDopList
        {
            get
            {
                // Unlike DtcDops, this returns an empty list when no DOP list exists.
                List<IMalDiagnosticTroubleCodeDop> returnList = new List<IMalDiagnosticTroubleCodeDop>();
                DiagnosticTroubleCodeDopList dtcDopList = this.DiagnosticTroubleCodeDopList;
                if (dtcDopList == null)
                {
                    return returnList;
                }
                // Every stored entry must be a DiagnosticTroubleCodeDop, or this cast throws while
                // enumerating.
                foreach (DiagnosticTroubleCodeDop dtcDop in dtcDopList.DiagnosticTroubleCodeDops)
                {
                    returnList.Add(dtcDop);
                }
                return returnList;
            }
        }

        #endregion

        public string JobKey
        {
            // Unset reads as an empty string; the setter has no equality check, raises no change,
            // and the key is not a script command.
            get { return (string)GetValue("jobKey", string.Empty); }
            set { SetOrAddValue("jobKey", value); }
        }

        public IList<IDiagnosticPositiveResponse> PositiveResponseList
        {
            // A new list is filtered from the children on each read.
            get { return ChildList.OfType<IDiagnosticPositiveResponse>().ToList(); }
            // Appends each response and keeps the existing ones; a null list throws.
            set { foreach (IDiagnosticPositiveResponse response in value) AddPositiveResponse(response); }
        }

        public IList<IDiagnosticNegativeResponse> NegativeResponseList
        {
            get { return ChildList.OfType<IDiagnosticNegativeResponse>().ToList(); }
            set { foreach (IDiagnosticNegativeResponse response in value) AddNegativeResponse(response); }
        }

        public void AddPositiveResponse(IDiagnosticPositiveResponse responseMessage)
        {
            // Attached as a plain child with no parent setup or Created notification, unlike
            // AddParameter.
            AddChild(responseMessage);
        }

        public void RemovePositiveResponse(IDiagnosticPositiveResponse responseMessage)
        {
            RemoveChild(responseMessage);
        }

        public void AddNegativeResponse(IDiagnosticNegativeResponse responseMessage)
        {
            AddChild(responseMessage);
        }

        public void RemoveNegativeResponse(IDiagnosticNegativeResponse responseMessage)
        {
            RemoveChild(responseMessage);
        }
    }
}
