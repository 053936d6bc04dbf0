namespace CALVETIX.IPEmotion.Acquisition.Model
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalApiEx;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Model;

    #endregion

    /// <summary>
    /// Model class for protocol.
    /// </summary>
    public class ProtocolXcpTcp : ProtocolXcpEthernet, IMalProtocolXcpTcp, IXcpProtocolTcp, ISynchronizableImporterObject
    {
        #region Fields
        /// <summary>
        /// Shared by all instances and built on the first read of KnownProperties. The null check
        /// there is not locked, so two threads reading it at once may each build a map, and the
        /// last one assigned wins.
        /// </summary>
        private static Dictionary<string, string> commands;
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpTcp"/> class.
        /// </summary>
        public ProtocolXcpTcp()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpTcp"/> class.
        /// </summary>
        /// <param name="idServer">The id server.</param>
        public ProtocolXcpTcp(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a name to show in user interface of port number.
        /// </summary>
        public override string ProtocolTypeName
        {
            get
            {
                return "XCPonTCP";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether [is parameter changeable] [the specified prop name].
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <returns><c>true</c> if [is parameter changeable] [the specified prop name]; otherwise, <c>false</c>.</returns>
        public virtual bool IsPropertyEditable(string propName)
        {
            IpeMotionNodePropertySet setProp = this.GetPropertySet();
            foreach (IpeMotionNodePropertyGroup group in setProp.GroupList)
            {
                foreach (IpeMotionNodeProperty node in group.NodeList)
                {
                    if (node.Name.Equals(propName))
                    {
                        // The first property whose name matches decides the result. A property
                        // counts as editable only when it is both visible and settable.
                        return !node.Hidden && node.Setable;
                    }
                }
            }

            // A name that is in no group of the property set is treated as not editable, so a
            // misspelt name gives false rather than an error.
            return false;
        }

        /// <summary>
        /// Gets dictionary for outbound connections.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once, and the base map is copied in at that moment. Entries added to the
                // base map later are not seen here.
                if (commands == null)
                {
                    // The base entries are copied so that the indexer assignments below overwrite
                    // the inherited commands for the same keys, and new keys are added, without
                    // changing the base class's own map.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // Every network setting is addressed through the same interface name, so a
                    // rename of that interface has to be changed in all five lines.
                    commands[PARAMETER_DESTINATION_IP] = "GetInterface(\"IProtocolXCPonTCP\").DestinationIpAddress";
                    commands[PARAMETER_DESTINATION_PORT] = "GetInterface(\"IProtocolXCPonTCP\").DestinationPort";
                    commands[PARAMETER_HOST_NAME] = "GetInterface(\"IProtocolXCPonTCP\").HostName";
                    commands[PARAMETER_MEDIA_TYPE] = "GetInterface(\"IProtocolXCPonTCP\").MediaType";
                    commands[PARAMETER_SOURCE_IP] = "GetInterface(\"IProtocolXCPonTCP\").SourceIpAddress";
                  }

                return commands;
            }
        }

        /// <summary>
        /// Converts properties and the subnodes into a string to become executable in vbscript.
        /// </summary>
        /// <returns>
        ///   <see cref="string"/>.
        /// </returns>
        public override string HierarchieToScriptCode()
        {
            // This override only forwards to the base result. It adds no lines of its own for this
            // protocol.
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Gets parameter in script code
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="parameter">
        /// The command parameter.
        /// </param>
        /// <param name="hier">
        /// The node hierarchie.
        /// </param>
        /// <returns>
        /// VBScript or Python code line, empty if command is not available
        /// </returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Every command gives an empty string, which the return contract defines as "command
            // is not available", so no command produces a script line at this level.
            string parameterstring = string.Empty;

            return parameterstring;
        }
        #endregion
    }
}
