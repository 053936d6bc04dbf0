/*
 * Builds the setup-view property set for a CAN-based XCP DAQ list and adds a range-checked way to
 * edit its CAN identifier. GetPropertySet fills two groups the first time it is called, DAQ list
 * parameters and then CAN, adds both, calls Init, and hands back that same cached set on every
 * later call. The CAN group edits the identifier through CanIdUi, not CanID. The CanIdUi setter
 * rejects out-of-range values, stores the accepted value in CanID, and then triggers a conflict
 * check on the enclosing bus connector, if there is one.
 */
#region namespaces
using System;

using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
#endregion namespaces
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public partial class DaqListXcpCan
    {
        /// <summary>
        /// Static, so every CAN DAQ list shares one property set, built on the first call.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetDaqListXcpCan = null;
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The groups are added only while the shared field is still null, so later calls, from
            // any instance, return the set unchanged.
            if (propertySetDaqListXcpCan == null)
            {
                propertySetDaqListXcpCan = new IpeMotionNodePropertySet("DaqListXcpCan");
                // The same resource string serves as both of the group's constructor arguments.
                IpeMotionNodePropertyGroup propertyGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_DAQ_LIST, Resources.GROUP_DAQ_LIST);
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("DaqConsistency", "DaqConsistency", Resources.PROPERTY_DAQ_LIST_CONSISTENCY, Resources.PROPERTY_DESCRIPTION_DAQ_LIST_CONSISTENCY));
                propertyGroup.AddNode(new IpeMotionNodeProperty("ListNumber", "ListNo", Resources.PROPERTY_LIST_NUMBER, Resources.PROPERTY_DESCRIPTION_LIST_NUMBER));
                propertyGroup.AddNode(new IpeMotionNodeProperty("DaqType", Resources.PROPERTY_DAQ_TYPE, Resources.PROPERTY_DESCRIPTION_DAQ_TYPE));
                propertyGroup.AddNode(new IpeMotionNodeProperty("IsPredefined", "IsPredefined", Resources.PROPERTY_PREDEFINED, Resources.PROPERTY_DESCRIPTION_PREDEFINED, ControlType.CheckBox));
                propertyGroup.AddNode(new IpeMotionNodeProperty("IsDynamic", "IsDynamic", Resources.PROPERTY_IS_DYNAMIC, Resources.PROPERTY_DESCRIPTION_IS_DYNAMIC, ControlType.CheckBox));
                propertyGroup.AddNode(new IpeMotionNodeProperty("FillLevel", "FillLevel", Resources.PROPERTY_FILL_LEVEL, Resources.PROPERTY_DESCRIPTION_FILL_LEVEL, ControlType.FillLevelEdit));
                
                propertyGroup.AddNode(new IpeMotionNodeProperty("Free64BitSignalCount", Resources.PROPERTY_SPACE_LEFT_FOR_64_BIT_SIGNALS, Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                propertyGroup.AddNode(new IpeMotionNodeProperty("Free32BitSignalCount", Resources.PROPERTY_SPACE_LEFT_FOR_32_BIT_SIGNALS, Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                propertyGroup.AddNode(new IpeMotionNodeProperty("Free16BitSignalCount", Resources.PROPERTY_SPACE_LEFT_FOR_16_BIT_SIGNALS, Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                propertyGroup.AddNode(new IpeMotionNodeProperty("Free8BitSignalCount", Resources.PROPERTY_SPACE_LEFT_FOR_8_BIT_SIGNALS, Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                propertyGroup.AddNode(new IpeMotionNodeProperty("EventNumber", "EventNo", Resources.PROPERTY_EVENT_NUMBER, Resources.PROPERTY_DESCRIPTION_EVENT_NUMBER));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("IsFixedEventNumber", "IsFixedEventNumber", Resources.PROPERTY_IS_EVENT_NUMBER_FIXED, Resources.PROPERTY_DESCRIPTION_IS_EVENT_NUMBER_FIXED, ControlType.CheckBox));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("EventPriority", Resources.PROPERTY_EVENT_PRIORITY, Resources.PROPERTY_DESCRIPTION_EVENT_PRIORITY));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("FirstPid", Resources.PROPERTY_FIRST_PID, Resources.PROPERTY_DESCRIPTION_FIRST_PID));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("ListType", Resources.PROPERTY_LIST_TYPE, Resources.PROPERTY_DESCRIPTION_LIST_TYPE));
                // Shown as "MaxOdt" but bound to the MaxOdtUi member.
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("MaxOdt", "MaxOdtUi", Resources.PROPERTY_MAX_ODT, Resources.PROPERTY_DESCRIPTION_MAX_ODT));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("MaxOdtEntries", Resources.PROPERTY_MAX_ODT_ENTRY, Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("Prescaler", Resources.PROPERTY_PRESCALER, Resources.PROPERTY_DESCRIPTION_PRESCALER));
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("SampleRate", "SampleRate", Resources.SAMPLE_RATE, Resources.PROPERTY_DESCRIPTION_SAMPLE_RATE, true));
                
                // The DAQ list group is added here, before the variable is reused for the CAN
                // group below, so it stays in the set.
                propertySetDaqListXcpCan.AddGroup(propertyGroup);

                // The local variable is reassigned for the second group; the set still holds the
                // first group added above.
                propertyGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_CAN, Resources.GROUP_CAN);
                // The CAN ID is edited through CanIdUi, which checks the range, and is not bound
                // to CanID directly.
                propertyGroup.AddNode(new IpeMotionNodePropertySetable("CanId", "CanIdUi", Resources.PROPERTY_CAN_ID, Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.IntegerEdit));

                propertySetDaqListXcpCan.AddGroup(propertyGroup);

                // Init runs once, only after both groups have been added.
                propertySetDaqListXcpCan.Init();
            }
            return propertySetDaqListXcpCan;
        }

        /// <summary>
        /// Setter for the setup view: it checks the range, stores the value, then asks the bus to
        /// check for conflicts.
        /// </summary>
        public UInt32 CanIdUi
        {
            get
            {
                // CanID is returned as stored, so an identifier with the top bit set reads back
                // with that bit still set.
                return CanID;
            }
            set
            {
                //check range
                //instances with msb = 1
                if ((value & 0x80000000) != 0)
                {
                    // With the top bit set, the remaining 31 bits must fit in 29 bits: 0x9FFFFFFF
                    // masks to 0x1FFFFFFF and is accepted, while 0xA0000000 masks to 0x20000000
                    // and is rejected.
                    if ((value & 0x7fffffff) >= 0x20000000)
                    {
                        // The throw comes before the assignment to CanID, so a rejected value
                        // leaves the stored identifier unchanged.
                        throw new ParameterValueInvalidException(CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                //normal ids with msb = 0
                else if (value >= 0x800)
                {
                    // With the top bit clear, only 0 to 0x7FF (11 bits) pass: 0x7FF is accepted,
                    // and 0x800 (2048) or anything above it is rejected.
                    throw new ParameterValueInvalidException(CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE);
                }
                // The value is stored before the conflict check, so a conflict found there does
                // not undo it.
                CanID = value;
                // The conflict check is skipped when the list has no bus connector ancestor.
                MalConnectorBus busConnector = GetAncestorWithType(typeof(MalConnectorBus)) as MalConnectorBus;

                if (busConnector != null)
                {
                    // The check runs after CanID is written, so the bus connector compares against
                    // the new identifier.
                    busConnector.CheckForConflicts();
                }

            }
        }
    }
}
