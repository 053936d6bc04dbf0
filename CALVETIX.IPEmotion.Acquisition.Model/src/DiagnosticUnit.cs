/*
 * Models a diagnostic unit node whose children are diagnostic job sequences, three of which can be
 * marked as the init, deinit and sign-of-life sequence. The marks are stored only as integer IDs
 * in the node's parameters, with 0 meaning none, and the matching getters resolve an ID back to a
 * child by scanning GetChildListWithType. The list views JobSequenceList, GetJobSequenceList,
 * GetActiveJobSequenceList and the MalApi DiagnosticJobSequenceList return the remaining sequences
 * after the marked ones are taken out. Sequences are attached and detached through
 * AddDiagnosticJobSequence and RemoveDiagnosticJobSequence.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticUnit : MalNode, CALVETIX.Acquisition.Model.IDiagnostic, CALVETIX.IPEmotion.Acquisition.MalApi.IMalDiagnosticUnit
    {
        /// <summary>
        /// Parameter keys for the three sequence IDs; each is also registered in KnownProperties.
        /// </summary>
        private const string PARAMETER_INIT_SEQUENCE_ID = "initSequenceId";
        private const string PARAMETER_DEINIT_SEQUENCE_ID = "deinitSequenceId";
        private const string PARAMETER_SIGN_OF_LIFE_SEQUENCE_ID = "signOfLifeSequenceId";

        #region CTOR
        public DiagnosticUnit()
            : base()
        { }

        public DiagnosticUnit(IDServer idServer)
            : base(idServer)
        { }
        #endregion

        /// <summary>
        /// After the base paste, copies all three sequence IDs, but only if the source is a
        /// DiagnosticUnit. They are copied as plain numbers, not re-resolved against this unit's
        /// children, so a getter returns null for any ID that no child here has. A failure is
        /// traced as a configuration warning and not rethrown.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);
            DiagnosticUnit sourceUnit = sourceNode as DiagnosticUnit;
            if (sourceUnit == null)
            {
                return;
            }

            try
            {
                InitSequenceId = sourceUnit.InitSequenceId;
                DeinitSequenceId = sourceUnit.DeinitSequenceId;
                SignOfLifeSequenceId = sourceUnit.SignOfLifeSequenceId;
            }
            catch (Exception ex)
            {
                Shared.Base.ErrorHandling.IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-Unit {0}: {1}", Name, ex.ToString());
            }

        }

        #region Serializable IMalDiagnosticUnit

        /// <summary>
        /// Reads 0, meaning no init sequence, until set. Writing an unchanged value returns early
        /// without firing ConfiguredRtInit, while a new value is stored and fires it once.
        /// </summary>
        public int InitSequenceId
        {
            get { return (int)GetValue(PARAMETER_INIT_SEQUENCE_ID, 0); }
            set
            {
                if (value == InitSequenceId)
                    return;

                SetOrAddValue(PARAMETER_INIT_SEQUENCE_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        /// <summary>
        /// Same rules as InitSequenceId, applied to the deinit mark.
        /// </summary>
        public int DeinitSequenceId
        {
            get { return (int)GetValue(PARAMETER_DEINIT_SEQUENCE_ID, 0); }
            set
            {
                if (value == DeinitSequenceId)
                    return;

                SetOrAddValue(PARAMETER_DEINIT_SEQUENCE_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        /// <summary>
        /// Same rules as InitSequenceId, applied to the sign-of-life mark.
        /// </summary>
        public int SignOfLifeSequenceId
        {
            get { return (int)GetValue(PARAMETER_SIGN_OF_LIFE_SEQUENCE_ID, 0); }
            set
            {
                if (value == SignOfLifeSequenceId)
                    return;

                SetOrAddValue(PARAMETER_SIGN_OF_LIFE_SEQUENCE_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion
        #region Acquisition.Model.IDiagnosticUnit
        /// <summary>
        /// The sequence must be a DiagnosticJobSequence, as it is cast to one. Parent is assigned
        /// first, then InitAfterCreation runs, then AddChild, and only then is Created fired on the
        /// sequence.
        /// </summary>
        public void AddDiagnosticJobSequence(CALVETIX.Acquisition.Model.IDiagnosticJobSequence seq)
        {
            seq.Parent = this;
            ((DiagnosticJobSequence)seq).InitAfterCreation();
            base.AddChild(seq);
            ((DiagnosticJobSequence)seq).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// PrepareRemove runs on the sequence before it is detached from this unit.
        /// </summary>
        public void RemoveDiagnosticJobSequence(CALVETIX.Acquisition.Model.IDiagnosticJobSequence seq)
        {
            ((DiagnosticJobSequence)seq).PrepareRemove();
            base.RemoveChild(seq);
        }

        /// <summary>
        /// Resolves InitSequenceId to a child sequence by ID. With ID 5 and child sequences 3, 5
        /// and 7, it returns the one with ID 5; with ID 9 or 0, it returns null. Assigning null
        /// stores 0; otherwise it stores the assigned sequence's ID.
        /// </summary>
        public CALVETIX.Acquisition.Model.IDiagnosticJobSequence InitSequence
        {
            get
            {
                if (InitSequenceId == 0) return null;
                IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
                foreach (DiagnosticJobSequence node in nodeList)
                {
                    if (node.ID == InitSequenceId)
                        return node;
                }
                return null;
            }
            set { InitSequenceId = (value == null ? 0 : value.ID); }
        }
        /// <summary>
        /// Same lookup and null-to-0 rule as InitSequence, using DeinitSequenceId.
        /// </summary>
        public CALVETIX.Acquisition.Model.IDiagnosticJobSequence DeinitSequence
        {
            get
            {
                if (DeinitSequenceId == 0) return null;
                IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
                foreach (DiagnosticJobSequence node in nodeList)
                {
                    if (node.ID == DeinitSequenceId)
                        return node;
                }
                return null;
            }
            set { DeinitSequenceId = (value == null ? 0 : value.ID); }
        }
        /// <summary>
        /// Same lookup and null-to-0 rule as InitSequence, using SignOfLifeSequenceId.
        /// </summary>
        public CALVETIX.Acquisition.Model.IDiagnosticJobSequence SignOfLifeSequence
        {
            get
            {
                if (SignOfLifeSequenceId == 0) return null;
                IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
                foreach (DiagnosticJobSequence node in nodeList)
                {
                    if (node.ID == SignOfLifeSequenceId)
                        return node;
                }
                return null;
            }
            set { SignOfLifeSequenceId = (value == null ? 0 : value.ID); }
        }
        /// <summary>
        /// Returns a new collection of the child sequences that are none of the three marked ones.
        /// With children 3, 5 and 7, init set to 5 and the other marks 0, it yields 3 and 7, since
        /// an unset mark resolves to null and excludes nothing. Each comparison re-reads a marked
        /// property, which scans the children again. Assigning throws NotAvailableException.
        /// </summary>
        public IGenericParamObjectCollection<CALVETIX.Acquisition.Model.IDiagnosticJobSequence> JobSequenceList
        {
            get
            {
                DiagnosticJobSequenceCollection sequences = new DiagnosticJobSequenceCollection();
                IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
                foreach (DiagnosticJobSequence node in nodeList)
                {
                    if ((node != InitSequence) && (node != DeinitSequence) && (node != SignOfLifeSequence))
                        sequences.Add(node);
                }
                return sequences;
            }
            set
            {
                throw new NotAvailableException(this, "JobSequenceList", value);
            }
        }

        /// <summary>
        /// Builds the same result as the JobSequenceList getter.
        /// </summary>
        public IGenericParamObjectCollection<CALVETIX.Acquisition.Model.IDiagnosticJobSequence> GetJobSequenceList()
        {
            DiagnosticJobSequenceCollection sequences = new DiagnosticJobSequenceCollection();
            IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
            foreach (DiagnosticJobSequence node in nodeList)
            {
                if ((node != InitSequence) && (node != DeinitSequence) && (node != SignOfLifeSequence))
                    sequences.Add(node);
            }
            return sequences;

        }

        /// <summary>
        /// Like GetJobSequenceList, but it also drops sequences whose Active flag is false.
        /// </summary>
        public IGenericParamObjectCollection<CALVETIX.Acquisition.Model.IDiagnosticJobSequence> GetActiveJobSequenceList()
        {
            DiagnosticJobSequenceCollection sequences = new DiagnosticJobSequenceCollection();
            IParamObjectList nodeList = this.GetChildListWithType(typeof(DiagnosticJobSequence), true);
            foreach (DiagnosticJobSequence node in nodeList)
            {
                if (node.Active && (node != InitSequence) && (node != DeinitSequence) && (node != SignOfLifeSequence))
                    sequences.Add(node);
            }
            return sequences;
          
        }
        #endregion
        #region IPEmotion.Acquisition.MalApi.IMalDiagnosticUnit
        /// <summary>
        /// The getters cast the resolved sequence with as. The setters need a DiagnosticJobSequence
        /// to read its ID and store 0 for null.
        /// </summary>
        public Acquisition.MalApi.IMalDiagnosticJobSequence SequenceInit
        {
            get { return InitSequence as IMalDiagnosticJobSequence; }
            set { InitSequenceId = (value == null ? 0 : ((DiagnosticJobSequence)value).ID); }
        }

        public Acquisition.MalApi.IMalDiagnosticJobSequence SequenceDeinit
        {
            get { return DeinitSequence as IMalDiagnosticJobSequence; }
            set { DeinitSequenceId = (value == null ? 0 : ((DiagnosticJobSequence)value).ID); }
        }

        public Acquisition.MalApi.IMalDiagnosticJobSequence SequenceSignOfLife
        {
            get { return SignOfLifeSequence as IMalDiagnosticJobSequence; }
            set { SignOfLifeSequenceId = (value == null ? 0 : ((DiagnosticJobSequence)value).ID); }
        }

        /// <summary>
        /// Walks only the childList field, keeping the IMalDiagnosticJobSequence nodes other than
        /// the three marked sequences. A new List is built on each read.
        /// </summary>
        public List<Acquisition.MalApi.IMalDiagnosticJobSequence> DiagnosticJobSequenceList
        {
            get
            {
                List<Acquisition.MalApi.IMalDiagnosticJobSequence> sequenceList = new List<Acquisition.MalApi.IMalDiagnosticJobSequence>();
                foreach (AcquisitionNode node in childList)
                {
                    if ((node is IMalDiagnosticJobSequence)
                     && (node != SequenceInit) && (node != SequenceDeinit) && (node != SequenceSignOfLife))
                        sequenceList.Add(node as IMalDiagnosticJobSequence);
                }
                return sequenceList;
            }
        }

        #endregion

        /// <summary>
        /// Cached with commandListInited, so the dictionary is built once and shared across
        /// instances.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// First access copies the base dictionary and sets name, comment, active, sample rate,
        /// visible and extension data to empty strings. It then adds the three sequence ID keys
        /// with Add, which throws ArgumentException if a key is already present. Later reads return
        /// the same dictionary.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    commands["name"] = String.Empty;
                    commands["comment"] = String.Empty;
                    commands[PARAMETER_ACTIVE] = String.Empty;
                    commands[PARAMETER_SAMPLE_RATE] = String.Empty;
                    commands[PARAMETER_VISIBLE] = String.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = String.Empty;
                    commands.Add(PARAMETER_INIT_SEQUENCE_ID, "");
                    commands.Add(PARAMETER_DEINIT_SEQUENCE_ID, "");
                    commands.Add(PARAMETER_SIGN_OF_LIFE_SEQUENCE_ID, "");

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

    }
}
