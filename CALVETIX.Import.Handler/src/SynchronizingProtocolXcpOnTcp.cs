/*
 * Synchronizes XCP-on-TCP protocol settings and relies almost entirely on the Ethernet base class,
 * adding no property names, reset cases or comparisons of its own. The constructor sets the TCP
 * caption, then runs the general property comparison followed by the transport-layer one. The
 * transport-layer step runs the base comparison only when the new transport layer is a TCP layer.
 * What this class contributes is the importer object type, the caption, the protocol type used to
 * look up sample rates and that type guard.
 */
namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using ProtocolTypes = CALVETIX.Shared.Types.ProtocolTypes;
    
    /// <summary>Protocol Properties synchronizing XCP on TCP</summary>
    internal class SynchronizingProtocolXcpOnTcp : SynchronizingProtocolXCPonEthernet
    {
        #region Static Fields (and Constants)

        /// <summary>
        /// Empty, so SupportedProperties yields a copy of the base list with nothing added.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
            {
            };

        #endregion


        #region Constructors (public)

        public SynchronizingProtocolXcpOnTcp(
            SynchronizingEcu ecu,
            IXcpProtocol protocol,
            IXcpProtocol oldProtocol,
            MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, ImporterObjectType.PROTOCOL_XCPonTCP, missingSignalHandling)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_XCP_TCP;
            this.Init(protocol, oldProtocol);
        }

        #endregion


        #region Methods (protected)

        /// <summary>
        /// Replaces supportedSampleRates with the connector's rates for the XCPonTCP protocol type.
        /// </summary>
        protected override void InitSampleRates(SynchronizingEcu ecu)
        {
            this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(ProtocolTypes.XCPonTCP);
        }

        #endregion


        #region Methods (private)

        /// <summary>
        /// General protocol properties are compared before the transport-layer ones, and the second
        /// call goes through the override below.
        /// </summary>
        private void Init(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            this.TestProperties(protocol, oldProtocol);
            this.TestTransportLayerProperties(protocol, oldProtocol);
        }

        #endregion


        #region Properties (public)

        /// <summary>Get a list of supported property names</summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on every read; base names come first and the empty local
                // array adds none.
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
            // Only the default branch exists, so every property name is reset by the base.
            switch (prop.Property)
            {
                default:
                    base.ResetProperty(prop);
                    break;
            }

        }

        #endregion


        #region Methods (hide)

        /// <summary>Compares all Transport Layer properties.</summary>
        protected override void TestTransportLayerProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            // The base Ethernet comparison runs only for a TCP transport layer. The private
            // overload is reached only if the second type test also succeeds, and its body
            // compares nothing.
            if (protocol.TransportLayer is IXcpProtocolTcp transLayer)
            {
                base.TestTransportLayerProperties(protocol, oldProtocol);

                if (oldProtocol is IXcpProtocolTcp oldTransLayer)
                {
                    this.TestTransportLayerProperties(transLayer, oldTransLayer);
                }
            }
        }

        /// <summary>Compares all Transport Layer properties.</summary>
        private void TestTransportLayerProperties(IXcpProtocolTcp protocol, IXcpProtocolTcp oldProtocol)
        {
        }

        #endregion
    }
}
