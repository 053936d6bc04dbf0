namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Implements the synchonisation management for UDS protocol objects.
    /// </summary>
    internal abstract class SynchronizingProtocolUdsBase : SynchronizingProtocol
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolUdsBase" /> class.
        /// </summary>
        /// <param name="ecu">The ECU this protocol belongs to.</param>
        /// <param name="protocol">The importer object (new version).</param>
        /// <param name="oldProtocol">The importer object (old version).</param>
        /// <param name="missingSignalHandling">If set to <c>SCALING_OVERWRITE</c>, only the verbal tables will be overwritten.</param>
        /// <param name="syncByNameOnly">If set to <c>true</c>, a synchro-object is only created if the names match.</param>
        public SynchronizingProtocolUdsBase(SynchronizingEcu ecu, IProtocol protocol, IProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_UDS)
        {
            // The caption is set before TestProperties runs, so differences recorded there can
            // already show it.
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_UDS;
            // TestProperties is virtual and runs from the base constructor, so derived overrides
            // execute before their own constructor bodies; they must rely only on their parameters
            // and static data.
            this.TestProperties(protocol, oldProtocol);
            // The old signals are copied into a fresh array so later steps do not work on the list
            // object owned by the old protocol.
            ISignalArray sigList = new SignalArray();
            ISignalArray oldSigList = oldProtocol.GetSignalList();
            sigList.AddRange(oldSigList);
            // One progress step per old signal, matching the PerformProgressStep call made for
            // each old signal in AddMissingSignals.
            ecu.SetupProgress(sigList.Count);
            ISignalArray newSigList = new SignalArray();
            // The variable is reused here to hold the new protocol's signal list.
            oldSigList = protocol.GetSignalList();
            newSigList.AddRange(oldSigList);           
            // Groups old signals by key; several old signals may share a key, so each entry keeps
            // them in their original order.
            Dictionary<string, List<IUdsSignal>> sigDict = new Dictionary<string, List<IUdsSignal>>();
            foreach (IUdsSignal udsSig in sigList)
            {
                if (!sigDict.ContainsKey(udsSig.SignalKey))
                {
                    sigDict.Add(udsSig.SignalKey, new List<IUdsSignal> { udsSig });
                }
                else
                {
                    sigDict[udsSig.SignalKey].Add(udsSig);
                }
            }           
            foreach (ImportedUdsSignal udsSig in newSigList)
            {
                // A new signal with no old key gets no synchronizing child here; it is neither
                // paired nor reported as missing.
                if (!sigDict.ContainsKey(udsSig.SignalKey))
                {
                    continue;
                }               
                IUdsSignal oldUdsSig = null;
                // The first old signal with this key wins; with syncByNameOnly that is always the
                // first in the group, otherwise the first whose Address also matches.
                foreach (IUdsSignal pcsSig in sigDict[udsSig.SignalKey])
                {
                    // With syncByNameOnly false, a key match with a different address leaves the
                    // new signal unpaired, yet the old one is not reported as missing because its
                    // key still exists in the new list.
                    if (syncByNameOnly || (pcsSig.Address == udsSig.Address))
                    {
                        oldUdsSig = pcsSig;
                        break;
                    }
                }

                if (oldUdsSig == null)
                {
                    continue;
                }                
                // Only new signals naming a verbal table get their scaling swapped, and only when
                // the handler asks for identifier-only handling.
                if (!string.IsNullOrEmpty(udsSig.VTabIdentifier) && ecu.Handler.SetOnlyVTabIdentifier)
                {
                    IVTabScalingImporter newScaling = SynchronizingSignal.GetVerbalTableScaling(udsSig, ecu.Handler.VerbalTables);
                    // If no matching verbal table is found, the signal keeps the scaling it came
                    // with.
                    if (newScaling != null)
                    {
                        udsSig.OptScaling = newScaling;
                    }
                }
                this.childs.Add(new SynchronizingSignalUds(this, udsSig, oldUdsSig));
            }

            // Runs after pairing so the children list holds paired signals first, then missing
            // ones.
            this.AddMissingSignals(ecu, sigList, newSigList, missingSignalHandling);
        }

        #endregion

        #region Protected Constants

        /// <summary>
        /// These names are the keys that ResetProperty switches on and that subclasses list as
        /// supported, so they must match the names passed to CompareProperty.
        /// </summary>
        protected const string PROPERTY_ADDRESSING_MODE = "AddressingMode";
        protected const string PROPERTY_ECU_ADDRESS = "EcuAddr";
        protected const string PROPERTY_EXT_RESPONSE_TIMEOUT = "ExtResponseTimeoutMs";
        protected const string PROPERTY_RESPONSE_TIMEOUT_MS = "ResponseTimeoutMs";
        protected const string PROPERTY_VERSION = "Version";

        #endregion

        /// <summary>
        /// Checks if the properties on both protocols of any type on UDS are matching ..
        /// </summary>
        /// <param name="protocol">The importer object (new version).</param>
        /// <param name="oldProtocol">The importer object (old version).</param>
        protected abstract void TestProperties(IProtocol protocol, IProtocol oldProtocol);

        /// <summary>
        /// Adds all signals existing within the old signal list.
        /// </summary>
        /// <param name="missingSignalHandling">
        ///   If given only a set of all missing signals will passed, otherwise
        ///   a synchonizing missing signal object is created for any signal.
        /// </param>
        private void AddMissingSignals(SynchronizingEcu ecu, ISignalArray oldSignalList, ISignalArray newSignalList, MissingSignalHandling missingSignalHandling)
        {
            // Only keys are compared, so an old signal counts as present if any new signal shares
            // its key, whatever its address.
            List<string> sigListNew = new List<string>();
            foreach (IUdsSignal newSig in newSignalList)
            {
                sigListNew.Add(newSig.SignalKey);
            }

            foreach (IUdsSignal oldSig in oldSignalList)
            {
                ecu.PerformProgressStep();
                // List.Contains is a linear scan, so this loop is quadratic in the signal counts.
                if (!sigListNew.Contains(oldSig.SignalKey))
                {
                    this.childs.Add(new SynchronizingMissingSignal(oldSig, this, ImporterObjectType.SIGNAL_UDS, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Reseting the value of synchronizing object.
        /// </summary>
        /// <param name="prop">The synchronizing property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Names not handled here are ignored silently. Each cast must match the type that
            // CompareProperty recorded for the property, or an InvalidCastException is thrown.
            switch (prop.Property)
            {
                case PROPERTY_ADDRESSING_MODE:
                    ((IUdsProtocolBase)prop.ImporterObject).AddressingMode = (uint)prop.OldValue;
                    break;
                case PROPERTY_ECU_ADDRESS:
                    ((IUdsProtocolBase)prop.ImporterObject).EcuAddr = (uint)prop.OldValue;
                    break;
                case PROPERTY_EXT_RESPONSE_TIMEOUT:
                    ((IUdsProtocolBase)prop.ImporterObject).ExtResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_RESPONSE_TIMEOUT_MS:
                    ((IUdsProtocolBase)prop.ImporterObject).ResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_VERSION:
                    ((IUdsProtocolBase)prop.ImporterObject).Version = (int)prop.OldValue;
                    break;
            }
        }
    }
}
