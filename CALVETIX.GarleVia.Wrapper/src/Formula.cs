using System;
using System.Collections.Generic;
using System.Text;

namespace CALVETIX.GarleVia.Wrapper
{
    /// <summary>
    /// Formula used to calculate mathematical expressions.
    /// Each formula instance is used to parse a formula and calculate a result.
    /// </summary>
    public class Formula
    {
        #region Constants

        /// <summary>
        /// Name of the formula DLL which must be loaded.
        /// </summary>
        public const string formulaDllName = "CALVETIX.GarleViaCtcV12.02.dll"; 

        /// <summary>
        /// Workspace is invalid.
        /// </summary>
        public const UInt32 E_INVALID_WORKSPACE = 0xE1000000;

        /// <summary>
        /// Parameter is not a valid value.
        /// </summary>
        public const UInt32 E_INVALID_PARAMETER = 0xE1000001;

        /// <summary>
        /// Variable is not valid.
        /// </summary>
        public const UInt32 E_INVALID_VARIABLE = 0xE1000002;

        /// <summary>
        /// Plausibility error (error has occurred while trying to parse the formula).
        /// </summary>
        public const UInt32 E_PLAUSIBILITY = 0xE1000003;

        /// <summary>
        /// Too many formula elements.
        /// </summary>
        public const UInt32 E_TOO_MANY_ELEMENTS = 0xE1000004;

        /// <summary>
        /// Too many opening brackets.
        /// </summary>
        public const UInt32 E_TOO_MANY_BRACKETS_OPEN = 0xE1000005;

        /// <summary>
        /// Too many closing brackets.
        /// </summary>
        public const UInt32 E_TOO_MANY_BRACKETS_CLOSE = 0xE1000006;

        /// <summary>
        /// Closing bracket without opening bracket.
        /// </summary>
        public const UInt32 E_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN = 0xE1000007;

        /// <summary>
        /// Closing bracket at wrong position. A closing bracket must follow after an operand, but not at the beginning of the formula.
        /// </summary>
        public const UInt32 E_BRACKET_CLOSE_AT_WRONG_POSITION = 0xE1000008;

        /// <summary>
        /// Only operand can follow opening bracket.
        /// </summary>
        public const UInt32 E_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE = 0xE1000009;

        /// <summary>
        /// An operator must follows an operand.
        /// </summary>
        public const UInt32 E_BRACKET_OPEN_FOLLOWS_OPERAND = 0xE100000A;

        /// <summary>
        /// An operand must follow an opening bracket.
        /// </summary>
        public const UInt32 E_START_WITH_BRACKET_CLOSE = 0xE100000B;

        /// <summary>
        /// Opening bracket does not contain an operand.
        /// </summary>
        public const UInt32 E_EMPTY_BRACKET_PAIR = 0xE100000C;

        /// <summary>
        /// An operand must follow an operator.
        /// </summary>
        public const UInt32 E_BRACKET_CLOSE_AFTER_OPERATOR = 0xE100000D;

        /// <summary>
        /// Only an '(' or an operand can start a formula.
        /// </summary>
        public const UInt32 E_OPERATOR_NOT_SUITABLE_FOR_BEGIN = 0xE100000E;

        /// <summary>
        /// Error for wrong following operator. An operator must follow an operand. 
        /// </summary>
        public const UInt32 E_OPERATOR_NOT_SUITABLE_FOR_FOLLOW = 0xE100000F;

        /// <summary>
        /// An operator must follow an closing bracket.
        /// </summary>
        public const UInt32 E_OPERAND_FOLLOWS_BRACKET_CLOSE = 0xE1000010;

        /// <summary>
        /// Only an operator and opening brackets are allowed.
        /// </summary>
        public const UInt32 E_OPERAND_FOLLOWS_OPERAND = 0xE1000011;

        /// <summary>
        /// Type of operand could not be found.
        /// </summary>
        public const UInt32 E_OPERAND_MISSING = 0xE1000012;

        /// <summary>
        /// Opening bracket is needed.
        /// </summary>
        public const UInt32 E_BRACKET_OPEN_NEEDED = 0xE1000013;

        /// <summary>
        /// Error due to unknown category.
        /// </summary>
        public const UInt32 E_UNKNOWN_CATEGORY = 0xE1000014;

        /// <summary>
        /// Too many operands for an operator.
        /// </summary>
        public const UInt32 E_INVALID_NUMBER = 0xE1000015;

        /// <summary>
        /// An invalid separator is used.
        /// </summary>
        public const UInt32 E_THOUSANDS_SEPARATOR = 0xE1000016;

        /// <summary>
        /// It is not allowed to reference the defined formula in its own formula instruction
        /// </summary>
        public const UInt32 E_FORMULA_ITSELF = 0xE1000017;

        /// <summary>
        /// Type of operand does not fit to operator.
        /// </summary>
        public const UInt32 E_OPERAND_TYPE = 0xE1000018;

        /// <summary>
        /// An operand is not available. For instance, when using external functions.
        /// </summary>
        public const UInt32 E_OPERAND_NOT_AVAILABLE = 0xE1000019;

        /// <summary>
        /// Too many operands used for a function.
        /// </summary>
        public const UInt32 E_TOO_MANY_OPERANDS = 0xE100001A;

        /// <summary>
        /// Wrong number of operands for a function 
        /// </summary>
        public const UInt32 E_OPERAND_COUNT = 0xE100001B;

        /// <summary>
        /// Comment started without end.
        /// </summary>
        public const UInt32 E_COMMENT_START_WITHOUT_END = 0xE100001C;

        /// <summary>
        /// Too many variables in a formula.
        /// </summary>
        public const UInt32 E_TOO_MANY_VARIABLES = 0xE100001D;

        /// <summary>
        /// Buffer size is too small.
        /// </summary>
        public const UInt32 E_BUFFER_SIZE = 0xE1000020;

        /// <summary>
        /// Parse results that callers test for by name.
        /// </summary>
        public enum PARSE_FORMULA_RESULT : uint
        {
            /// <summary>
            /// A name in the formula (a user function, or a variable in quotes) is not known; the engine reports it with
            /// the code of E_INVALID_VARIABLE.
            /// </summary>
            PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND = E_INVALID_VARIABLE
        }

        #endregion

        /// <summary>
        /// Element list of the formula.
        /// </summary>
        private List<FormulaElement> elementList;

        /// <summary>
        /// Internal ID for a formula.
        /// </summary>
        private int id = -1;
        

        #region Imported DLL functions

        /// <summary>
        /// All imports return 0 on success and a nonzero code otherwise; the E_ constants above
        /// list the parse codes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 AddFormula(ref int index);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 DeleteFormula(int index);

        /// <summary>
        /// The error position is written by the native side only on failure; callers preset it to
        /// UInt16.MaxValue so an untouched value means no position was reported.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 ParseFormula(int formulaIndex, int workspaceIndex, string formula, ref UInt16 errrorPosition);

        /// <summary>
        /// variableIndexes is passed by reference to a single int, so the native side receives the
        /// address of the first slot; callers pass the first element of an array large enough for
        /// every variable.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 ParseFormulaOfWorkspaceEx(int workspaceId, string formula, ref UInt16 errorPosition, ref UInt16 variableCount, ref int variableIndexes);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 PrepareFormula(int formulaIndex);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 ResetFormula(int formulaIndex);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 CalculateFormula(int formulaIndex, ref double actualValue);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetStartElementOfFormula(int formulaIndex, ref int elementIndex);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetElementCountOfFormulaElement(int formulaIndex, int elementIndex, ref int elementCount);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetElementIndexOfFormulaElement(int formulaIndex, int elementIndex, int arrayIndex, ref int childElementIndex);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetElementTypeOfFormula(int formulaIndex, int elementIndex, ref ElementType type);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetConstantDoubleOfFormula(int formulaIndex, int operandIndex, ref double initValue);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetInternalDoubleOfFormula(int formulaIndex, int operandIndex, ref int type);

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetVariableDoubleOfFormula(int formulaIndex, int operandIndex, ref int id, ref double sampleRate);

        /// <summary>
        /// The native side fills variableName with at most maxNameLength characters, which must not
        /// exceed the StringBuilder capacity.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetVariableDoubleOfFormulaWithName(int formulaIndex, int operandIndex, ref int id, ref double sampleRate,
                                                                          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder variableName,
                                                                          UInt32 maxNameLength);
        

        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetOperatorOfFormula(int formulaIndex, int operandIndex, ref int type);

        /// <summary>
        /// Both name buffers share one maxNameLength, so functionName and dllName need at least
        /// that capacity each.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Formula.formulaDllName, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        protected static extern UInt32 GetExternalOperatorOfFormula(int formulaIndex, int operandIndex,
                                                                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder functionName,
                                                                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder dllName,
                                                                    UInt32 maxNameLength);
        #endregion

        /// <summary>
        /// Constructor, adds a formula and returns internal ID.
        /// </summary>
        public Formula()
        {
            // On failure the id stays -1, which Clear treats as nothing to delete; later native
            // calls then receive -1.
            if (Formula.AddFormula(ref this.id) != 0)
            {
                this.id = -1;
            }
        }

        /// <summary>
        /// Destructor to free resources.
        /// </summary>
        ~Formula()
        {
            // The finalizer releases the native formula if Clear was not called; Clear resets id
            // to -1 so the release happens only once.
            this.Clear();
        }

        /// <summary>
        /// Parses the formula.
        /// </summary>
        /// <param name="workspace">Workspace index containing information about parameters and variables.</param>
        /// <param name="instruction">Instruction string of the formula.</param>
        /// <returns>True if formula could be parsed, false otherwise.</returns>
        public bool Parse(FormulaWorkspace workspace, string instruction)
        {
            // Preset so the native call can leave it unchanged when the formula parses without
            // error.
            UInt16 errorPosition = UInt16.MaxValue;
            return Formula.ParseFormula(this.id, workspace.Id, instruction, ref errorPosition) == 0;
        }

        /// <summary>
        /// Parses the formula.
        /// </summary>
        /// <param name="workspace">Workspace index containing information about parameters and variables.</param>
        /// <param name="instruction">Instruction string of the formula.</param>
        /// <param name="errorPosition">If an error has occured, the error position of the instruction is returned.</param>
        /// <returns>Result which indicates successful run or an error described in constants of the class.
        /// Returns 0 if no error has occurred.</returns>
        public UInt32 Parse(FormulaWorkspace workspace, string instruction, ref UInt16 errorPosition)
        {
            // Reset on every call so a position from an earlier call does not survive a successful
            // parse.
            errorPosition = UInt16.MaxValue;
            return Formula.ParseFormula(this.id, workspace.Id, instruction, ref errorPosition);
        }

        /// <summary>
        /// Parses a formula instruction and returns all variables.
        /// (There is no need to create an instance of this class.)
        /// </summary>
        /// <param name="workspace">Already created workspace containing all parameters and variables. (This workspace is not changed by this function!)</param>
        /// <param name="instruction">Formula instruction to create.</param>
        /// <param name="errorPosition">If an error has occured, the error position of the instruction is returned.</param>
        /// <param name="variableCount">Count of variables contained in the instruction.</param>
        /// <param name="variableIndexes">Array with indexes of variables in instruction.</param>
        /// <returns>Result which indicates successful run or an error described in constants of the class.
        /// Returns 0 if no error has occurred.</returns>
        public UInt32 ParseForVariables(FormulaWorkspace workspace, string instruction, ref UInt16 errorPosition, ref UInt16 variableCount, ref int variableIndexes)
        {
            errorPosition = UInt16.MaxValue;
            // Uses only the workspace id, not this instance's formula, which is why no instance
            // state is involved.
            return Formula.ParseFormulaOfWorkspaceEx(workspace.Id, instruction, ref errorPosition, ref variableCount, ref variableIndexes);
        }

        /// <summary>
        /// Builds the elements. All elements can be requested with GetStartElement, GetElementCount and GetElement.
        /// </summary>
        /// <returns>True if elements were build successfully, otherwise False.</returns>
        public bool BuildElements()
        {
            // A new list on every call, so elements from an earlier build are dropped even if this
            // build fails.
            this.elementList = new List<FormulaElement>();
            int startIndex = -1;
            if (GetStartElementOfFormula(this.id, ref startIndex) != 0)
            {
                return false;
            }

            // The tree is walked depth first from the root, so elementList holds each operator
            // before its operands.
            return this.AddElement(startIndex, null);
        }

        /// <summary>
        /// Initializes all operands of the formula and add them to the element list when they do not exist.
        /// </summary>
        /// <param name="elementIndex">Element index.</param>
        /// <param name="parentOperator">Parent operator of the element which has been added.</param>
        /// <returns>True if successfull, otherwise false.</returns>
        private bool AddElement(int elementIndex, Operator parentOperator)
        {
            // An index of -1 marks an absent element and is accepted as success without adding
            // anything.
            if (elementIndex == -1)
            {
                return true;
            }
            ElementType type = ElementType.Undefined;
            if (GetElementTypeOfFormula(this.id, elementIndex, ref type) != 0)
            {
                return false;
            }

            FormulaElement addedElement = null;
            Operator operatorElement = null;

            switch (type)
            {
                case ElementType.Operator:
                    {
                        int operatorTypeValue = -1;
                        if (GetOperatorOfFormula(this.id, elementIndex, ref operatorTypeValue) != 0)
                        {
                            return false;
                        }

                        // Both variables refer to the same object; operatorElement signals below
                        // that child elements must be read.
                        addedElement = operatorElement = new Operator((OperatorType)operatorTypeValue);

                        int childElementCount = 0;
                        if (GetElementCountOfFormulaElement(this.id, elementIndex, ref childElementCount) != 0)
                        {
                            return false;
                        }
                        break;
                    }
                case ElementType.OperatorExternalGeneral:
                case ElementType.OperatorExternalNumerical:
                    {
                        // Buffers of 256 characters match the length limit passed to the native
                        // call; longer names are cut off.
                        StringBuilder functionName = new StringBuilder(256);
                        StringBuilder dllName = new StringBuilder(256);
                        if (GetExternalOperatorOfFormula(this.id, elementIndex, functionName, dllName, 256) != 0)
                        {
                            return false;
                        }

                        // The element type is kept so general and numerical external operators
                        // stay distinguishable.
                        OperatorExternal externalOperator = new OperatorExternal(functionName.ToString(), dllName.ToString(), type);
                        operatorElement = externalOperator;
                        addedElement = externalOperator;
                        break;
                    }
                case ElementType.OperandConstantDouble:
                    {
                        double updateValue = 0.0;
                        if (GetConstantDoubleOfFormula(this.id, elementIndex, ref updateValue) != 0)
                        {
                            return false;
                        }

                        addedElement = new ConstantDouble(updateValue);
                        break;
                    }
                case ElementType.OperandInternalDouble:
                    {
                        int operandTypeValue = -1;
                        if (GetInternalDoubleOfFormula(this.id, elementIndex, ref operandTypeValue) != 0)
                        {
                            return false;
                        }

                        addedElement = new InternalDouble((InternalDoubleType)operandTypeValue);
                        break;
                    }
                case ElementType.OperandVariableDouble:
                    {
                        int variableId = -1;
                        double sampleRate = 0.0;
                        StringBuilder variableName = new StringBuilder(256);
                        if (GetVariableDoubleOfFormulaWithName(this.id, elementIndex, ref variableId, ref sampleRate, variableName, 256) != 0)
                        {
                            return false;
                        }

                        addedElement = new VariableDouble(variableId, variableName.ToString(), sampleRate);
                        break;
                    }
                // Any unrecognised element type aborts the whole build with false, leaving a
                // partially filled list.
                default:
                    return false;
            }

            // The element is linked to its parent and appended before its children are visited,
            // which gives the parent-first list order.
            addedElement.ParentOperator = parentOperator;
            this.elementList.Add(addedElement);
            if (parentOperator != null)
            {
                parentOperator.AddOperandOrInitParameter(addedElement);
            }

            // Only operators have children; operands end the recursion here.
            if (operatorElement != null)
            {
                int childElementCount = 0;
                if (GetElementCountOfFormulaElement(this.id, elementIndex, ref childElementCount) != 0)
                {
                    return false;
                }

                for (int childArrayIndex = 0; childArrayIndex < childElementCount; childArrayIndex++)
                {
                    int childElementIndex = -1;
                    if (GetElementIndexOfFormulaElement(this.id, elementIndex, childArrayIndex, ref childElementIndex) != 0)
                    {
                        return false;
                    }
                    
                    // Recursion depth equals the nesting depth of the formula; the first failing
                    // child stops the build.
                    if (!this.AddElement(childElementIndex, operatorElement))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Calculate the sample rate of the formula by searching for the highest sample rate of the variables used.
        /// </summary>
        /// <returns>Sample rate in Hz.</returns>
        public double CalcAutoSamplingRate()
        {
            // Starts at 1.0, so a formula without variables, or whose variables all have lower
            // rates, returns 1 Hz. Example: variables at 0.5 Hz and 100 Hz give 100 Hz.
            double sampleFrequency = 1.0;
            for (int index = 0; index < this.GetElementCount(); index++ )
            {
                FormulaElement element = this.GetElement(index);
                if (element.GetElementType() == ElementType.OperandVariableDouble)
                {
                    VariableDouble variableElement = element as VariableDouble;
                    if (variableElement != null)
                    {
                        sampleFrequency = Math.Max(sampleFrequency, variableElement.SampleRate);
                    }
                }
            }
            return sampleFrequency;
        }

        /// <summary>
        /// The if operator is not supported, therefore replace it be +,*,! (elements ~(ex * x))
        /// </summary>
        public void ReplaceIf()
        {
            // Nothing to rewrite before BuildElements has run.
            if (this.elementList == null)
            {
                return;
            }
            // Iterates backwards so inserting elements at the current index does not shift entries
            // still to be visited.
            for (int elementIndex = this.elementList.Count - 1; elementIndex >= 0; elementIndex--)
            {
                FormulaElement element = this.elementList[elementIndex];
                if (element.GetElementType() == ElementType.Operator)
                {
                    Operator operatorElement = (Operator)element;
                    if (operatorElement.OperatorType == OperatorType.OPERATOR_IF)
                    {
                        // An IF operator is expected to hold exactly three operands: condition,
                        // then value and else value.
                        FormulaElement ifOperand = operatorElement.GetOperand(0);
                        FormulaElement thenOperand = operatorElement.GetOperand(1);
                        FormulaElement elseOperand = operatorElement.GetOperand(2);

                        // The result if*then + (not if)*else equals then when the condition is 1
                        // and else when it is 0; other condition values mix both branches.
                        this.elementList.RemoveAt(elementIndex);
                        Operator notOperator = new Operator(OperatorType.OPERATOR_NOT);
                        notOperator.AddOperandOrInitParameter(ifOperand);
                        // Each insert at the same index pushes the previous one back, so the final
                        // order is add, then-multiply, else-multiply, not, keeping the
                        // parent-first order.
                        this.elementList.Insert(elementIndex, notOperator);

                        Operator elseMulOperator = new Operator(OperatorType.OPERATOR_MULPTIPLY);
                        elseMulOperator.AddOperandOrInitParameter(notOperator);
                        elseMulOperator.AddOperandOrInitParameter(elseOperand);
                        this.elementList.Insert(elementIndex, elseMulOperator);

                        Operator thenMulOperator = new Operator(OperatorType.OPERATOR_MULPTIPLY);
                        thenMulOperator.AddOperandOrInitParameter(ifOperand);
                        thenMulOperator.AddOperandOrInitParameter(thenOperand);
                        this.elementList.Insert(elementIndex, thenMulOperator);

                        Operator addOperator = new Operator(OperatorType.OPERATOR_ADD);
                        addOperator.AddOperandOrInitParameter(thenMulOperator);
                        addOperator.AddOperandOrInitParameter(elseMulOperator);
                        this.elementList.Insert(elementIndex, addOperator);

                        // The add operator takes the IF's place among its parent's operands, and
                        // each node is linked to the operator now holding it (the condition to the
                        // then-multiply, the first of its two holders in the list).
                        addOperator.ParentOperator = operatorElement.ParentOperator;
                        if (operatorElement.ParentOperator != null)
                        {
                            operatorElement.ParentOperator.ReplaceOperand(operatorElement, addOperator);
                        }
                        thenMulOperator.ParentOperator = addOperator;
                        elseMulOperator.ParentOperator = addOperator;
                        notOperator.ParentOperator = elseMulOperator;
                        ifOperand.ParentOperator = thenMulOperator;
                        thenOperand.ParentOperator = thenMulOperator;
                        elseOperand.ParentOperator = elseMulOperator;
                    }
                }
            }
        }

        /// <summary>
        /// Get start of the internal element list.
        /// </summary>
        /// <returns>First element in the element list.</returns>
        public FormulaElement GetStartElement()
        {
            // Throws if BuildElements has not run or produced no elements.
            return this.elementList[0];
        }

        /// <summary>
        /// Get count of elements.
        /// </summary>
        /// <returns>Count of elements.</returns>
        public int GetElementCount()
        {
            // Returns 0 before BuildElements, which lets the loops in CalcAutoSamplingRate,
            // HistoryUsed and TimeUsed run safely on an unbuilt formula.
            if (this.elementList == null)
            {
                return 0;
            }

            return this.elementList.Count;
        }

        /// <summary>
        /// Get a dedicated element by use of its index.
        /// </summary>
        /// <param name="index">Array index into the list.</param>
        /// <returns>Retrieved element.</returns>
        public FormulaElement GetElement(int index)
        {
            return this.elementList[index];
        }

        /// <summary>
        /// Prepare calculation of a formula by setting up internal members.
        /// </summary>
        /// <returns>True if successfull, otherwise false.</returns>
        public bool Prepare()
        {
            // Works on the native formula state only, not on elementList, so ReplaceIf does not
            // affect calculation.
            return Formula.PrepareFormula(this.id) == 0;
        }

        /// <summary>
        /// Reset calculation of a formula by setting up internal members.
        /// </summary>
        /// <returns>True if successfull, otherwise false.</returns>
        public bool Reset()
        {
            return Formula.ResetFormula(this.id) == 0;
        }

        /// <summary>
        /// Calculate the formula.
        /// </summary>
        /// <param name="result">Calculation result.</param>
        /// <returns>True if successfull, otherwise false.</returns>
        public bool Calculate(ref double result)
        {
            return Formula.CalculateFormula(this.id, ref result) == 0;
        }

        /// <summary>
        /// Clear the list and remove each formula from internal formula index.
        /// The formula index is cleared in the destructor, this method can be called to free memory
        /// in addition to the destructor.
        /// </summary>
        public void Clear()
        {
            // Guards against a second DeleteFormula, since both Clear and the finalizer call this
            // method.
            if (this.id != -1)
            {
                Formula.DeleteFormula(this.id);
                this.id = -1;
            }
            // The list object is kept and only emptied, so counts read 0 afterwards.
            if (this.elementList != null)
            {
                this.elementList.Clear();
            }
        }

        /// <summary>
        /// Flag if history is used.
        /// </summary>
        public bool HistoryUsed
        {
            get
            {
                // True if any element reports history use; the base element always reports false.
                for (int elementIndex = 0; elementIndex < this.GetElementCount(); elementIndex++)
                {
                    if (this.GetElement(elementIndex).HistoryUsed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Flag if time is used.
        /// </summary>
        public bool TimeUsed
        {
            get
            {
                for (int elementIndex = 0; elementIndex < this.GetElementCount(); elementIndex++)
                {
                    if (this.GetElement(elementIndex).TimeUsed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Get the error description of the formula calculation.
        /// </summary>
        /// <param name="result">Result value of the parsing.</param>
        /// <returns>Formula error description.</returns>
        public static string GetErrorDescriptionForParseResult(uint result)
        {
            string errorDescription = string.Empty;
            // A result of 0 yields an empty string, which callers can use to detect success.
            if (result != 0u)
            {
                // Preset to the generic message so codes without their own case still get a
                // description.
                errorDescription = Properties.Resources.FORMULA_INVALID;
                switch (result)
                {
                    // Workspace and unknown category errors intentionally share the generic
                    // message.
                    case E_INVALID_WORKSPACE:
                        errorDescription = Properties.Resources.FORMULA_INVALID;
                        break;
                    case E_INVALID_PARAMETER:
                        errorDescription = Properties.Resources.FORMULA_WITH_INVALID_PARAMETER;
                        break;
                    case E_INVALID_VARIABLE:
                        errorDescription = Properties.Resources.FORMULA_WITH_UNKNOWN_VARIABLE;
                        break;
                    case E_PLAUSIBILITY:
                        errorDescription = Properties.Resources.FORMULA_PLAUSIBILITY;
                        break;
                    case E_TOO_MANY_ELEMENTS:
                        errorDescription = Properties.Resources.FORMULA_TOO_MANY_ELEMENTS;
                        break;
                    case E_TOO_MANY_BRACKETS_OPEN:
                        errorDescription = Properties.Resources.FORMULA_TOO_MANY_BRACKETS_OPEN;
                        break;
                    case E_TOO_MANY_BRACKETS_CLOSE:
                        errorDescription = Properties.Resources.FORMULA_TOO_MANY_BRACKETS_CLOSE;
                        break;
                    case E_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN;
                        break;
                    case E_BRACKET_CLOSE_AT_WRONG_POSITION:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_CLOSE_AT_WRONG_POSITION;
                        break;
                    case E_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE;
                        break;
                    case E_BRACKET_OPEN_FOLLOWS_OPERAND:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_OPEN_FOLLOWS_OPERAND;
                        break;
                    case E_START_WITH_BRACKET_CLOSE:
                        errorDescription = Properties.Resources.FORMULA_START_WITH_BRACKET_CLOSE;
                        break;
                    case E_EMPTY_BRACKET_PAIR:
                        errorDescription = Properties.Resources.FORMULA_EMPTY_BRACKET_PAIR;
                        break;
                    case E_BRACKET_CLOSE_AFTER_OPERATOR:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_CLOSE_AFTER_OPERATOR;
                        break;
                    case E_OPERATOR_NOT_SUITABLE_FOR_BEGIN:
                        errorDescription = Properties.Resources.FORMULA_OPERATOR_NOT_SUITABLE_FOR_BEGIN;
                        break;
                    case E_OPERATOR_NOT_SUITABLE_FOR_FOLLOW:
                        errorDescription = Properties.Resources.FORMULA_OPERATOR_NOT_SUITABLE_FOR_FOLLOW;
                        break;
                    case E_OPERAND_FOLLOWS_BRACKET_CLOSE:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_FOLLOWS_BRACKET_CLOSE;
                        break;
                    case E_OPERAND_FOLLOWS_OPERAND:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_FOLLOWS_OPERAND;
                        break;
                    case E_OPERAND_MISSING:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_MISSING;
                        break;
                    case E_BRACKET_OPEN_NEEDED:
                        errorDescription = Properties.Resources.FORMULA_BRACKET_OPEN_NEEDED;
                        break;
                    case E_UNKNOWN_CATEGORY:
                        errorDescription = Properties.Resources.FORMULA_INVALID;
                        break;
                    case E_INVALID_NUMBER:
                        errorDescription = Properties.Resources.FORMULA_INVALID_NUMBER;
                        break;
                    case E_THOUSANDS_SEPARATOR:
                        errorDescription = Properties.Resources.FORMULA_THOUSANDS_SEPARATOR;
                        break;
                    case E_OPERAND_TYPE:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_TYPE;
                        break;
                    case E_OPERAND_NOT_AVAILABLE:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_NOT_AVAILABLE;
                        break;
                    case E_TOO_MANY_OPERANDS:
                        errorDescription = Properties.Resources.FORMULA_TOO_MANY_OPERANDS;
                        break;
                    case E_OPERAND_COUNT:
                        errorDescription = Properties.Resources.FORMULA_OPERAND_COUNT;
                        break;
                    case E_COMMENT_START_WITHOUT_END:
                        errorDescription = Properties.Resources.FORMULA_COMMENT_START_WITHOUT_END;
                        break;
                    case E_TOO_MANY_VARIABLES:
                        errorDescription = Properties.Resources.FORMULA_TOO_MANY_VARIABLES;
                        break;
                    case E_BUFFER_SIZE:
                        errorDescription = Properties.Resources.FORMULA_BUFFER_SIZE;
                        break;
                    // Also covers E_FORMULA_ITSELF, which has no case of its own.
                    default:
                        // Already initialized.
                        break;
                }
            }
            return errorDescription;
        }

        /// <summary>
        /// The description of a parse result with its place holders filled from the formula text
        /// at the error position: the position, the element found there and, in the texts that
        /// name three values, the operator before it ({0}) and the element ({1}) at position {2}.
        /// </summary>
        public static string GetErrorDescriptionForParseResult(uint result, string formulaText, int position)
        {
            string description = GetErrorDescriptionForParseResult(result);
            if (formulaText == null || position < 0 || position > formulaText.Length)
            {
                return description;
            }
            string rest = formulaText.Substring(position).TrimStart();
            string before = formulaText.Substring(0, position).TrimEnd();
            if (result == E_COMMENT_START_WITHOUT_END)
            {
                return description.Replace("{0}", "*/");
            }
            if (description.Contains("{2}"))
            {
                return description.Replace("{0}", before.Length > 0 ? before.Substring(before.Length - 1) : string.Empty)
                    .Replace("{1}", rest.Length > 0 ? rest.Substring(0, 1) : string.Empty).Replace("{2}", position.ToString());
            }
            return description.Replace("{0}", position.ToString()).Replace("{1}", rest.Split(' ')[0]);
        }
    }
}
