/*
 * Synchronizes an imported XCP protocol description with the previously stored one by building a
 * tree of child synchronization objects and a set of per-setting comparisons. The constructor
 * first lets the subclass set up sample rates and then pairs old DAQ lists with new ones. It
 * counts every old DAQ and calibration-page signal to size the progress display, pairs new signals
 * with old ones by SignalKey, and finally records old signals that disappeared, stepping progress
 * once per old signal. TestProperties compares each protocol setting of the old and new objects by
 * name, and ResetProperty uses the same names to write a stored old value back onto a protocol
 * object.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Abstract base for XCP protocol synchronization. Subclasses supply InitSampleRates and
    /// TestTransportLayerProperties, and the constructor uses the CAN-specific DAQ list child
    /// whenever the new protocol implements IImportedProtocolXcpOnCan.
    /// </summary>
    public abstract class SynchronizingProtocolXcp : SynchronizingProtocol
    {
        #region Constants

        #region Property Names

        /// <summary>
        /// Each name below is both a case label in ResetProperty and the key passed to
        /// CompareProperty in TestProperties, so changing one value changes both paths.
        /// </summary>
        private const string PROPERTY_ADDRESS_GRANULARITY = "AddressGranularity";

        private const string PROPERTY_ADDRESS_EXTENSION_TYPE = "AddrExtensionType";

        private const string PROPERTY_BYTE_ORDER = "ByteOrder";

        private const string PROPERTY_COMMAND_TIMEOUT = "CommandTimeout";

        private const string PROPERTY_DAQ_CONFIG_TYPE = "DaqConfigType";

        private const string PROPERTY_GRANULARITY_ODT_ENTRY_SIZE_DAQ = "GranularityOdtEntrySizeDaq";

        private const string PROPERTY_IDENTIFICATION_FIELD_TYPE = "IdentificationFieldType";

        private const string PROPERTY_MAX_CTO = "MaxCto";

        private const string PROPERTY_MAX_DAQ = "MaxDaq";

        private const string PROPERTY_MAX_DTO = "MaxDto";

        private const string PROPERTY_MAX_EVENT_CHANNEL = "MaxEventChannel";

        private const string PROPERTY_MAX_ODT_ENTRY_SIZE = "MaxOdtEntrySizeDaq";

        private const string PROPERTY_MIN_DAQ = "MinDaq";

        private const string PROPERTY_OPTIMIZATION_TYPE = "OptimizationType";

        private const string PROPERTY_OPTIONAL_COMMAND_LIST = "OptionalCommandList";

        private const string PROPERTY_OVERLOAD_INDICATION_TYPE = "OverloadIndicationType";

        private const string PROPERTY_PID_OFF_SUPPORTED = "PidOffSupported";

        private const string PROPERTY_PRESCALER_SUPPORTED = "PrescalerSupported";

        private const string PROPERTY_STORE_DAQ_SUPPORTED = "StoreDaqSupported";

        /// <summary>
        /// This setting lives on ISeedNKeyedProtocol rather than IXcpProtocol, so both
        /// TestProperties and ResetProperty cast the protocol to that interface to reach
        /// SeedAndKeyFilename.
        /// </summary>
        private const string PROPERTY_SEED_AND_KEY_FILENAME = "SeedAndKey";

        private const string PROPERTY_TIME_STAMP_FIXED = "TimeStampFixed";

        private const string PROPERTY_TIME_STAMP_RESOLUTION = "TimeStampResolution";

        private const string PROPERTY_TIME_STAMP_SIZE = "TimeStampSize";

        private const string PROPERTY_TIME_STAMP_TICKS = "TimeStampTicks";

        private const string PROPERTY_VERSION = "Version";

        private const string PROPERTY_WAIT_TIME_AFTER_EROR = "WaitTimeAfterError";

        /// <summary>
        /// This is the one name in supportedProperties that TestProperties does not compare. It is
        /// protected so subclasses can refer to it, and ResetProperty restores it through the
        /// protocol's TransportLayer object.
        /// </summary>
        protected const string PROPERTY_TRANSPORT_LAYER_VERSION = "TransportLayerVersion";

        #endregion Property Names

        #region Properties

        // Optional:
        private readonly static string[] supportedProperties = new string[]
        {
            PROPERTY_ADDRESS_GRANULARITY,
            PROPERTY_ADDRESS_EXTENSION_TYPE,
            PROPERTY_BYTE_ORDER,
            PROPERTY_COMMAND_TIMEOUT,
            PROPERTY_DAQ_CONFIG_TYPE,
            PROPERTY_GRANULARITY_ODT_ENTRY_SIZE_DAQ,
            PROPERTY_IDENTIFICATION_FIELD_TYPE,
            PROPERTY_MAX_CTO,
            PROPERTY_MAX_DAQ,
            PROPERTY_MAX_DTO,
            PROPERTY_MAX_EVENT_CHANNEL,
            PROPERTY_MAX_ODT_ENTRY_SIZE,
            PROPERTY_MIN_DAQ,
            PROPERTY_OPTIMIZATION_TYPE,
            PROPERTY_OPTIONAL_COMMAND_LIST,
            PROPERTY_OVERLOAD_INDICATION_TYPE,
            PROPERTY_PID_OFF_SUPPORTED,
            PROPERTY_PRESCALER_SUPPORTED,
            PROPERTY_STORE_DAQ_SUPPORTED,
            PROPERTY_SEED_AND_KEY_FILENAME,
            PROPERTY_TIME_STAMP_FIXED,
            PROPERTY_TIME_STAMP_RESOLUTION,
            PROPERTY_TIME_STAMP_SIZE,
            PROPERTY_TIME_STAMP_TICKS,
            PROPERTY_VERSION,
            PROPERTY_WAIT_TIME_AFTER_EROR,
            PROPERTY_TRANSPORT_LAYER_VERSION,
        };


        /// <summary>
        /// Nothing in this class assigns this field. It is exposed through SupportedSampleRates and
        /// stays null unless a subclass sets it.
        /// </summary>
        protected IList<DoubleValueRange> supportedSampleRates;

        /// <summary>
        /// Called as the very first step of this class's constructor, so an override runs before
        /// the subclass's own constructor body. It can therefore rely only on the ecu argument and
        /// on state set up by the base constructors.
        /// </summary>
        protected abstract void InitSampleRates(SynchronizingEcu ecu);
        
        #endregion Properties

        #endregion Constants

        #region Constructors        
        
        /// <summary>
        /// oldProtocol is dereferenced directly, so it must not be null. The 'as' cast passes null
        /// to the base when the old protocol does not implement ISynchronizableImporterObject.
        /// </summary>
        protected SynchronizingProtocolXcp(SynchronizingEcu ecu, IXcpProtocol protocol, IXcpProtocol oldProtocol, SynchronizingObject.ImporterObjectType protoType, MissingSignalHandling missingSignalHandling)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, protoType)
        {
            // Create child objects (DAQ lists):
            InitSampleRates(ecu);

            // Evaluated once, so every matched DAQ list in the loop gets the same child type.
            bool isImportedProtocolXcpOnCan = protocol is IImportedProtocolXcpOnCan;

            // The old DAQ lists drive this loop, so a new DAQ list that matches no old one gets no
            // child here.
            foreach (IXcpDaqList oldDaqList in oldProtocol.DaqListList)
            {
                IXcpDaqList newDaqList = ImportHandlerNoUi.FindMatchingXcpDaqList(oldDaqList, protocol.DaqListList);
                if (newDaqList != null)
                {
                    if (isImportedProtocolXcpOnCan)
                    {
                        childs.Add(new SynchronizingDaqListXcpOnCan(this, newDaqList, oldDaqList));
                    }
                    else
                    {
                        childs.Add(new SynchronizingDaqListXcp(this, newDaqList, oldDaqList));
                    }
                }
                else // Missing daq list
                {
                    // A vanished list is marked selected only if it carried at least one signal.
                    // For example, an old list with 3 signals gives isSelected true, and an empty
                    // one gives false.
                    var isSelected = oldDaqList.GetSignalList().Count > 0;
                    SynchronizingMissingDaqList child = new SynchronizingMissingDaqList(this, oldDaqList, SynchronizingObject.ImporterObjectType.DAQLIST_XCP, isSelected);
                    childs.Add(child);
                }
            }

            // Evaluate the total number of signals (old and new) as number of progress steps:
            ISignalArray countSignalList = new SignalArray();
            // Only old signals are counted. This matches AddMissingSignals, which calls
            // PerformProgressStep once per entry of this same list, so the total set up here and
            // the steps taken agree. A signal appearing in several lists is counted each time.
            foreach (IXcpDaqList daqList in oldProtocol.DaqListList)
            {
                ISignalArray daqSignalList = daqList.GetSignalList();
                countSignalList.AddRange(daqSignalList);
            }
            // CalibrationPages may be null on either protocol, so both collections are guarded,
            // while DaqListList is iterated without a check.
            if (oldProtocol.CalibrationPages != null)
            {
                foreach (IXcpCalibrationPage calPage in oldProtocol.CalibrationPages)
                {
                    ISignalArray calSignalList = calPage.GetSignalList();
                    countSignalList.AddRange(calSignalList);
                }
            }
            ecu.SetupProgress(countSignalList.Count);

            // Create child objects (signals):
            ISignalArray allSignalListNew = new SignalArray();
            // New signals are gathered the same way, DAQ lists first and then calibration pages.
            // This list is also handed to AddMissingSignals to decide which old signals are
            // missing.
            foreach (IXcpDaqList daqList in protocol.DaqListList)
            {
                ISignalArray daqSignalList = daqList.GetSignalList();
                allSignalListNew.AddRange(daqSignalList);
            }
            if (protocol.CalibrationPages != null)
            {
                foreach (IXcpCalibrationPage calPage in protocol.CalibrationPages)
                {
                    ISignalArray calSignalList = calPage.GetSignalList();
                    allSignalListNew.AddRange(calSignalList);
                }
            }

            // Filled from countSignalList, so it maps each SignalKey to an old signal. When a key
            // occurs more than once, only its first old signal is kept.
            Dictionary<string, IXcpSignal> dictSignalInfoNew = new Dictionary<string, IXcpSignal>();
            foreach (IXcpSignal signal in countSignalList)
            {
                if (!dictSignalInfoNew.ContainsKey(signal.SignalKey))
                {
                    dictSignalInfoNew.Add(signal.SignalKey, signal);
                }
            }

            // The foreach casts each element to ImportedXcpSignal, so an element of another type
            // throws InvalidCastException. A new signal becomes a child only if an old signal
            // shares its key, so new signals without an old counterpart get no child. A key
            // repeated in the new list yields one child per occurrence, all paired with the same
            // old signal.
            foreach (ImportedXcpSignal signal in allSignalListNew)
            {
                if (dictSignalInfoNew.ContainsKey(signal.SignalKey))
                {
                    // The scaling is replaced only when the handler's SetOnlyVTabIdentifier flag
                    // is on and the signal names a verbal table. If GetVerbalTableScaling returns
                    // null, OptScaling keeps its current value.
                    if (!string.IsNullOrEmpty(signal.VTabIdentifier) && ecu.Handler.SetOnlyVTabIdentifier)
                    {
                        IVTabScalingImporter vtab = SynchronizingSignal.GetVerbalTableScaling(signal, ecu.Handler.VerbalTables);

                        if (vtab != null)
                        {
                            signal.OptScaling = vtab;
                        }
                    }
                    // attach children:
                    childs.Add(new SynchronizingSignalXcp(this, signal, dictSignalInfoNew[signal.SignalKey]));
                }
            }

            // add missing signals
            AddMissingSignals(ecu, countSignalList, allSignalListNew, missingSignalHandling);
        }

        /// <summary>
        /// Helper method for adding the missing signals of the protocol to the
        /// synchronization model. Also respects progress steps.
        /// </summary>
        /// <param name="ecu">ECU to synchronize with (provides progress methods)</param>
        /// <param name="oldSignalList">Old signal list with all knots of the tree (used for progress callback counter</param>
        /// <param name="newSignalList">New signal list with all knots of the tree</param>
        /// <param name="missingSignalHandling">Specified way for handling missing signals</param>
        private void AddMissingSignals(SynchronizingEcu ecu, ISignalArray oldSignalList, ISignalArray newSignalList, MissingSignalHandling missingSignalHandling)
        {
            // A plain list keeps duplicate keys, which does not change the Contains result below;
            // each lookup scans the whole list.
            List<string> newSignalKeyList = new List<string>();

            // Get a list of all signal keys of the (found) new signals
            foreach (IXcpSignal item in newSignalList)
            {
                newSignalKeyList.Add(item.SignalKey);
            }

            // go through every old signal. All child signals of the protocol object are in this signal list
            // This list is used to determine the progress steps
            foreach (IXcpSignal signal in oldSignalList)
            {
                // NOTE: Tell the progress dialog (or what ever receives the progress events) that it has one step done
                ecu.PerformProgressStep();

                // if not found in the newSignalKeyList, the signal is missing => create missing signal child
                if (!newSignalKeyList.Contains(signal.SignalKey))
                {
                    // An old key that occurs several times and is absent from the new list gives
                    // one missing-signal child per occurrence. Example: old keys A, B, B and new
                    // keys A give three progress steps and two missing children for B.
                    childs.Add(new SynchronizingMissingSignal(signal, this, SynchronizingObject.ImporterObjectType.SIGNAL_XCP, missingSignalHandling));
                }
            }
        }

        #endregion Constructors

        #region Methods

        #region Properties

        /// <summary>
        /// Builds a fresh list from the static array on every read, so callers may modify the
        /// returned list without affecting supportedProperties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                List<string> props = new List<string>();

                // Optional:
                foreach (string prop in supportedProperties)
                {
                    props.Add(prop);
                }

                return props;
            }
        }

        /// <summary>
        /// Resets and if given reapplies the old value if necessary.
        /// </summary>
        /// <param name="prop">Which property</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Dispatch is on the property name; a name not listed falls through the switch and
            // nothing is reset. Each cast unboxes OldValue, so its runtime type must match
            // exactly, for example a boxed ushort for MaxDaq; a boxed int there throws
            // InvalidCastException. ImporterObject must also implement IXcpProtocol.
            switch (prop.Property)
            {
                case PROPERTY_ADDRESS_EXTENSION_TYPE:
                    ((IXcpProtocol)prop.ImporterObject).AddrExtensionType = (byte)prop.OldValue;
                    break;

                // The object is cast on to ISeedNKeyedProtocol to reach the file name. A null
                // OldValue casts to a null string without error.
                case PROPERTY_SEED_AND_KEY_FILENAME:
                    ((ISeedNKeyedProtocol)(IXcpProtocol)prop.ImporterObject).SeedAndKeyFilename = (string)prop.OldValue;
                    break;

                case PROPERTY_WAIT_TIME_AFTER_EROR:
                    ((IXcpProtocol)prop.ImporterObject).WaitTimeAfterError = (ushort)prop.OldValue;
                    break;

                case PROPERTY_BYTE_ORDER:
                    ((IXcpProtocol)prop.ImporterObject).ByteOrder = (ByteOrder)prop.OldValue;
                    break;

                case PROPERTY_IDENTIFICATION_FIELD_TYPE:
                    ((IXcpProtocol)prop.ImporterObject).IdentificationFieldType = (byte)prop.OldValue;
                    break;

                case PROPERTY_TIME_STAMP_FIXED:
                    ((IXcpProtocol)prop.ImporterObject).TimeStampFixed = (bool)prop.OldValue;
                    break;

                case PROPERTY_STORE_DAQ_SUPPORTED:
                    ((IXcpProtocol)prop.ImporterObject).StoreDaqSupported = (bool)prop.OldValue;
                    break;

                case PROPERTY_MAX_CTO:
                    ((IXcpProtocol)prop.ImporterObject).MaxCto = (byte)prop.OldValue;
                    break;

                case PROPERTY_MIN_DAQ:
                    ((IXcpProtocol)prop.ImporterObject).MinDaq = (byte)prop.OldValue;
                    break;

                case PROPERTY_COMMAND_TIMEOUT:
                    ((IXcpProtocol)prop.ImporterObject).CmdTimeout = (uint)prop.OldValue;
                    break;

                case PROPERTY_VERSION:
                    ((IXcpProtocol)prop.ImporterObject).Version = (ushort)prop.OldValue;
                    break;

                case PROPERTY_OPTIMIZATION_TYPE:
                    ((IXcpProtocol)prop.ImporterObject).OptimizationType = (byte)prop.OldValue;
                    break;

                case PROPERTY_DAQ_CONFIG_TYPE:
                    ((IXcpProtocol)prop.ImporterObject).DaqConfigType = (byte)prop.OldValue;
                    break;

                // This case and the seed-and-key case are reference casts and accept a null
                // OldValue. Every value-type case needs a non-null OldValue, since unboxing null
                // throws.
                case PROPERTY_OPTIONAL_COMMAND_LIST:
                    ((IXcpProtocol)prop.ImporterObject).OptionalCmdList = (byte[])prop.OldValue;
                    break;

                case PROPERTY_TIME_STAMP_RESOLUTION:
                    ((IXcpProtocol)prop.ImporterObject).TimeStampResolution = (DaqTimestampUnit)prop.OldValue;
                    break;

                case PROPERTY_MAX_ODT_ENTRY_SIZE:
                    ((IXcpProtocol)prop.ImporterObject).MaxOdtEntrySizeDaq = (byte)prop.OldValue;
                    break;

                case PROPERTY_PRESCALER_SUPPORTED:
                    ((IXcpProtocol)prop.ImporterObject).PrescalerSupported = (bool)prop.OldValue;
                    break;

                case PROPERTY_GRANULARITY_ODT_ENTRY_SIZE_DAQ:
                    ((IXcpProtocol)prop.ImporterObject).GranularityOdtEntrySizeDaq = (byte)prop.OldValue;
                    break;

                case PROPERTY_MAX_DAQ:
                    ((IXcpProtocol)prop.ImporterObject).MaxDaq = (ushort)prop.OldValue;
                    break;

                case PROPERTY_OVERLOAD_INDICATION_TYPE:
                    ((IXcpProtocol)prop.ImporterObject).OverloadIndicationType = (byte)prop.OldValue;
                    break;

                case PROPERTY_TIME_STAMP_TICKS:
                    ((IXcpProtocol)prop.ImporterObject).TimeStampTicks = (int)prop.OldValue;
                    break;

                case PROPERTY_PID_OFF_SUPPORTED:
                    ((IXcpProtocol)prop.ImporterObject).PidOffSupported = (bool)prop.OldValue;
                    break;

                case PROPERTY_ADDRESS_GRANULARITY:
                    ((IXcpProtocol)prop.ImporterObject).AddressGranularity = (byte)prop.OldValue;
                    break;

                case PROPERTY_MAX_EVENT_CHANNEL:
                    ((IXcpProtocol)prop.ImporterObject).MaxEventChannel = (ushort)prop.OldValue;
                    break;

                case PROPERTY_MAX_DTO:
                    ((IXcpProtocol)prop.ImporterObject).MaxDto = (ushort)prop.OldValue;
                    break;

                case PROPERTY_TIME_STAMP_SIZE:
                    ((IXcpProtocol)prop.ImporterObject).TimeStampSize = (byte)prop.OldValue;
                    break;

                // Written through the TransportLayer property, so the target protocol must have a
                // non-null TransportLayer.
                case PROPERTY_TRANSPORT_LAYER_VERSION:
                    ((IXcpProtocol)prop.ImporterObject).TransportLayer.TransportLayerVersion = (ushort)prop.OldValue;
                    break;
            }
        }

        #endregion Properties

        #region Helpers

        /// <summary>
        /// Returns the field reference itself, so callers share whatever list a subclass stored
        /// there, or get null if none was set.
        /// </summary>
        internal IList<DoubleValueRange> SupportedSampleRates
        {
            get
            {
                return supportedSampleRates;
            }
        }

        /// <summary>
        /// Subclasses implement the transport-layer comparisons here. This class declares the
        /// method but does not call it.
        /// </summary>
        protected abstract void TestTransportLayerProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol);

        /// <summary>
        /// Compares the 26 non-transport settings, each passing the name constant, old value, new
        /// value, a display label from Resources and, for some, a display format. The caller
        /// decides when to run it.
        /// </summary>
        protected void TestProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {

            CompareProperty(PROPERTY_ADDRESS_GRANULARITY, oldProtocol.AddressGranularity, protocol.AddressGranularity, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_GRANULARITY);
            CompareProperty(PROPERTY_ADDRESS_EXTENSION_TYPE, oldProtocol.AddrExtensionType, protocol.AddrExtensionType, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_EXTENSION_TYPE);
            CompareProperty(PROPERTY_BYTE_ORDER, oldProtocol.ByteOrder, protocol.ByteOrder, Resources.PROPERTY_GRID_PROTO_PROP_BYTE_ORDER);
            // CommandTimeout and WaitTimeAfterError are passed with the TimeMs format. The flag
            // settings use Boolean, and the command list uses ByteArray.
            CompareProperty(PROPERTY_COMMAND_TIMEOUT, oldProtocol.CmdTimeout, protocol.CmdTimeout, Resources.PROPERTY_GRID_PROTO_PROP_COMMAND_TIMEOUT, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_DAQ_CONFIG_TYPE, oldProtocol.DaqConfigType, protocol.DaqConfigType, Resources.PROPERTY_GRID_PROTO_PROP_DAQ_CONFIG_TYPE);
            CompareProperty(PROPERTY_GRANULARITY_ODT_ENTRY_SIZE_DAQ, oldProtocol.GranularityOdtEntrySizeDaq, protocol.GranularityOdtEntrySizeDaq, Resources.PROPERTY_GRID_PROTO_PROP_GRANULARITY_ODT_ENTRY_SIZE_IN_DAQ);
            CompareProperty(PROPERTY_IDENTIFICATION_FIELD_TYPE, oldProtocol.IdentificationFieldType, protocol.IdentificationFieldType, Resources.PROPERTY_GRID_PROTO_PROP_IDENTIFICATION_FIELD_TYPE);
            CompareProperty(PROPERTY_MAX_CTO, oldProtocol.MaxCto, protocol.MaxCto, Resources.PROPERTY_GRID_PROTO_PROP_MAX_CTO);
            CompareProperty(PROPERTY_MAX_DAQ, oldProtocol.MaxDaq, protocol.MaxDaq, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DAQ);
            CompareProperty(PROPERTY_MAX_DTO, oldProtocol.MaxDto, protocol.MaxDto, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DTO);
            CompareProperty(PROPERTY_MAX_EVENT_CHANNEL, oldProtocol.MaxEventChannel, protocol.MaxEventChannel, Resources.PROPERTY_GRID_PROTO_PROP_MAX_EVENT_CHANNEL);
            CompareProperty(PROPERTY_MAX_ODT_ENTRY_SIZE, oldProtocol.MaxOdtEntrySizeDaq, protocol.MaxOdtEntrySizeDaq, Resources.PROPERTY_GRID_PROTO_PROP_MAX_ODT_ENTRY_SIZE_IN_DAQ);
            CompareProperty(PROPERTY_MIN_DAQ, oldProtocol.MinDaq, protocol.MinDaq, Resources.PROPERTY_GRID_PROTO_PROP_MIN_DAQ);
            CompareProperty(PROPERTY_OPTIMIZATION_TYPE, oldProtocol.OptimizationType, protocol.OptimizationType, Resources.PROPERTY_GRID_PROTO_PROP_OPTIMIZATION_TYPE);
            CompareProperty(PROPERTY_OPTIONAL_COMMAND_LIST, oldProtocol.OptionalCmdList, protocol.OptionalCmdList, Resources.PROPERTY_GRID_PROTO_PROP_OPTIONAL_COMMAND_LIST, PropertyValueDisplayFormat.ByteArray);
            CompareProperty(PROPERTY_OVERLOAD_INDICATION_TYPE, oldProtocol.OverloadIndicationType, protocol.OverloadIndicationType, Resources.PROPERTY_GRID_PROTO_PROP_OVERLOAD_INDICATION_TYPE);
            CompareProperty(PROPERTY_PID_OFF_SUPPORTED, oldProtocol.PidOffSupported, protocol.PidOffSupported, Resources.PROPERTY_GRID_PROTO_PROP_PID_OFF_SUPPORTED, PropertyValueDisplayFormat.Boolean);
            CompareProperty(PROPERTY_PRESCALER_SUPPORTED, oldProtocol.PrescalerSupported, protocol.PrescalerSupported, Resources.PROPERTY_GRID_PROTO_PROP_PRESCALER_SUPPORTED, PropertyValueDisplayFormat.Boolean);
            CompareProperty(PROPERTY_STORE_DAQ_SUPPORTED, oldProtocol.StoreDaqSupported, protocol.StoreDaqSupported, Resources.PROPERTY_GRID_PROTO_PROP_STORE_DAQ_SUPPORTED, PropertyValueDisplayFormat.Boolean);
            // Both protocols are cast directly to ISeedNKeyedProtocol, so each must implement it
            // or InvalidCastException is thrown before CompareProperty runs.
            CompareProperty(PROPERTY_SEED_AND_KEY_FILENAME, ((ISeedNKeyedProtocol)oldProtocol).SeedAndKeyFilename, ((ISeedNKeyedProtocol)protocol).SeedAndKeyFilename, Resources.PROPERTY_GRID_PROTO_PROP_SEED_AND_KEY);
            CompareProperty(PROPERTY_TIME_STAMP_FIXED, oldProtocol.TimeStampFixed, protocol.TimeStampFixed, Resources.PROPERTY_GRID_PROTO_PROP_TIME_STAMP_FIXED, PropertyValueDisplayFormat.Boolean);
            CompareProperty(PROPERTY_TIME_STAMP_RESOLUTION, oldProtocol.TimeStampResolution, protocol.TimeStampResolution, Resources.PROPERTY_GRID_PROTO_PROP_TIME_STAMP_RESOLUTION);
            CompareProperty(PROPERTY_TIME_STAMP_SIZE, oldProtocol.TimeStampSize, protocol.TimeStampSize, Resources.PROPERTY_GRID_PROTO_PROP_TIME_STAMP_SIZE);
            CompareProperty(PROPERTY_TIME_STAMP_TICKS, oldProtocol.TimeStampTicks, protocol.TimeStampTicks, Resources.PROPERTY_GRID_PROTO_PROP_TIME_STAMP_TICKS);
            CompareProperty(PROPERTY_VERSION, oldProtocol.Version, protocol.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
            // This is the last comparison. TransportLayerVersion is not compared in this method.
            CompareProperty(PROPERTY_WAIT_TIME_AFTER_EROR, oldProtocol.WaitTimeAfterError, protocol.WaitTimeAfterError, Resources.PROPERTY_GRID_PROTO_PROP_WAIT_TIME_AFTER_ERROR, PropertyValueDisplayFormat.TimeMs);
        }

        #endregion Helpers

        #endregion Methods
    }
}
