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
    internal class SynchronizingProtocolUdsOnEth : SynchronizingProtocolUdsBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolUdsOnEth" /> class.
        /// </summary>
        /// <param name="ecu">The ECU this protocol belongs to.</param>
        /// <param name="protocol">The importer object (new version).</param>
        /// <param name="oldProtocol">The importer object (old version).</param>
        /// <param name="missingSignalHandling">If set to <c>SCALING_OVERWRITE</c>, only the verbal tables will be overwritten.</param>        
        /// <param name="syncByNameOnly">If set to <c>true</c>, a synchro-object is only created if the names match.</param>
        public SynchronizingProtocolUdsOnEth(SynchronizingEcu ecu, IUdsProtocolEth protocol, IUdsProtocolEth oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(ecu, protocol, oldProtocol, missingSignalHandling, syncByNameOnly)
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// All properties that do support synchonisation.
        /// </summary>
        private static readonly string[] supportedProperties =
        {
            PROPERTY_ADDRESSING_MODE,
            PROPERTY_ECU_ADDRESS,
            PROPERTY_EXT_RESPONSE_TIMEOUT,
            PROPERTY_RESPONSE_TIMEOUT_MS,
            PROPERTY_VERSION,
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

                foreach (string item in SynchronizingProtocolUdsOnEth.supportedProperties)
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
            // Every supported property here is handled by the base switch.
            base.ResetProperty(prop);
        }

        #endregion

        /// <summary>
        /// Checks if the properties on both protocols of type UDS/Ethernet  are matching.
        /// </summary>
        /// <param name="prot">The importer object (new version).</param>
        /// <param name="oldProt">The importer object (old version).</param>
        protected override void TestProperties(IProtocol prot, IProtocol oldProt)
        {
            // As in the CAN class, a type mismatch gives a NullReferenceException rather than a
            // cast error.
            IUdsProtocolEth unew = prot as IUdsProtocolEth;
            IUdsProtocolEth uold = oldProt as IUdsProtocolEth;

            this.CompareProperty(PROPERTY_ADDRESSING_MODE, uold.AddressingMode, unew.AddressingMode, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESSING_MODE);

            this.CompareProperty(PROPERTY_ECU_ADDRESS, uold.EcuAddr, unew.EcuAddr, Resources.PROPERTY_GRID_PROTO_PROP_ECU_ADDRESS, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_EXT_RESPONSE_TIMEOUT, uold.ExtResponseTimeoutMs, unew.ExtResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, PropertyValueDisplayFormat.TimeMs);
            this.CompareProperty(PROPERTY_RESPONSE_TIMEOUT_MS, uold.ResponseTimeoutMs, unew.ResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, PropertyValueDisplayFormat.TimeMs);
            this.CompareProperty(PROPERTY_VERSION, uold.Version, unew.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
        }
    }
}
