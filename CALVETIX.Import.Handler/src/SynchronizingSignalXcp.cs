using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// XCP signal.
    /// </summary>
    public class SynchronizingSignalXcp : SynchronizingArraySignal
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SynchronizingSignalXcp"/>.
        /// </summary>
        /// <param name="protocol">Protocol owning this signal.</param>
        /// <param name="signal">Signal to be synchronized.</param>
        /// <param name="oldSignal">Old signal.</param>
        public SynchronizingSignalXcp(SynchronizingProtocolXcp protocol, IXcpSignal signal, IXcpSignal oldSignal)
            : base(signal, protocol, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_XCP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_XCP;
            // Differences are compared once, in the constructor, so they are available as soon as
            // the object exists.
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
                // A new list is built on every read: parent names first, then the five XCP names.
                // Nothing removes duplicates.
                List<string> supportedProperties = new List<string>();

                // Add properties of parent class
                foreach (string property in base.SupportedProperties)
                {
                    supportedProperties.Add(property);
                }

                // Add properties of this class
                foreach (string property in SynchronizingSignalXcp.supportedProperties)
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
                // ImporterObject must implement IXcpSignal, because the direct cast throws
                // otherwise. OldValue must be a boxed uint, since unboxing needs the exact type.
                case SynchronizingSignalXcp.PROPERTY_ADDRESS:
                    ((IXcpSignal)prop.ImporterObject).Address = (uint)prop.OldValue;
                    break;

                case SynchronizingSignalXcp.PROPERTY_ADDRESS_EXTENSION:
                    ((IXcpSignal)prop.ImporterObject).AddressExt = (int)prop.OldValue;
                    break;

                // The three bit operation cases also cast directly. OldValue must box the same
                // types that TestProperties compared: the enum, uint and bool.
                case SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_MODE:
                    ((IXcpSignal)prop.ImporterObject).BitOperationMode = (BitOperationMode)prop.OldValue;
                    break;

                case SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_COUNT:
                    ((IXcpSignal)prop.ImporterObject).ShiftCount = (uint)prop.OldValue;
                    break;

                case SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SIGN_EXTEND:
                    ((IXcpSignal)prop.ImporterObject).SignExtend = (bool)prop.OldValue;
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
        private void TestProperties(IXcpSignal signal, IXcpSignal oldSignal)
        {
            // The common signal properties are compared first, then the XCP address, extension and
            // bit operation fields. XCP compares no sampling rate.
            this.CompareSignalProperties(signal, oldSignal);

            // Address
            uint address = oldSignal.Address - (oldSignal.ArrayIndex > 0 ? (uint)(oldSignal.ArrayIndex * ((oldSignal.BitCount + 7) / 8)) : 0);
            // The old address is moved back to the start of its array by subtracting ArrayIndex
            // times (BitCount + 7) / 8 bytes. For example, BitCount 8 gives 1 byte, so ArrayIndex
            // 5 at 0x4005 gives 0x4000. Index 0 leaves the address unchanged. Resetting this
            // property writes that start address back.
            this.CompareProperty(SynchronizingSignalXcp.PROPERTY_ADDRESS, address, signal.Address, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, PropertyValueDisplayFormat.Hex32);

            // Address extension
            this.CompareProperty(SynchronizingSignalXcp.PROPERTY_ADDRESS_EXTENSION, oldSignal.AddressExt, signal.AddressExt, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION);

            // Shift mode
            this.CompareProperty(SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_MODE, oldSignal.BitOperationMode, signal.BitOperationMode, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_MODE);

            // Shift count
            this.CompareProperty(SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_COUNT, oldSignal.ShiftCount, signal.ShiftCount, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_COUNT);

            // Sign extend
            this.CompareProperty(SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SIGN_EXTEND, oldSignal.SignExtend, signal.SignExtend, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SIGN_EXTEND);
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
        /// Name of property bit operation shift mode.
        /// </summary>
        private const string PROPERTY_BIT_OPERATION_SHIFT_MODE = "BitOperationMode";

        /// <summary>
        /// Name of property bit operation shift count.
        /// </summary>
        private const string PROPERTY_BIT_OPERATION_SHIFT_COUNT = "ShiftCount";

        /// <summary>
        /// Name of property bit operation sign extend.
        /// </summary>
        private const string PROPERTY_BIT_OPERATION_SIGN_EXTEND = "SignExtend";

        /// <summary>
        /// Supportet properties.
        /// </summary>
        private static readonly string[] supportedProperties = { SynchronizingSignalXcp.PROPERTY_ADDRESS, SynchronizingSignalXcp.PROPERTY_ADDRESS_EXTENSION,
                                                           SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_MODE, SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SHIFT_COUNT, SynchronizingSignalXcp.PROPERTY_BIT_OPERATION_SIGN_EXTEND };
    }
}
