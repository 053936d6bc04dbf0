/*
 * Holds one signal whose name collides during an import in the duplicate signal names dialog,
 * together with the name it would get and whether that name still collides. NewSignalName follows
 * the dialog's currently selected strategy, so it and the conflict check change when the user
 * switches strategy or edits ManuallySetSignalName. CheckConflictResolved must be called again
 * after such changes, since ConflictReason is only recomputed there.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
    class RenameSignal
    {
        /// <summary>
        /// Used only by the third conflict check, which looks at names already present in the
        /// configuration.
        /// </summary>
        private readonly ISignalList connector;
        private readonly DuplicateSignalNamesDialog dialog;

        public RenameSignal(DuplicateSignalNamesDialog dlg, ISignalList busConnector, ISignal signal)
        {
            dialog = dlg;
            connector = busConnector;
            Signal = signal;
            // Copies the strategy selected at construction time; NewSignalName reads the dialog's
            // live selection instead.
            Strategy = dlg.SelectedStrategy;

            // Set user-choosen-name to original name
            ManuallySetSignalName = signal.Name;
        }

        public ISignal Signal { get; private set; }

        public string ManuallySetSignalName { get; set; }

        /// <summary>
        /// Labels where an imported signal comes from, e.g. ECU "Engine" with CAN message
        /// "EngineData" gives "Engine / EngineData".
        /// </summary>
        public string Reference
        {
            get
            {
                if (Signal is IImportedSignal)
                {
                    IEcu owningEcu = Signal.GetAncestorWithType(typeof(IEcu)) as IEcu;
                    if (owningEcu != null)
                    {
                        string ecuName = owningEcu.Name;
                        switch (Signal)
                        {
                            case ICanDBSignal castedCanDbSig:
                                if (castedCanDbSig.GetAncestorWithType(typeof(ICanMessage)) is ICanMessage msg)
                                    return ecuName + " / " + msg.Name;
                                break;
                            case IFlexRaySignal castedFlexraySig:
                                if (castedFlexraySig.GetAncestorWithType(typeof(IFlexRayFrame)) is IFlexRayFrame frame)
                                    return ecuName + " / " + frame.Name;
                                break;
                            case IJ1939Signal castedJ1939Signal:
                                if (castedJ1939Signal.GetAncestorWithType(typeof(IJ1939Message)) is IJ1939Message j1939Msg)
                                    return ecuName + " / " + j1939Msg.Name;
                                break;
                        }
                        // Reached when the signal has no matching message or frame ancestor, or is
                        // another imported signal type, so only the ECU name is shown.
                        return ecuName;
                    }
                }

                // Default, may be extended for future signals
                return string.Empty;
            }
        }

        public string OriginalSignalName => Signal.Name;

        /// <summary>
        /// Every strategy other than ManuallyRenameSignals yields the unchanged signal name.
        /// </summary>
        public string NewSignalName
        {
            get
            {
                switch (dialog.SelectedStrategy)
                {
                    case DuplicateSignalNamesDialog.ResolutionStrategy.NoSignalNameChange:
                        return Signal.Name;
                    case DuplicateSignalNamesDialog.ResolutionStrategy.ManuallyRenameSignals:
                        return ManuallySetSignalName;
                    default:
                        return OriginalSignalName;
                }
            }
        }

        public bool IsConflictResolved
        {
            // Before CheckConflictResolved has run, ConflictReason is null, so this reports
            // resolved.
            get { return string.IsNullOrEmpty(ConflictReason); }
        }

        public string ConflictReason { get; internal set; }

        public DuplicateSignalNamesDialog.ResolutionStrategy Strategy { get; internal set; }

        /// <summary>
        /// Checks run in order and stop at the first hit; the comparison is ordinal and
        /// case-sensitive, so "Speed" and "speed" do not clash.
        /// </summary>
        internal void CheckConflictResolved()
        {
            // First: Check against other signals in list
            RenameSignal conflict = dialog.SignalsToRename.Find(o => o != this && o.NewSignalName.Equals(NewSignalName));
            // Two entries renamed manually to the same name each get this reason when checked.
            if (conflict != null)
                ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_IMPORT;

            else
            {
                // Second: Check against already imported signals
                ISignal conflict2 = dialog.OtherSignals.Find(o => o.Name.Equals(NewSignalName));
                if (conflict2 != null)
                    ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_IMPORT;
                else
                {
                    // Third: Check against existing signals in config
                    if (connector is IBusConnectorImporter)
                    {
                        // Importing connectors answer the lookup themselves instead of having
                        // their signal list scanned.
                        if (((IBusConnectorImporter)connector).SignalNameExists(NewSignalName))
                        {
                            ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_CONFIG;
                            return;
                        }
                    }
                    else
                    {
                        foreach (ISignal signal in connector.GetSignalList())
                        {
                            if (signal.Name.Equals(NewSignalName))
                            {
                                ConflictReason = Resources.DUPLICATE_SIGNAL_NAME_LOCATION_CONFIG;
                                return;
                            }
                        }
                    }

                    // Empty marks the name as free, which makes IsConflictResolved true.
                    ConflictReason = string.Empty;
                }
            }
        }
    }
}
