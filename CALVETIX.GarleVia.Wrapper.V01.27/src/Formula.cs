/*
 * Manages one formula held by a native library through P/Invoke and mirrors its parsed element
 * tree as managed objects. The constructor gets a native index into id, Parse sends text to be
 * parsed against a workspace, and Prepare, Reset and Calculate act on that native formula alone.
 * BuildElements walks the native tree from its start element and fills elementList depth-first
 * with Operator, OperatorExternal, ConstantDouble, InternalDouble and VariableDouble objects,
 * linking each to its parent operator. ReplaceIf, CalcAutoSamplingRate, HistoryUsed and TimeUsed
 * then read or rewrite that list, and Clear or the finalizer deletes the native formula and
 * empties the list.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using CALVETIX.GarleVia.Wrapper.Properties;

namespace CALVETIX.GarleVia.Wrapper
{
    public class Formula
    {
        #region constants
        /// <summary>
        /// Every extern below binds to this library; each returns a uint status that the callers
        /// here treat as success only when it is zero.
        /// </summary>
        public const String formulaDllName = "CALVETIX.GarleViaV01.27.dll";

        /******************************************************/
        /*** Parse Result Errors                            ***/
        /******************************************************/
        public const uint E_INVALID_WORKSPACE                  = (uint) 0xE1000000; //3774873600
        /// <summary>
        /// The parse error codes run one apart from E_INVALID_WORKSPACE to E_TOO_MANY_VARIABLES;
        /// E_BUFFER_SIZE skips the two values that GetErrorDescriptionForParseResult marks as
        /// reserved.
        /// </summary>
        public const uint E_INVALID_PARAMETER                  = (uint) 0xE1000001; //3774873601
        public const uint E_INVALID_VARIABLE                   = (uint) 0xE1000002; //3774873602
        public const uint E_PLAUSIBILITY                       = (uint) 0xE1000003; //3774873603
        public const uint E_TOO_MANY_ELEMENTS                  = (uint) 0xE1000004; //3774873604
        public const uint E_TOO_MANY_BRACKETS_OPEN             = (uint) 0xE1000005; //3774873605 
        public const uint E_TOO_MANY_BRACKETS_CLOSE            = (uint) 0xE1000006; //3774873606
        public const uint E_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN = (uint) 0xE1000007; //3774873607
        public const uint E_BRACKET_CLOSE_AT_WRONG_POSITION    = (uint) 0xE1000008; //3774873608
        public const uint E_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE = (uint) 0xE1000009; //3774873609
        public const uint E_BRACKET_OPEN_FOLLOWS_OPERAND       = (uint) 0xE100000A; //3774873610
        public const uint E_START_WITH_BRACKET_CLOSE           = (uint) 0xE100000B; //3774873611
        public const uint E_EMPTY_BRACKET_PAIR                 = (uint) 0xE100000C; //3774873612
        public const uint E_BRACKET_CLOSE_AFTER_OPERATOR       = (uint) 0xE100000D; //3774873613 
        public const uint E_OPERATOR_NOT_SUITABLE_FOR_BEGIN    = (uint) 0xE100000E; //3774873614 
        public const uint E_OPERATOR_NOT_SUITABLE_FOR_FOLLOW   = (uint) 0xE100000F; //3774873615 
        public const uint E_OPERAND_FOLLOWS_BRACKET_CLOSE      = (uint) 0xE1000010; //3774873616
        public const uint E_OPERAND_FOLLOWS_OPERAND            = (uint) 0xE1000011; //3774873617
        public const uint E_OPERAND_MISSING                    = (uint) 0xE1000012; //3774873618 
        public const uint E_BRACKET_OPEN_NEEDED                = (uint) 0xE1000013; //3774873619 
        public const uint E_UNKNOWN_CATEGORY                   = (uint) 0xE1000014; //3774873620 
        public const uint E_INVALID_NUMBER                     = (uint) 0xE1000015; //3774873621 
        public const uint E_THOUSANDS_SEPARATOR                = (uint) 0xE1000016; //3774873622 
        public const uint E_FORMULA_ITSELF                     = (uint) 0xE1000017; //3774873623 
        public const uint E_OPERAND_TYPE                       = (uint) 0xE1000018; //3774873624 
        public const uint E_OPERAND_NOT_AVAILABLE              = (uint) 0xE1000019; //3774873625 
        public const uint E_TOO_MANY_OPERANDS                  = (uint) 0xE100001A; //3774873626 
        public const uint E_OPERAND_COUNT                      = (uint) 0xE100001B; //3774873627 
        public const uint E_COMMENT_START_WITHOUT_END          = (uint) 0xE100001C; //3774873628 
        public const uint E_TOO_MANY_VARIABLES                 = (uint) 0xE100001D; //3774873629 
        public const uint E_BUFFER_SIZE                        = (uint) 0xE1000020; //3774873632 
        #endregion constants

        #region private members
        /// <summary>
        /// Null until BuildElements runs; it then holds every element in depth-first pre-order, so
        /// the root is at index 0 and each operator comes before its operands. GetElementCount
        /// treats null as empty, while GetStartElement and GetElement index it directly.
        /// </summary>
        private List<FormulaElement> elementList = null;
        #endregion private members

        #region P/Invoke
        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint AddFormula(ref Int32 index);

        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint DeleteFormula(Int32 index);

        /// <summary>
        /// The position is passed by reference so the native parser can write back a place in the
        /// text.
        /// </summary>
        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint ParseFormula(Int32 formulaIndex, Int32 workspaceIndex, string formula, ref UInt16 errrorPosition);

        /// <summary>
        /// Unlike ParseFormula this takes no formula index, only a workspace index, and returns a
        /// variable count and an index through the extra ref parameters.
        /// </summary>
        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint ParseFormulaOfWorkspaceEx(Int32 workspaceId, string formula,
                                                                ref UInt16 errorPosition, 
                                                                ref UInt16 variableCount,
                                                                ref Int32 variableIndexes);

        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint PrepareFormula(Int32 formulaIndex);

        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint ResetFormula(Int32 formulaIndex);

        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint CalculateFormula(Int32 formulaIndex, ref Double actualValue);

        /// <summary>
        /// This and the next two calls expose the parsed tree: the start element index, the number
        /// of children of an element, and the index of the child at a given position; AddElement
        /// combines them to walk the tree.
        /// </summary>
        [DllImport(formulaDllName, CharSet=CharSet.Unicode)]
        protected static extern uint GetStartElementOfFormula(Int32 formulaIndex, ref int elementIndex);

        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetElementCountOfFormulaElement(Int32 formulaIndex, Int32 elementIndex, ref Int32 elementCount);

        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetElementIndexOfFormulaElement(Int32 formulaIndex, Int32 elementIndex, Int32 arrayIndex, ref Int32 childElementIndex);
        
        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetElementTypeOfFormula(Int32 formulaIndex, Int32 elementIndex, ref ElementType type);

        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetConstantDoubleOfFormula(Int32 formulaIndex, Int32 operandIndex, ref Double initValue);

        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetInternalDoubleOfFormula(Int32 formulaIndex, Int32 operandIndex, ref Int32 type);

        /// <summary>
        /// Returns both the variable index and its sample rate; the rate is what
        /// CalcAutoSamplingRate later compares.
        /// </summary>
        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetVariableDoubleOfFormula(Int32 formulaIndex, Int32 operandIndex, ref Int32 id, ref Double sampleRate);

        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetOperatorOfFormula(Int32 formulaIndex, Int32 operandIndex, ref Int32 type);

        /// <summary>
        /// The two StringBuilder buffers are filled by native code as wide strings; maxNameLength
        /// tells it their capacity, and AddElement passes 256 for both.
        /// </summary>
        [DllImport(formulaDllName, CharSet = CharSet.Unicode)]
        protected static extern uint GetExternalOperatorOfFormula(Int32 formulaIndex, Int32 operandIndex, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder functionName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder dllName, UInt32 maxNameLength);
        #endregion P/Invoke

        /// <summary>
        /// Native formula index from AddFormula; -1 means no native formula exists, because
        /// creation failed or Clear deleted it. Every native call here passes it unchanged, -1
        /// included.
        /// </summary>
        private Int32 id = -1;

        // Default ctor
        public Formula()
        {
            // On a nonzero status id is forced back to -1 whatever AddFormula left in it, so Clear
            // will not try to delete it; construction still completes without an exception.
            if (Formula.AddFormula(ref id) != (uint) 0X00000000)
            {
                id = -1;
            }     
        }

        // Dtor
        ~Formula()
        {
            // Releases the native formula when the object is collected, unless Clear already set
            // id to -1.
            Clear();
        }

        public bool Parse(FormulaWorkspace workspace, string instruction)
        {
            // The error position is discarded and only success or failure reaches the caller; the
            // overload below returns the position and the raw status for
            // GetErrorDescriptionForParseResult.
            UInt16 errorPosition = 0xFFFF;
            uint result = Formula.ParseFormula(id, workspace.Id, instruction, ref errorPosition);
            return (result == (uint)0X00000000);
        }

        public uint Parse(FormulaWorkspace workspace, string instruction, 
                                ref UInt16 errorPosition)
        {
            // Preset to 0xFFFF before the call; whatever the native parser writes back through the
            // ref is what the caller sees, and the returned status can be passed to
            // GetErrorDescriptionForParseResult.
            errorPosition = 0xFFFF;
            return Formula.ParseFormula(id, workspace.Id, instruction, ref errorPosition);
        }

        public uint ParseForVariables(FormulaWorkspace workspace, string instruction, 
                                        ref UInt16 errorPosition,
                                        ref UInt16 variableCount, ref Int32 variableIndexes)
        {
            errorPosition = 0xFFFF;
            // Only workspace.Id is passed, so neither this formula's native object nor elementList
            // is touched by this call.
            return Formula.ParseFormulaOfWorkspaceEx(workspace.Id, instruction, ref errorPosition, ref variableCount, ref variableIndexes);
        }

        /*
         * Generate once internal formula object including its 
         * containing elements for the currently parsed formula.
         */
        public bool BuildElements()
        {
            // A fresh list replaces any earlier one, so a rebuild after a new Parse does not
            // append to old elements, and on failure callers see an empty or partly filled list
            // rather than a stale one.
            elementList = new List<FormulaElement>();
            Int32 startElementIndex = -1;
            if (Formula.GetStartElementOfFormula(id, 
                ref startElementIndex) != (Int32)0X00000000)
            {
                return false;
            }
            // The root gets a null parent; the recursion from here adds all its descendants.
            return AddElement(startElementIndex, null);
        }

        /// <summary>
        /// Adds the element at elementIndex and, for operators, all its descendants in pre-order.
        /// Each element gets its ParentOperator set and is appended to elementList before its
        /// children, then handed to the parent's AddOperandOrInitParameter, so operands reach the
        /// parent in native child order. Any nonzero native status or unknown type returns false at
        /// once, leaving the elements added so far in the list, and that false passes up through
        /// every recursive caller.
        /// </summary>
        private bool AddElement(Int32 elementIndex, Operator parentOperator)
        {
            // An index of -1 adds nothing and counts as success, so an empty formula yields an
            // empty list.
            if (elementIndex == -1)
            {
                // Any empty element 
                return true;
            }

            ElementType elementType = ElementType.Undefined;
            if (Formula.GetElementTypeOfFormula(id, elementIndex, ref elementType) != (Int32)0X00000000)
            {
                return false;
            }

            FormulaElement element = null;
            Operator opElement = null;
            // Only the operator kinds set opElement, which decides below whether children are
            // walked; operand kinds leave it null and end the branch.
            switch(elementType)
            {
                case ElementType.Operator:
                    
                    Int32 type = -1;
                    if (Formula.GetOperatorOfFormula(id, elementIndex, ref type) != (Int32)0X00000000)
                    {
                        return false;
                    }  

                    // The native int is cast directly to OperatorType, so the enum's values have
                    // to follow the native operator codes.
                    element = opElement = new Operator((OperatorType)type);
                    Int32 childElementCount = 0;
                    if (Formula.GetElementCountOfFormulaElement(id, elementIndex,
                                                                ref childElementCount) != (Int32)0X00000000)
                    {
                        return false;
                    }  
                    break;

                case ElementType.UserFunction: 
                case ElementType.UserObject:
                    // Fixed 256-character buffers; the same capacity is passed as maxNameLength so
                    // the native side knows how much it may write.
                    StringBuilder funcname = new StringBuilder(256);
                    StringBuilder dllname = new StringBuilder(256);
                    if (Formula.GetExternalOperatorOfFormula(id, elementIndex, funcname, dllname, 256) != (Int32)0X00000000)
                    {
                        return false;
                    }  
                    // The element type is kept so a UserFunction and a UserObject stay
                    // distinguishable after both take this same path.
                    OperatorExternal opExternal = new OperatorExternal(funcname.ToString(), 
                                                                         dllname.ToString(),
                                                                         elementType);
                     opElement = opExternal;
                     element = opExternal;
                    break;

                case ElementType.OperandConstantDouble: 
                    Double doubleValue = 0.0;
                    if (Formula.GetConstantDoubleOfFormula(id, elementIndex, ref doubleValue) != (Int32)0X00000000)
                    {
                        return false;
                    }  
                    element = new ConstantDouble(doubleValue);
                    break;

                case ElementType.OperandInternalDouble:
                    Int32 type2 = -1;
                    if (Formula.GetInternalDoubleOfFormula(id, elementIndex, ref type2) != (Int32)0X00000000)
                    {
                        return false;
                    }
                    // As with operators, the native int is cast straight to InternalDoubleType.
                    element = new InternalDouble((InternalDoubleType)type2);
                break;

                case ElementType.OperandVariableDouble: 
                    Int32 variableIndex = -1;
                    Double sampleRate = 0.0;
                    if (Formula.GetVariableDoubleOfFormula(id, elementIndex, ref variableIndex, ref sampleRate) != 0X0000)
                    {
                        return false;
                    }
                    element = new VariableDouble(variableIndex, sampleRate);
                break;

                // Undefined and any unlisted type abort the whole build with false; element is
                // still null here, so returning also keeps the code below from dereferencing it.
                default: return false;
            }

            // Parent link and list position are set before any recursion, which is what gives
            // elementList its pre-order layout.
            element.ParentOperator = parentOperator;
            elementList.Add(element);

            if (parentOperator != null)
            {
                parentOperator.AddOperandOrInitParameter(element);
            }

            if (opElement == null)
            {
                // No more elements in the current branch to add.
                // Abort the recursion if possible.
                return true;
            }
            // Expand the recursion to the child elements.
            Int32 elementCount = 0;
            if (Formula.GetElementCountOfFormulaElement(id, elementIndex,
                                                        ref elementCount) != (Int32)0X00000000)
            {
                 return false;
            } 
            // For each child position from 0 upward the native child index is fetched and recursed
            // into with this operator as parent; with two children, child 0 and its whole subtree
            // are added before child 1.
            for (Int32 i = 0; i < elementCount; i++)
            {
                // determine child element index
                Int32 childElementIndex = -1;
                if (Formula.GetElementIndexOfFormulaElement(id, elementIndex, 
                                                            i, ref childElementIndex) !=  0X0000)
                {
                    return false;
                }
                // add child element
                if (AddElement(childElementIndex, opElement) == false)
                {
                    return false; 
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the largest SampleRate among the VariableDouble elements in elementList, never
        /// below 1.0 because the search starts there. With no built list or no variables it returns
        /// 1.0, and a single variable at 0.5 also gives 1.0. Only elementList is read, so
        /// BuildElements must run first.
        /// </summary>
        public Double CalcAutoSamplingRate()
        {
            Double autoSamplingRate = 1.0;

            /*
             * Max (5, 50, 1000, Fmax) = 1000
             */
            for (Int32 i = 0; i < GetElementCount(); i++)
            {
                FormulaElement element = GetElement(i);
                if (element.GetElementType() == ElementType.OperandVariableDouble)
                {
                    VariableDouble variableDouble = element as VariableDouble;
                    if (variableDouble != null)
                    {
                        autoSamplingRate = Math.Max(autoSamplingRate, variableDouble.SampleRate);
                    }
                }
            }
            return autoSamplingRate;
        }

        /*
         * If (A, B, C) = ((A * B) + ((not(A) * C))
         */
        public void ReplaceIf()
        {
            // Nothing to rewrite before BuildElements has filled the list.
            if (null == elementList)
            {
                return;
            }

            // Walking from the end means the four nodes inserted at i sit at or after i and are
            // never revisited, and since operands follow their operator in the list, an IF nested
            // inside another IF is rewritten before the outer one reads its operands.
            for (int i = elementList.Count - 1; i >= 0; i--) 
            {
                FormulaElement element = elementList[i];

                if (element.GetElementType() == ElementType.Operator)
                {
                    Operator opElement = (Operator)element;

                    if (opElement.OperatorType == OperatorType.OPERATOR_IF) 
                    {
                        // These are A, B and C of the rewrite above; the three objects stay in
                        // elementList where they were and are only re-linked to new operators.
                        FormulaElement param0 = opElement.GetOperand(0);
                        FormulaElement param1 = opElement.GetOperand(1);
                        FormulaElement param2 = opElement.GetOperand(2);

                        // Each Insert at the same index pushes the earlier ones right, so after
                        // the four inserts positions i to i+3 hold Add, left product, right
                        // product and Not, keeping each operator ahead of its operands.
                        elementList.RemoveAt(i);

                        Operator spNot = new Operator(OperatorType.OPERATOR_NOT);
                        spNot.AddOperandOrInitParameter(param0);
                        elementList.Insert(i, spNot);

                        Operator spMulPart1 = new Operator(OperatorType.OPERATOR_MULPTIPLY);
                        spMulPart1.AddOperandOrInitParameter(spNot);
                        spMulPart1.AddOperandOrInitParameter(param2);
                        elementList.Insert(i, spMulPart1);

                        Operator spMulPart0 = new Operator(OperatorType.OPERATOR_MULPTIPLY);
                        spMulPart0.AddOperandOrInitParameter(param0);
                        spMulPart0.AddOperandOrInitParameter(param1);
                        elementList.Insert(i, spMulPart0);

                        Operator spAdd = new Operator(OperatorType.OPERATOR_ADD);
                        spAdd.AddOperandOrInitParameter(spMulPart0);
                        spAdd.AddOperandOrInitParameter(spMulPart1);
                        elementList.Insert(i, spAdd);

                        // The Add node takes the IF's place among its parent's operands, and each
                        // node is linked to the operator now holding it (param0 to the left
                        // product, the first of its two holders in the list).
                        spAdd.ParentOperator = opElement.ParentOperator;
                        // The parent operator is asked to put spAdd in the IF's operand slot; a
                        // root IF has no parent and is replaced only in the list, landing at index
                        // 0 where GetStartElement looks.
                        if (opElement.ParentOperator != null)
                        {
                            opElement.ParentOperator.ReplaceOperand(opElement, spAdd);
                        }
                        spMulPart0.ParentOperator = spAdd;
                        spMulPart1.ParentOperator = spAdd;
                        spNot.ParentOperator = spMulPart1;
                        param0.ParentOperator = spMulPart0;
                        param1.ParentOperator = spMulPart0;
                        param2.ParentOperator = spMulPart1;
                    }
                }
            }
        }

        /*
         * Returns the first element of the formula 
         */
        public FormulaElement GetStartElement()
        {
            // Index 0 is the root because AddElement appends a node before its children; this
            // needs a successful BuildElements, since a null or empty list is indexed directly.
            return elementList[0];
        }

        /*
         * Returns the whole element count of the formula
         */
        public int GetElementCount()
        {
            // Null before BuildElements counts as zero, which makes the loops in
            // CalcAutoSamplingRate, HistoryUsed and TimeUsed run zero times.
            if (elementList == null)
            {
                return 0;
            }
            return elementList.Count;
        }

        /*
         * Return the element at the index.
         */
        public FormulaElement GetElement(int index)
        {
            return elementList[index];
        }

        /// <summary>
        /// Prepare, Reset and Calculate pass only id to native code, so they work on the parsed
        /// native formula and are unaffected by BuildElements or ReplaceIf, which change managed
        /// objects only.
        /// </summary>
        public bool Prepare()
        {
            return ((uint)0X0000 == Formula.PrepareFormula(id));
        }

        public bool Reset()
        {
            return ((uint)0X0000 == Formula.ResetFormula(id));
        }

        /// <summary>
        /// result is filled through the ref by the native call; the returned bool tells whether the
        /// call reported success.
        /// </summary>
        public bool Calculate(ref Double result)
        {
            uint success = Formula.CalculateFormula(id, ref result);
            return (success == (uint)0X00000000);
        }

        /// <summary>
        /// Deletes the native formula once and sets id to -1 so a second Clear, or the finalizer,
        /// skips DeleteFormula; the delete status is ignored. The list is emptied but kept, so
        /// GetElementCount then returns 0, and later native calls receive -1.
        /// </summary>
        public void Clear()
        {
            if (id != -1)
            {
                uint se = Formula.DeleteFormula(id);
                id = -1;
            }
            if (elementList != null)
            {
                elementList.Clear();
            }
        }

        /// <summary>
        /// True when any element reports HistoryUsed; the base FormulaElement returns false, so
        /// only overriding element types can make this true, and it is false before BuildElements.
        /// </summary>
        public bool HistoryUsed
        {
            get
            {
                for (Int32 i = 0; i < GetElementCount(); i++)
                {
                    FormulaElement element = GetElement(i);
                    if (element.HistoryUsed == true)
                    { 
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same scan as HistoryUsed for TimeUsed: the first element returning true ends the loop.
        /// </summary>
        public bool TimeUsed
        {
            get
            {
                for (Int32 i = 0; i < GetElementCount(); i++)
                {
                    FormulaElement element = GetElement(i);
                    if (element.TimeUsed == true)
                    { 
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Maps a parse status to a resource text: zero yields String.Empty, any nonzero code
        /// starts as FORMULA_INVALID, and the switch overrides that for known codes. Codes without
        /// a case, the two reserved values, E_INVALID_WORKSPACE, E_UNKNOWN_CATEGORY and
        /// E_FORMULA_ITSELF all end up as FORMULA_INVALID.
        /// </summary>
        public static String GetErrorDescriptionForParseResult(uint result)
        {
            String description = String.Empty;
            if (result != (Int32)0X0000)
            {
                description = Resources.FORMULA_INVALID;
                switch ((uint)result)
                {
                    case E_INVALID_WORKSPACE: 
                        description = Resources.FORMULA_INVALID; 
                    break;

                    case E_INVALID_PARAMETER: 
                        description = Resources.FORMULA_WITH_INVALID_PARAMETER; 
                    break;

                    case E_INVALID_VARIABLE: 
                        description = Resources.FORMULA_WITH_UNKNOWN_VARIABLE; 
                    break;

                    case E_PLAUSIBILITY: 
                        description = Resources.FORMULA_PLAUSIBILITY; 
                    break;

                    case E_TOO_MANY_ELEMENTS: 
                        description = Resources.FORMULA_TOO_MANY_ELEMENTS; 
                    break;

                    case E_TOO_MANY_BRACKETS_OPEN: 
                        description = Resources.FORMULA_TOO_MANY_BRACKETS_OPEN; 
                    break;

                    case E_TOO_MANY_BRACKETS_CLOSE: 
                        description = Resources.FORMULA_TOO_MANY_BRACKETS_CLOSE; 
                    break;

                    case E_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN: 
                        description = Resources.FORMULA_BRACKET_CLOSE_WITHOUT_BRACKET_OPEN; 
                    break;

                    case E_BRACKET_CLOSE_AT_WRONG_POSITION: 
                        description = Resources.FORMULA_BRACKET_CLOSE_AT_WRONG_POSITION; 
                    break;

                    case E_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE: 
                        description = Resources.FORMULA_BRACKET_OPEN_FOLLOWS_BRACKET_CLOSE; 
                    break;

                    case E_BRACKET_OPEN_FOLLOWS_OPERAND: 
                        description = Resources.FORMULA_BRACKET_OPEN_FOLLOWS_OPERAND; 
                    break;

                    case E_START_WITH_BRACKET_CLOSE: 
                        description = Resources.FORMULA_START_WITH_BRACKET_CLOSE; 
                    break;

                    case E_EMPTY_BRACKET_PAIR: 
                        description = Resources.FORMULA_EMPTY_BRACKET_PAIR; 
                    break;

                    case E_BRACKET_CLOSE_AFTER_OPERATOR: 
                        description = Resources.FORMULA_BRACKET_CLOSE_AFTER_OPERATOR; 
                    break;

                    case E_OPERATOR_NOT_SUITABLE_FOR_BEGIN: 
                        description = Resources.FORMULA_OPERATOR_NOT_SUITABLE_FOR_BEGIN; 
                    break;

                    case E_OPERATOR_NOT_SUITABLE_FOR_FOLLOW: 
                        description = Resources.FORMULA_OPERATOR_NOT_SUITABLE_FOR_FOLLOW; 
                    break;

                    case E_OPERAND_FOLLOWS_BRACKET_CLOSE: 
                        description = Resources.FORMULA_OPERAND_FOLLOWS_BRACKET_CLOSE; 
                    break;

                    case E_OPERAND_FOLLOWS_OPERAND: 
                        description = Resources.FORMULA_OPERAND_FOLLOWS_OPERAND; 
                    break;

                    case E_OPERAND_MISSING: 
                        description = Resources.FORMULA_OPERAND_MISSING; 
                    break;

                    case E_BRACKET_OPEN_NEEDED: 
                        description = Resources.FORMULA_BRACKET_OPEN_NEEDED; 
                    break;

                    case E_UNKNOWN_CATEGORY: 
                        description = Resources.FORMULA_INVALID; 
                    break;

                    case E_INVALID_NUMBER: 
                        description = Resources.FORMULA_INVALID_NUMBER; 
                    break;

                    case E_THOUSANDS_SEPARATOR: 
                        description = Resources.FORMULA_THOUSANDS_SEPARATOR; 
                    break;

                    case E_FORMULA_ITSELF: 
                        description = Resources.FORMULA_INVALID; 
                    break;

                    case E_OPERAND_TYPE: 
                        description = Resources.FORMULA_OPERAND_TYPE; 
                    break;

                    case E_OPERAND_NOT_AVAILABLE: 
                        description = Resources.FORMULA_OPERAND_NOT_AVAILABLE; 
                    break;

                    case E_TOO_MANY_OPERANDS: 
                        description = Resources.FORMULA_TOO_MANY_OPERANDS; 
                    break;

                    case E_OPERAND_COUNT: 
                        description = Resources.FORMULA_OPERAND_COUNT; 
                    break;

                    case E_COMMENT_START_WITHOUT_END: 
                        description = Resources.FORMULA_COMMENT_START_WITHOUT_END; 
                    break;

                    case E_TOO_MANY_VARIABLES: 
                        description = Resources.FORMULA_TOO_MANY_VARIABLES; 
                    break;

                    // Reserved codes keep the FORMULA_INVALID text set before the switch.
                    case 0xE100001E://reserved
                    break;
					
					case 0xE100001F://reserved
                    break;

                    case E_BUFFER_SIZE: 
                        description = Resources.FORMULA_BUFFER_SIZE; 
                    break;
                }
            }
            return description;
        }

    }
}
