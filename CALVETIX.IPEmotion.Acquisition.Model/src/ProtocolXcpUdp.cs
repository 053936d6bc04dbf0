using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.IPEmotion.Model;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// This class represents the Xcp on UDP protocol.
    /// </summary>
	public class ProtocolXcpUdp : ProtocolXcpEthernet, IXcpProtocolUdp, ISynchronizableImporterObject
	{

        /// <summary>
        /// Built once and then shared by every instance of this class, so all XCP-on-UDP protocols
        /// map their properties to the same script strings.
        /// </summary>
        static Dictionary<string, string> commands;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpUdp"/> class.
        /// </summary>
        public ProtocolXcpUdp()
		{

		}


        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpUdp"/> class.
        /// </summary>
        /// <param name="idServer">The ID server.</param>
		public ProtocolXcpUdp(IDServer idServer) : base(idServer)
		{

		}


        /// <summary>
        /// Gets the name of the protocol type. e.g. CCP, XCPonUDP
        /// </summary>
        /// <value>Protocol type name as string.</value>
        override public string ProtocolTypeName
        {
            get { return "XCPonUDP"; }
        }


        /// <summary>
        /// Determines whether the propgiven property is editable.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        /// <returns>
        /// true if the propgiven property is editable, false otherwise.
        /// </returns>
        public bool IsPropertyEditable(string propName)
        {
            IpeMotionNodePropertySet propSet = GetPropertySet();
            foreach (IpeMotionNodePropertyGroup propGroup in propSet.GroupList)
            {
                foreach (IpeMotionNodeProperty prop in propGroup.NodeList)
                {
                    if (prop.Name.Equals(propName))
                    {
                        // The first property with a matching name decides: it must be both visible
                        // and settable to count as editable.
                        return !prop.Hidden && prop.Setable;
                    }
                }
            }

            // A name that appears in no group of the property set is treated as not editable.
            return false;
        }

        /// <summary>
        /// Gets the known properties for this protocol, that are needed to write them to an import file.
        /// </summary>
        /// <value>The known properties.</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Filled lazily on first access; later calls return the same dictionary, so later
                // changes to the base list are not picked up.
                if (commands == null)
                {
					// Starts from a copy of the inherited entries and then overrides the ones that
					// need the XCP-on-UDP interface in their script path.
					commands = new Dictionary<string, string>(base.KnownProperties);
                    commands[PARAMETER_DESTINATION_IP] = "GetInterface(\"IProtocolXCPonUDP\").DestinationIpAddress";
                    commands[PARAMETER_DESTINATION_PORT] = "GetInterface(\"IProtocolXCPonUDP\").DestinationPort";
                    commands[PARAMETER_HOST_NAME] = "GetInterface(\"IProtocolXCPonUDP\").HostName";
                    commands[PARAMETER_MEDIA_TYPE] = "GetInterface(\"IProtocolXCPonUDP\").MediaType";
                    commands[PARAMETER_SOURCE_IP] = "GetInterface(\"IProtocolXCPonUDP\").SourceIpAddress";
				}
                return commands;
            }
        }


        /// <summary>
        /// Convert the hierarchie to vb script code.e.g. Acquisition.Routers.Item(0)...
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            string hier = base.HierarchieToScriptCode();

            return hier;
        }

        /// <summary>
        /// Returns an empty string for every command, so this protocol contributes no recorded
        /// script lines.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }


	}
}
