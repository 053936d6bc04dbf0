/*
 * Acquisition tree node for a slot, with its own node type and a fixed setup-tree value of 2; its
 * property names and script recording are those of MalNode.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class MalSlot : MalNode
    {
        /// <summary>
        /// Shared by every MalSlot instance and filled once on the first read of KnownProperties.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        public MalSlot() : base()
        {
        }

        public MalSlot(IDServer idServer): base(idServer)
        {
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_SLOT;
            }
        }

        public override int ShownInSetupTree()
        {
            return 2;
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The first read copies the base dictionary into a new one, and later reads return
                // that same copy, so entries added here never change the base dictionary.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }

                return commands;
            }
        }

        #region macro recording

        /// <summary>
        /// Only forwards to MalNode, so a slot's script path is built the same way as its base
        /// node's.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Wandelt signalSpesifische Br.Xxx.Xxx-Kommandos in ihr VBScript-Pendant um
        /// </summary>
        /// <param name="command">Das umzuwandelnde Kommando</param>
        /// <param name="parameter">ggf. Parameter dasselben</param>
        /// <param name="hier">Aufrufpfad</param>
        /// <returns>entstandenes String-Fragment</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Forwards every command to MalNode unchanged.
            return base.CommandToVBScriptCode(command, parameter, hier);
        }
        #endregion
    }
}
