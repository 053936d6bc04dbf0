/*
 * Compares an old CCP DAQ list with a new one, property by property, when the synchronizing object
 * is built, and can later write an old value back onto the list. The constructor hands both lists
 * to the base class and then calls TestProperties. TestProperties passes CompareProperty a key,
 * the old and new value, a caption resource and sometimes a display format. ResetProperty later
 * gets a SynchronizingProperty and uses its key to choose which ICcpDaqList member to restore from
 * OldValue. The key strings listed in SupportedProperties are what tie these steps together.
 */
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Represents a DAQ list and synchronize its properties with <see cref="OldItem" />.
    /// </summary>
    public class SynchronizingDaqListCcp : SynchronizingObject
    {
        /// <summary>
        /// Listing constants that are declared further down is fine, because const values are fixed
        /// at compile time and are not read in declaration order.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
        {
            PROPERTY_NAME,
            PROPERTY_CAN_ID,
            PROPERTY_DAQ_TYPE,
            PROPERTY_EVENT_NUMBER,
            PROPERTY_FIRST_PID,
            PROPERTY_LIST_LENGTH,
            PROPERTY_LIST_NUMBER,
            PROPERTY_SAMPLE_RATE,
        };

        private const string PROPERTY_NAME = "Name";
        private const string PROPERTY_CAN_ID = "CanId";
        private const string PROPERTY_DAQ_TYPE = "DaqType";
        private const string PROPERTY_EVENT_NUMBER = "EventNumber";
        private const string PROPERTY_FIRST_PID = "FirstPid";
        /// <summary>
        /// Keys need not match the members they restore: "Length" maps to ListLength and
        /// "SampleRate" maps to SampleInterval in ResetProperty.
        /// </summary>
        private const string PROPERTY_LIST_LENGTH = "Length";
        private const string PROPERTY_LIST_NUMBER = "ListNumber";
        private const string PROPERTY_SAMPLE_RATE = "SampleRate";

        /// <summary>
        /// The old list goes through an as-cast, so the base gets null if it does not implement
        /// ISynchronizableImporterObject. TestProperties still reads it directly and throws
        /// NullReferenceException if oldDaqList is null.
        /// </summary>
        public SynchronizingDaqListCcp(SynchronizingProtocolCcp protocol, ICcpDaqList daqList, ICcpDaqList oldDaqList)
            : base(daqList, protocol, oldDaqList as ISynchronizableImporterObject, ImporterObjectType.DAQLIST_CCP)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_DAQ_LIST_CCP;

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
                // A new list is built on each get, so a caller that adds or removes entries never
                // changes the static array.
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
            // Each unboxing cast must match the boxed type exactly, or an InvalidCastException is
            // thrown; ListLength, for example, needs a boxed byte. A key not listed here falls
            // through with no change.
            switch (prop.Property)
            {
                case PROPERTY_NAME:
                    prop.ImporterObject.Name = (string)prop.OldValue;
                    break;
                case PROPERTY_CAN_ID:
                    ((ICcpDaqList)prop.ImporterObject).CanId = (uint)prop.OldValue;
                    break;
                case PROPERTY_DAQ_TYPE:
                    ((ICcpDaqList)prop.ImporterObject).DaqType = (Shared.Types.DaqType)prop.OldValue;
                    break;
                case PROPERTY_EVENT_NUMBER:
                    ((ICcpDaqList)prop.ImporterObject).EventNumber = (uint)prop.OldValue;
                    break;
                case PROPERTY_FIRST_PID:
                    ((ICcpDaqList)prop.ImporterObject).FirstPid = (uint)prop.OldValue;
                    break;
                case PROPERTY_LIST_LENGTH:
                    ((ICcpDaqList)prop.ImporterObject).ListLength = (byte)prop.OldValue;
                    break;
                case PROPERTY_LIST_NUMBER:
                    ((ICcpDaqList)prop.ImporterObject).ListNumber = (uint)prop.OldValue;
                    break;
                case PROPERTY_SAMPLE_RATE:
                    ((ICcpDaqList)prop.ImporterObject).SampleInterval = (double)prop.OldValue;
                    break;
            }
        }

        /// <summary>
        /// Tests and highlights properties
        /// </summary>
        private void TestProperties(SynchronizingProtocolCcp protocol, ICcpDaqList daqList, ICcpDaqList oldDaqList)
        {
            CompareProperty(PROPERTY_NAME, oldDaqList.Name, daqList.Name, Resources.PROPERTY_GRID_DAQ_LIST_PROP_NAME);
            CompareProperty(PROPERTY_CAN_ID, oldDaqList.CanId, daqList.CanId, Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID, PropertyValueDisplayFormat.Hex32);   
            CompareProperty(PROPERTY_DAQ_TYPE, oldDaqList.DaqType, daqList.DaqType, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE);
            CompareProperty(PROPERTY_EVENT_NUMBER, oldDaqList.EventNumber, daqList.EventNumber, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER);
            CompareProperty(PROPERTY_FIRST_PID, oldDaqList.FirstPid, daqList.FirstPid, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID);
            CompareProperty(PROPERTY_LIST_LENGTH, oldDaqList.ListLength, daqList.ListLength, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_LENGTH);
            CompareProperty(PROPERTY_LIST_NUMBER, oldDaqList.ListNumber, daqList.ListNumber, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER);

            // The new interval becomes a rate, is matched against the protocol's supported rates,
            // and becomes an interval again, so the value compared is the matched one and not the
            // raw one. Example: an interval of 10 gives 1000.0 / 10 = 100; if 100 is the match,
            // 1000.0 / 100 = 10 again. An interval of 0 gives positive infinity, not an exception,
            // because this is double division.
            double sampleRate = ImportHandlerNoUi.FindBestMatchingValueInRangeList(1000.0 / daqList.SampleInterval, protocol.SupportedSampleRates);
            double sampleInterval = 1000.0 / sampleRate;
            CompareProperty(PROPERTY_SAMPLE_RATE, oldDaqList.SampleInterval, sampleInterval, Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, PropertyValueDisplayFormat.SamplePeriod);
        }
    }
}
