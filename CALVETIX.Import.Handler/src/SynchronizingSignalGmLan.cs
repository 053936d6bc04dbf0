using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Gm-Lan signal.
    /// </summary>
    internal class SynchronizingSignalGmLan : SynchronizingArraySignal
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SynchronizingSignalGmLan"/>.
        /// </summary>
        /// <param name="protocol">Protocol owning this signal.</param>
        /// <param name="signal">Signal to be synchronized.</param>
        /// <param name="oldSignal">Old signal.</param>
        public SynchronizingSignalGmLan(SynchronizingProtocolGmLan protocol, IGmLanSignal signal, IGmLanSignal oldSignal)
            : base(signal, protocol, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_GMLAN)
        {
            // The caption is assigned before TestProperties runs, so it is already set while the
            // differences are being collected.
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_GMLAN;
            // Differences are compared once, in the constructor, so the list is complete as soon
            // as the object exists.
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
                // A new list is built on every read: parent names first, then the six GMLAN names.
                // Nothing removes duplicates.
                List<string> supportedProperties = new List<string>();

                // Add properties of parent class
                foreach (string property in base.SupportedProperties)
                {
                    supportedProperties.Add(property);
                }

                // Add properties of this class
                foreach (string property in SynchronizingSignalGmLan.supportedProperties)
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
            // Only the names this class adds are handled here. Every other name goes to
            // ResetSignalProperty in the default branch.
            switch (prop.Property)
            {
                // ImporterObject must implement IGmLanSignal, because the direct cast throws
                // otherwise. OldValue must be a boxed uint, since unboxing needs the exact type.
                case SynchronizingSignalGmLan.PROPERTY_ADDRESS:
                    ((IGmLanSignal)prop.ImporterObject).Address = (uint)prop.OldValue;
                    break;

                case SynchronizingSignalGmLan.PROPERTY_ADDRESS_EXTENSION:
                    ((IGmLanSignal)prop.ImporterObject).AddressExt = (int)prop.OldValue;
                    break;

                case SynchronizingSignalGmLan.PROPERTY_JOB_MODE:
                    // Only extended GMLAN signals carry job mode, DPID and PID. For any other
                    // object the reset does nothing and does not throw.
                    if (prop.ImporterObject as IGmLanExSignal is IGmLanExSignal signal)
                    {
                        signal.JobMode = (byte)prop.OldValue;
                    }

                    break;

                case SynchronizingSignalGmLan.PROPERTY_DPID:
                    if (prop.ImporterObject as IGmLanExSignal is IGmLanExSignal signal1)
                    {
                        signal1.DPID = (byte)prop.OldValue;
                    }

                    break;

                case SynchronizingSignalGmLan.PROPERTY_DPID_START_BYTE:
                    if (prop.ImporterObject as IGmLanExSignal is IGmLanExSignal signal2)
                    {
                        signal2.DPIDStartByte = (byte)prop.OldValue;
                    }

                    break;

                case SynchronizingSignalGmLan.PROPERTY_PID:
                    if (prop.ImporterObject as IGmLanExSignal is IGmLanExSignal signal3)
                    {
                        // PID is unboxed as ushort, while the other extended fields are unboxed as
                        // byte. Each cast must match the type of the value that was compared.
                        signal3.PID = (ushort)prop.OldValue;
                    }

                    break;

                default:
                    this.ResetSignalProperty(prop);
                    break;
            }
        }

        /// <summary>
        /// Compares the properties of the given signal with the given old signal and add differences.
        /// </summary>
        /// <param name="signal">Signal to be compared.</param>
        /// <param name="oldSignal">Old signal to compare with.</param>
        private void TestProperties(IGmLanSignal signal, IGmLanSignal oldSignal)
        {
            this.CompareSignalProperties(signal, oldSignal);

            // Address
            uint address = oldSignal.Address - (oldSignal.ArrayIndex > 0 ? (uint)(oldSignal.ArrayIndex * ((oldSignal.BitCount + 7) / 8)) : 0);
            // The old address is moved back to the start of its array by subtracting ArrayIndex
            // times the element size in whole bytes, (BitCount + 7) / 8. For example, BitCount 12
            // gives 2 bytes, so ArrayIndex 3 at 0x1006 gives 0x1000. Index 0 leaves the address
            // unchanged. Resetting this property writes that start address back.
            this.CompareProperty(SynchronizingSignalGmLan.PROPERTY_ADDRESS, address, signal.Address, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, PropertyValueDisplayFormat.Hex32);

            // Address Extension
            this.CompareProperty(SynchronizingSignalGmLan.PROPERTY_ADDRESS_EXTENSION, oldSignal.AddressExt, signal.AddressExt, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION);

            // GMLAN ex properties
            IGmLanExSignal gmLanExSignal = signal as IGmLanExSignal;
            IGmLanExSignal oldGmLanExSignal = oldSignal as IGmLanExSignal;
            // The extended fields are compared only when both signals are extended. If either one
            // is not, no difference is reported for these four fields.
            if (gmLanExSignal != null && oldGmLanExSignal != null)
            {
                CompareProperty(SynchronizingSignalGmLan.PROPERTY_JOB_MODE, oldGmLanExSignal.JobMode, gmLanExSignal.JobMode, Resources.PROPERTY_GRID_SIGNAL_PROP_JOB_MODE);
                CompareProperty(SynchronizingSignalGmLan.PROPERTY_DPID, oldGmLanExSignal.DPID, gmLanExSignal.DPID, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID);
                CompareProperty(SynchronizingSignalGmLan.PROPERTY_DPID_START_BYTE, oldGmLanExSignal.DPIDStartByte, gmLanExSignal.DPIDStartByte, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID_START_BYTE);
                CompareProperty(SynchronizingSignalGmLan.PROPERTY_PID, oldGmLanExSignal.PID, gmLanExSignal.PID, Resources.PROPERTY_GRID_SIGNAL_PROP_PID);
            }
        }

        /// <summary>
        /// Name of property address.
        /// </summary>
        private const string PROPERTY_ADDRESS = "Address";

        /// <summary>
        /// Name of property address extension.
        /// </summary>
        private const string PROPERTY_ADDRESS_EXTENSION = "AddressExt";

        /// <summary>
        /// Name of property job mode.
        /// </summary>
        private const string PROPERTY_JOB_MODE = "JobMode";

        /// <summary>
        /// Name of property DPID.
        /// </summary>
        private const string PROPERTY_DPID = "DPID";

        /// <summary>
        /// Name of property DPID start byte.
        /// </summary>
        private const string PROPERTY_DPID_START_BYTE = "DPIDStartByte";

        /// <summary>
        /// Name of property PID.
        /// </summary>
        private const string PROPERTY_PID = "PID";

        /// <summary>
        /// Supportet properties.
        /// </summary>
        private static readonly string[] supportedProperties = { SynchronizingSignalGmLan.PROPERTY_ADDRESS, SynchronizingSignalGmLan.PROPERTY_ADDRESS_EXTENSION, SynchronizingSignalGmLan.PROPERTY_JOB_MODE,
                                                           SynchronizingSignalGmLan.PROPERTY_DPID, SynchronizingSignalGmLan.PROPERTY_DPID_START_BYTE, SynchronizingSignalGmLan.PROPERTY_PID };
    }
}
