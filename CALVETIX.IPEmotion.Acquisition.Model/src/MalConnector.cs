namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// This class represents one mal connector.
    /// </summary>
    public class MalConnector : MalNode
    {
        #region Fields
        /// <summary>
        /// Filled once from base.KnownProperties with no keys added. The connector keeps the
        /// inherited command names as a copy taken on the first read.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        /// <summary>
        /// Set after the copy is made. Access from several threads is not guarded, so the first
        /// reads may race.
        /// </summary>
        private static bool commandListInited = false;
        #endregion
        #region constructors
        /// <summary>
        /// The constructor of the MalConnector class used by the deserializer.
        /// </summary>
        public MalConnector()
        {
        }

        /// <summary>
        /// The constructor of the MalConnector class used by the setup process.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public MalConnector(IDServer idServer) : base(idServer)
        {
        }
        #endregion

        #region members
        /// <summary>
        /// Property for getting the nodes type.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_CONNECTOR;
            }
        }
        #endregion

        #region interface
        /// <summary>
        /// Returns the tree level where to show object in setup tree
        /// </summary>
        public override int ShownInSetupTree()
        {
            return ((int)BaseType.MAL_CONNECTOR);
        }
        #endregion

        #region members
        /// <summary>
        /// Property KnownProperties.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!MalConnector.commandListInited)
                {
                    // The copy is taken once. Changes that the base makes to its list later are
                    // not seen here.
                    MalConnector.commands = new Dictionary<string, string>(base.KnownProperties);

                    MalConnector.commandListInited = true;
                }

                return MalConnector.commands;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the name of acquisition object to VBScript code
        /// </summary>
        /// <returns>VBScript code</returns>
        public override string HierarchieToScriptCode()
        {
            // Uses the base node path unchanged. Unlike the classifications, no collection or item
            // index is added here.
            string output = base.HierarchieToScriptCode();
            return (output);
        }

        /// <summary>
        /// Converts the command to VBScript code
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="parameter">parameters</param>
        /// <param name="hier">hierarchy script code</param>
        /// <returns>VBScript code</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Passes every command to the base conversion unchanged, so the connector accepts the
            // same script commands as a general node.
            string output = base.CommandToVBScriptCode(command, parameter, hier);
            return (output);
        }
        #endregion
    }
}
