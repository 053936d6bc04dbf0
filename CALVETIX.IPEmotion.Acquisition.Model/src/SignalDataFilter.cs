using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using ImportLib = CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Basisklasse für ein DataFilter.
    /// </summary>
    public class SignalDataFilter : AcquisitionNode, IDataFilter, IMalSignalDataFilter
    {
        public const string PARAMETER_INDEX = "index";
        public const string PARAMETER_MASK = "mask";
        public const string PARAMETER_VALUE = "value";

        /// <summary>
        /// Always null; KnownProperties returns null directly.
        /// </summary>
        private const System.Collections.Generic.Dictionary<string, string> commands = null;

        public SignalDataFilter()
        {

        }

        public SignalDataFilter(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Copy + Paste Funktion
        /// </summary>
        /// <param name="sourceNode"></param>
        public override void EditPaste(CALVETIX.IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            // The base class copies the common node data first; the three filter bytes are then
            // taken from the source.
            base.EditPaste(sourceNode, insertIndex);

            SignalDataFilter clipDataFilter = sourceNode as SignalDataFilter;
            if (clipDataFilter == null) return;

            // Konfigurierbare Werte nachträglich einstellen (wir machen einen Copy & Paste auf einen Signale)
            try
            {
                FilterIndex = clipDataFilter.FilterIndex;
                FilterMask = clipDataFilter.FilterMask;
                FilterValue = clipDataFilter.FilterValue;
            }
            catch (Exception ex)
            {
                // A failing setter is only traced, so the paste is not aborted.
                CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Trace(CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Severity.Error, CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Filter.Error, "CONFIGURATION", "Paste-SignalDataFiter {0}: {1}", Name, ex);
            }
        }

        /// <summary>
        /// Defines the index where we want to search for the hex coded value
        /// </summary>
        public byte FilterIndex
        {
            get
            {
                // Returns 0 while no value has been stored.
                return (byte)GetValue(PARAMETER_INDEX, 0);
            }
            set
            {
                SetOrAddValue(PARAMETER_INDEX, value);
            }
        }

        /// <summary>
        /// Defines the maskvalue which is masked combined by logical 'and(&)' with our message on the position index
        /// </summary>
        public byte FilterMask
        {
            get
            {
                return (byte)GetValue(PARAMETER_MASK, 0);
            }
            set
            {
                SetOrAddValue(PARAMETER_MASK, value);
            }
        }
        
        /// <summary>
        /// Defines the value which we will enable if the above value matched in our message.
        /// </summary>
        public byte FilterValue
        {
            get
            {
                return (byte)GetValue(PARAMETER_VALUE, 0);
            }
            set
            {
                SetOrAddValue(PARAMETER_VALUE, value);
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

            // Filters are left out of script recording, so no hierarchy path is produced.
            return hirStr;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string scriptStr = string.Empty;

            return scriptStr;
        }
    }
}
