using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// UDS signal.
    /// </summary>
    internal class SynchronizingSignalUds : SynchronizingArraySignal
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SynchronizingSignalUds"/>.
        /// </summary>
        /// <param name="protocol">Uds protocol owning this signal.</param>
        /// <param name="signal">Signal to be synchronized.</param>
        /// <param name="oldSignal">Old signal.</param>
        public SynchronizingSignalUds(SynchronizingProtocol protocol, IUdsSignal signal, IUdsSignal oldSignal)
            : base(signal, protocol, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_UDS)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_UDS;
            // Unlike the other array signals, this constructor accepts any SynchronizingProtocol.
            // Differences are compared once, here.
            this.TestProperties(signal, oldSignal);
        }

        /// <summary>
        /// Names of the supported properties.
        /// </summary>
        /// <seealso cref="SynchronizingProperty.Property"/>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on every read: parent names first, then address and address
                // extension. Nothing removes duplicates.
                List<string> supportedProperties = new List<string>();

                // Add properties of parent class
                foreach (string property in base.SupportedProperties)
                {
                    supportedProperties.Add(property);
                }

                // Add properties of this class
                foreach (string property in SynchronizingSignalUds.supportedProperties)
                {
                    supportedProperties.Add(property);
                }

                return supportedProperties;
            }
        }

        /// <summary>
        /// Resets the value of the given <see cref="SynchronizingProperty"/> to its old value.
        /// </summary>
        /// <param name="prop">The property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // ImporterObject must implement IUdsSignal, because the direct cast throws
                // otherwise. OldValue must be a boxed uint, since unboxing needs the exact type.
                case SynchronizingSignalUds.PROPERTY_ADDRESS:
                    ((IUdsSignal)prop.ImporterObject).Address = (uint)prop.OldValue;
                    break;

                // OldValue must be a boxed int, matching the AddressExt values compared in
                // TestProperties.
                case SynchronizingSignalUds.PROPERTY_ADDRESS_EXT:
                    ((IUdsSignal)prop.ImporterObject).AddressExt = (int)prop.OldValue;
                    break;

                default:
                    // Any name not listed here, including the common signal properties, is reset
                    // by ResetSignalProperty.
                    this.ResetSignalProperty(prop);
                    break;
            }
        }

        /// <summary>
        /// Compares the properties of the given signal with the given old signal and add differences.
        /// </summary>
        /// <param name="signal">Signal to be compared.</param>
        /// <param name="oldSignal">Old signal to compare with.</param>
        private void TestProperties(IUdsSignal signal, IUdsSignal oldSignal)
        {
            // Signal properties
            this.CompareSignalProperties(signal, oldSignal);

            // Address
            uint address = oldSignal.Address - (oldSignal.ArrayIndex > 0 ? (uint)(oldSignal.ArrayIndex * ((oldSignal.BitCount + 7) / 8)) : 0);
            // The old address is moved back to the start of its array by subtracting ArrayIndex
            // times (BitCount + 7) / 8 bytes. For example, BitCount 16 gives 2 bytes, so
            // ArrayIndex 4 at 0x108 gives 0x100.
            this.CompareProperty(SynchronizingSignalUds.PROPERTY_ADDRESS, address, signal.Address, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, PropertyValueDisplayFormat.Hex32);

            // Address extension
            this.CompareProperty(SynchronizingSignalUds.PROPERTY_ADDRESS_EXT, oldSignal.AddressExt, signal.AddressExt, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION);
        }

        /// <summary>
        /// Name of property address.
        /// </summary>
        private const string PROPERTY_ADDRESS = "Address";

        /// <summary>
        /// Name of property address extension.
        /// </summary>
        private const string PROPERTY_ADDRESS_EXT = "AddressExt";

        /// <summary>
        /// Supported properties.
        /// </summary>
        private static readonly string[] supportedProperties = { SynchronizingSignalUds.PROPERTY_ADDRESS, SynchronizingSignalUds.PROPERTY_ADDRESS_EXT };
    }
}
