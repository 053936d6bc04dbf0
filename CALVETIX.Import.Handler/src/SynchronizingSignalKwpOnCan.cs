using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// KWP on CAN signal.
    /// </summary>
    public class SynchronizingSignalKwpOnCan : SynchronizingArraySignal
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SynchronizingSignalKwpOnCan"/>.
        /// </summary>
        /// <param name="protocol">Protocol owning this signal.</param>
        /// <param name="signal">Signal to be synchronized.</param>
        /// <param name="oldSignal">Old signal.</param>
        public SynchronizingSignalKwpOnCan(SynchronizingProtocolKwpOnCan protocol, IKwpOnCanSignal signal, IKwpOnCanSignal oldSignal)
            : base(signal, protocol, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_KWP)
        {
            // The caption is assigned before TestProperties runs, so it is already set while the
            // differences are being collected.
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_KWP_CAN;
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
                // A new list is built on every read: parent names first, then the six KWP names.
                // Nothing removes duplicates.
                List<string> supportedProperties = new List<string>();

                // Add properties of parent class
                foreach (string property in base.SupportedProperties)
                {
                    supportedProperties.Add(property);
                }

                // Add properties of this class
                foreach (string property in SynchronizingSignalKwpOnCan.supportedProperties)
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
                // ImporterObject must implement IKwpOnCanSignal, because the direct cast throws
                // otherwise. OldValue must be a boxed uint, since unboxing needs the exact type.
                case SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS:
                    ((IKwpOnCanSignal)prop.ImporterObject).Address = (uint)prop.OldValue;
                    break;

                case SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS_EXT:
                    ((IKwpOnCanSignal)prop.ImporterObject).AddressExt = (int)prop.OldValue;
                    break;

                // Cannot be written by user => only for me
                case SynchronizingSignalKwpOnCan.PROPERTY_SAMPLING_RATE:
                    // If ImporterObject is not an IImportedSignal, the reset is skipped. OldValue
                    // must be a boxed double.
                    if (prop.ImporterObject is IImportedSignal signal)
                    {
                        signal.SamplingRate = (double)prop.OldValue;
                    }

                    break;

                // The three bit operation cases use direct casts, so ImporterObject must be an
                // IKwpOnCanSignal. OldValue must box the same types that TestProperties compared:
                // the enum, uint and bool.
                case SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_MODE:
                    ((IKwpOnCanSignal)prop.ImporterObject).BitOperationMode = (BitOperationMode)prop.OldValue;
                    break;

                case SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_COUNT:
                    ((IKwpOnCanSignal)prop.ImporterObject).ShiftCount = (uint)prop.OldValue;
                    break;

                case SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SIGN_EXTEND:
                    ((IKwpOnCanSignal)prop.ImporterObject).SignExtend = (bool)prop.OldValue;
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
        private void TestProperties(IKwpOnCanSignal signal, IKwpOnCanSignal oldSignal)
        {
            // Unlike the J1939, PDU and SOME/IP signals, the sampling rate is compared here even
            // when the new rate is zero or below.
            this.CompareSignalProperties(signal, oldSignal);

            // Address
            uint address = oldSignal.Address - (oldSignal.ArrayIndex > 0 ? (uint)(oldSignal.ArrayIndex * ((oldSignal.BitCount + 7) / 8)) : 0);
            // The old address is moved back to the start of its array by subtracting ArrayIndex
            // times (BitCount + 7) / 8 bytes. For example, BitCount 32 gives 4 bytes, so
            // ArrayIndex 2 at 0x2008 gives 0x2000. BitCount 1 still counts as one byte. Resetting
            // this property writes that start address back.
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS, address, signal.Address, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, PropertyValueDisplayFormat.Hex32);

            // Address Extension
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS_EXT, oldSignal.AddressExt, signal.AddressExt, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION);

            // Sampling rate
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_SAMPLING_RATE, oldSignal.SamplingRate, signal.SamplingRate, Resources.PROPERTY_GRID_SIGNAL_PROP_SAMPLING_RATE);

            // Shift mode
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_MODE, oldSignal.BitOperationMode, signal.BitOperationMode, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_MODE);

            // Shift count
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_COUNT, oldSignal.ShiftCount, signal.ShiftCount, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_COUNT);

            // Sign extend
            this.CompareProperty(SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SIGN_EXTEND, oldSignal.SignExtend, signal.SignExtend, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SIGN_EXTEND);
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
        /// Name of property sampling rate.
        /// </summary>
        private const string PROPERTY_SAMPLING_RATE = "SamplingRate";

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
        /// Supportet Properties.
        /// </summary>
        private static readonly string[] supportedProperties = { SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS, SynchronizingSignalKwpOnCan.PROPERTY_ADDRESS_EXT, SynchronizingSignalKwpOnCan.PROPERTY_SAMPLING_RATE,
                                                           SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_MODE, SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SHIFT_COUNT, SynchronizingSignalKwpOnCan.PROPERTY_BIT_OPERATION_SIGN_EXTEND };
    }
}
