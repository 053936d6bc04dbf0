/*
 * Holds one diagnostic trouble code, with its name, text, numeric code and level kept in the
 * ValueObjectEx value store under string keys. Getters return an empty string or 0 when a key is
 * absent. Each setter writes only when the value differs from the current one, and unlike the job
 * parameter it fires no change notification.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticTroubleCode : ValueObjectEx, IDiagnosticTroubleCode, IMalDiagnosticTroubleCode
    {
        #region defines

        /// <summary>
        /// Defaults returned when level or code was never stored.
        /// </summary>
        private const byte defaultLevel = 0;
        private const uint defaultTroubleCode = 0;
        private const string PARAMETER_NAME = "name"; 
        private const string PARAMETER_TEXT = "text"; 
        private const string PARAMETER_TROUBLE_CODE = "troubleCode"; 
        private const string PARAMETER_LEVEL = "level"; 

        #endregion

        #region IDiagnosticTroubleCode Implementation

        public string Name
        {
            get
            {
                return (string)GetValue(PARAMETER_NAME, string.Empty);
            }
            set
            {
                if (Name == value) //name ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_NAME, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(PARAMETER_TEXT, string.Empty);
            }
            set
            {
                if (Text == value) //wert ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_TEXT, value);
            }
        }

        public uint TroubleCode
        {
            get
            {
                // Defaults to 0 when unset, so this getter cannot tell an unset code apart from
                // code 0.
                return (uint)GetValue(PARAMETER_TROUBLE_CODE, defaultTroubleCode);
            }
            set
            {
                if (TroubleCode == value) //wert ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_TROUBLE_CODE, value);
            }
        }

        public byte Level
        {
            get
            {
                // Level is byte-sized, 0–255, and defaults to 0.
                return (byte)GetValue(PARAMETER_LEVEL, defaultLevel);
            }
            set
            {
                if (Level == value) //wert ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_LEVEL, value);
            }
        }

        #endregion
    }
}
