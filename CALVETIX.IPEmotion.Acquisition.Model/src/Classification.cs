/*
 * Abstract base for classification nodes in the acquisition configuration tree. It keeps settings
 * such as working frequency, class limits, class count, hysteresis and reference line in the
 * node's value store, and offers them both as typed properties and as culture-formatted string
 * properties for the editor. Setters skip equal values, store or record the new value, raise a
 * ConfiguredRtInit change and, for frequency, limits and class count, make every classification
 * channel recompute its parameters. Classification channels live in a ClassificationChannelArray
 * child that is created on demand, while trigger and status channels are found among the direct
 * children by type. Script recording is switched off around internal steps and restored in finally
 * blocks, and the outer command is recorded explicitly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model;
using System.IO;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Superklasse f黵 alle Klassierungen.
    /// </summary>
    public abstract class Classification : AcquisitionNode
    {
        #region Konstanten

        /// <summary>
        /// Keys under which the settings are kept via GetValue and SetOrAddRecordableValue or
        /// RecordSetValue; twelve of these fifteen keys also appear in the KnownProperties script
        /// map.
        /// </summary>
        public const string PARAMETER_WORKING_FREQUENCY = "workingFrequency";
        public const string PARAMETER_LIMIT_LOWER = "limitLower";
        public const string PARAMETER_LIMIT_UPPER = "limitUpper";
        public const string PARAMETER_CLASS_COUNT = "classCount";
        public const string PARAMETER_HYSTERESIS = "hysteresis";
        public const string PARAMETER_REFERENCE_LINE = "referenceLine";
        public const string PARAMETER_USE_START_TRIGGER = "useStartTrigger";
        public const string PARAMETER_USE_STOP_TRIGGER = "useStopTrigger";
        public const string PARAMETER_USE_HOLD_TRIGGER = "useHoldTrigger";
        public const string PARAMETER_START_TRIGGER_FORMULA = "startTriggerFormula";
        public const string PARAMETER_STOP_TRIGGER_FORMULA = "stopTriggerFormula";
        public const string PARAMETER_HOLD_TRIGGER_FORMULA = "holdTriggerFormula";
        public const string PARAMETER_USE_OPEN_BOUNDARY_CLASSES = "useOpenBoundaryClasses";
        public const string PARAMETER_COUNT_RESIDUES = "countResidues";
        public const string PARAMETER_USE_REVERSE_POINT_FIRST_LAST_VALUE = "useReversalPointFirstLastValue";

        /// <summary>
        /// maximale Abtastfrequenz
        /// </summary>
        private const double maxWorkingFrequency = 1000;

        #endregion // Konstanten

        /// <summary>
        /// Static map from parameter key to script property name, shared by all instances and
        /// filled once on first access to KnownProperties, with commandListInited marking that it
        /// is built.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        /// <summary>
        /// Vordefinierte Abtastfrequenzen.
        /// </summary>
        public static readonly List<ValueWithUnit> WorkingFrequencyList
                            = new List<ValueWithUnit>(new ValueWithUnit[]
                            {   new ValueWithUnit(1,        PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(5,        PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(10,       PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(50,       PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(100,      PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(200,      PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(500,      PhysicalDimensionTypes.Frequency),
                                new ValueWithUnit(1000,     PhysicalDimensionTypes.Frequency)});

        /// <summary>
        /// HierarchieToScriptCode compares this name across siblings, so only classifications of
        /// the same kind are counted when it computes the script index.
        /// </summary>
        public abstract string ClassificationTypeName { get; }
        public abstract ClassificationType ClassificationType { get; }

        #region Konfigurationsmethoden

        /// <summary>
        /// F黵t der Klassierung Eingangskan舖e hinzu.
        /// </summary>
        /// <returns>Neuer Klassierunskanal</returns>
        public ClassificationChannel AddClassificationChannel()
        {       	
        	// Using the current child count as the index appends the new channel at the end;
        	// whatever InsertClassificationChannel returns, including null when the template file
        	// is missing, is passed straight back.
        	int index = this.ClassificationChannelArray.GetChildCount();
        	return InsertClassificationChannel(index);
        }
        
        //// <summary>
        /// L鰏cht der Klassierung den angegebenen Klassierungskanal.
        /// </summary>
        /// <param name="deleteChannel">L鰏chender Klassierungkanal</param>
        public void DeleteClassificationChannel(ClassificationChannel deleteChannel)
        {   bool localRecord = ScriptRecorder.RecorderActive;
            // Recording stays off for the whole search and removal, and the caller's previous
            // recorder state is restored in finally even if a step throws.
            try
            {   ScriptRecorder.RecorderActive = false;
                // Walks the channels from the end and compares by reference; the first match found
                // is removed and the method returns, so a channel that is not a child of this
                // array leaves everything unchanged.
                for (int i = this.ClassificationChannelArray.GetChildCount()-1;i >= 0;i--)
                {   ClassificationChannel curChannel = (ClassificationChannel)this.ClassificationChannelArray.GetChildAt(i);
                    if (deleteChannel == curChannel)
                    {	object[] par = new object[1]{curChannel};
					    // Recording is set back to the caller's state for just this one
					    // RecordCommand call, then switched off again for the removal steps that
					    // follow.
					    ScriptRecorder.RecorderActive = localRecord;
					    RecordCommand("DeleteClassificationChannel", par);
					    ScriptRecorder.RecorderActive = false;
						// Events are reset and Deleted is raised on the channel while it is still
						// attached, before it is removed from the array.
						deleteChannel.ResetEvents();
        	            deleteChannel.FireNodeChange(ConfigurationActions.Deleted);
                        this.ClassificationChannelArray.RemoveChildAt(i);
                        // Once the channel is removed, this node is selected and its status
                        // recomputed; removing the last channel turns on the no-channel error.
                        Selected = true;
                        SetStatusMessages();
				        this.FireNodeChange(ConfigurationActions.Deleted);
				        // A further StatusChanged notification is raised only when the removed
				        // channel's status was above STATUS_WARNING.
				        if (deleteChannel.ConfigurationStatusType > StatusType.STATUS_WARNING)
                    	    FireNodeChange(ConfigurationActions.StatusChanged);
                    	return;
                    }
                }
            }
            finally
            {   ScriptRecorder.RecorderActive = localRecord;
            }
        }

        #endregion // Konfigurationsmethoden
        




        #region Parameter als Eigenschaften

        /// <summary>
        /// Abtastfrequenz.
        /// </summary>
        public double WorkingFrequency
        {	get{    return (double)GetValue(PARAMETER_WORKING_FREQUENCY, 1.0);   }
            // The getter falls back to 1.0 when nothing is stored. Assigning the current value
            // returns early without events; otherwise the value is stored, ConfiguredRtInit is
            // raised and all classification channels update their parameters.
            set
			{   if (value == WorkingFrequency)
					return;
            	
                SetOrAddRecordableValue(PARAMETER_WORKING_FREQUENCY, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				NotifyAllClassificationChannels();
			}
        }

        /// <summary>
        /// Untere Klassengrenze.
        /// </summary>
        public double LimitLower
        {	get{    return (double)GetValue(PARAMETER_LIMIT_LOWER, (double)0);   }
            // Keeps the lower limit below the upper one while preserving the span. Example: with
            // limits 0..1, setting lower to 5 first sets upper to 5 + |1 - 0| = 6 and posts a
            // warning, then stores lower = 5, so the span stays 1.
            set
			{   if (value == LimitLower)
					return;
				
				// The test uses >=, so setting the lower limit equal to the upper one also shifts
				// the upper limit.
				if (value >= LimitUpper)
				{	// Upper-Limit folgt Lower-Limit, so da・der Abstand gleich bleibt.
					LimitUpper = value + Math.Abs(LimitUpper - LimitLower);
					SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.CLASSIFICATION_AUTOMATIC_UPDATE_UPPER_LIMIT));
				}
            	
                SetOrAddRecordableValue(PARAMETER_LIMIT_LOWER, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				NotifyAllClassificationChannels();
			}
        }

        /// <summary>
        /// Obere Klassengrenze.
        /// </summary>
        public double LimitUpper
        {	get{    return (double)GetValue(PARAMETER_LIMIT_UPPER, (double)1);   }
            // Mirrors the LimitLower rule. Example: with limits 0..10, setting upper to -2 first
            // sets lower to -2 - |10 - 0| = -12 with a warning, then stores upper = -2.
            set
			{
				if (value == LimitUpper)
					return;
           	
				if (value <= LimitLower)
				{	// Lower-Limit folgt Upper-Limit, so da・der Abstand gleich bleibt.
					LimitLower = value - Math.Abs(LimitUpper - LimitLower);
					SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.CLASSIFICATION_AUTOMATIC_UPDATE_LOWER_LIMIT));
				}
       
                SetOrAddRecordableValue(PARAMETER_LIMIT_UPPER, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				NotifyAllClassificationChannels();
			}
        }

        /// <summary>
        /// Anzahl der Klassen.
        /// </summary>
        public int ClassCount
        {	get{    return (int)GetValue(PARAMETER_CLASS_COUNT, 10);   }
            // The getter defaults to 10. Negative values are rejected before the virtual
            // CheckClassCountMax runs, and either check throws before anything is stored; zero
            // passes both checks.
            set
			{
				if (value == ClassCount)
					return;

				if (value < 0)
					throw new ParameterValueInvalidException(Resources.NEGATIVE_VALUE_NOT_ALLOWED);
 
				CheckClassCountMax(value);
                SetOrAddRecordableValue(PARAMETER_CLASS_COUNT, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				NotifyAllClassificationChannels();
			}
        }

        /// <summary>
        /// Hysterese, f黵 diese Klassierungen ist sie ausgeschaltet.
        /// </summary>
        public double Hysteresis
        {	get{    return (double)GetValue(PARAMETER_HYSTERESIS, (double)0);   }
            // Unlike the limit, count and frequency setters, this one raises ConfiguredRtInit but
            // does not ask the classification channels to update their parameters.
            set
			{
				if (value == Hysteresis)
					return;
				
            	SetOrAddRecordableValue(PARAMETER_HYSTERESIS, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Ob die Starttriggerung benutzt wird.
        /// </summary>
        public bool UseTriggerStart
        {
			get{	return (TriggerStart != null && TriggerStart.Active);   }
			// The trigger channel's Active flag is changed with recording off, then this change is
			// recorded once under the use-start-trigger key on this node before ConfiguredRtInit
			// is raised.
			set
			{
				if (value == UseTriggerStart)
					return;
            	
            	if (TriggerStart != null)
            	{	bool localRecord = ScriptRecorder.RecorderActive;
					try
					{	ScriptRecorder.RecorderActive = false;
						TriggerStart.Active = value;
					}
					finally
					{	ScriptRecorder.RecorderActive = localRecord;
					}
					RecordSetValue(PARAMETER_USE_START_TRIGGER, value);
		
            		FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
			}
        }

        /// <summary>
        /// Ob die Stoptriggerung benutzt wird.
        /// </summary>
        public bool UseTriggerStop
        {	get{	return (TriggerStop != null && TriggerStop.Active);   }
			// Same steps as UseTriggerStart, applied to the stop trigger channel and recorded
			// under the use-stop-trigger key.
			set
			{
				if (value == UseTriggerStop)
					return;
            	
            	if (TriggerStop != null)
            	{	bool localRecord = ScriptRecorder.RecorderActive;
					try
					{	ScriptRecorder.RecorderActive = false;
						TriggerStop.Active = value;
					}
					finally
					{	ScriptRecorder.RecorderActive = localRecord;
					}
					RecordSetValue(PARAMETER_USE_STOP_TRIGGER, value);
            		FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            	}
			}
        }

        /// <summary>
        /// Ob die Holdtriggerung benutzt wird.
        /// </summary>
        public bool UseTriggerHold
        {	get{	return (TriggerHold != null && TriggerHold.Active);   }
			// Same steps as UseTriggerStart, applied to the hold trigger channel and recorded
			// under the use-hold-trigger key.
			set
			{
				if (value == UseTriggerHold)
					return;
            	
            	if (TriggerHold != null)
            	{	bool localRecord = ScriptRecorder.RecorderActive;
					try
					{	ScriptRecorder.RecorderActive = false;
						TriggerHold.Active = value;
					}
					finally
					{	ScriptRecorder.RecorderActive = localRecord;
					}
					RecordSetValue(PARAMETER_USE_HOLD_TRIGGER, value);
            		FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            	}
			}
		}

        /// <summary>
        /// Starttriggerbedingung.
        /// </summary>
        public string StringTriggerStart
        {	get{    return TriggerStart.Formula;   }
			// The formula is not kept in this node's value store but on the trigger channel; it is
			// written there with recording off and then recorded here under the start trigger
			// formula key.
			set
			{
				if (value == StringTriggerStart)
					return;

            	bool localRecord = ScriptRecorder.RecorderActive;
				try
				{	ScriptRecorder.RecorderActive = false;
					TriggerStart.Formula = value;
				}
				finally
				{	ScriptRecorder.RecorderActive = localRecord;
				}
				RecordSetValue(PARAMETER_START_TRIGGER_FORMULA, value);
            	FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Stoptriggerbedingung.
        /// </summary>
        public string StringTriggerStop
        {	get{    return TriggerStop.Formula;   }
			// Same steps as StringTriggerStart, for the stop trigger channel's formula.
			set
			{
				if (value == StringTriggerStop)
					return;

            	bool localRecord = ScriptRecorder.RecorderActive;
				try
				{	ScriptRecorder.RecorderActive = false;
					TriggerStop.Formula = value;
				}
				finally
				{	ScriptRecorder.RecorderActive = localRecord;
				}
				RecordSetValue(PARAMETER_STOP_TRIGGER_FORMULA, value);
            	FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Holdtriggerbedingung.
        /// </summary>
        public string StringTriggerHold
        {	get{    return TriggerHold.Formula;   }
			// Same steps as StringTriggerStart, for the hold trigger channel's formula.
			set
			{
				if (value == StringTriggerHold)
					return;

				bool localRecord = ScriptRecorder.RecorderActive;
				try
				{	ScriptRecorder.RecorderActive = false;
					TriggerHold.Formula = value;
				}
				finally
				{	ScriptRecorder.RecorderActive = localRecord;
				}
				RecordSetValue(PARAMETER_HOLD_TRIGGER_FORMULA, value);
            	FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Defaults to false; IsReadOnlyMember makes this field editable only when
        /// UseOpenBoundaryClassesFlag is true.
        /// </summary>
        public bool UseOpenBoundaryClasses
        {	get{    return (bool)GetValue(PARAMETER_USE_OPEN_BOUNDARY_CLASSES, false);   }
            set
			{   if (value == UseOpenBoundaryClasses)
					return;
				
                SetOrAddRecordableValue(PARAMETER_USE_OPEN_BOUNDARY_CLASSES, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Referenzlinie, gilt f黵 RFC, LMCmax, LCmax, RFD, LMD, LQD, landet DomainRecord.
        /// </summary>
        public double ReferenceLine
        {
			// While no reference line is stored, the display minimum of the first classification
			// channel's source channel is used. Example: with no stored value and a source channel
			// whose DisplayMin is -50 the result is -50; with no channel or no source channel the
			// default 0.0 is returned.
			get
			{   if (!HasValue(PARAMETER_REFERENCE_LINE))
                {   if (ClassificationChannelArray.GetChildCount() > 0)
                    {   object obj = ClassificationChannelArray.ChannelList[0];
                        if ((obj is ClassificationChannel) && (obj as ClassificationChannel).SourceChannel != null)
                            return (obj as ClassificationChannel).SourceChannel.DisplayMin;
                    }
                }
                return (double)GetValue(PARAMETER_REFERENCE_LINE, 0.0);   
			}
			// The comparison is made against the possibly derived getter value, so assigning the
			// current source-channel minimum stores nothing and the reference line keeps following
			// that channel.
			set
			{
				if (value == ReferenceLine)
					return;
            	
                SetOrAddRecordableValue(PARAMETER_REFERENCE_LINE, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }
        /// <summary>
        /// Z鋒lung ein-/ausschalten.
        /// </summary>
        public bool CountResidues
        {	get{    return (bool)GetValue(PARAMETER_COUNT_RESIDUES, false);   }
            // Defaults to false; editable only when UseCountingResiduesFlag is true.
            set
			{   if (value == CountResidues)
					return;
				
                SetOrAddRecordableValue(PARAMETER_COUNT_RESIDUES, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Strukturfunktion der ersten und letzten Werte als Umkehrpunkt verwenden.
        /// </summary>
        public bool UseFirstLastValueAsReversePoints
        {	get{    return (bool)GetValue(PARAMETER_USE_REVERSE_POINT_FIRST_LAST_VALUE, false);   }
            // Defaults to false; editable only when UseFirstLastValueAsReversePointsFlag is true.
            set
			{   if (value == UseFirstLastValueAsReversePoints)
					return;
				
                SetOrAddRecordableValue(PARAMETER_USE_REVERSE_POINT_FIRST_LAST_VALUE, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }
        
        public ClassificationChannelArray ClassificationChannelArray
        {
        	// Returns the first ClassificationChannelArray among the children. If there is none, a
        	// new one is created with this document's ID server and added through AddWithoutUndo,
        	// so even a read can change the child list.
        	get
			{
                // wenn es nicht existiert => liefer neues
                foreach (IParamObject node in this.ChildList)
                {
                    if (node is ClassificationChannelArray)
                    	return node as ClassificationChannelArray;
                }
                
                ClassificationChannelArray dcArray = new ClassificationChannelArray(this.documentIdServer);
                AddWithoutUndo(dcArray);
                return dcArray;
			}
        }

        #endregion // Parameter als Eigenschaften


        #region Konstruktoren
        
        /// <summary>
        /// Default-Konstruktor (ohne ID-Server).
        /// </summary>
        protected Classification()
            : base ()
        {
        }

        /// <summary>
        /// Konstruktor mit ID-Server.
        /// </summary>
        protected Classification(IDServer idServer)
            : base (idServer)
        {
        }

        #endregion // Konstruktoren

        
        #region Funktionen

		/// <summary>
		/// EditPaste reads this group from a source node to decide whether a whole classification
		/// is being copied.
		/// </summary>
		public override GroupType GetGroup()
		{
			return GroupType.Classification;
		}

        /// <summary>
        /// Methode zur Initialisierung nach dem Laden.
        /// </summary>
        public override void InitAfterLoad()
        {	base.InitAfterLoad();
            // The status is recomputed after loading, so a loaded classification without channels
            // gets the error status at once.
            SetStatusMessages();
        }

        #region MalConfigurationObject

        /// <summary>
        /// Der Knotentyp bez黣lich der Konfiguration.
        /// </summary>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Classification; }
        }

        /// <summary>
        /// Der Knotentyp bez黣lich der Sortierung im Me・konfigurationsbaum.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get 
            {	return AcquisitionNodeType.NODE_TYPE_CLASSIFICATION;
            }
        }

        /// <summary>
        /// 黚erpr黤ung der Struktur.
        /// </summary>
        public override int SetupTreeChildNodeCount()
        {	return ClassificationChannelArray.GetChildCount();
        }

        #region Statusnachrichten

        /// <summary>
        /// The status is cleared first, and an error is set only when there are no classification
        /// channels; reading the array here also creates it if it is missing.
        /// </summary>
        public void SetStatusMessages()
        {	SetConfigurationStatusInfo( null);
			
			int count = ClassificationChannelArray.GetChildCount();
            if (count == 0)
                SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.CLASSIFICATION_CONTAINS_NO_CHANNEL, this));
        }

        #endregion // Statusnachrichten

        #region Edit-Befehle

        /// <summary>
        /// Pasting is refused while an acquisition is running. Otherwise only the classification
        /// and channel groups are accepted, which are the two cases EditPaste handles.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {	// Bei laufender Messung kann man nicht ・dern.
			if (Configuration.IsAcquisitionRunning())
				return false;

			return ( (group == GroupType.Classification) || (group == GroupType.Channel) );
        }
        
        /// <summary>
        /// Always true; the actual removal in EditDelete depends on the parent.
        /// </summary>
        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// sich selbst aus dem Me・konfigurationsbaum l鰏chen
        /// </summary>
        public override void EditDelete()
        {	ClassificationConfiguration cfg = parent as ClassificationConfiguration;
            // Only a ClassificationConfiguration parent can remove this node, so with any other
            // parent, or none, the call does nothing.
            if (cfg == null)
                return;
            cfg.DeleteClassification(this);
        }

        /// <summary>
        /// A channel source is inserted at insertIndex and takes over the source's settings. A
        /// classification source first copies the base settings, then has all its channels replaced
        /// by copies appended in source order. Status messages and ConfiguredRtInit follow in every
        /// case, including other groups.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            int count = 0;
            ClassificationChannel ch = null;
            
            switch (sourceNode.GetGroup())
            {
				// A channel-group source that is not a ClassificationChannel is ignored.
				case GroupType.Channel:
                    // Parameter 黚ernehmen, sofern ein Klassierungskanal dahinter liegt.
					ClassificationChannel sourceChannel = sourceNode as ClassificationChannel;
					if (sourceChannel != null)
					{	ch = InsertClassificationChannel(insertIndex);
						// -1 is passed on to the channel's own EditPaste.
						ch.EditPaste(sourceNode, -1);
					}
					break;
            
                case GroupType.Classification:
                    base.EditPaste(sourceNode, insertIndex);

                    Classification srcClassfication = sourceNode as Classification;
                    // When the source is a Classification, the channel list is cleared directly,
                    // without the delete notifications raised by DeleteClassificationChannel, and
                    // then refilled from the source.
                    if (srcClassfication == null)
                        break;

                    // alle Datenkan舖e l鰏chen
                    this.ClassificationChannelArray.ChannelList.Clear();

                    // alle Datenkan舖e hineinkopieren
                    foreach (ClassificationChannel dc in srcClassfication.ClassificationChannelArray)
                    {
                        // Each copy goes at the current end, so the copies keep the source's
                        // order.
                        count = this.ClassificationChannelArray.GetChildCount();
                        ch = InsertClassificationChannel(count);
                        ch.EditPaste(dc, -1);
                    }
                    break;
            }
            
            // Both the status and ConfiguredRtInit are refreshed after any paste, including
            // sources that matched neither case.
            SetStatusMessages();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }
        #endregion // Edit-Befehle


		/// <summary>
		/// 黚erpr黤t, ob die Klassierung eine Matrixklassierung ist.
		/// Ist im allgemeinen false, wird von Matrixklassierungen 黚erschrieben.
		/// </summary>
		public virtual bool IsMatrix()
		{	return false;
		}

        /// <summary>
        /// Der Starttriggerkanal.
        /// </summary>
        public ChannelFormulaTriggerStart TriggerStart
        {   get
            {   foreach (AcquisitionNode node in this.childList)
                {   if (node is ChannelFormulaTriggerStart)
                        return node as ChannelFormulaTriggerStart;
                }
                // Trigger and status channels are found by type among the direct children. When
                // one is missing an ApplicationException is thrown instead of returning null, so
                // properties such as ValidWithoutWarning and the trigger formula accessors depend
                // on these children being present.
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// Der Stoptriggerkanal.
        /// </summary>
        public ChannelFormulaTriggerStop TriggerStop
        {   get
            {   foreach (AcquisitionNode node in this.childList)
                {   if (node is ChannelFormulaTriggerStop)
                        return node as ChannelFormulaTriggerStop;
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// Der Holdtriggerkanal.
        /// </summary>
        public ChannelFormulaTriggerHold TriggerHold
        {   get
            {   foreach (AcquisitionNode node in this.childList)
                {   if (node is ChannelFormulaTriggerHold)
                        return node as ChannelFormulaTriggerHold;
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// Der Klassierungsstatuskanal.
        /// </summary>
        public Channel StatusChannel
        {   get
            {   foreach (AcquisitionNode node in this.childList)
                {   if (node is ChannelVariableStatus)
                        return node as Channel;
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }
     
		/// <summary>
		/// Builds a new channel from ClassificationChannel.xml under the template path, and returns
		/// null with nothing changed when that file does not exist.
		/// </summary>
		public ClassificationChannel InsertClassificationChannel(int index)
        {	string path = ApplicationSettings.TemplatePath + "ClassificationChannel.xml";
            if (!File.Exists(path))    
                return null;

            // The template is read with the current model version and factory before recording is
            // switched off.
            XmlModelReader dr = new XmlModelReader(path, AcquisitionConfiguration.ModelVersion);
            ClassificationChannel channel = (ClassificationChannel)dr.Read(AcquisitionConfiguration.Factory);      
                                    
            // Classifications whose virtual IsMatrix returns true give the channel the FLOAT64
            // data type.
            if (IsMatrix())
            	channel.DataType = DataType.FLOAT64;
            	
			// Everything from ID assignment to the Created event runs with recording off, and the
			// previous recorder state is restored in finally.
			bool localRecord = ScriptRecorder.RecorderActive;
			ScriptRecorder.RecorderActive = false;
            try
            {	channel.InitId(this.documentIdServer);
            	
                // The new channel is marked selected before the loop deselects the channels
                // already in the array and before it is inserted, so it ends up as the only
                // selected channel.
                channel.Selected = true;
                this.Selected = true;

                channel.Parent = this.ClassificationChannelArray;

                // alle anderen Kan舖e deselektieren
                foreach (ClassificationChannel dcl in this.ClassificationChannelArray)
                {	dcl.Selected = false;
                }
                // Inserts straight into ChannelList at the given index after Parent has been set
                // to the array.
                ClassificationChannelArray.ChannelList.Insert(index, channel);
                
      
                // Picks the first free name of the form '<classification> <default name>-<n>',
                // with n counting up from 1. Example: for classification 'Cls' with default name
                // 'Ch' and an existing 'Cls Ch-1', the loop rejects 'Cls Ch-1' and takes 'Cls
                // Ch-2'.
                int nameNr = 1;
                string newChannelName;
                do
                {   newChannelName = string.Format("{0} {1}-{2}", Name, channel.DefaultName, nameNr++);
                }
                while (FindClassificationChannel(newChannelName) != null);

                channel.Name = newChannelName;
                // Parameters are derived after the name is set, then the channel and
                // classification statuses are refreshed before Created is raised.
                channel.UpdateChannelParameter();
				channel.SetStatus();
                SetStatusMessages();
                
                channel.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {	ScriptRecorder.RecorderActive = localRecord;
            }
            return channel;
        }
        
        /// <summary>
        /// sucht Klassierungskanal mit dem entsprechenden Namen
        /// <param name="name">der Name des zu suchenden Kanals</param>
        /// <returns>Klassierungskanal wenn gefunden, null wenn nicht gefunden</returns>
        /// </summary>
        private ClassificationChannel FindClassificationChannel(string name)
        {	foreach (ClassificationChannel ch in ClassificationChannelArray)
            {
                // String.Compare here is culture-sensitive and case-sensitive; the first match
                // wins, so with duplicate names the earliest channel is returned.
                if (String.Compare(name, ch.Name) == 0)
                    return ch;
            }
            return null;
        }

		/// <summary>
		/// Renaming also rewrites the names of children that still follow a default pattern built
		/// from the old name.
		/// </summary>
		public override string Name
		{	get
			{	return base.Name;
			}

			set
			{   if (value == base.Name)
					return;
				
				string oldName = base.Name;
				// The old name is kept before assignment because the child name patterns are
				// matched against it.
				base.Name = value;
				
				// 黚ernimmt die Parent-Nameskonvention auch f黵 die Kinder. Nur wenn
				// sie den Standard-Namen wie z.B. "Group1" besitzen.
				bool localRecord = ScriptRecorder.RecorderActive;
				// Children are renamed with recording off, and the recorder state is restored in
				// finally.
				ScriptRecorder.RecorderActive = false;
				try
				{	GenerateChildNames(oldName, Name);
				}
				finally
				{	ScriptRecorder.RecorderActive = localRecord;
				}
			}
		}

        /// <summary>
        /// Two naming schemes are recognised: direct Channel children named
        /// '&lt;default&gt;-&lt;parent&gt;', and classification channels named '&lt;parent&gt;
        /// &lt;default&gt;-&lt;position&gt;' or, outside ClassificationCompound, '&lt;parent&gt;
        /// &lt;source channel name&gt;'. Empty names are also filled in.
        /// </summary>
        private void GenerateChildNames(string oldParentName, string newParentName)
        {	string oldChildName = String.Empty;
			string newChildName = String.Empty;
			
			foreach (object obj in childList)
			{	oldChildName = String.Empty;
				newChildName = String.Empty;
				if (obj is Channel)
				{	Channel channel = obj as Channel;
					
					// Example: a channel with default name 'Status' under 'Cls1' renamed to 'Cls2'
					// goes from 'Status-Cls1' to 'Status-Cls2'.
					oldChildName = channel.DefaultName + "-" + oldParentName;
					newChildName = channel.DefaultName + "-" + newParentName;
					
           			// Only default-pattern or empty names are replaced, so names chosen by the
           			// user stay as they are.
           			if ( (channel.Name == oldChildName) || (channel.Name == String.Empty) )
			    			channel.Name = newChildName;
				}
				
				// Die Zwischenvariante...
         		if (obj is ClassificationChannelArray)
				{	for (int i = 0; i < ClassificationChannelArray.ChannelList.Count; i++)
					{
						// Matching uses the channel's current position i+1. Example: renaming
						// 'Cls1' to 'Cls2' turns the channel at index 1 named 'Cls1 Ch-2' into
						// 'Cls2 Ch-2', while a number that differs from the position is not
						// matched by this pattern.
						object o = ClassificationChannelArray.ChannelList[i];
						if ( o is ClassificationChannel )
						{	ClassificationChannel dc = o as ClassificationChannel;

							// Normale Vorgabenamen.
							oldChildName = String.Format("{0} {1}-{2}", oldParentName, dc.DefaultName, (i+1));
							newChildName = String.Format("{0} {1}-{2}", newParentName, dc.DefaultName, (i+1));

           					if ( (dc.Name == oldChildName) || (dc.Name == String.Empty) )
		    					dc.Name = newChildName;
							else
							{	// Matrixklassierungen m黚en anders behandelt werden.
								// ClassificationCompound classifications skip the source-channel
								// naming pattern.
								if (!(this is ClassificationCompound))
								{	// Allgemein zusammengesetzte Klassierungen
									oldChildName = String.Format("{0} {1}", oldParentName, dc.SourceChannelName);
									newChildName = String.Format("{0} {1}", newParentName, dc.SourceChannelName);
									
           							if ( (dc.Name == oldChildName) || (dc.Name == String.Empty) )
		    							dc.Name = newChildName;
                                }
							}
						}
					}
				}
			}
        }
        
		/// <summary>
		/// Any active trigger channel that is not valid without warning makes the classification
		/// invalid, whatever StatusConsiderActive is. After that, a StatusConsiderActive of
		/// STATUS_OK counts as valid; otherwise the base result holds only if no classification
		/// channel is at STATUS_ERROR or worse.
		/// </summary>
		public override bool ValidWithoutWarning
        {	get
			{
				// Aktivierte Triggerkan舖e m黶sen in Ordnung sein.
				if (!TriggerStart.ValidWithoutWarning && TriggerStart.Active)
					return false;
				if (!TriggerStop.ValidWithoutWarning && TriggerStop.Active)
					return false;
				if (!TriggerHold.ValidWithoutWarning && TriggerHold.Active)
					return false;

               	// Status nicht betrachten ?
               	if (StatusConsiderActive == StatusType.STATUS_OK)
               		return true;

               	// The base result is computed before the channel loop but is returned only after
               	// every channel has passed the error check.
               	bool base_ok = base.ValidWithoutWarning;
            
                foreach (AcquisitionNode node in ClassificationChannelArray.ChannelList)
                {	if (node.ConfigurationStatusType >= StatusType.STATUS_ERROR)
                		return false;
                }
                return base_ok;
			}
        }

		/// <summary>
		/// Takes the worst of the base status and the status of each active direct Channel child.
		/// Example: base STATUS_OK and one active channel at STATUS_WARNING give STATUS_WARNING;
		/// inactive channels are ignored.
		/// </summary>
		public override StatusType ConfigurationStatusType
        {	get
            {   StatusType status = base.ConfigurationStatusType;

                foreach (IParamObject node in this.ChildList)
                {   if ((node is Channel) && ((node as Channel).Active) && ((node as Channel).ConfigurationStatusType > status))
                        status = (node as Channel).ConfigurationStatusType;
                }
                return status;
            }
        }

        /// <summary>
        /// Benachrichtigt alle Klassierungskan舖e.
        /// </summary>
		protected void NotifyAllClassificationChannels()
		{	foreach (ClassificationChannel cl in this.ClassificationChannelArray.ChannelList)
			{	cl.UpdateChannelParameter();
				// Each channel first recomputes its parameters from the changed classification
				// settings and then raises Modified.
				cl.FireNodeChange(ConfigurationActions.Modified);
			}
		}

		/// <summary>
		/// Visible non-formula Channel children are added to the list, but every child, hidden or
		/// formula ones included, is searched further so that nested channels are collected as
		/// well.
		/// </summary>
		public override void GetGlobalChannels(IList list)
		{	foreach (AcquisitionNode chld in childList)
			{	if (chld is Channel && !(chld is ChannelFormula) && chld.IsVisible())
					list.Add(chld as Channel);
				chld.GetGlobalChannels(list);
			}
		}
        
        /// <summary>
        /// The hysteresis, open-boundary, reference-line, first/last-reversal-point and residue
        /// fields follow the virtual Use...Flag properties, which are all false here, so they stay
        /// read-only unless a subclass enables them. The four compound fields are always read-only,
        /// and any other field is editable.
        /// </summary>
        public override bool IsReadOnlyMember(string fieldName)
        {   switch (fieldName)
			{   case "HysteresisString":
					return (!UseHysteresisFlag);
					
				case "UseOpenBoundaryClasses":
					return (!UseOpenBoundaryClassesFlag);

                case "ReferenceLineString":
                    return (!UseReferenceLineFlag);

                case "UseFirstLastValueAsReversePoints":
                    return (!UseFirstLastValueAsReversePointsFlag);

                case "CountResidues":
                    return (!UseCountingResiduesFlag);

                case "LimitLowerCompoundString":
				case "ClassCountCompoundString":
				case "LimitUpperCompoundString":
				case "UseOpenBoundaryClassesCompound":
					return true;
			}
			return false;
        }
     
		/// <summary>
		/// Works out this node's zero-based index among sibling classifications of the same type
		/// name. Example: siblings A (type X), B (type Y), C (type X) give C the index 1. Only
		/// VBScript produces code, and a node without a parent gives an empty string.
		/// </summary>
		public override string HierarchieToScriptCode()
		{	string ret = String.Empty;
			IParamObject parent = Parent;
			if (parent != null)
			{	// Wenn Klassierung bekannt ist, was die Position? Es k鰊nen ja mehrere Klassierungen vorhanden sein.
				// All sibling classifications are listed, but only those with the same type name
				// move the counter forward.
				IParamObjectList list = parent.GetChildListWithType(typeof(Classification), false);
				int clsPos = -1;
				for (int i = 0; i < list.Count; i++)
				{	Classification curCl = (Classification)list.GetChildAt(i);
					if (curCl.ClassificationTypeName.Equals(ClassificationTypeName))
						clsPos++;
					if (curCl == this)
						break;
				}
				// A negative position means no sibling of this type was counted, and the empty
				// string is returned.
				if (clsPos < 0)
					return ret;
				ScriptLanguage lang = ScriptRecorder.Language;
				switch (lang)
				{	case ScriptLanguage.VBScript:
						ret = ((IMacroRecording)parent).HierarchieToScriptCode();
						if (ret.Length > 0)
							ret = ret + ".TimeAtLevelClassifications.Item(" + clsPos + ")";
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Turns the two recorded channel commands into VBScript, with the first parameter's own
		/// script path as the argument; any other command gives an empty string.
		/// </summary>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{   string ret = String.Empty;
            switch (command)
            {   case "AddClassificationChannel":
					ret = "Set x = " + hier + ".AddClassificationChannel(" + ((MalNode)parameter[0]).HierarchieToScriptCode() + ")";
					break;
				case "DeleteClassificationChannel":
					ret = "Call " + hier + ".DeleteClassificationChannel(" + ((MalNode)parameter[0]).HierarchieToScriptCode() + ")";
					break;
				default:
				    break;
			}
			return ret;
		}
		
        /// <summary>
        /// Built once and shared by all instances through the static fields. The reference-line key
        /// maps to an empty script name.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
		{   get
			{   if (commandListInited == false)
				{   commands = new Dictionary<string, string>();
					commands.Add("name", "Name");
					commands.Add("comment", "Description");
					commands.Add(PARAMETER_ACTIVE, "Active");
					commands.Add(PARAMETER_WORKING_FREQUENCY, "WorkingFrequency");
					commands.Add(PARAMETER_LIMIT_LOWER, "LowerLimit");
					commands.Add(PARAMETER_LIMIT_UPPER, "UpperLimit");
					commands.Add(PARAMETER_CLASS_COUNT, "ClassCount");
					commands.Add(PARAMETER_REFERENCE_LINE, String.Empty);
					commands.Add(PARAMETER_USE_START_TRIGGER, "UseStartTrigger");
					commands.Add(PARAMETER_USE_STOP_TRIGGER, "UseStopTrigger");
					commands.Add(PARAMETER_USE_HOLD_TRIGGER, "UseHoldTrigger");
					commands.Add(PARAMETER_START_TRIGGER_FORMULA, "StartTriggerFormula");
					commands.Add(PARAMETER_STOP_TRIGGER_FORMULA, "StopTriggerFormula");
					commands.Add(PARAMETER_HOLD_TRIGGER_FORMULA, "HoldTriggerFormula");
					commands.Add(PARAMETER_USE_OPEN_BOUNDARY_CLASSES, "UseOpenBoundaryClasses");
					commandListInited = true;
				}
				return commands;
			}
		}
		
		/// <summary>
		/// Without a configuration nothing is selected and -1 is returned. Otherwise the tree
		/// selection is cleared, this node is selected, StatusChanged is raised and the
		/// parameter-sheet display type is returned as an int.
		/// </summary>
		public override int SelectNode()
		{	// 黚ergeordneten deselektieren.
			if (Configuration == null)
				return -1;
			Configuration.UnselectInAcquisitionTree();
			Selected = true;
			FireNodeChange(ConfigurationActions.StatusChanged);
			return (int)DisplayObjectType.MULTIFUNCTIONPARAMSHEET;
		}
        #endregion // MalConfigurationObject
		#endregion // Funktionen

        #region Zeicheneinstellungen(Strings)
        /// <summary>
        /// Die Abtastfrequenz als gruppierten ValueWithUnit-Typ.
        /// </summary>
        public ValueWithUnit WorkingFrequencyValueWithUnit
        {   get
            {   return new ValueWithUnit(WorkingFrequency, PhysicalDimensionTypes.Frequency);
            }
            // Values whose unit is not a frequency are ignored without error; accepted values go
            // through WorkingFrequency, which stores them and notifies.
            set
            {	if (value == WorkingFrequencyValueWithUnit)
					return;
				
                if (value.UnitType == PhysicalDimensionTypes.Frequency)
                	WorkingFrequency = value.Value;
            }
        }

        /// <summary>
        /// Die Abtastfrequenz.
        /// </summary>
        public string WorkingFrequencyString
        {   get
            {   return WorkingFrequencyValueWithUnit.ToString();
            }
            // The text is parsed by ValueWithUnit with a frequency unit and passed through
            // WorkingFrequencyValueWithUnit, so parsing and unit rules come from ValueWithUnit.
            set
            {   if (value == WorkingFrequencyString)
					return;
				
                WorkingFrequencyValueWithUnit = new ValueWithUnit(value, PhysicalDimensionTypes.Frequency);
            }
        }

        /// <summary>
        /// Die Hysterese.
        /// </summary>
        public string HysteresisString
        {   get
            {   if (!UseHysteresisFlag)
           			return String.Empty;

                // Reached only when UseHysteresisFlag is true; otherwise the field shows an empty
                // string.
                return Hysteresis.ToString();
            }
            // Parsed with the current culture's number format, so '0,5' is read as 0.5 under a
            // culture with a decimal comma. Parse failures become ParameterValueInvalidException.
            // With the flag off, an empty input equals the empty getter value and is ignored.
            set
            {	if (value == HysteresisString)
					return;
				
            	double dVal;
                try
                {	dVal = Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                }
                catch
                {   throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                
                // Negative hysteresis is rejected here, before the typed property is set.
                if (dVal < 0)
                    throw new ParameterValueInvalidException(Resources.NEGATIVE_VALUE_NOT_ALLOWED);
                
                Hysteresis = dVal;
            }
        }

        /// <summary>
        /// Der untere Klassenwert.
        /// </summary>
        public string LimitLowerString
        {   get
            {   return LimitLower.ToString();
            }
            // Parsed with the current culture and passed to LimitLower, so the span-keeping shift
            // of the upper limit applies; negative values are allowed here.
            set
            {   if (value == LimitLowerString)
					return;
				double dVal;
                try
                {	dVal = Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                }
                catch
                {   throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                LimitLower = dVal;
            }
        }

        /// <summary>
        /// Der obere Klassenwert.
        /// </summary>
        public string LimitUpperString
        {   get
            {   return LimitUpper.ToString();
            }
            // Parsed with the current culture and passed to LimitUpper, so the lower limit may be
            // shifted to keep the span.
            set
            {   if (value == LimitUpperString)
					return;
				double dVal;
                try
                {	dVal = Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                }
                catch
                {   throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                LimitUpper = dVal;
            }
        }

        /// <summary>
        /// Die Klassenanzahl.
        /// </summary>
        public string ClassCountString
        {   get
            {   return ClassCount.ToString();
            }
            // Convert.ToInt32 rejects fractional or too large text such as '2.5', which ends up as
            // ParameterValueInvalidException; the sign and maximum checks are left to ClassCount.
            set
            {   if (value == ClassCountString)
					return;
				
                int dVal;
                try
                {	dVal = Convert.ToInt32(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                }
                catch
                {   throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                ClassCount = dVal;
            }
        }

        /// <summary>
        /// Pr黤ungsroutine, ob die die angegebene Klassenanzahl im erlaubten Bereich liegt.
        /// </summary>
        /// <param name="classCount">pr黤ende Klassenanzahl</param>
        protected virtual void CheckClassCountMax(int classCount)
        {	if (classCount > ClassCountMax)
                throw new ParameterValueInvalidException(String.Format(Resources.VALUE_SMALLER_EQUAL_TO_REFERENCE_VALUE, ClassCountMax));
        }

        /// <summary>
        /// Die maximal zul鋟sige Klassenanzahl.
        /// </summary>
        protected virtual int ClassCountMax
        {   get { return 1000000; }
        }

        /// <summary>
        /// Die Referenzlinie.
        /// </summary>
        public string ReferenceLineString
        {   get
            {   if (!UseReferenceLineFlag)
           			return String.Empty;

                // May show a value derived from the source channel's display minimum instead of a
                // stored one; shows empty when UseReferenceLineFlag is false.
                return ReferenceLine.ToString();
            }
            // Parsed with the current culture and passed to ReferenceLine; entering the displayed
            // derived value therefore stores nothing.
            set
            {	if (value == ReferenceLineString)
					return;
				
            	double dVal;
                try
                {	dVal = Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                }
                catch
                {   throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                ReferenceLine = dVal;
            }
        }

		/// <summary>
		/// Die vorhandenen Klassenintervalle als
		/// Vordergrundobjekt zur Basisklasse erzeugen.
		/// </summary>
		public virtual string LimitLowerCompoundString
		{   get
			{   return String.Empty;
			}
			// At this level the compound properties return empty or false and their setters do
			// nothing, and IsReadOnlyMember marks all four as read-only.
			set
			{
				// leere Implementation
			}
		}

		/// <summary>
		/// Die vorhandenen Klassenintervalle als
		/// Vordergrundobjekt zur Basisklasse erzeugen.
		/// </summary>
		public virtual string LimitUpperCompoundString
		{   get
			{   return String.Empty;
			}
			set
			{   // leere Implementation.
            }
		}

		/// <summary>
		/// Die vorhandenen Klassenanzahlen als
		/// Vordergrundobjekt zur Basisklasse erzeugen.
		/// </summary>
		public virtual string ClassCountCompoundString
		{   get
			{   return String.Empty;
			}
			set
			{	// leere Implementation
            }
		}

		/// <summary>
		/// Pr黤e ob intern vorhande Offene Klassen zur
		/// zusammengesetzten Klassierung geh鰎en oder nicht.
		/// </summary>
		public virtual bool UseOpenBoundaryClassesCompound
		{	get
			{	return false;
			}
			set
			{
				// leere Implementation
			}
		}


		/// <summary>
		/// Capability flags read by IsReadOnlyMember and by the hysteresis and reference-line
		/// string getters; all are false here and are virtual so a subclass can enable the matching
		/// fields.
		/// </summary>
		public virtual bool UseOpenBoundaryClassesFlag
		{   get { return false; }
		}

		public virtual bool UseHysteresisFlag
		{   get { return false; }
		}
		public virtual bool UseReferenceLineFlag
		{   get { return false; }
		}

		public virtual bool UseCountingResiduesFlag
		{   get { return false; }
		}

		public virtual bool UseFirstLastValueAsReversePointsFlag
		{   get { return false; }
		}

		#endregion
	}
}
