/*
 * Compares an old XCP DAQ list with a new one, property by property, and can later restore single
 * properties from the old list. The public constructor chains to the protected one. The protected
 * constructor stores the old list and runs TestProperties, and with it CompareProperty for each
 * key, before the public constructor sets the caption. A derived type such as the CAN variant
 * passes its own object type through the protected constructor and runs its own extra comparison
 * afterwards. ResetProperty maps a key back to an IXcpDaqList member and restores OldValue, except
 * for the sample-count values, which come from the stored old list. Those values are compared as
 * filtered arrays, and only for lists that are not polling.
 */
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Represents a DAQ list and synchronize its properties with <see cref="OldItem" />.
    /// </summary>
    public class SynchronizingDaqListXcp : SynchronizingObject
    {
        /// <summary>
        /// SupportedProperties returns the keys in this order; the CAN subclass appends its own key
        /// after them.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
        {
            PROPERTY_NAME,
            PROPERTY_DAQ_TYPE,
            PROPERTY_EVENT_NO,
            PROPERTY_EVENT_PRIORITY,
            PROPERTY_FIRST_PID,
            PROPERTY_IS_PREDEFINED,
            PROPERTY_LIST_NO,
            PROPERTY_LIST_TYPE,
            PROPERTY_MAX_ODT,
            PROPERTY_MAX_ODT_ENTRIES,
            PROPERTY_PRESCALER,
            PROPERTY_SAMPLE_RATE,
            PROPERTY_CONSISTENCY,
            PROPERTY_DAQ_PACKED_MODE_SUPPORTED,
            PROPERTY_DAQ_PACKED_MODE_MANDATORY,
            PROPERTY_DAQ_PACKED_MODE_GROUPED_BY,
            PROPERTY_DAQ_PACKED_MODE_TIME_STAMP_TYPE,
            PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT,
            PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT_VALUES,
        };

        /// <summary>
        /// The old list; a reset of the sample-count values takes its full array from here.
        /// </summary>
        private readonly IXcpDaqList oldDaqList;

        private const string PROPERTY_NAME = "Name";
        private const string PROPERTY_DAQ_TYPE = "DaqType";
        /// <summary>
        /// Several keys differ from the member they restore: EventNumber goes to EventNo,
        /// ListNumber to ListNo and SampleRate to SampleInterval.
        /// </summary>
        private const string PROPERTY_EVENT_NO = "EventNumber";
        private const string PROPERTY_EVENT_PRIORITY = "EventPriority";
        private const string PROPERTY_FIRST_PID = "FirstPid";
        private const string PROPERTY_IS_PREDEFINED = "IsPredefined";
        private const string PROPERTY_LIST_NO = "ListNumber";
        private const string PROPERTY_LIST_TYPE = "ListType";
        private const string PROPERTY_MAX_ODT = "MaxOdt";
        private const string PROPERTY_MAX_ODT_ENTRIES = "MaxOdtEntries";
        private const string PROPERTY_PRESCALER = "Prescaler";
        private const string PROPERTY_SAMPLE_RATE = "SampleRate";
        private const string PROPERTY_CONSISTENCY = "DaqConsistency";
        private const string PROPERTY_DAQ_PACKED_MODE_SUPPORTED = "DaqPackedModeSupported";
        private const string PROPERTY_DAQ_PACKED_MODE_MANDATORY = "DaqPackedModeMandatory";
        private const string PROPERTY_DAQ_PACKED_MODE_GROUPED_BY = "DaqPackedModeGroupedBy";
        private const string PROPERTY_DAQ_PACKED_MODE_TIME_STAMP_TYPE = "DaqPackedModeTimeStampType";
        private const string PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT = "DaqPackedModeSampleCount";
        private const string PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT_VALUES = "DaqPackedModeSampleCountValues";

        /// <summary>
        /// objectTypeName is set only after the protected constructor, including its TestProperties
        /// call, has returned; derived classes set their own caption instead.
        /// </summary>
        public SynchronizingDaqListXcp(SynchronizingProtocolXcp protocol, IXcpDaqList daqList, IXcpDaqList oldDaqList)
            : this(protocol, daqList, oldDaqList, ImporterObjectType.DAQLIST_XCP)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_DAQ_LIST_XCP;
        }

        /// <summary>
        /// For inheritance.
        /// </summary>
        protected SynchronizingDaqListXcp(SynchronizingProtocolXcp protocol, IXcpDaqList daqList, IXcpDaqList oldDaqList, ImporterObjectType objType)
            : base(daqList, protocol, oldDaqList as ISynchronizableImporterObject, objType)
        {
            this.oldDaqList = oldDaqList;

            // TestProperties reads oldDaqList directly, so a null old list throws
            // NullReferenceException here. An old list that does not implement
            // ISynchronizableImporterObject reaches the base as null.
            TestProperties(protocol, daqList, oldDaqList);
        }

        /// <summary>
        /// Gets a list of properties that are synchronized.
        /// Depends on the type of object (XCP DAQ List, CAN-XCP DAQ List ...)
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on each get, so callers may change it; the CAN subclass
                // copies this result and adds its key.
                List<string> properties = new List<string>();
                foreach (string prop in supportedProperties)
                    properties.Add(prop);

                return properties;
            }
        }

        /// <summary>
        /// Resets the property with given name to the value defined in <see cref="SynchronizingProperty.OldValue"/>.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Each case unboxes OldValue with an exact-type cast, so the value must be boxed as
            // that very type or an InvalidCastException is thrown; FirstPid needs a byte here,
            // while the CCP list uses uint. Keys not listed here, such as the CAN key, are handled
            // by the subclass override and do nothing in this switch.
            switch (prop.Property)
            {
                case PROPERTY_NAME:
                    prop.ImporterObject.Name = (string)prop.OldValue;
                    break;
                case PROPERTY_DAQ_TYPE:
                    ((IXcpDaqList)prop.ImporterObject).DaqType = (DaqType)prop.OldValue;
                    break;
                case PROPERTY_EVENT_NO:
                    ((IXcpDaqList)prop.ImporterObject).EventNo = (ushort)prop.OldValue;
                    break;
                case PROPERTY_EVENT_PRIORITY:
                    ((IXcpDaqList)prop.ImporterObject).EventPriority = (byte)prop.OldValue;
                    break;
                case PROPERTY_FIRST_PID:
                    ((IXcpDaqList)prop.ImporterObject).FirstPid = (byte)prop.OldValue;
                    break;
                case PROPERTY_IS_PREDEFINED:
                    ((IXcpDaqList)prop.ImporterObject).IsPredefined = (bool)prop.OldValue;
                    break;
                case PROPERTY_LIST_NO:
                    ((IXcpDaqList)prop.ImporterObject).ListNo = (ushort)prop.OldValue;
                    break;
                case PROPERTY_LIST_TYPE:
                    ((IXcpDaqList)prop.ImporterObject).ListType = (byte)prop.OldValue;
                    break;
                case PROPERTY_MAX_ODT:
                    ((IXcpDaqList)prop.ImporterObject).MaxOdt = (byte)prop.OldValue;
                    break;
                case PROPERTY_MAX_ODT_ENTRIES:
                    ((IXcpDaqList)prop.ImporterObject).MaxOdtEntries = (byte)prop.OldValue;
                    break;
                case PROPERTY_PRESCALER:
                    ((IXcpDaqList)prop.ImporterObject).Prescaler = (byte)prop.OldValue;
                    break;
                // The key says SampleRate, but the value restored is an interval: the old interval
                // that TestProperties compared.
                case PROPERTY_SAMPLE_RATE:
                    ((IXcpDaqList)prop.ImporterObject).SampleInterval = (double)prop.OldValue;
                    break;
                case PROPERTY_CONSISTENCY:
                    ((IXcpDaqList)prop.ImporterObject).DaqConsistency = (DaqConsistency)prop.OldValue;
                    break;
                case PROPERTY_DAQ_PACKED_MODE_SUPPORTED:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeSupported = (bool)prop.OldValue;
                    break;
                case PROPERTY_DAQ_PACKED_MODE_MANDATORY:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeMandatory = (bool)prop.OldValue;
                    break;
                case PROPERTY_DAQ_PACKED_MODE_GROUPED_BY:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeGroupedBy = (DaqPackedModeGroupedBy)prop.OldValue;
                    break;
                case PROPERTY_DAQ_PACKED_MODE_TIME_STAMP_TYPE:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeTimeStampType = (DaqPackedModeTimeStampType)prop.OldValue;
                    break;
                case PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeSampleCount = (ushort)prop.OldValue;
                    break;
                // Assigns the original list's array, not the filtered copy built in TestProperties.
                case PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT_VALUES:
                    ((IXcpDaqList)prop.ImporterObject).DaqPackedModeSampleCountValues = oldDaqList.DaqPackedModeSampleCountValues;
                    break;
            }
        }

        /// <summary>
        /// Tests and highlights properties
        /// </summary>
        private void TestProperties(SynchronizingProtocolXcp protocol, IXcpDaqList daqList, IXcpDaqList oldDaqList)
        {
            CompareProperty(PROPERTY_NAME, oldDaqList.Name, daqList.Name, Resources.PROPERTY_GRID_DAQ_LIST_PROP_NAME);
            CompareProperty(PROPERTY_DAQ_TYPE, oldDaqList.DaqType, daqList.DaqType, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE);
            CompareProperty(PROPERTY_EVENT_NO, oldDaqList.EventNo, daqList.EventNo, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER);
            CompareProperty(PROPERTY_EVENT_PRIORITY, oldDaqList.EventPriority, daqList.EventPriority, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRIORITY);
            CompareProperty(PROPERTY_FIRST_PID, oldDaqList.FirstPid, daqList.FirstPid, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID);
            CompareProperty(PROPERTY_IS_PREDEFINED, oldDaqList.IsPredefined, daqList.IsPredefined, Resources.PROPERTY_GRID_DAQ_LIST_PROP_IS_PREDEFINED, PropertyValueDisplayFormat.Boolean);
            CompareProperty(PROPERTY_LIST_NO, oldDaqList.ListNo, daqList.ListNo, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER);
            CompareProperty(PROPERTY_LIST_TYPE, oldDaqList.ListType, daqList.ListType, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_LIST_TYPE);
            CompareProperty(PROPERTY_MAX_ODT, oldDaqList.MaxOdt, daqList.MaxOdt, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT);
            CompareProperty(PROPERTY_MAX_ODT_ENTRIES, oldDaqList.MaxOdtEntries, daqList.MaxOdtEntries, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT_ENTRIES);
            CompareProperty(PROPERTY_PRESCALER, oldDaqList.Prescaler, daqList.Prescaler, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRESCALER);
            CompareProperty(PROPERTY_CONSISTENCY, oldDaqList.DaqConsistency, daqList.DaqConsistency, Resources.PROPERTY_GRID_DAQ_LIST_PROP_CONSISTENCY);
            CompareProperty(PROPERTY_DAQ_PACKED_MODE_SUPPORTED, oldDaqList.DaqPackedModeSupported, daqList.DaqPackedModeSupported, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_SUPPORTED);
            CompareProperty(PROPERTY_DAQ_PACKED_MODE_MANDATORY, oldDaqList.DaqPackedModeMandatory, daqList.DaqPackedModeMandatory, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_MANDATORY);
            CompareProperty(PROPERTY_DAQ_PACKED_MODE_GROUPED_BY, oldDaqList.DaqPackedModeGroupedBy, daqList.DaqPackedModeGroupedBy, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_GROUPED_BY);
            CompareProperty(PROPERTY_DAQ_PACKED_MODE_TIME_STAMP_TYPE, oldDaqList.DaqPackedModeTimeStampType, daqList.DaqPackedModeTimeStampType, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_TIME_STAMP_TYPE);
            // The single sample count is compared for every list type, unlike the array of values
            // below.
            CompareProperty(PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT, oldDaqList.DaqPackedModeSampleCount, daqList.DaqPackedModeSampleCount, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_SAMPLE_COUNT);

            // Sample-count values are compared only for lists whose new type is not Polling.
            // For polling lists no entry is made, so nothing is shown for them.
            if (daqList.DaqType != DaqType.Polling)
            {
                // Keeps the old list's values, minus every entry equal to its own
                // DaqPackedModeSampleCount; a null array yields an empty list. Example: values {1,
                // 4, 8, 4} with sample count 4 give {1, 8}, with order kept.
                List<ushort> oldVals = new List<ushort>();
                if (oldDaqList.DaqPackedModeSampleCountValues != null)
                    foreach (ushort value in oldDaqList.DaqPackedModeSampleCountValues)
                    {
                        if (value != oldDaqList.DaqPackedModeSampleCount)
                            oldVals.Add(value);
                    }

                // The new list is filtered against its own sample count, not the old one, so each
                // side drops its own current count. Example: old count 4 with {4, 8} gives {8},
                // and new count 8 with {4, 8} gives {4}, so the arrays differ.
                List<ushort> newVals = new List<ushort>();
                if (daqList.DaqPackedModeSampleCountValues != null)
                    foreach (ushort value in daqList.DaqPackedModeSampleCountValues)
                    {
                        if (value != daqList.DaqPackedModeSampleCount)
                            newVals.Add(value);
                    }

                // Compares the filtered arrays. A reset writes back the old list's full array.
                CompareProperty(PROPERTY_DAQ_PACKED_MODE_SAMPLE_COUNT_VALUES, oldVals.ToArray(), newVals.ToArray(),
                Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_PACKED_MODE_SAMPLE_COUNT_VALUES,
                PropertyValueDisplayFormat.UInt16Array);
            }

            // This uses the same round trip as the CCP list: the new interval becomes a rate, is
            // matched against the protocol's supported rates, and becomes an interval again before
            // it is compared with the old interval. Example: an interval of 20 gives 1000.0 / 20 =
            // 50; if 50 is the match, 1000.0 / 50 = 20. An interval of 0 yields positive infinity
            // rather than an exception.
            double sampleRate = ImportHandlerNoUi.FindBestMatchingValueInRangeList(1000.0 / daqList.SampleInterval, protocol.SupportedSampleRates);
            double sampleInterval = 1000.0 / sampleRate;
            CompareProperty(PROPERTY_SAMPLE_RATE, oldDaqList.SampleInterval, sampleInterval, Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, PropertyValueDisplayFormat.SamplePeriod);          
        }
    }
}
