/*
 * Defines the rectangle kind of function generator. Beyond the shared function-generator
 * behaviour, it adds a duty cycle stored under the "dutyCycle" key. The duty cycle can be set as a
 * number or as percent text; the text setter parses and then goes through the numeric setter, so
 * both share one range check and one change notification. The property-to-script table is the base
 * table plus the duty cycle entry, built once into a static cache. The script path appends this
 * node's child index to the parent's path.
 */
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Configuration = CALVETIX.IPEmotion.Base.Settings;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class FunctionGeneratorRectangle : FunctionGeneratorFunction
    {
        #region Constants

        /// <summary>
        /// Storage and recording key for the duty cycle; KnownProperties maps it to the script
        /// property DutyCycle.
        /// </summary>
        public const string PARAMETER_DUTY_CYCLE = "dutyCycle";

        #endregion Constants

        #region Private Properties

        private static Dictionary<string, string> commands;

        #endregion Private Properties

        #region Public Methods

        public override int ShownInSetupTree()
        {
            return IPEmotion.Base.Settings.VariableConfiguration ? 29 : -1;
        }

        #endregion Public Methods

        #region Public Properties

        public double DutyCycle
        {
            // Falls back to 50.0 when no value has been stored yet.
            get { return (double)GetValue(PARAMETER_DUTY_CYCLE, 50.0); }
            set
            {
                // An unchanged value returns early, so it is neither recorded nor announced.
                if (value == DutyCycle)
                    return;

                // Accepts 0 to 100 inclusive: 100 passes, 100.5 or -1 throws.
                if (value < 0 || value > 100)
                {
                    throw new ParameterValueInvalidException(Resources.INVALID_PERCENT_VALUE);
                }

                // The value is stored through the recordable setter first, and only then is a
                // ConfiguredRtInit node change raised.
                SetOrAddRecordableValue(PARAMETER_DUTY_CYCLE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public string DutyCycleString
        {
            // Formats the numeric duty cycle as a value with the percent unit.
            get { return new ValueWithUnit(DutyCycle, PhysicalDimensionTypes.Percent).ToString(); }
            set
            {
                if (value == DutyCycleString)
                    return;

                // Parses the text as a percent value; assigning the number to DutyCycle applies
                // the range check and the notification.
                ValueWithUnit newVal = new ValueWithUnit(value, PhysicalDimensionTypes.Percent);
                DutyCycle = newVal.Value;
            }
        }

        public override FunctionGeneratorSignalType SignalType => FunctionGeneratorSignalType.Rectangle;

        public override string SignalTypeString => Resources.FGEN_RECTANGLE;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands != null)
                    return commands;

                // Copies the base entries so that adding the duty cycle below leaves the base
                // table untouched.
                commands = new Dictionary<string, string>(base.KnownProperties);
                commands.Add(PARAMETER_DUTY_CYCLE, "DutyCycle");
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent;
            if (parent != null)
            {
                // The child index becomes the Item(...) argument of the recorded path.
                int childIndex = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        // Only VBScript yields a path, and an empty parent path stays empty.
                        // Example: parent "P" and index 0 give
                        // "P.RectangleFunctionGenerators.Item(0)".
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (result.Length > 0)
                            result += ".RectangleFunctionGenerators.Item(" + childIndex + ")";
                        break;
                }
            }
            return result;

        }

        #endregion Public Properties
    }
}
