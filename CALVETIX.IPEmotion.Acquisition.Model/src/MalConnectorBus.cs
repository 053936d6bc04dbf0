/*
 * Represents a bus connector in the acquisition configuration tree. It answers capability queries
 * (sample rates, data types, ECU limits, supported protocols, output and event signals) by finding
 * child templates under the ECU-configuration template of its MAL template. It also finds CAN-id
 * conflicts between the ECUs of its ECU configuration and marks the conflicting ECUs with a shared
 * warning code. CheckForConflicts() runs after loading and, on CAN connectors, at the end of
 * FinishImport. An import runs as BeginImport, then FinishImport; each puts the connector's
 * signals and DAQ lists into or out of import mode and raises ImportStarting or ImportFinishing.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Base;

using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;

using CALVETIX.Acquisition.Model;

using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

#endregion


namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Most import-format checks return false here; a derived connector can override the virtual
	/// ones for the formats it accepts. Several bus parameters throw NotAvailableException.
	/// </summary>
	public class MalConnectorBus : MalConnector, IBusConnectorImporter
	{
		/// <summary>
		/// Status code used both to add and to remove the resource-conflict warning on ECUs.
		/// CheckForConflicts() removes warnings by this code before adding new ones, so both calls
		/// must use the same value.
		/// </summary>
		private const int conflictWarning = 0x10000;

        public MalConnectorBus()
            : base()
        { }
        public MalConnectorBus(Shared.Model.IDServer idServer)
            : base(idServer)
        { }
        /// <summary>
        /// Conflict warnings are not kept as stored state here; they are worked out again from the
        /// ECUs each time the connector is loaded.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            // Called after the base initialization so the scan works on the loaded ECU
            // configuration.
            CheckForConflicts();
        }

        /// <summary>
        /// Builds a readable path from this connector up through its ancestors. Example: connector
        /// "CAN1" under device "Dev" under MalConfiguration "Cfg" gives "CAN1/Dev/Cfg".
        /// </summary>
        public override string Source
        {
            get
            {
                // The connector's own name comes first, and ancestors are appended after it, so
                // the path reads from the leaf to the root.
                string retVal = Name;
                AcquisitionNode node = Parent as AcquisitionNode;
                while (node != null)
                {
                    // Each ancestor is added after a slash. The loop ends once a MalConfiguration
                    // has been appended, or when an ancestor is not an AcquisitionNode.
                    retVal = retVal + "/";
                    retVal = retVal + node.Name;
                    // The MalConfiguration is the last node included, so the path never reaches
                    // nodes above it.
                    if (node is MalConfiguration)
                        break;
                    node = (AcquisitionNode)node.Parent;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Default for every import-format query in this group is false. Only an override in a
        /// derived connector enables a format.
        /// </summary>
        public virtual bool IsSuitableForImportDbc()
        {
            return false;
        }

        public virtual bool IsSuitableForImportSend()
        {
            return false;
        }

        public virtual bool IsSuitableForImportA2l()
        {
            return false;
        }

        public virtual bool IsSuitableForImportAutosar()
        {
            return false;
        }
        public virtual bool IsSuitableForImportUdsAcquisition()
        {
            return false;
        }
        public virtual bool IsSuitableForImportGmLan()
        {
            return false;
        }

        public virtual bool IsSuitableForImportFlexRayParameter()
        {
            return false;
        }

        public virtual bool IsSuitableForImportFibex()
        {
            return false;
        }

        /// <summary>
        /// True only when the connector has a template and a UDS protocol template is found below
        /// it. ProtocolSupportsDiagnostic builds on this result.
        /// </summary>
        public bool IsSuitableForDiagnostic()
        {
            if (malTemplate == null)
            {
                return false;
            }
            // if there is a dignostic template, it must be suitable for diagnostics
            MalTemplate diag = malTemplate.FindChildFromClass(MalClassType.MalProtocolUds, true);
            return diag != null;
        }
        /// <summary>
        /// An import needs an ECU-configuration template child, looked up with the search flag set
        /// to false. With no template, the answer is false.
        /// </summary>
        protected bool IsSuitableForImport()
        {
            if (malTemplate == null)
            {
                return false;
            }
            MalTemplate ecu = malTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            return ecu != null;
        }

        /// <summary>
        /// Tells whether existing children must be removed before an import can add an ECU
        /// configuration. It returns false whenever an import is not possible at all, so false does
        /// not mean the import will succeed.
        /// </summary>
        public bool NeedsClearForImport()
        {
            if (malTemplate == null)
            {
                return false;
            }
            MalTemplateChild ecu = malTemplate.FindTemplateChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (ecu == null)
            {
                return false; // cannot import 
            }
            // Templates with a MAL definition below 6 allow only the ECU configuration as a child.
            // Any other child, or more than one child, forces a clear.
            if (malTemplate.MalDescription.MalDefinition < 6)
            {
                // bypass connectors needs to be cleared if it contains other baldeEcus
                return HasNonImportChildren();
            }
            // An existing ECU configuration is reused, so no clear is needed.
            if (HasImportChildren())
            {
                return false;
            }
            // CanAddSubSystem returning 0 or less means there is no room for the ECU
            // configuration, so the current children must be cleared first.
            return CanAddSubSystem(ecu) <= 0;
        }

        /// <summary>
        /// Checks for an EcuConfiguration child using the base lookup with its default arguments.
        /// </summary>
        public bool HasImportChildren()
        {
            return base.GetChildWithType(typeof(EcuConfiguration)) != null;
        }
        /// <summary>
        /// Cases: no children gives false; two or more children give true; a single child gives
        /// true unless it is an EcuConfiguration. Example: a child list of [EcuConfiguration] gives
        /// false.
        /// </summary>
        private bool HasNonImportChildren()
        {
            if (childList.Count != 1)
            {
                return childList.Count > 1;
            }
            return !(childList[0] is EcuConfiguration);
        }

        /// <summary>
        /// Default allows every protocol combination. IsProtocolCombinationAllowed forwards to this
        /// method, so an override here controls both entry points.
        /// </summary>
        public virtual bool IsProtocolCombintationAllowed(ProtocolTypes combination)
        {
            return true;
        }

        /// <summary>
        /// When a new ECU is added we must check for time stamp conflicts
        /// </summary>
        public void CheckForConflicts()
        {
            // With no ECU configuration there are no ECUs to compare, and existing warnings are
            // left as they are.
            EcuConfiguration configuration = (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
            if (configuration == null)
            {
                return;
            }

            // Only direct Ecu children of the configuration take part, because the search flag is
            // false.
            IParamObjectList nodeList = configuration.GetChildListWithType(typeof(Ecu), false);

            // make sure we clean up old conflicts first
            foreach (Ecu ecu in nodeList)
            {
                // Without this pass, an ECU whose conflicting partner was removed or changed would
                // keep its stale warning, since warnings are only ever added in the next loop.
                ecu.RemoveStatusInternal(conflictWarning);
            }

            // Each ECU is checked with a fresh, empty resource list, so nothing carries over from
            // one ECU's check to the next.
            foreach (Ecu ecu in nodeList)
            {
                IEcu conflicted;

                // Only the first conflicting ECU is returned. If A conflicts with both B and C,
                // A's check flags only A and B. C is flagged only if its own check finds a
                // conflict.
                conflicted = CheckForConflicts(ecu, new List<ProtocolRessource>());
                if (conflicted != null)
                {
                    // Both sides of the conflict get the same warning code, so the next run of the
                    // clearing loop removes both.
                    ecu.AddStatusWarningInternal(conflictWarning, Resources.RESOURCE_CONFLICTS);
                    ((Ecu)conflicted).AddStatusWarningInternal(conflictWarning, Resources.RESOURCE_CONFLICTS);
                }
            }
        }
        /// <summary>
        /// Walks the ECUs in list order. When it reaches ecuToCheck, it adds that ECU's resources
        /// to canIdsToCheck, which is the caller's list and is changed in place. Every other ECU is
        /// compared against the list as it stands at that moment. With an empty list, ECUs before
        /// ecuToCheck are compared against nothing. Example: for ECUs [A, B, C], checking B matches
        /// only C, so an A–B conflict is found when A is checked. The method returns the first
        /// conflicting ECU, or null.
        /// </summary>
        public IEcu CheckForConflicts(IEcu ecuToCheck, List<ProtocolRessource> canIdsToCheck)
        {
            EcuConfiguration configuration = (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
            if (configuration == null)
            {
                return null;
            }

            IParamObjectList nodeList = configuration.GetChildListWithType(typeof(Ecu), false);
            // ECU order decides which partner is reported when several conflict.
            foreach (Ecu ecu in nodeList)
            {
                IParamObjectList protoList = ecu.GetChildListWithType(typeof(Protocol), true);

                // ecuToCheck is never compared against itself, so duplicate resources within one
                // ECU do not count as a conflict.
                if (ecu == ecuToCheck)
                {
                    // for MalCan, we have to compare all CAN ids
                    foreach (Protocol proto in protoList)
                    {
                        // Resources from every protocol of ecuToCheck are gathered into
                        // canIdsToCheck. If ecuToCheck is not in the configuration, the list stays
                        // as the caller passed it.
                        proto.GetCanIdsForConflictCheck(canIdsToCheck);
                    }
                    continue;
                }

                // Each protocol of another ECU is compared on its own, with its resources
                // collected into a new list.
                foreach (Protocol proto in protoList)
                {
                    List<ProtocolRessource> otherCanIds = new List<ProtocolRessource>();
                    proto.GetCanIdsForConflictCheck(otherCanIds);

                    foreach (ProtocolRessource upperRes in canIdsToCheck)
                    {
                        foreach (ProtocolRessource lowerRes in otherCanIds)
                        {
                            // ProtocolRessource.CheckForConflict decides what counts as a
                            // conflict, not simple equality of ids.
                            if (upperRes.CheckForConflict(lowerRes))
                            {
                                return ecu;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same walk as the ProtocolRessource overload, but it reduces every resource to its CanId
        /// and treats two equal ids as a conflict. Example: 0x100 in ecuToCheck and 0x100 in a
        /// later ECU returns that later ECU. canIdsToCheck is also filled in place.
        /// </summary>
        public IEcu CheckForConflicts(IEcu ecuToCheck, List<uint> canIdsToCheck)
        {
            EcuConfiguration configuration = (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
            if (configuration == null)
            {
                return null;
            }

            IParamObjectList nodeList = configuration.GetChildListWithType(typeof(Ecu), false);
            foreach (Ecu ecu in nodeList)
            {
                IParamObjectList protoList = ecu.GetChildListWithType(typeof(Protocol), true);

                if (ecu == ecuToCheck)
                {
                    // for MalCan, we have to compare all CAN ids
                    foreach (Protocol proto in protoList)
                    {
                        List<ProtocolRessource> canIdRessources = new List<ProtocolRessource>();
                        proto.GetCanIdsForConflictCheck(canIdRessources);
                        foreach (ProtocolRessource ressource in canIdRessources)
                        {
                            // Only the id is kept, so any other information the resource carries
                            // plays no part in this overload.
                            canIdsToCheck.Add(ressource.CanId);
                        }
                    }
                    continue;
                }

                foreach (Protocol proto in protoList)
                {
                    List<uint> otherCanIds = new List<uint>();
                    List<ProtocolRessource> canIdRessources = new List<ProtocolRessource>();
                    proto.GetCanIdsForConflictCheck(canIdRessources);
                    foreach (ProtocolRessource ressource in canIdRessources)
                    {
                        otherCanIds.Add(ressource.CanId);
                    }

                    foreach (uint upperRes in canIdsToCheck)
                    {
                        foreach (uint lowerRes in otherCanIds)
                        {
                            // Plain equality is symmetric, so a pair of ECUs sharing an id is
                            // always found while the earlier of the two is being checked.
                            if (upperRes == lowerRes)
                            {
                                return ecu;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when any two distinct ECUs in the configuration share a CAN id. It compares bare
        /// ids, whereas the stored warnings come from ProtocolRessource.CheckForConflict, so the
        /// two can give different answers.
        /// </summary>
        public bool Conflicted
        {
            get
            {
                EcuConfiguration configuration = (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
                if (configuration == null)
                {
                    return false;
                }

                IParamObjectList nodeList = configuration.GetChildListWithType(typeof(Ecu), false);
                foreach (Ecu ecu in nodeList)
                {
                    // A fresh list per ECU keeps the ids of one ECU out of another ECU's check.
                    if (CheckForConflicts(ecu, new List<uint>()) != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Sets the baud rate and records the result as a status on the connector. A value already
        /// in place changes nothing and adds no status.
        /// </summary>
        public void AdaptBaudRate(uint newBaudRate)
        {
            try
            {
                // On a connector that does not override Baudrate, the base getter throws here, and
                // the call ends in the general catch without any change.
                if (Baudrate == newBaudRate)
                {
                    return;
                }

                Baudrate = newBaudRate;
                AddStatusInformation(Resources.BAUDRATE_ADAPTED);
            }
            catch (ParameterValueInvalidException e)
            {
                // A rejected value leaves the old baud rate and shows the exception message as an
                // exclamation status.
                AddStatusExclamation(string.Format(Resources.BAUDRATE_NOT_SET, e.Message));
            }
            catch (Exception e)
            {
                // Any other failure is only traced, with no status added to the connector.
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "AdaptBaudRate {0}: {1}", Name, e.ToString());
            }
        }

        #region IMalConnector members
        /// <summary>
        /// Interface entry point that defers to the virtual IsProtocolCombintationAllowed, so
        /// derived connectors override that one.
        /// </summary>
        public bool IsProtocolCombinationAllowed(ProtocolTypes proto)
        {
            return IsProtocolCombintationAllowed(proto);
        }

        /// <summary>
        /// Maps the protocol to its template under the ECU-configuration template and reads that
        /// template's sample-rate property. If there is no template or no property, the result is a
        /// single range from 0 to 1e9. A property with no value list gives its own minimum and
        /// maximum. A property with a value list gives one single-value range per listed value.
        /// </summary>
        public virtual IList<DoubleValueRange> GetSupportedSampleRates(ProtocolTypes proto)
        {
            // All lookups below start from the ECU-configuration template, searched with the flag
            // set to false.
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate protocolTemplate = null;

            switch (proto)
            {
                case ProtocolTypes.KWPonCAN:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, true);
                    break;

                case ProtocolTypes.UDS:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolUds, true);
                    break;

                case ProtocolTypes.CCP:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true);
                    break;

                case ProtocolTypes.XCPonCAN:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true);
                    break;

                case ProtocolTypes.FreeRunning:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFreerunning, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalDevice, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MAL_SETUP_LIST, true);
                    break;

                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.FLX_CCP, true);
                    break;

                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;

                // For XCP on FlexRay, the XCP signal template is tried first and the module
                // template is used only when it is missing.
                case ProtocolTypes.XCPonFlexRay:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalXcp, true);
                    if (protocolTemplate == null)
                    {
                        protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.FlexRay:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, true);
                    break;

                case ProtocolTypes.J1939:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, true);
                    break;

                // J1939 with diagnostics counts only when a subsystem template lies below the
                // J1939 template. Otherwise the template is dropped and the default range is
                // returned.
                case ProtocolTypes.J1939WithDiagnostic:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, true);
                    if (protocolTemplate != null && protocolTemplate.FindChildFromClass(MalClassType.MAL_SUBSYSTEM, true) == null)
                    {
                        protocolTemplate = null;
                    }
                    break;

                case ProtocolTypes.PROTOCOL_OSEKNM:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.OSEKNM_MONITORING, true);
                    break;
            }

            // Protocols without a case, and protocols whose template is missing, all end up with
            // the same wide default range.
            if (protocolTemplate == null)
            {
                return new DoubleValueRange[] { new DoubleValueRange(0.0, 1e9) };
            }

            MalPropertyDouble prop = protocolTemplate.GetSampleRateProperty();
            if (prop == null)
            {
                return new DoubleValueRange[] { new DoubleValueRange(0.0, 1e9) };
            }

            // Without a value list, the rate is continuous between the property's limits.
            if (prop.ValueList == null)
            {
                return new DoubleValueRange[] { new DoubleValueRange(prop.MinValue, prop.MaxValue) };
            }
            else
            {
                // The array has one slot per value-list child, and the same list is then read by
                // index to fill the slots.
                DoubleValueRange[] rates = new DoubleValueRange[prop.ValueList.GetChildCount()];
                for (int i = 0; i < prop.ValueList.ChildList.Count; ++i)
                {
                    // Each listed value is converted with Convert.ToInt64 and stored as a range
                    // holding that one value.
                    long rate = Convert.ToInt64(((MalValue)prop.ValueList.ChildList[i]).Value);
                    rates[i] = new DoubleValueRange(rate);
                }
                return rates;
            }
        }

        /// <summary>
        /// Returns the data types a protocol's signals may use, read from the format definition of
        /// the matching signal template. It returns an empty list when the connector has no
        /// template or the protocol has no matching template.
        /// </summary>
        public ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto)
        {
            List<DataType> dataTypes = new List<DataType>();

            if (malTemplate == null)
            {
                return dataTypes;
            }

            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate protocolTemplate = null;

            // Several protocols share one signal template: KWP and UDS use the KWP-on-CAN signal
            // template, CCP and XCP on CAN use the CCP signal template, and four DAQ-style
            // protocols use the module template.
            switch (proto)
            {
                case ProtocolTypes.KWPonCAN:
                case ProtocolTypes.UDS:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalKwpOnCan, true);
                    break;

                case ProtocolTypes.CCP:
                case ProtocolTypes.XCPonCAN:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalCcp, true);
                    break;

                case ProtocolTypes.FreeRunning:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalCanDb, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    break;

                case ProtocolTypes.XCPonFlexRay:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalXcp, true);
                    if (protocolTemplate == null)
                    {
                        protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.FlexRay:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalFlexRay, true);
                    break;
                case ProtocolTypes.J1939:
                case ProtocolTypes.J1939WithDiagnostic:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalJ1939, true);
                    break;
                case ProtocolTypes.PROTOCOL_OSEKNM:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.OSEKNM_SIGNAL, true);
                    break;
            }

            if (protocolTemplate == null)
            {
                return dataTypes;
            }

            // Entries are copied in template order with no removal of duplicates.
            foreach (MalDataType malType in protocolTemplate.FormatDefinition.DataTypeList)
            {
                dataTypes.Add(malType.DataType);
            }

            return dataTypes;
        }
        /// <summary>
        /// Returns -1 for no limit of its own, 0 when the protocol has no matching template, and
        /// otherwise the lower of the connector's subsystem limit and the protocol template's
        /// maximum count. Example: a subsystem limit of 8 and a protocol maximum of 4 give 4.
        /// </summary>
        public int GetMaxEcuCountByProtocol(ProtocolTypes protocolType)
        {
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplateChild protocolTemplate = null;

            switch (protocolType)
            {
                case ProtocolTypes.KWPonCAN:
                case ProtocolTypes.UDS:
                    return -1; // as many as you want. The number of subsystems will be limited by the Template for the SubSystem.

                // J1939 returns the protocol template's maximum count on its own, without the
                // subsystem limit, and returns -1 when that template is missing.
                case ProtocolTypes.J1939:
                case ProtocolTypes.J1939WithDiagnostic:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolJ1939, true);
                    if (protocolTemplate != null)
                    {
                        return protocolTemplate.MaxCount;
                    }
                    return -1;

                case ProtocolTypes.CCP:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolCcp, true);
                    break;

                case ProtocolTypes.XCPonCAN:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolXcpCan, true);
                    break;

                case ProtocolTypes.FreeRunning:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolFreerunning, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalDevice, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MAL_SETUP_LIST, true);
                    break;

                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.FLX_CCP, true);
                    break;

                case ProtocolTypes.XCPonFlexRay:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;

                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.FIBEX_EXT_DAQ, true);
                    break;

                case ProtocolTypes.FlexRay:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.MalProtocolFlexRay, true);
                    break;

                case ProtocolTypes.PROTOCOL_OSEKNM:
                    protocolTemplate = ibcTemplate.FindTemplateChildFromClass(MalClassType.OSEKNM_MONITORING, true);
                    break;
            }

            // Protocols without a case also reach this point with no template and get 0.
            if (protocolTemplate != null)
            {
                return Math.Min(ibcTemplate.MaxSubSystemCount, protocolTemplate.MaxCount);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Channel limit taken directly from this connector's template.
        /// </summary>
        public int MaxChannelCountOnConnector
        {
            get
            {
                return MalTemplate.MaxChannelCount;
            }
        }

        /// <summary>
        /// Reads the limit from the parent's template, so the parent must be a MalNode or the cast
        /// throws.
        /// </summary>
        public int MaxChannelCountOnDevice
        {
            get
            {
                return ((MalNode)Parent).MalTemplate.MaxChannelCount;
            }
        }

        /// <summary>
        /// ECU limit taken from the ECU-configuration template, regardless of protocol.
        /// </summary>
        public int MaxEcuCount
        {
            get
            {
                MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                return ibcTemplate.MaxSubSystemCount;
            }
        }

        /// <summary>
        /// Builds a flag set by adding one protocol flag for each protocol template found under the
        /// ECU-configuration template. Example: a template holding KWP-on-CAN and UDS protocol
        /// templates gives KWPonCAN | UDS.
        /// </summary>
        public virtual ProtocolTypes SupportedProtocols
        {
            get
            {
                ProtocolTypes supProt = ProtocolTypes.None;

                MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, true) != null)
                {
                    supProt |= ProtocolTypes.KWPonCAN;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFreerunning, true) != null)
                {
                    supProt |= ProtocolTypes.FreeRunning;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true) != null)
                {
                    supProt |= ProtocolTypes.CCP;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true) != null)
                {
                    supProt |= ProtocolTypes.XCPonCAN;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalDevice, true) != null)
                {
                    supProt |= ProtocolTypes.PROTOCOL_EMOTION_UDS;
                }

                // J1939 also depends on the global J1939 handling setting, which must be above 0.
                // J1939WithDiagnostic is added only inside this branch, when a subsystem template
                // is present too.
                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, true) != null && IPEmotion.Base.Settings.J1939Handling > 0)
                {
                    supProt |= ProtocolTypes.J1939;
                    if (ibcTemplate.FindChildFromClass(MalClassType.MAL_SUBSYSTEM, true) != null)
                    {
                        supProt |= ProtocolTypes.J1939WithDiagnostic;
                    }
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.OSEKNM_MONITORING, true) != null)
                {
                    supProt |= ProtocolTypes.PROTOCOL_OSEKNM;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolUds, true) != null)
                {
                    supProt |= ProtocolTypes.UDS;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MAL_SETUP_LIST, true) != null)
                {
                    supProt |= ProtocolTypes.PROTOCOL_EMOTION_DAQ;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.FLX_CCP, true) != null)
                {
                    supProt |= ProtocolTypes.PROTOCOL_FLEXRAYCCP;
                }

                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true) != null)
                {
                    supProt |= ProtocolTypes.XCPonFlexRay;
                }

                // One FlexRay protocol template enables both the FlexRay flag and the FIBEX
                // external-DAQ flag.
                if (ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, true) != null)
                {
                    supProt |= ProtocolTypes.FlexRay;
                    supProt |= ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ;
                }

                return supProt;
            }
        }
        /// <summary>
        /// Returns 1.0 for every protocol and index.
        /// </summary>
        public double GetDefaultSampleRate(ProtocolTypes proto, int index)
        {
            return 1.0;
        }
        /// <summary>
        /// Gives how many polling DAQ lists a protocol may use. The count depends on the template's
        /// polling options and is capped by the global MaxPollingListCount setting. Protocols
        /// without a case get 0.
        /// </summary>
        public int NumberOfPollingDaqLists(ProtocolTypes proto)
        {
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate protocolTemplate = null;

            switch (proto)
            {
                // Free-running on templates with a MAL definition of 8 or lower always allows one
                // polling list, without looking at template options or the global cap.
                case ProtocolTypes.FreeRunning:
                    if (MalTemplate.MalDescription.MalDefinition <= 8)
                    {
                        return 1;
                    }
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFreerunning, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalDevice, true);
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MAL_SETUP_LIST, true);
                    break;

                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.FLX_CCP, true);
                    break;

                case ProtocolTypes.XCPonFlexRay:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;

                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                    protocolTemplate = ibcTemplate.FindChildFromClass(MalClassType.FIBEX_EXT_DAQ, true);
                    break;
            }

            if (protocolTemplate == null)
            {
                return 0;
            }

            // A template with neither polling option set allows no polling lists.
            if ((protocolTemplate.Options & (TemplateOptions.DaqListPolling | TemplateOptions.DaqListPollingMultiple)) == 0)
            {
                return 0;
            }

            int daqs;

            // Single polling caps at 1 and multiple polling at 4, each also limited by the
            // setting. Example: a setting of 2 with multiple polling gives 2; a setting of 0 gives
            // 0 in both cases.
            if ((protocolTemplate.Options & TemplateOptions.DaqListPollingMultiple) == 0)
            {
                daqs = Math.Min(IPEmotion.Base.Settings.MaxPollingListCount, 1);
            }
            else
            {
                daqs = Math.Min(IPEmotion.Base.Settings.MaxPollingListCount, 4);
            }
            return daqs;
        }

        #region SignalNameCheck
        /// <summary>
        /// Returns the given names that are already used as channel names in the enclosing
        /// acquisition configuration. Results follow the order of the existing names, not the
        /// input, and each appears at most once.
        /// </summary>
        public IList<string> CheckForExistingSignalNames(IList<string> sigNames)
        {
            List<string> existingSigNames = new List<string>();
            // An empty input returns before the configuration tree is walked.
            if (sigNames.Count < 1)
            {
                return existingSigNames;
            }
            AcquisitionConfiguration config = (AcquisitionConfiguration)GetAncestorWithType(typeof(AcquisitionConfiguration));
            if (config != null)
            {
                // Without an AcquisitionConfiguration ancestor, no names count as existing.
                List<string> existingNames = GetAllSignalNames(config);
                foreach (string sigName in existingNames)
                {
                    if (sigNames.Contains(sigName))
                    {
                        existingSigNames.Add(sigName);
                    }
                }
            }
            return existingSigNames;
        }

        /// <summary>
        /// Exact, case-sensitive match against every channel name in the enclosing acquisition
        /// configuration. Without such an ancestor, the result is false.
        /// </summary>
        public bool SignalNameExists(string sigName)
        {
            AcquisitionConfiguration config = (AcquisitionConfiguration)GetAncestorWithType(typeof(AcquisitionConfiguration));
            if (config != null)
            {
                List<string> existingNames = GetAllSignalNames(config);
                return existingNames.Contains(sigName);
            }
            return false;
        }

        /// <summary>
        /// this an equivalent for bullhead - for bypass devices, the channels need to be considered here, too
        /// </summary>
        /// <param name="acqConfig"></param>
        /// <returns></returns>
        public List<string> GetAllSignalNames(AcquisitionConfiguration acqConfig)
        {
            // Collects the names of all Channel nodes found below the configuration with the
            // search flag set, keeping the first occurrence of each name in tree order.
            List<string> sigNameList = new List<string>();
            IParamObjectList channelList = acqConfig.GetChildListWithType(typeof(Channel), true);
            foreach (IParamObject objChannel in channelList)
            {
                if (!sigNameList.Contains(objChannel.Name))
                {
                    sigNameList.Add(objChannel.Name);
                }
            }
            return sigNameList;
        }

        /// <summary>
        /// Decides whether signals of a protocol can be output by finding a message-level template,
        /// then the signal template below it, and asking that template through CanBeOutput.
        /// Protocols without a case, such as UDS, CCP or J1939, give false.
        /// </summary>
        public bool SupportsOutputSignals(ProtocolTypes protocolType, ImportedSignalType signalType)
        {
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate messageTemplate;
            MalTemplate signalTemplate = null;

            // For most cases, signalType picks between the characteristic template and the monitor
            // or message template. KWP on CAN ignores signalType and looks up its signal template
            // directly.
            switch (protocolType)
            {
                case ProtocolTypes.KWPonCAN:
                    signalTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalSignalKwpOnCan, true);
                    break;

                case ProtocolTypes.FreeRunning:
                    // For free-running, characteristics go through the setup template and other
                    // signals through the CAN-db message template. Both end at the CAN-db signal
                    // template.
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MAL_SETUP, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalMessageCanDb, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalCanDb, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DEVICE_EXT_MONITOR, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DAQ_MONITOR, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DAQ_MONITOR, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.XCPonFlexRay:
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DAQ_MONITOR, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                    if (signalType == ImportedSignalType.Characteristic)
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    }
                    else
                    {
                        messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DAQ_MONITOR, true);
                    }
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;
            }

            // A missing template at either level gives false.
            if (signalTemplate == null)
            {
                return false;
            }
            return signalTemplate.CanBeOutput();
        }

        /// <summary>
        /// With the setting forcing neither choice, the template decides, and this path never
        /// returns AsCharacteristic.
        /// </summary>
        public CharacteristicSupport SupportsCharacteristics(ProtocolTypes protocolType)
        {
            // The global setting overrides the template. 2 forces Supported, 1 forces Ignore,
            // and any other value lets the template decide.
            int usage = IPEmotion.Base.Settings.CharacteristicsUsage;
            if (usage == 2)
            {
                return CharacteristicSupport.AsCharacteristic;
            }
            if (usage == 1)
            {
                return CharacteristicSupport.Ignore;
            }

            // Free-running uses the setup template; CCP and the DAQ-style protocols use the
            // characteristic template. Every other protocol gets no template and so is ignored.
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate signalTemplate = null;

            switch (protocolType)
            {
                case ProtocolTypes.FreeRunning:
                    signalTemplate = ibcTemplate.FindChildFromClass(MalClassType.MAL_SETUP, true);
                    break;

                case ProtocolTypes.CCP:
                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                case ProtocolTypes.XCPonFlexRay:
                    signalTemplate = ibcTemplate.FindChildFromClass(MalClassType.SIG_CHARACTERISTIC, true);
                    break;
            }

            // Example: with a setting of 0 and a setup template present, free-running gives
            // AsMeasurement.
            if (signalTemplate == null)
            {
                return CharacteristicSupport.Ignore;
            }
            return CharacteristicSupport.AsMeasurement;
        }

        /// <summary>
        /// Decided by the runtime type alone; the protocol argument plays no part.
        /// </summary>
        public bool SupportsCanFD(ProtocolTypes proto)
        {
            return this is MalConnectorCanFd;
        }

        /// <summary>
        /// Looks up a protocol or message template, then the signal template below it, and asks
        /// that template through CanBeCyclicOrEventControlled. A missing template, or a protocol
        /// without a case, gives false.
        /// </summary>
        public bool SupportsEventTriggeredSignals(ProtocolTypes protocolType)
        {
            MalTemplate ibcTemplate = MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            MalTemplate messageTemplate;
            MalTemplate signalTemplate = null;

            switch (protocolType)
            {
                case ProtocolTypes.KWPonCAN:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalKwpOnCan, true);
                    }
                    break;

                // UDS looks for the KWP-on-CAN signal template, but below the UDS protocol
                // template.
                case ProtocolTypes.UDS:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolUds, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalKwpOnCan, true);
                    }
                    break;

                case ProtocolTypes.J1939:
                case ProtocolTypes.J1939WithDiagnostic:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalJ1939, true);
                    }
                    break;

                case ProtocolTypes.FreeRunning:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalMessageCanDb, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalCanDb, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_UDS:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DEVICE_EXT_MONITOR, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.PROTOCOL_EMOTION_DAQ:
                case ProtocolTypes.PROTOCOL_FLEXRAYCCP:
                case ProtocolTypes.XCPonFlexRay:
                case ProtocolTypes.PROTOCOL_FIBEX_USING_EXT_DAQ:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.DAQ_MONITOR, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalModule, true);
                    }
                    break;

                case ProtocolTypes.FlexRay:
                    messageTemplate = ibcTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, true);
                    if (messageTemplate != null)
                    {
                        signalTemplate = messageTemplate.FindChildFromClass(MalClassType.MalSignalFlexRay, true);
                    }
                    break;
            }
            // The answer depends only on whether the template allows cyclic or event-controlled
            // signals.
            if (signalTemplate == null)
            {
                return false;
            }
            return signalTemplate.CanBeCyclicOrEventControlled();
        }

        #endregion
        #endregion

        #region IAcquisitionFactory Members

        /// <summary>
        /// Each call builds a new creator from this connector's template and its document id
        /// server.
        /// </summary>
        public IAcquisitionFactory CreateAcquisitionFactory()
        {
            return new AcquisitionNodeCreator(MalTemplate, documentIdServer);
        }

        #endregion

        

        #region IBusConnector Members

        /// <summary>
        /// The base implementation throws on both get and set, so a bus connector that has a baud
        /// rate must override this.
        /// </summary>
        public virtual uint Baudrate
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Attaches an ECU list in a set order: the parent is set so initialization sees its place
        /// in the tree, the node is initialized, it is added as a child, and only then is Created
        /// fired. The argument must be an EcuConfiguration, or a cast throws.
        /// </summary>
        public void AddEcuList(IEcuList ecuListToAdd)
        {
            ((ParamObject)ecuListToAdd).Parent = this;
            ((EcuConfiguration)ecuListToAdd).InitAfterCreation();
            // Created is fired after this point, so listeners receive the node already attached as
            // a child.
            base.AddChild(ecuListToAdd);
            ((EcuConfiguration)ecuListToAdd).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Returns null when the connector has no ECU configuration.
        /// </summary>
        public IEcuList EcuList
        {
            get
            {
                EcuConfiguration config = (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
                return config;
            }
        }

        /// <summary>
        /// Deleted is fired while the node is still a child, so listeners can still reach it
        /// through this connector.
        /// </summary>
        public void RemoveEcuList(IEcuList ecuListToRemove)
        {
            ((EcuConfiguration)ecuListToRemove).FireNodeChange(ConfigurationActions.Deleted);
            // Removal comes after the notification, so listeners never see a Deleted node that is
            // already gone.
            base.RemoveChild(ecuListToRemove);
        }
        #endregion

        #region IParamObject Members

        /// <summary>
        /// Zero-based position of this connector among the MalConnectorBus nodes found below its
        /// parent with the search flag set. Without a parent, the index is 0.
        /// </summary>
        public uint Index
        {
            get
            {
                IParamObject parent = Parent;
                if (parent == null)
                {
                    return 0;
                }
                IParamObjectList objList = parent.GetChildListWithType(typeof(MalConnectorBus), true);
                // Example: the third bus connector in the list has index 2.
                int index = objList.IndexOf(this);
                return (uint)index;
            }
        }

        /// <summary>
        /// One-based counterpart of Index over the same list. Example: the third bus connector has
        /// number 3. Without a parent, the number is 1.
        /// </summary>
        public int Number
        {
            get
            {
                IParamObject parent = Parent;
                if (parent == null)
                {
                    return 1;
                }
                IParamObjectList objList = parent.GetChildListWithType(typeof(MalConnectorBus), true);
                int index = objList.IndexOf(this);
                return index + 1;
            }
            set
            {
                // The number follows from the position in the tree and cannot be set.
                throw new NotAvailableException(this, "Number", value);
            }
        }
        #endregion

        #region IBusConnectorParameter Members

        /// <summary>
        /// Baud rate list, timeout and timeout flag are not offered by this connector; every access
        /// throws NotAvailableException.
        /// </summary>
        public uint[] SupportedBaudrates
        {
            get { throw new NotAvailableException(this, "SupportedBaudrates"); }
        }

        public uint Timeout
        {
            get
            {
                throw new NotAvailableException(this, "Timeout");
            }
            set
            {
                throw new NotAvailableException(this, "Timeout", value);
            }
        }

        public bool UseTimeout
        {
            get
            {
                throw new NotAvailableException(this, "UseTimeout");
            }
            set
            {
                throw new NotAvailableException(this, "UseTimeout", value);
            }
        }

        /// <summary>
        /// Same lookup as EcuList, returned as the MAL ECU-configuration interface.
        /// </summary>
        public IMalEcuConfiguration EcuConfiguration
        {
            get
            {
                return (EcuConfiguration)GetChildWithType(typeof(EcuConfiguration), false);
            }
        }
        #endregion

        #region IBusConnectorImporter Members

        /// <summary>
        /// Handlers are kept in a protected event so derived connectors can raise it; subscribers
        /// go through ImportStarting.
        /// </summary>
        protected event ImportStartingEventHandler importStartingEvent;
        public event ImportStartingEventHandler ImportStarting
        {
            add
            {
                // Removing before adding means a handler subscribed twice is still called only
                // once.
                importStartingEvent -= value;
                importStartingEvent += value;
            }
            remove { importStartingEvent -= value; }
        }
        protected event ImportFinishingEventHandler importFinishingEvent;
        public event ImportFinishingEventHandler ImportFinishing
        {
            add
            {
                importFinishingEvent -= value;
                importFinishingEvent += value;
            }
            remove { importFinishingEvent -= value; }
        }

        /// <summary>
        /// Calls the handlers only when at least one is subscribed.
        /// </summary>
        public void FireImportStartingEvent(ImportStartingEventArgs args)
        {
            if (importStartingEvent != null)
            {
                importStartingEvent(this, args);
            }
        }
        public void FireImportFinishingEvent(ImportFinishingEventArgs args)
        {
            if (importFinishingEvent != null)
            {
                importFinishingEvent(this, args);
            }
        }

        /// <summary>
        /// Puts every SignalEcu and every DaqList below this connector into import mode, signals
        /// first. Each must later be closed by FinishImport.
        /// </summary>
        public void BeginImport()
        {
            IParamObjectList signalList = this.GetChildListWithType(typeof(SignalEcu), true);
            foreach (Signal signal in signalList)
            {
                signal.BeginImport();
            }
            IParamObjectList daqList = this.GetChildListWithType(typeof(DaqList), true);
            foreach (DaqList daq in daqList)
            {
                daq.BeginImport();
            }
            // The event is raised last, so handlers see all signals and DAQ lists already in
            // import mode.
            FireImportStartingEvent(new ImportStartingEventArgs());
        }

        /// <summary>
        /// Ends import mode for signals, then for DAQ lists, and adds information statuses for any
        /// DAQ list that reports a change. CAN connectors then refresh extended-id use and conflict
        /// warnings before ImportFinishing is raised.
        /// </summary>
        public virtual void FinishImport()
        {
            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "FinishingImport: {0}", Name);
            IParamObjectList signalList = this.GetChildListWithType(typeof(SignalEcu), true);
            foreach (Signal signal in signalList)
            {
                signal.FinishImport();
            }
            IParamObjectList daqList = this.GetChildListWithType(typeof(DaqList), true);
            foreach (DaqList daq in daqList)
            {
                // A true result from FinishImport on a DAQ list gets the deactivated-signals
                // notice. A true result from the fill-level update gets the dynamic fill-level
                // notice.
                if (daq.FinishImport())
                {
                    daq.AddStatusInformation(Resources.DAQ_LIST_SIGNALS_DEACTIVATED);
                }
                if (daq.UpdateFillLevelStatus())
                {
                    daq.AddStatusInformation(Resources.FILL_LEVEL_DYNAMIC_DAQ_LISTS);
                }
            }

            // Only CAN connectors set UseExtendedIDs from the imported ids and run the conflict
            // scan again, since the import may have changed the ECUs' CAN ids.
            MalConnectorCan canConnector = this as MalConnectorCan;
            if (canConnector != null)
            {
                canConnector.UseExtendedIDs = canConnector.HasExtendedIds();
                CheckForConflicts();
            }
            // Raised after all updates, so handlers see the final statuses and conflict warnings.
            FireImportFinishingEvent(new ImportFinishingEventArgs());

            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "FinishedImport: {0}", Name);
        }
        #endregion

        #region ITraversable members
        /// <summary>
        /// Static cache shared by every instance of this class. It is built once from the base
        /// dictionary of the first instance that asks.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        static bool commandListInited = false;
        /// <summary>
        /// All known command properties are returned as a list in a dictionary (like the traceProps)
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Later calls return the same dictionary object, so any change made to it is
                // visible through every instance.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// This method returns a string with the VBScript code to access the same object by a 
        /// interface function. The "hierarchy" recievs the actual code line with 
        /// hierarchy information. The element knows its own function. E.g. 
        ///    Project.System.Acquisition
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            // Adds nothing specific to this connector to the base script path.
            return base.HierarchieToScriptCode();
        }
        /// <summary>
        /// Translate the incoming commando with parameters in an hierarchy based call in 
        /// VBScript 
        /// Example: 
        /// incoming: SETPROP Name "Name"
        /// also needed: absolute hierarchy information to surround the object "Project.Meas"
        /// outgoing: Call Project.Meas.SetProperty "Name", "Name"
        /// </summary>
        /// <param name="command">A property of the KnownProperties dictionary. From ITraversable derived object.</param>
        /// <param name="parameter">A parameterlist</param>
        /// <param name="hier">Hierarchy information</param>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string retVal;
            // Two commands get special handling here; every other command falls back to the base
            // translation.
            switch (command)
            {
                case "OpenImportDialogWithFile":
                    // parameter[1] must be a boxed int for the cast to work. parameter[0] is
                    // placed between quotes unchanged, so it must not contain a double quote.
                    retVal = "Call GraphicalUserInterface.OpenImportDialogWithFile(" + hier + ".GetInterface(\"IMalConnectorBus\"), \"" + parameter[0] + "\", " + (int)(parameter[1]) + ")";
                    break;
                case "Synchronize":
                    // Example: with hier "Project.Acq.Bus1" and parameters "a" and "b", the result
                    // is Call Project.Acq.Bus1.GetInterface("IMalConnectorBus").Synchronize("a",
                    // "b").
                    retVal = "Call " + hier + ".GetInterface(\"IMalConnectorBus\").Synchronize(\"" + parameter[0] + "\", \"" + parameter[1] + "\")";
                    break;
                default:
                    // Unknown commands are left to the base class.
                    retVal = base.CommandToVBScriptCode(command, parameter, hier);
                    break;
            }
            return retVal;
        }

		#endregion

		#region IBusConnectorImporter: import options and features this model has no nodes for

		/// <summary>
		/// Each option reads a stored value by key, with false as the default, and casts it to
		/// bool.
		/// </summary>
		public bool AutosarUseSystemSignalName
		{
		    get { return (bool)GetValue("autosarUseSystemSignalName", false); }
		}

		public bool PdxExpandStructureMemberNames
		{
		    get { return (bool)GetValue("pdxExpandStructureMemberNames", false); }
		}

		public bool UseShortLabelInsteadOfVerbalTableText
		{
		    get { return (bool)GetValue("useShortLabelInsteadOfVerbalTableText", false); }
		}

		public bool UseShortNameAsDisplayIdentifier
		{
		    get { return (bool)GetValue("useShortNameAsDisplayIdentifier", false); }
		}

		/// <summary>
		/// Diagnostics are offered only for UDS and KWP on CAN, and only when the connector has a
		/// UDS template.
		/// </summary>
		public bool ProtocolSupportsDiagnostic(ProtocolTypes proto)
		{
		    return IsSuitableForDiagnostic() && (proto == ProtocolTypes.UDS || proto == ProtocolTypes.KWPonCAN);
		}

		/// <summary>
		/// These import features are always reported as unsupported, whatever the protocol.
		/// </summary>
		public bool SupportsCombinedMultiCycleSignals { get { return false; } }
		public bool SupportsScanJ1939 { get { return false; } }
		public bool SupportsContainerPdusWithHeader(ProtocolTypes proto) { return false; }
		public bool SupportsDynamicPdus(ProtocolTypes proto) { return false; }
		public bool SupportsEthernetIpV6(ProtocolTypes proto) { return false; }
		public bool SupportsMultipleMultiplexerValuesPerSignal(ProtocolTypes proto) { return false; }
		public bool SupportsPackedDaqLists(ProtocolTypes proto) { return false; }
		public bool SupportsPdusWithoutSender(ProtocolTypes proto) { return false; }
		public bool SupportsSendingMessages(ProtocolTypes proto) { return false; }

		/// <summary>
		/// Never scans: it always returns false with an empty list and the not-available message,
		/// and ignores the baud rate.
		/// </summary>
		public bool ScanJ1939(uint baudRate, out List<uint> pgnList, out string resultMessage)
		{
		    pgnList = new List<uint>();
		    resultMessage = Resources.VALUE_NOT_AVAILABLE;
		    return false;
		}

		#endregion
	}
}
