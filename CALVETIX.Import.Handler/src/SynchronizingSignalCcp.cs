/*
 * Synchronizes a CCP signal, which may be an array element, by comparing the imported signal with
 * the existing one so that single changes can be undone. The constructor compares the general
 * signal properties first, then the address, the address extension and three bit-operation
 * settings. Before the address comparison, the old address is moved back by the element offset.
 * ResetProperty writes the five added properties directly onto the signal and passes other names
 * to the shared signal reset.
 */
namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    public class SynchronizingSignalCcp : SynchronizingArraySignal
    {
        #region Static Fields (and Constants)
        private const string PROPERTY_ADDRESS = "Address";
        private const string PROPERTY_ADDRESS_EXTENSION = "AddressExt";
        private const string PROPERTY_BIT_OPERATION_SHIFT_MODE = "BitOperationMode";
        private const string PROPERTY_BIT_OPERATION_SHIFT_COUNT = "ShiftCount";
        private const string PROPERTY_BIT_OPERATION_SIGN_EXTEND = "SignExtend";
        /// <summary>
        /// Five names appended after the base names; each has a matching case in ResetProperty and
        /// a comparison in TestProperties.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
        {
            PROPERTY_ADDRESS,
            PROPERTY_ADDRESS_EXTENSION,
            PROPERTY_BIT_OPERATION_SHIFT_MODE,
            PROPERTY_BIT_OPERATION_SHIFT_COUNT,
            PROPERTY_BIT_OPERATION_SIGN_EXTEND
        };

        #endregion

        #region Constructors

        public SynchronizingSignalCcp(SynchronizingProtocolCcp protocol, ICcpSignal signal, ICcpSignal oldSignal)
            : base(signal, protocol, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_CCP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_CCP;
            this.TestProperties(signal, oldSignal);
        }

        #endregion


        #region Properties (public)
        /// <summary>Get a list of supported property names</summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                List<string> allProperties = new List<string>();

                foreach (string property in base.SupportedProperties)
                {
                    allProperties.Add(property);
                }

                foreach (string property in supportedProperties)
                {
                    allProperties.Add(property);
                }

                return allProperties;
            }
        }
        #endregion


        #region Methods (public)

        /// <summary>Reset a property to its original value</summary>
        /// <param name = "prop">A synchronized property</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // The importer object is cast directly to ICcpSignal, which throws for other
                // types. OldValue is unboxed as uint for Address and ShiftCount, int for
                // AddressExt, the enum for BitOperationMode and bool for SignExtend.
                case PROPERTY_ADDRESS:
                    ((ICcpSignal)prop.ImporterObject).Address = (uint)prop.OldValue;
                    break;
                case PROPERTY_ADDRESS_EXTENSION:
                    ((ICcpSignal)prop.ImporterObject).AddressExt = (int)prop.OldValue;
                    break;
                case PROPERTY_BIT_OPERATION_SHIFT_MODE:
                    ((ICcpSignal)prop.ImporterObject).BitOperationMode = (BitOperationMode)prop.OldValue;
                    break;
                case PROPERTY_BIT_OPERATION_SHIFT_COUNT:
                    ((ICcpSignal)prop.ImporterObject).ShiftCount = (uint)prop.OldValue;
                    break;
                case PROPERTY_BIT_OPERATION_SIGN_EXTEND:
                    ((ICcpSignal)prop.ImporterObject).SignExtend = (bool)prop.OldValue;
                    break;
                // Remaining names go to ResetSignalProperty instead of to base.ResetProperty.
                default:
                    this.ResetSignalProperty(prop);
                    break;
            }
        }

        #endregion

        #region Methods (private)

        /// <summary>Compares all Signal properties.</summary>
        private void TestProperties(ICcpSignal signal, ICcpSignal oldSignal)
        {
            // General signal properties are compared before the CCP-specific ones.
            base.CompareSignalProperties(signal, oldSignal);

            // the stored address of an array element points behind the array start
            uint oldAddress = oldSignal.Address;
            // Only indices above zero are adjusted, and the element size is the bit count rounded
            // up to whole bytes. For example, index 3 with 16 bits and a stored address of 0x1006
            // gives 3 * 2 = 6 bytes, so 0x1000 is compared.
            if (oldSignal.ArrayIndex > 0)
            {
                oldAddress -= (uint)(oldSignal.ArrayIndex * (uint)((oldSignal.BitCount + 7) / 8));
            }

            // Only the old address is adjusted; the new signal's address is compared unchanged and
            // shown as a 32-bit hex value.
            this.CompareProperty(PROPERTY_ADDRESS, oldAddress, signal.Address, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_ADDRESS_EXTENSION, oldSignal.AddressExt, signal.AddressExt, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION);
            this.CompareProperty(PROPERTY_BIT_OPERATION_SHIFT_MODE, oldSignal.BitOperationMode, signal.BitOperationMode, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_MODE);
            this.CompareProperty(PROPERTY_BIT_OPERATION_SHIFT_COUNT, oldSignal.ShiftCount, signal.ShiftCount, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SHIFT_COUNT);
            this.CompareProperty(PROPERTY_BIT_OPERATION_SIGN_EXTEND, oldSignal.SignExtend, signal.SignExtend, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_OPERATION_SIGN_EXTEND);
        }
        #endregion

    }
}
