using System.Collections;
using ImportLib = CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Datenstruktur für eine Liste der DataFilter
    /// </summary>
    public class SignalDataFilterList : AcquisitionNode
    {
        private const System.Collections.Generic.Dictionary<string, string> commands = null;

        public SignalDataFilterList()
        {
        }

        public SignalDataFilterList(CALVETIX.Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public IList DataFilterList
        {
            get
            {
                // The child list itself, not a copy.
                return childList;
            }
        }

        public void AddDataFilter(SignalDataFilter filter)
        {
            this.AddChild(filter);
        }

        /// <summary>
        /// Copy + Paste Funktion
        /// </summary>
        /// <param name="sourceNode"></param>
        public override void EditPaste(CALVETIX.IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            // wir aktualisieren die Items welche noch gültig sind
            base.EditPaste(sourceNode, insertIndex);

            // wir wollen eine DataFilterList übernehmen
            SignalDataFilterList clipDataFilterList = sourceNode as SignalDataFilterList;
            if (clipDataFilterList == null) return;

            // alle an unsere DataFilterList anhängen
            foreach (SignalDataFilter clipDataFilter in clipDataFilterList)
            {
                // Each filter is newly created and added before its values are pasted in, so it
                // already has this list as parent during EditPaste.
                SignalDataFilter filter = new SignalDataFilter();
                if (filter != null)
                {
                    AddDataFilter(filter);
                    // -1 is passed as the insert index.
                    filter.EditPaste(clipDataFilter, -1);
                }
            }
        }

        /// <summary>
        /// Unsere Liste der bekannten Properties für VB Skript und AL-Emotion
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                // Returns null rather than an empty dictionary, so callers have to handle null.
                return null;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string hirStr = string.Empty;

            return hirStr;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }
    }
}
