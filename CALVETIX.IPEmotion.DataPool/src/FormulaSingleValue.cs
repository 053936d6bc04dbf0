/*
 * Evaluates a formula once into a single double held in the inherited value field. Assigning
 * FormulaText or DataFormulaWorkspace recomputes it. Only single-value operands contribute; every
 * other operand kind is fed in as NaN. Without a workspace or with an empty text the value becomes
 * NaN. The object is read-only to editors, and its VBScript path indexes it among the group's
 * formula single values.
 */
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.IPEmotion.DataPool.Properties;
using GarleViaActiveX = CALVETIX.GarleVia.Wrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    public class FormulaSingleValue : NumericSingleValue
    {

        #region Fields
        /// <summary>
        /// Recreated on every InitFormula and left null when the preconditions fail, which yields a
        /// NaN result.
        /// </summary>
        protected GarleViaActiveX.Formula formula = null;
        protected DataFormulaWorkspace dataFormulaWorkspace = null;
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        #endregion
        #region IDataFormulaReference Members
        public DataFormulaWorkspace DataFormulaWorkspace
        {
            get
            {
                return dataFormulaWorkspace;
            }
            set
            {
                dataFormulaWorkspace = value;
                InitFormula();
            }
        }
        /// <summary>
        /// Missing workspace, missing engine workspace or empty text each skip parsing, so Value
        /// becomes NaN instead of keeping a stale result.
        /// </summary>
        public void InitFormula()
        {
            bool includesMessureFlagFunctions = false;
            bool useTimeOperand = false;
            bool includesMinMax = false;
            bool includesMagnitude = false;
            bool showFormulaErrors = true;
            List<FormulaVariableInfo> variableList = new List<FormulaVariableInfo>();

            formula = null;

            if (dataFormulaWorkspace != null && dataFormulaWorkspace.FormulaWorkspace != null
                && !string.IsNullOrEmpty(formulaText))
            {
                dataFormulaWorkspace.Parse(formulaText,
                ref useTimeOperand, ref includesMinMax, ref includesMessureFlagFunctions,
                ref includesMagnitude, ref showFormulaErrors);
                
                formula = new GarleViaActiveX.Formula();
                formula.Parse(dataFormulaWorkspace.FormulaWorkspace, formulaText);
                formula.BuildElements();
                formula.Prepare();
                for (int i = 0; i < formula.GetElementCount();i++ )
                {
                    GarleViaActiveX.VariableDouble variable = formula.GetElement(i) as GarleViaActiveX.VariableDouble;
                    if (variable != null)
                    {
                        FormulaVariableInfo varInfo = dataFormulaWorkspace.GetVariableInfoById(variable.Id);
                        if (varInfo != null)
                            variableList.Add(varInfo);
                    }
                }
            }
            double result = double.NaN;
            if (formula != null)
            {
                // Operand assignment and Calculate share the workspace's variables, so both run
                // under the workspace lock.
                lock (dataFormulaWorkspace)
                {
                    foreach (FormulaVariableInfo info in variableList)
                    {
                        double value = double.NaN;
                        // Signals and vectors have no single value here; they are passed as NaN,
                        // which typically propagates to a NaN result.
                        if (info.DataObject is INumericSingleValue)
                        {
                            value = (info.DataObject as INumericSingleValue).Value;
                        }
                        info.VariableDouble.ActualValue = value;
                    }

                    formula.Calculate(ref result);
                }
            }
            // Stored through the setter inherited from NumericSingleValue, because this class
            // overrides only the getter.
            Value = result;
        }
        #endregion
        #region IFormulaSingleValue Members
        public override double Value
        {
            get
            {
                return value;
            }
        }
        #endregion
        #region IDataObjectFormula Members

        /// <summary>
        /// Always false, regardless of the group, unlike FormulaSignal.
        /// </summary>
        public override bool CanEditProperties()
        {
            return false;
        }
        public override bool CanEditValues
        {
            get { return false; }
        }
        public override bool CanInsertDeleteValues
        {
            get { return false; }
        }

        #endregion
        #region DefaultSymbol
        /// <summary>
        /// Returns always CachedBitmapResources.Formula16
        /// </summary>
        protected override Image DefaultSymbol
        {
            get { return CachedBitmapResources.Formula16; }
        }
        #endregion

        #region FormulaText
        public string FormulaText
        {
            set 
            {
                // No equality check or change notification: every assignment, even of the same
                // text, re-evaluates the formula.
                formulaText = value;
                InitFormula();
            }
            get
            {
                return formulaText;
            }
        }
        protected string formulaText = string.Empty;
        #endregion
        #region KnownProperties
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Same static caching as in the base classes, but with its own dictionary, which
                // copies NumericSingleValue's entries unchanged.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // no new commands
                    commandListInited = true;
                }
                return commands;
            }
        }
        #endregion
        #region HierarchieToScriptCode
        /// <summary>
        /// Counts every FormulaSingleValue in the group, subclasses included, and returns as soon
        /// as this instance is reached. For example, the second formula value gives
        /// ".FormulaSingleValues.Item(1)". The result is empty for other script languages or when
        /// the instance is not found.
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
                    FormulaSingleValue formSingVal = objectsEnum.Current as FormulaSingleValue;
                    if (formSingVal != null)
                    {
                        index++;
                        if (formSingVal == this)
                        {
                            return (datagroupHierarchie + ".FormulaSingleValues.Item(" + index + ")");
                        }
                    }
                }
            }
            return string.Empty;
        }
        #endregion
        #region CommandToVBScriptCode
        /// <summary>
        /// Returns no script code for any command.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, 
            object[] parameter, string hierarchie)
        {
            return string.Empty;
        }
        #endregion
    }
}
