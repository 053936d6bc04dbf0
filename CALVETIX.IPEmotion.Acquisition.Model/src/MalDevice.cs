/*
 * An acquisition node of type NODE_TYPE_MAL_DEVICE that is added to the setup tree as a child. Its
 * script-code overrides return the base results unchanged. Its property map is the base map,
 * copied once into a static cache.
 */
using System.Collections.Generic;

using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Mal device node.
    /// </summary>
    public class MalDevice : MalNode
    {
        /// <summary>
        /// Static, so all MalDevice instances share one dictionary.
        /// </summary>
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Set only after the dictionary is built. It marks the static cache as ready.
        /// </summary>
        private static bool commandListInited = false;
        /// <summary>
        /// Constructor.
        /// </summary>
        public MalDevice()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MalDevice(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Type of this acquisition node.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_DEVICE; }
        }

        /// <summary>
        /// Define node to appear in setup tree involved.
        /// </summary>
        public override int ShownInSetupTree()
        {
            return (int)IpeSetupTreeAddNodeMethod.cstSETUPTREE_ADDNODE_AS_CHILD;
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The first call, from whichever instance comes first, copies that instance's base
                // map. Every later call on any instance returns that same copy.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // Adds nothing to the base result, so script code for this node matches its base
            // class.
            return base.HierarchieToScriptCode();
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return base.CommandToVBScriptCode(command, parameter, hier);
        }
    }
}
