namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Implements the synchonisation management for UDS protocol objects.
    /// </summary>
    internal class SynchronizingProtocolUdsOnCANfd : SynchronizingProtocolUds
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolUdsOnCANfd" /> class.
        /// </summary>
        /// <param name="ecu">The ECU this protocol belongs to.</param>
        /// <param name="protocol">The importer object (new version).</param>
        /// <param name="oldProtocol">The importer object (old version).</param>
        /// <param name="missingSignalHandling">If set to <c>SCALING_OVERWRITE</c>, only the verbal tables will be overwritten.</param>        
        /// <param name="syncByNameOnly">If set to <c>true</c>, a synchro-object is only created if the names match.</param>
        public SynchronizingProtocolUdsOnCANfd(SynchronizingEcu ecu, IUdsProtocolCanFd protocol, IUdsProtocolCanFd oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(ecu, protocol, oldProtocol, missingSignalHandling, syncByNameOnly)
        {
        }

        #endregion

        #region Protected Constants

        /// <summary>
        /// This is the only CAN FD specific property; all others come from
        /// SynchronizingProtocolUds.
        /// </summary>
        protected const string PROPERTY_FD_MAX_DLC = "FdMaxDlc";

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
            PROPERTY_FD_MAX_DLC,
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
                List<string> list = new List<string>();

                foreach (string item in SynchronizingProtocolUdsOnCANfd.supportedProperties)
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
            if (prop.Property == PROPERTY_FD_MAX_DLC)
            {
                ((IUdsProtocolCanFd)prop.ImporterObject).FdMaxDlc = (byte)prop.OldValue;
            }
            else
            {
                base.ResetProperty(prop);
            }
        }

        #endregion

        /// <summary>
        /// Checks if the properties on both protocols of type UDS/CANfd are matching.
        /// </summary>
        /// <param name="prot">The importer object (new version).</param>
        /// <param name="oldProt">The importer object (old version).</param>
        protected override void TestProperties(IProtocol prot, IProtocol oldProt)
        {
            IUdsProtocolCanFd unew = prot as IUdsProtocolCanFd;
            IUdsProtocolCanFd uold = oldProt as IUdsProtocolCanFd;

            base.TestProperties(unew, uold);

            // Compared last, so the FD difference follows the shared UDS differences.
            this.CompareProperty(PROPERTY_FD_MAX_DLC, uold.FdMaxDlc, unew.FdMaxDlc, Resources.PROPERTY_GRID_PROTO_PROP_FD_MAX_DLC);
        }
    }
}
