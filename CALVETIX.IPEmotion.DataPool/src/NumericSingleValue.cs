/*
 * Stores one double in which NaN means "no value", and exposes it as a FLOAT64 single value. Text
 * output uses fixed-point formatting with a configurable number of decimals. Binary output is the
 * 8-byte BitConverter form. Changing DigitsAfterDecimalPoint notifies listeners and, when
 * recording is active, adds a script line. The VBScript path indexes only the non-formula numeric
 * values of the group.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared;
using System.Drawing;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
    public class NumericSingleValue : SingleValue, INumericSingleValue
    {
        #region Constructors
        public NumericSingleValue()
        {
            ShowDigitsAfterDecimalPoint = true;
        }
        /// <summary>
        /// Reads the first 8 bytes; BitConverter throws if the array is null or holds fewer than 8
        /// bytes from offset 0.
        /// </summary>
        public NumericSingleValue(byte[] dataBytes)
        {
            ShowDigitsAfterDecimalPoint = true;

            value = BitConverter.ToDouble(dataBytes, 0);
        }
        #endregion
        #region Fields
        /// <summary>
        /// NaN is the "no value" marker tested by IsNoValue and restored by Clear.
        /// </summary>
        protected double value = Double.NaN;
        /// <summary>
        /// Any negative value means the default of three decimals is used for formatting.
        /// </summary>
        private int digitsAfterDecimalPoints = -1;
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        #endregion
        #region IFormattableValue Members

        public override bool IsNoValue()
        {
            return Double.IsNaN(value);
        }
        public override bool IsNoValueUsed
        {
            get
            {
                return IsNoValue();
            }
        }
        #endregion

        #region IEditableValue Members

        public virtual double Value
        {
            get { return value; }
            set { this.value = value; }
        }
        #endregion
        public int DigitsAfterDecimalPoint
        {
            set
            {
                // Setting the current value again returns before any notification or script
                // recording.
                if (value == digitsAfterDecimalPoints)
                    return;
                int oldDigits = digitsAfterDecimalPoints;
                digitsAfterDecimalPoints = value;

                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails
                    ("DigitsAfterDecimalPoint", oldDigits)));
                FireNodeChange();

                // The change notification above fires even when no script is being recorded.
                if (!ScriptRecorder.RecorderActive)
                    return;
                string command = ((IMacroRecording)this).RecordSetParameter("DigitsAfterDecimalPoint", digitsAfterDecimalPoints);
                if (command != string.Empty)
                    ScriptRecorder.AddScriptCode(command);
            }
            get
            {
                return digitsAfterDecimalPoints;
            }
        }
        #region IValue Members
        /// <summary>
        /// For example, 3.14159 is shown as "3.142" with the default and as "3.1" with one digit.
        /// NaN is shown as Resources.NO_VALUE. Formatting follows the current culture's decimal
        /// separator.
        /// </summary>
        public override string GetFormattedValue()
        {
            if (IsNoValue())
                return Resources.NO_VALUE;
            // show 3 digits by default
            string format = "F3";
            if (DigitsAfterDecimalPoint >= 0)
                format = String.Format("F{0}", DigitsAfterDecimalPoint);
            return Value.ToString(format);
        }
        /// <summary>
        /// 8 bytes in the machine's byte order, the same layout the byte-array constructor reads
        /// back.
        /// </summary>
        public override byte[] GetBinaryElement()
        {
            return BitConverter.GetBytes(Value);
        }
        #endregion
        #region IClearableValue Members
        public override void Clear()
        {
            value = Double.NaN;
        }
        #endregion

        #region IFormatValue Member
        public override DataType DataFormatType
        {
            get { return DataType.FLOAT64; }
        }
        #endregion

        #region INoValueValue Member

        public override byte[] GetBinaryNoValueValue()
        {
            return BitConverter.GetBytes(Double.NaN);
        }

        #endregion

        #region IValueReference Member

        /// <summary>
        /// The index is ignored because there is only one value.
        /// </summary>
        public override object GetValueObject(int index)
        {
            return Value;
        }

        #endregion
        #region DefaultSymbol
        /// <summary>
        /// Returns always CachedBitmapResources.DataObjectNumber
        /// </summary>
        protected override Image DefaultSymbol
        {
            get { return CachedBitmapResources.DataObjectNumber; }
        }
        #endregion
        #region ShowDigitsAfterDecimalPoint
        public bool ShowDigitsAfterDecimalPoint { set; get; }
		#endregion
        #region KnownProperties
        /// <summary>
        /// Provides a dictionary of know properties of the numeric value. It takes the 
        /// superset of the base class and adds "unit" and digits after decimal point as new fields.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Add throws if the base dictionary already holds one of these keys;
                    // SingleValue supplies only Name and Comment.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add("Unit", "Unit");
                    commands.Add("DigitsAfterDecimalPoint", "DigitsAfterDecimalPoint");
                    commandListInited = true;
                }
                return commands;
            }
        }
        #endregion
        #region HierarchieToScriptCode
        /// <summary>
        /// The index skips FormulaSingleValues, which are addressed through their own
        /// FormulaSingleValues collection. For example, a group holding numeric N1, formula F1 and
        /// numeric N2 gives N2 ".NumericSingleValues.Item(1)".
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            ScriptLanguage scriptLang = ScriptRecorder.Language;
            if (scriptLang == ScriptLanguage.VBScript && DataGroup != null)
            {
                string datagroupHierarchie = DataGroup.HierarchieToScriptCode();
                if (string.IsNullOrEmpty(datagroupHierarchie))
                    return string.Empty;
                int index = -1;
                System.Collections.IEnumerator objectsEnum = DataGroup.GetEnumerator();
                while (objectsEnum.MoveNext())
                {
                    NumericSingleValue numSingVal = objectsEnum.Current as NumericSingleValue;
                    if (numSingVal != null)
                    {
                        FormulaSingleValue formSingVal = objectsEnum.Current as FormulaSingleValue;
                        if (formSingVal == null)
                        {
                            index++;
                            if (numSingVal == this)
                            {
                                return (datagroupHierarchie + ".NumericSingleValues.Item(" + index + ")");
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }
        #endregion
        #region CommandToVBScriptCode
        /// <summary>
        /// Not used in this implementation, returns always an emptystring
        /// </summary>
        /// <param name="command">Command to be recorded</param>
        /// <param name="parameter">Parameters of the method call</param>
        /// <param name="hierarchie">Hierarchie of aggregated objects</param>
        /// <returns>empty string</returns>
        protected override string CommandToVBScriptCode(string command, 
            object[] parameter, string hierarchie)
        {
            return string.Empty;
        }
        #endregion
    }
}
