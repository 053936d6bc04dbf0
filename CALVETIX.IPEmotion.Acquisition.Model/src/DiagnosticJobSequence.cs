/*
 * Models a diagnostic job sequence as a configuration node that owns diagnostic job children and
 * keeps one integer setting, the insert order, in the node's parameter store. Jobs are attached
 * through AddJob, which parents, initialises and adds them before announcing creation, and are
 * detached through RemoveJob after PrepareRemove. Two read views list the jobs: JobList builds a
 * fresh collection from GetChildListWithType, while DiagnosticJobList filters the raw childList
 * for IMalDiagnosticJob. The property set and the known-property dictionary are built lazily into
 * static fields and shared by every instance.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJobSequence : MalNode, CALVETIX.Acquisition.Model.IDiagnosticJobSequence, CALVETIX.IPEmotion.Acquisition.MalApi.IMalDiagnosticJobSequence
    {
        #region CTOR
        public DiagnosticJobSequence()
            : base()
        { }

        public DiagnosticJobSequence(IDServer idServer)
            : base(idServer)
        { }
        #endregion

        private const string PARAMETER_INS_ORDER = "insOrder";
        /// <summary>
        /// Built on the first GetPropertySet call and shared by all instances afterwards.
        /// </summary>
        private static IpeMotionNodePropertySet jobSequencePropertySet;

        #region IpEMotion.Model

        public override GroupType GetGroup()
        {
            return CALVETIX.IPEmotion.Model.GroupType.MalNode;
        }

        /// <summary>
        /// Refuses a paste into this node for any group.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            return false;
        }

        /// <summary>
        /// Base paste runs first. InsOrder is copied only from another DiagnosticJobSequence, and
        /// an exception during the copy is traced as a configuration warning instead of being
        /// thrown.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);
            DiagnosticJobSequence sourceSequence = sourceNode as DiagnosticJobSequence;
            if (sourceSequence == null)
            {
                return;
            }

            try
            {
                InsOrder = sourceSequence.InsOrder;
            }
            catch (Exception ex)
            {
                Shared.Base.ErrorHandling.IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-JobSequence {0}: {1}", Name, ex.ToString());
            }

        }

        /// <summary>
        /// Returns the sequence image index while Settings.JobConfiguration is set, and -1
        /// otherwise.
        /// </summary>
        public override int ShownInSetupTree()
        {
            if (Settings.JobConfiguration)
            {
                return (int)TreeNodeImageIndex.Sequence;
            }
            else return -1;
        }

        public override bool IsDiagnosticUnitContainer()
        {
            return true;
        }
        #endregion

        #region Acquisition.Model.DiagnosticJobSequence
        /// <summary>
        /// The job must be a DiagnosticJob, as it is cast to one. Parent is set before
        /// InitAfterCreation and AddChild, and Created fires only after the job is attached.
        /// </summary>
        public void AddJob(CALVETIX.Acquisition.Model.IDiagnosticJob diagnosticJob)
        {
            ((ParamObject)diagnosticJob).Parent = this;
            ((DiagnosticJob)diagnosticJob).InitAfterCreation();
            base.AddChild(diagnosticJob);
            ((DiagnosticJob)diagnosticJob).FireNodeChange(ConfigurationActions.Created);
        }
        /// <summary>
        /// Each read builds a new collection, so changing it does not change the node. Assigning
        /// throws NotAvailableException.
        /// </summary>
        public IGenericParamObjectCollection<CALVETIX.Acquisition.Model.IDiagnosticJob> JobList
        {
            get
            {
                // Liste mit Diagnosejobs anlegen
                DiagnosticJobCollection DiagnosticJobList = new DiagnosticJobCollection();
                // Liste mit allen Diagnosejobs unterhalb dieser Sequenz holen
                IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJob), true);
                foreach (DiagnosticJob job in nodeList)
                {
                    DiagnosticJobList.Add(job);
                }
                return DiagnosticJobList;
            }
            set
            {
                throw new NotAvailableException(this, "JobList", value);
            }
        }

        public void RemoveJob(CALVETIX.Acquisition.Model.IDiagnosticJob diagnosticJob)
        {
            ((DiagnosticJob)diagnosticJob).PrepareRemove();
            base.RemoveChild(diagnosticJob);
        }
        #endregion

        #region Acquisition.Model.IDiagnosticJobSequence

        /// <summary>
        /// Reads 0 until set. Setting 3 over 3 returns early and fires nothing, while setting 4
        /// over 3 stores 4 and fires ConfiguredRtInit once.
        /// </summary>
        public int InsOrder
        {
            get { return (int)GetValue(PARAMETER_INS_ORDER, 0); }
            set
            {
                if (value == InsOrder)
                    return;

                SetOrAddValue(PARAMETER_INS_ORDER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region IPEmotion.Acquisition.MalApi.IMalDiagnosticJobSequence
        /// <summary>
        /// Unlike JobList, this filters the childList field directly for IMalDiagnosticJob nodes
        /// and returns a new List each time.
        /// </summary>
        public List<Acquisition.MalApi.IMalDiagnosticJob> DiagnosticJobList
        {
            get
            {
                List<IMalDiagnosticJob> jobList = new List<IMalDiagnosticJob>();
                foreach (AcquisitionNode node in childList)
                {
                    if (node is IMalDiagnosticJob)
                        jobList.Add(node as IMalDiagnosticJob);
                }
                return jobList;
            }
        }
        #endregion
        public override CALVETIX.IPEmotion.Model.IpeMotionNodePropertySet GetPropertySet()
        {
            if (jobSequencePropertySet == null)
            {
                jobSequencePropertySet = new IpeMotionNodePropertySet("DiagnosticJobSequence");
                IpeMotionNodePropertyGroup groupDiagn = new IpeMotionNodePropertyGroup(Resources.GROUP_DIAGNOSTICS, Resources.GROUP_DIAGNOSTICS);

                groupDiagn.AddNode(new IpeMotionNodePropertySetable("InsOrder", Resources.PROPERTY_INSERT_ORDER, Resources.PROPERTY_INSERT_ORDER));
                jobSequencePropertySet.AddGroup(groupDiagn);

                jobSequencePropertySet.Init();
            }

            return jobSequencePropertySet;
        }

        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// First access copies the base dictionary and sets sample rate, visible and extension data
        /// to empty strings. It then adds insOrder with Add, which throws if that key already
        /// exists. Later reads return the same dictionary.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands[PARAMETER_SAMPLE_RATE] = String.Empty;
                    commands[PARAMETER_VISIBLE] = String.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = String.Empty;
                    commands.Add(PARAMETER_INS_ORDER, "");

                    commandListInited = true;
                }

                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            return base.HierarchieToScriptCode();
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return base.CommandToVBScriptCode(command, parameter, hier);
        }

        /// <summary>
        /// Defaults to an empty string. Unlike InsOrder, the setter has no equality check and fires
        /// no node change.
        /// </summary>
        public string JobSequenceKey
        {
            get { return (string)GetValue("jobSequenceKey", string.Empty); }
            set { SetOrAddValue("jobSequenceKey", value); }
        }
    }
}
