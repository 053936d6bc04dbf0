/*
 * Models a GMLAN transmission class as a tree node that holds signals and stores a transmission
 * category and a request rate. The request rate is not stored itself but derived from the node's
 * sample rate, and the category is kept as a recordable parameter whose changes fire a
 * ConfiguredRtInit event. Signals are added through InsertSignal, which registers new ones with
 * the configuration. Deleting the last child can instead remove the whole class through the parent
 * protocol. The property set shown in the editor is built once and shared by all instances.
 */
using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class TransmissionClassGmLan : MalNode, ITransmissionClass, IMalTransmissionClassGmLan
    {
        private const string PARAMETER_CATEGORY = "category";

        #region constructors

        /// <summary>
        /// Erzeugt ein neues Uebertragungsklasse.
        /// </summary>
        public TransmissionClassGmLan()
        {
            // The getter already reports Slow when no value is stored, so this assignment returns
            // early and stores nothing; RequestRate = 1000 sets a sample rate of 1.0.
            TransmissionCategory = TransmissionCategory.Slow;
            RequestRate = 1000;
        }

        public TransmissionClassGmLan(IDServer idServer)
            : base(idServer)
        {
            TransmissionCategory = TransmissionCategory.Slow;
            RequestRate = 1000;
        }

        #endregion constructors

        #region virtual methods

        /// <summary>
        /// Liefert die Iconpositon im Setup-Baum zurueck, wobei diese Methode in den 
        /// abgeleiteten Klassen neu implementiert wird.
        /// </summary>
        /// <returns>Iconposition oder -1, falls diese nicht im Setup angezeigt werden soll</returns>
        public override int ShownInSetupTree()
        {
            return (int)TreeIconKey.TransmissionClassGmLan;
        }

        /// <summary>
        /// Liefert die Gruppe, zu der diese Klasse gehoert und durchgereicht werden
        /// </summary>
        /// <returns>Gruppe</returns>
        public override GroupType GetGroup()
        {
            return GroupType.MalNode;
        }

        /// <summary>
        /// Prueft ob der Zugriff auf diesen Knoten erlaubt ist.
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public override bool CanPaste(GroupType group)
        {
            // Both the group check and the AllowPaste flag of the shared property set must pass.
            return (group == GroupType.MalNode || group == GroupType.Channel) && this.GetPropertySet().AllowPaste;
        }

        /// <summary>
        /// Baumgruppen-Einfuegemechanismus, setzt die vorhanden Werte der dieser Ausgabeklasse basierenden Werte
        /// </summary>
        /// <param name="sourceNode">Quellknoten mit den vorhandenen Werten</param>
        /// <param name="insertIndex">Einfuegeposition</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);

            TransmissionClassGmLan transmissionClassGmLan = sourceNode as TransmissionClassGmLan;
            if (transmissionClassGmLan == null)
                return;
                
            // Only a source of the same type passes its category on; a failure while setting it is
            // traced as a warning and the paste goes on.
            try
            {
                TransmissionCategory = transmissionClassGmLan.TransmissionCategory;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Release, "CONFIGURATION", "Paste-TransmissionClassGmLan {0}: {1}", Name, e.ToString());
            }
        }

        /// <summary>
        /// When the parent is a ProtocolGmLan and this class has at most one child, the parent
        /// deletes this whole class instead of leaving it empty.
        /// </summary>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // Wird von ProtocolGmLAN aus auch aufgerufen
            if (!(parent is ProtocolGmLan && childList.Count <= 1))
                base.DeleteChildNode(node, checkCanDelete);
            else
                (parent as ProtocolGmLan).DeleteChildNode(this);
        }

        #endregion //virtual methods

        #region methods
        public void AddSignal(ISignal signal)
        {
            InsertSignal(this.childList.Count, signal, false);
        }

        public void InsertSignal(int insertIndex, ISignal signal, bool signalAlreadyExists)
        {
            // Only new signals get their parent set and their initialisation run; the casts
            // require a SignalGmLan.
            if (!signalAlreadyExists)
            {
                signal.Parent = this;
                ((SignalGmLan)signal).InitAfterCreation();
            }

            InsertChildAt(insertIndex, signal);
           
            // For new signals, logger channels are made local and the signal is registered as a
            // configuration variable, but only after it is in the child list. Existing signals are
            // only inserted, and Created fires in both cases.
            if (!signalAlreadyExists)
            {
                MakeLoggerChannelsLocal();

                if (Configuration != null)
                    this.Configuration.SetVariable(signal as Signal);
            }

            ((SignalGmLan)signal).FireNodeChange(ConfigurationActions.Created);
        }

        public void RemoveSignal(ISignal signal)
        {
            ((Signal)signal).PrepareRemove();
            base.RemoveChild(signal);
        }
        #endregion methods

        #region public properties

        public int RequestRate
        {
            get
            {
                if (!HasValue(PARAMETER_SAMPLE_RATE))
                {
                    // Without a stored sample rate the default of 1000 is reported.
                    return 1000;
                }

                // The request rate is 1000 divided by the sample rate, rounded by Convert.ToInt32;
                // a sample rate of 4 reads back as 250.
                double temp = 1000 / this.SampleRateValue;
                return Convert.ToInt32(temp);
            }
            set
            {
                // Stored as 1000.0 / value, so 250 becomes 4.0 and 1000 becomes 1.0; a value of 0
                // passes positive infinity.
                SetBestMatchingSampleRate(1000.0 / value);
            }
        }

        public TransmissionCategory TransmissionCategory
        {
            get
            {
                return (TransmissionCategory)GetValue(PARAMETER_CATEGORY, TransmissionCategory.Slow);
            }
            set
            {
                // Setting the current value records nothing and fires no event.
                if (value == TransmissionCategory)
                    return;

                SetOrAddRecordableValue(PARAMETER_CATEGORY, (int)value);

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);

            }
        }

        #endregion public properties

        #region private

        private static IpeMotionNodePropertySet propertySetTransmssionClassGmLan;
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Built on first use and shared by all instances through the static field; the single
            // General group with the category entry is added before Init is called.
            if (propertySetTransmssionClassGmLan == null)
            {
                propertySetTransmssionClassGmLan = new IpeMotionNodePropertySet("TransmissionClass");

                IpeMotionNodePropertyGroup group;
                group = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);
                group.AddNode(new IpeMotionNodePropertySetable("TransmissionCategory", "TransmissionCategory", Properties.Resources.PROPERTY_TRANSMISSION_CLASS_CATEGORY, Properties.Resources.PROPERTY_TRANSMISSION_CLASS_CATEGORY));
                propertySetTransmssionClassGmLan.AddGroup(group);
                propertySetTransmssionClassGmLan.Init();
            }

            return propertySetTransmssionClassGmLan;
        }


        #endregion private
    }
}
