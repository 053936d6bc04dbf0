using CALVETIX.Import.Handler.Properties;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Represents a DAQ list and synchronize its properties with <see cref="OldItem" />.
    /// </summary>
    internal class SynchronizingDaqListXcpOnCan : SynchronizingDaqListXcp
    {
        /// <summary>
        /// Holds only the CAN-specific key; the getter below adds it after the base XCP keys.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
        {
            PROPERTY_CAN_ID,
        };

        private const string PROPERTY_CAN_ID = "CanId";

        public SynchronizingDaqListXcpOnCan(SynchronizingProtocolXcp protocol, IXcpDaqList daqList, IXcpDaqList oldDaqList)
            : base(protocol, daqList, oldDaqList, ImporterObjectType.DAQLIST_XCP_CAN)
        {
            // Replaces the XCP caption, which the protected base constructor does not set.
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_DAQ_LIST_XCP_CAN;

            // Runs after the base comparisons, so the CAN ID entry follows the XCP entries.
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
                List<string> properties = new List<string>();
                foreach (string prop in base.SupportedProperties)
                    properties.Add(prop);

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
            // The CAN ID is handled here and every other key goes to the base. The old value must
            // be a boxed uint.
            if (prop.Property == PROPERTY_CAN_ID)
            {
                ((IXcpDaqCan)prop.ImporterObject).CanID = (uint)prop.OldValue;
            }
            else
                base.ResetProperty(prop);
        }

        /// <summary>
        /// Tests and highlights properties
        /// </summary>
        private void TestProperties(SynchronizingProtocolXcp protocol, IXcpDaqList daqList, IXcpDaqList oldDaqList)
        {
            // Both lists must implement IXcpDaqCan, or the casts throw while the object is being
            // built. The ID is shown as 32-bit hex.
            CompareProperty(PROPERTY_CAN_ID, ((IXcpDaqCan)oldDaqList).CanID, ((IXcpDaqCan)daqList).CanID, Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID, PropertyValueDisplayFormat.Hex32);
        }
    }
}
