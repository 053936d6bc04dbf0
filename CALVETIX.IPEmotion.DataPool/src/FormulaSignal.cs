/*
 * Computes a derived signal by evaluating a formula over its operands and storing the results as a
 * new X/Y pair. Assigning FormulaText or DataFormulaWorkspace reruns InitFormula, which does
 * nothing until a workspace is set. InitFormula takes one of three paths. Min/max formulas without
 * magnitude are handed to a FormulaVector. Operands sharing an implicit time base are evaluated
 * index by index. All other cases merge the signal operands' timestamps through
 * SignalVariableState cursors. The second and third paths write raw doubles to temporary files and
 * map them back as FLOAT64 vectors. Name, Comment and DataGroup carry over from the previous Y
 * vector.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Shared.Types;
using GarleViaActiveX = CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.IO;
using System.IO;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.VideoWrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// FormulaSignal
    /// </summary>
    public class FormulaSignal : Signal
    {
        #region Constructors
        public FormulaSignal()
        {
            // At this point dataFormulaWorkspace is still null, so this call returns at once;
            // values only appear once a workspace is assigned.
            InitFormula();
        }
        public FormulaSignal(int valueCount, DateTime startTime, TimeSpan cycleTime,
            FormulaVector yVector, string formula)
        {
            // The explicit time base and the supplied Y vector stay in place until a workspace is
            // assigned. Until then InitFormula, reached through the FormulaText setter, returns
            // before touching X or Y.
            X = new NumericVector(valueCount, startTime, cycleTime);
            Y = yVector;
            // With an empty formula the setter returns early, so no change notification is raised
            // for it.
            this.FormulaText = formula;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Shared with the formula engine; InitFormula locks on this object while operand values
        /// are set and the formula is calculated.
        /// </summary>
        protected DataFormulaWorkspace dataFormulaWorkspace = null;
        /// <summary>
        /// Static, so one cache serves every FormulaSignal instance; it is built on the first
        /// KnownProperties read.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// FormulaText
        /// </summary>
        public string FormulaText
        {
            set
            {
                // The finally block resumes configuration changes on every exit, including the
                // early return for an unchanged text and any exception thrown by InitFormula.
                try
                {
                    SuspendConfigurationChange();
                    if (formulaText == value)
                        return;
                    // The previous text is kept so the modification record can report the old
                    // value to listeners.
                    string oldFormula = formulaText;
                    formulaText = value;

                    InitFormula();

                    RegisterChangeForNotification(DataNode.Change.CreateForModification
                        (new DataNode.PropertyModificationDetails("FormulaText", oldFormula)));
                    FireNodeChange();
                }
                finally
                {
                    ResumeConfigurationChange();
                }
            }
            get
            {
                return formulaText;
            }
        }
        private string formulaText = string.Empty;

        #endregion

        #region Methods
        #region IDataFormulaUser Members
        /// <summary>
        /// DataFormulaWorkspace
        /// </summary>
        public DataFormulaWorkspace DataFormulaWorkspace
        {
            get
            {
                return dataFormulaWorkspace;
            }
            // Assigning null keeps the current X and Y, because InitFormula returns immediately
            // without a workspace.
            set
            {
                dataFormulaWorkspace = value;
                InitFormula();
            }
        }
        /// <summary>
        /// Rebuilds X and Y from formulaText. The parse flags decide the evaluation path, and only
        /// includesMinMax and includesMagnitude are read afterwards. Every stored result is a
        /// double and may be NaN when an operand has no value at that point.
        /// </summary>
        public void InitFormula()
        {
            bool includesMessureFlagFunctions = false;
            bool useTimeOperand = false;
            bool includesMinMax = false;
            bool includesMagnitude = false;
            bool showFormulaErrors = true;

            if (dataFormulaWorkspace == null)
                return;

            dataFormulaWorkspace.Parse(formulaText, ref useTimeOperand,
                ref includesMinMax, ref includesMessureFlagFunctions,
                ref includesMagnitude, ref showFormulaErrors);

            // The negated result is passed to each NumericVector copy constructor that builds X
            // from an operand's time base.
            bool datagroupLinkOk = dataFormulaWorkspace.CheckDatagroupAffiliationOfOperands(DataGroup, formulaText);

            // Captured before Y is replaced, so its DataGroup, Name and Comment can be copied onto
            // the new vectors at the end of either path.
            NumericVector oldYVector = Y;
            // Min/max without magnitude: evaluation is delegated to a FormulaVector. This path
            // only needs a time base borrowed from an operand.
            if (includesMinMax && !includesMagnitude)
            {
                // Cleared so the null check after the loop can tell whether any operand was a
                // Signal.
                X = null;
                FormulaVector yV = new FormulaVector();
                if (oldYVector != null)
                    yV.DataGroup = oldYVector.DataGroup;
                Y = yV;
                yV.DataFormulaWorkspace = dataFormulaWorkspace;
                yV.FormulaText = formulaText;
                // X chanel is needed therefore we search the first valid signal operand to use X 
                foreach (FormulaVariableInfo info in yV.FormulaVariableInfos)
                {
                    if (info.DataObject is Signal)
                    {
                        // Only the first Signal operand is used; any later ones are ignored for
                        // the time base.
                        X = new NumericVector((info.DataObject as Signal).X, !datagroupLinkOk);
                        break;
                    }
                }
                // if no time depending operand is found we construct our own time base and let return a constant value
                if (X == null)
                    X = new NumericVector(Y.Count, 0, 1);
                // Y's DataGroup was already copied from the old vector when the FormulaVector was
                // built, so X ends up in the same group.
                if (oldYVector != null)
                {
                    // copy all possible properties
                    Name = oldYVector.Name;
                    Comment = oldYVector.Comment;
                    X.DataGroup = Y.DataGroup;
                }
            }
            else
            {
                // Compiles the formula with the GarleVia wrapper. The elements that are
                // VariableDouble are the operands whose ActualValue is set before each Calculate.
                GarleViaActiveX.Formula formula = new GarleViaActiveX.Formula();
                List<FormulaVariableInfo> variableList = new List<FormulaVariableInfo>();
                formula.Parse(dataFormulaWorkspace.FormulaWorkspace, formulaText);
                formula.BuildElements();
                formula.Prepare();

                // time base calculation necessary?
                bool calcNecessary = true;
                NumericVector sameImplicitTimeBase = null;
                for (int i=0; i<formula.GetElementCount();i++)
                {
                    GarleViaActiveX.VariableDouble variable = formula.GetElement(i) as GarleViaActiveX.VariableDouble;
                    if (variable != null)
                    {
                        FormulaVariableInfo varInfo = dataFormulaWorkspace.GetVariableInfoById(variable.Id);
                        if (varInfo != null)
                        {
                            // Every resolved variable is collected, including those found after
                            // calcNecessary became false; both evaluation paths need the full
                            // list.
                            variableList.Add(varInfo);
                            if (calcNecessary && varInfo.DataObject is Signal)
                            {
                               NumericVector timeBase = (varInfo.DataObject as Signal).X;
                                if (timeBase.IsImplicit)
                                {
                                    if (sameImplicitTimeBase == null)
                                        sameImplicitTimeBase = timeBase;
                                    else
                                        sameImplicitTimeBase = timeBase.CompareVectorImplicitProperties(sameImplicitTimeBase);
                                }
                                else
                                {
                                    calcNecessary = false;
                                    sameImplicitTimeBase = null;
                                }
                            }
                        }
                    }
                }

                // Results go to a temporary file through a 10 MiB buffer. Each
                // BinaryWriter.Write(double) adds 8 bytes, so the file length is 8 × count.
                string tempFileYName = Path.GetTempFileName();
                FileStream fileStreamY = new FileStream(tempFileYName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                BufferedStream bufferedStreamY = new BufferedStream(fileStreamY, 1024 * 1024 * 10);
                BinaryWriter ywriter = new BinaryWriter(bufferedStreamY);
                int count = 0;
                // Shared implicit time base: one result per index of that base. For example, a
                // base of 1000 samples yields exactly 1000 rows.
                if (sameImplicitTimeBase != null)
                {
                    count = sameImplicitTimeBase.Count;
                    for (int index = 0; index < count; index++)
                    {
                        double result = double.NaN;
                        // Setting operand values and calculating must happen as one step. The
                        // values live in the shared workspace's variables, so other users locking
                        // the same workspace are kept out in between.
                        lock (dataFormulaWorkspace)
                        {
                            foreach (FormulaVariableInfo info in variableList)
                            {
                                // sample & hold
                                double value = double.NaN;
                                Signal signal = info.DataObject as Signal;
                                if (signal != null)
                                {
                                    // A signal on the identical implicit grid is read by index.
                                    // Any other signal is read at the time value of the shared
                                    // base.
                                    if (signal.X.IsImplicit && sameImplicitTimeBase.IsImplicit
                                        && signal.X.ImplicitStartValue == sameImplicitTimeBase.ImplicitStartValue
                                        && signal.X.ImplicitDeltaValue == sameImplicitTimeBase.ImplicitDeltaValue)
                                        value = signal[index];
                                    else
                                        value = signal[sameImplicitTimeBase[index]];
                                }
                                else if (info.DataObject is NumericVector)
                                {
                                    NumericVector v = info.DataObject as NumericVector;
                                    // Plain vectors are read by row index. Past their end the
                                    // operand stays NaN for that row.
                                    if (index < v.Count)
                                        value = v[index];
                                }
                                else if (info.DataObject is INumericSingleValue)
                                {
                                    value = (info.DataObject as INumericSingleValue).Value;
                                }
                                info.VariableDouble.ActualValue = value;
                            }
                            // Only magnitude formulas need the current time, given as relative
                            // seconds of this row.
                            if (includesMagnitude)
                                dataFormulaWorkspace.FormulaWorkspace.TimeStamp =
                                    sameImplicitTimeBase.GetValueAsRelativeSeconds(index);
                            formula.Calculate(ref result);
                        }
                        // write it raw to Y vector
                        ywriter.Write(result);
                    }
                    // X is a copy of the shared implicit base, so no X file is needed on this
                    // path.
                    X = new NumericVector(sameImplicitTimeBase, !datagroupLinkOk);
                    if (oldYVector != null)
                        X.DataGroup = oldYVector.DataGroup;
                }
                else
                {
                    // Timestamp merge: every distinct timestamp of any signal operand becomes one
                    // row. Non-signal operands are held constant or indexed by row.
                    string tempFileXName = Path.GetTempFileName();
                    FileStream fileStreamX = new FileStream(tempFileXName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                    BufferedStream bufferedStreamX = new BufferedStream(fileStreamX, 1024 * 1024 * 10);
                    BinaryWriter xwriter = new BinaryWriter(bufferedStreamX);
                    List<FormulaVariableInfo> constVariableList = new List<FormulaVariableInfo>();
                    List<SignalVariableState> signalVariableStateList = new List<SignalVariableState>();
                    foreach (FormulaVariableInfo info in variableList)
                    {
                        if (info.DataObject is Signal)
                        {
                            SignalVariableState signalState = new SignalVariableState(info);
                            signalVariableStateList.Add(signalState);
                        }
                        else
                            constVariableList.Add(info);
                    }

                    NumericVector timeBase = null;
                    // The first signal's time base supplies the scaling for stored X values and
                    // for the magnitude timestamp. With no signals, timeBase stays null and the
                    // loop below ends at once with zero rows.
                    if (signalVariableStateList.Count > 0)
                        timeBase = signalVariableStateList[0].Signal.X;

                    // Each pass takes the smallest pending timestamp. For example, signals at 0,
                    // 1, 2 and 0.5, 1.5 give five rows: 0, 0.5, 1, 1.5, 2. A signal not due keeps
                    // its last ActualValue (sample and hold).
                    while (true)
                    {
                        double result = double.NaN;
                        bool reachedEnd = true;
                        double nextTimeStamp = double.MaxValue;
                        foreach (SignalVariableState signalState in signalVariableStateList)
                        {
                            if (!signalState.ReachedEnd)
                            {
                                reachedEnd = false;
                                // search for next time stamp
                                if (signalState.NextTimeStamp < nextTimeStamp)
                                    nextTimeStamp = signalState.NextTimeStamp;
                            }
                        }
                        if (reachedEnd)
                            break;
                        count++;
                        lock (dataFormulaWorkspace)
                        {
                            foreach (SignalVariableState signalState in signalVariableStateList)
                            {
                                // On equal timestamps all matching signals advance in the same
                                // row, so coincident samples are not duplicated.
                                if (nextTimeStamp == signalState.NextTimeStamp)
                                    signalState.Increment();
                            }
                            foreach (FormulaVariableInfo info in constVariableList)
                            {
                                // use last value
                                if (info.DataObject is INumericVector)
                                {
                                    INumericVector v = info.DataObject as INumericVector;
                                    // Vectors are read by row number, not by time. With a
                                    // 3-element vector, rows 1 to 3 use v[0] to v[2]. Row 4 undoes
                                    // its count increment and ends the merge, so the output never
                                    // exceeds that vector's length.
                                    if (count > 0 && count <= v.Count)
                                    {
                                        double value = v[count - 1];
                                        info.VariableDouble.ActualValue = value;
                                    }
                                    else
                                    {
                                        count--;
                                        reachedEnd = true;
                                        break;
                                    }
                                }
                                else if (info.DataObject is INumericSingleValue)
                                {
                                    double value = (info.DataObject as INumericSingleValue).Value;
                                    info.VariableDouble.ActualValue = value;
                                }

                            }
                            // This break is inside the lock but not inside another loop, so it
                            // leaves the while loop and discards the current row.
                            if (reachedEnd)
                                break;
                            if (includesMagnitude)
                                dataFormulaWorkspace.FormulaWorkspace.TimeStamp =
                                    timeBase.GetValueAsRelativeSeconds(nextTimeStamp);
                            formula.Calculate(ref result);
                        }
                        // write it raw to X and Y vector
                        xwriter.Write(timeBase.ConvertScaledValueToStoreValue(nextTimeStamp));
                        ywriter.Write(result);
                    }
                    // The buffer must be flushed and the file closed before it is mapped;
                    // otherwise trailing rows would be missing from the mapping.
                    bufferedStreamX.Flush();
                    bufferedStreamX.Close();
                    fileStreamX.Close();
                    xwriter.Close();
                    Stream xDataFileMapStream = null;
                    // With zero rows no mapping is created, and X is built empty with a null
                    // stream.
                    if (count > 0)
                        xDataFileMapStream = FileReferenceHandler.Instance.CreateFileMapping(fileStreamX.Name, true);
                    // FLOAT64 gives an 8-byte element, matching what BinaryWriter wrote per row.
                    int xStoreSize = DataTypeExtension.GetDataSize(DataType.FLOAT64);
                    X = new NumericVector(count, DataType.FLOAT64, xDataFileMapStream, (ushort)xStoreSize, 0, xStoreSize, 0, 0);
                    if (timeBase != null)
                        X.CopyScalingAndDisplayProperties(timeBase);
                    if (oldYVector != null)
                        X.DataGroup = oldYVector.DataGroup;
                }
                bufferedStreamY.Flush();
                bufferedStreamY.Close();
                fileStreamY.Close();
                ywriter.Close();
                Stream yDataFileMapStream = null;
                if (count > 0)
                    yDataFileMapStream = FileReferenceHandler.Instance.CreateFileMapping(fileStreamY.Name, true);
                int yStoreSize = DataTypeExtension.GetDataSize(DataType.FLOAT64);
                // Each element is one FLOAT64 with an 8-byte stride at offset 0.
                Y = new NumericVector(count, DataType.FLOAT64, yDataFileMapStream, (ushort)yStoreSize, 0, yStoreSize, 0, 0, true);
                // The new Y takes the old group and the signal keeps its Name and Comment, even
                // though both vectors were rebuilt.
                if (oldYVector != null)
                {
                    // copy all possible properties
                    Y.DataGroup = oldYVector.DataGroup;
                    Name = oldYVector.Name;
                    Comment = oldYVector.Comment;
                }
            }
        }

        #endregion
        #region UpdateFormulaWorkspaceItem
        public override void UpdateFormulaWorkspaceItems()
        {
            // Forwarded to the current Y, which is a FormulaVector on the min/max path and a
            // file-backed NumericVector otherwise.
            Y.UpdateFormulaWorkspaceItems();
        }
        #endregion
        #region CanEditProperties
        public override bool CanEditProperties()
        {
            // Signals placed in an operation-results group are read-only; all others allow
            // property edits.
            if (DataGroup is DataGroupOperationResults)
                return false;
            return true;
        }
        #endregion
        #region CanEditValues
        /// <summary>
        /// Values come only from the formula, so they cannot be edited, inserted or deleted.
        /// </summary>
        public override bool CanEditValues
        {
            get { return false; }
        }
        #endregion
        #region CanInsertDeleteValues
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
        #region KnownProperties
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The check and fill are not synchronized. After the first call every caller gets
                // the same dictionary instance, so changes to it affect all FormulaSignals.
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
        /// Builds the VBScript access path for this signal. The index counts only objects whose
        /// runtime type is exactly FormulaSignal, so subclasses are skipped. For example, a group
        /// holding Signal, FormulaSignal A and FormulaSignal B gives B ".FormulaSignals.Item(1)".
        /// The result is empty for other script languages, with no group, an empty group path, or
        /// when this signal is not found.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string datagroupHierarchie = string.Empty;
            ScriptLanguage scriptLang = ScriptRecorder.Language;
            if (scriptLang == ScriptLanguage.VBScript && DataGroup != null)
            {
                datagroupHierarchie = DataGroup.HierarchieToScriptCode();
                if (datagroupHierarchie != string.Empty)
                {
                    int index = -1;
                    bool found = false;
                    System.Collections.IEnumerator objectsEnum = DataGroup.GetEnumerator();
                    while (objectsEnum.MoveNext())
                    {
                        if (objectsEnum.Current.GetType() == typeof(FormulaSignal))
                        {
                            index++;
                            if (objectsEnum.Current == this)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found)
                    {
                        return datagroupHierarchie + ".FormulaSignals.Item(" + index + ")";
                    }
                }
            }
            return string.Empty;
        }
        #endregion
        #endregion
    }
}
