/*
 * A container node that holds router elements between a Router and its RouterElement children. It
 * adds no known properties and no segment of its own to the VBScript path.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// RouterElementArray - Klasse
    /// </summary>
    public class RouterElementArray : AcquisitionNode
    {
        #region public
        #region constructor/destructor
        public RouterElementArray()
        {
        }

        public RouterElementArray(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }
        #endregion
        #endregion

        #region protected
        /// <summary>
        /// Returns null, so this node exposes no property mapping.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                return (null);
            }
        }

        /// <summary>
        /// Passes the parent's VBScript path through unchanged; the child element appends the
        /// RouterElements segment.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string parentHierarchie = string.Empty;

            Shared.Model.IParamObject parent = this.Parent;
            if (parent != null)
            {
                Shared.ScriptLanguage language = Shared.ScriptRecorder.Language;
                if (language == Shared.ScriptLanguage.VBScript)
                {
                    parentHierarchie = parent.HierarchieToScriptCode();
                }
            }

            return (parentHierarchie);
        }

        /// <summary>
        /// Returns an empty string for every command.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string ret = string.Empty;

            return (ret);
        }
        #endregion
    }
}
