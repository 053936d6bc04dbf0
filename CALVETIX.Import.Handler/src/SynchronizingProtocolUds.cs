/*
 * Tracks the differences between an old and a new UDS-over-CAN protocol object during import, and
 * can revert them one at a time. The base constructor calls TestProperties, which compares each
 * listed setting of the two protocols through CompareProperty and then pairs their signals.
 * SupportedProperties names which settings take part, and ResetProperty writes a stored old value
 * back onto the importer object. The property-name constants tie these together, since the same
 * strings key the comparison, the supported list and the reset switch. The UDS-on-CAN FD class
 * derives from this one and extends each of these members.
 */
namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Implements the synchonisation management for UDS protocol objects.
    /// </summary>
    internal class SynchronizingProtocolUds : SynchronizingProtocolUdsBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolUds" /> class.
        /// </summary>
        /// <param name="ecu">The ECU this protocol belongs to.</param>
        /// <param name="protocol">The importer object (new version).</param>
        /// <param name="oldProtocol">The importer object (old version).</param>
        /// <param name="missingSignalHandling">If set to <c>SCALING_OVERWRITE</c>, only the verbal tables will be overwritten.</param>
        /// <param name="syncByNameOnly">If set to <c>true</c>, a synchro-object is only created if the names match.</param>
        public SynchronizingProtocolUds(SynchronizingEcu ecu, IUdsProtocol protocol, IUdsProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(ecu, protocol, oldProtocol, missingSignalHandling, syncByNameOnly)
        {
        }

        #endregion

        #region Protected Constants

        /// <summary>
        /// These strings are the keys shared by TestProperties, supportedProperties and the
        /// ResetProperty switch, so renaming one must keep all three in step.
        /// </summary>
        protected const string PROPERTY_BAUDRATE = "BaudRate";
        protected const string PROPERTY_TESTER_ADDRESS = "TesterAddr";
        protected const string PROPERTY_TESTER_RX_CAN_ID = "TesterRxCanID";
        protected const string PROPERTY_TESTER_TX_CAN_ID = "TesterTxCanID";

        /// <summary>
        /// MaxDlcRequired is reset through IUdsProtocolBase, while the other CAN-specific settings
        /// go through IUdsProtocol or ICanBasedProtocol.
        /// </summary>
        protected const string PROPERTY_MAX_DLC_REQUIRED = "MaxDlcRequired";
        protected const string PROPERTY_BLOCK_SIZE = "BlockSize";
        protected const string PROPERTY_BLOCK_SIZE_OVERRIDE = "BlockSizeOverride";

        #endregion

        #region Private Fields

        /// <summary>
        /// All properties that do support synchonisation.
        /// </summary>
        private static readonly string[] supportedProperties =
        {
            PROPERTY_ADDRESSING_MODE,
            PROPERTY_BAUDRATE,
            PROPERTY_ECU_ADDRESS,
            PROPERTY_EXT_RESPONSE_TIMEOUT,
            PROPERTY_RESPONSE_TIMEOUT_MS,
            PROPERTY_TESTER_ADDRESS,
            PROPERTY_TESTER_RX_CAN_ID,
            PROPERTY_TESTER_TX_CAN_ID,
            PROPERTY_VERSION,
            PROPERTY_MAX_DLC_REQUIRED,
            PROPERTY_BLOCK_SIZE,
            PROPERTY_BLOCK_SIZE_OVERRIDE
        };

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a list that contains the name of the properties that support synchronisation.
        /// </summary>
        /// <value>The supported properties.</value>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on every get, so a caller that changes it leaves the static
                // array untouched.
                List<string> list = new List<string>();

                foreach (string item in SynchronizingProtocolUds.supportedProperties)
                {
                    list.Add(item);
                }

                return list;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reseting the value of synchronizing object.
        /// </summary>
        /// <param name="prop">The synchronizing property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Each case unboxes OldValue with a cast to the exact type of the setting (uint, bool,
            // byte or ushort); a value boxed as another type, such as an int for BlockSize, throws
            // InvalidCastException.
            switch (prop.Property)
            {
                case PROPERTY_BAUDRATE:
                    ((ICanBasedProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_ADDRESS:
                    ((IUdsProtocol)prop.ImporterObject).TesterAddr = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_RX_CAN_ID:
                    ((IUdsProtocol)prop.ImporterObject).TesterRxCanID = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_TX_CAN_ID:
                    ((IUdsProtocol)prop.ImporterObject).TesterTxCanID = (uint)prop.OldValue;
                    break;
                case PROPERTY_MAX_DLC_REQUIRED:
                    ((IUdsProtocolBase)prop.ImporterObject).MaxDlcRequired = (bool)prop.OldValue;
                    break;
                case PROPERTY_BLOCK_SIZE:
                    ((IUdsProtocol)prop.ImporterObject).BlockSize = (byte)prop.OldValue;
                    break;
                case PROPERTY_BLOCK_SIZE_OVERRIDE:
                    ((IUdsProtocol)prop.ImporterObject).BlockSizeOverride = (ushort)prop.OldValue;
                    break;
                // Names not handled here (addressing mode, ECU address, both timeouts and version)
                // fall to the base class, whose switch ignores any name it does not know.
                default:
                    base.ResetProperty(prop);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Checks if the properties on both protocols of type UDS  are matching.
        /// </summary>
        /// <param name="prot">The importer object (new version).</param>
        /// <param name="oldProt">The importer object (old version).</param>
        protected override void TestProperties(IProtocol prot, IProtocol oldProt)
        {
            // This method runs from the base constructor, before this class's constructor body, so
            // it must not rely on instance state set there. If either protocol is not an
            // IUdsProtocol, `as` yields null and the first member access throws
            // NullReferenceException.
            IUdsProtocol unew = prot as IUdsProtocol;
            IUdsProtocol uold = oldProt as IUdsProtocol;

            this.CompareProperty(PROPERTY_ADDRESSING_MODE, uold.AddressingMode, unew.AddressingMode, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESSING_MODE);

            // A new baud rate of 0 skips the comparison entirely: with an old value of 500000 and
            // a new value of 0, no BaudRate entry is compared.
            if (unew.Baudrate > 0)
            {
                this.CompareProperty(PROPERTY_BAUDRATE, uold.Baudrate, unew.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }

            // Addresses and CAN IDs are compared with the Hex32 display format and timeouts with
            // TimeMs; the addressing mode and version pass no display format.
            this.CompareProperty(PROPERTY_ECU_ADDRESS, uold.EcuAddr, unew.EcuAddr, Resources.PROPERTY_GRID_PROTO_PROP_ECU_ADDRESS, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_EXT_RESPONSE_TIMEOUT, uold.ExtResponseTimeoutMs, unew.ExtResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, PropertyValueDisplayFormat.TimeMs);
            this.CompareProperty(PROPERTY_RESPONSE_TIMEOUT_MS, uold.ResponseTimeoutMs, unew.ResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, PropertyValueDisplayFormat.TimeMs);
            this.CompareProperty(PROPERTY_TESTER_ADDRESS, uold.TesterAddr, unew.TesterAddr, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_ADDRESS, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_TESTER_RX_CAN_ID, uold.TesterRxCanID, unew.TesterRxCanID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_RX_CAN_ID, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_TESTER_TX_CAN_ID, uold.TesterTxCanID, unew.TesterTxCanID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_TX_CAN_ID, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_VERSION, uold.Version, unew.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);

            // MaxDlcRequired is compared as bool, BlockSize as byte and BlockSizeOverride as
            // ushort, matching the casts in ResetProperty; none of these three passes a display
            // format.
            this.CompareProperty(PROPERTY_MAX_DLC_REQUIRED, uold.MaxDlcRequired, unew.MaxDlcRequired, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DLC_REQUIRED);
            this.CompareProperty(PROPERTY_BLOCK_SIZE, uold.BlockSize, unew.BlockSize, Resources.PROPERTY_GRID_PROTO_PROP_BLOCK_SIZE);
            this.CompareProperty(PROPERTY_BLOCK_SIZE_OVERRIDE, uold.BlockSizeOverride, unew.BlockSizeOverride, Resources.PROPERTY_GRID_PROTO_PROP_BLOCK_SIZE_OVERRIDE);
        }
    }
}
