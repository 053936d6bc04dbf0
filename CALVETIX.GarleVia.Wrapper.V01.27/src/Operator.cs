/*
 * An Operator is a formula node that keeps an OperatorType, fixed at construction, and an ordered
 * list of child elements. Children are appended through AddOperandOrInitParameter in call order,
 * read back by position with GetOperandCount and GetOperand, and swapped in place by
 * ReplaceOperand, so operand positions follow the order of the add calls. HistoryUsed and TimeUsed
 * are pure lookups on the operator type, and every type that reports TimeUsed also reports
 * HistoryUsed. OperatorExternal derives from this class and overrides the element type,
 * HistoryUsed and where added children are stored.
 */
using System.Collections.Generic;

namespace CALVETIX.GarleVia.Wrapper
{
    public class Operator : FormulaElement
    {
        /// <summary>
        /// Set once in the constructor and read by both flag switches below, so the flags never
        /// change for a given node.
        /// </summary>
        readonly private OperatorType operatorType;
        /// <summary>
        /// Protected so subclasses such as OperatorExternal can append to it directly; it starts
        /// empty in the constructor.
        /// </summary>
        protected List<FormulaElement> operandList;

        /// <summary>
        /// No children exist yet, so GetOperandCount is zero until elements are added.
        /// </summary>
        public Operator(OperatorType type)
        {
            operatorType = type;
            operandList = new List<FormulaElement>();
        }

        /// <summary>
        /// Reports Operator whatever the operator type; subclasses override this to report a
        /// different kind.
        /// </summary>
        public override ElementType GetElementType()
        {
            return ElementType.Operator;
        }

        public OperatorType OperatorType
        {
            get { return operatorType; }
        }

        /// <summary>
        /// True only for the types in the first group below. The second group and the default both
        /// give false, so any type left unlisted, OPERATOR_EXTERNAL among them, also reports false;
        /// a type must be moved into the first group to report true.
        /// </summary>
        public override bool HistoryUsed 
        {
            get 
            {
                switch (operatorType)
                {
                    // Example: OPERATOR_PREV gives true here but false from TimeUsed, while
                    // OPERATOR_INTEGRAL gives true from both.
                    case OperatorType.OPERATOR_PREV:
                    case OperatorType.OPERATOR_PREVN:
                    case OperatorType.OPERATOR_TIMER:
                    case OperatorType.OPERATOR_MIN:
                    case OperatorType.OPERATOR_MAX:
                    case OperatorType.OPERATOR_MEAN:
                    case OperatorType.OPERATOR_INTEGRAL:
                    case OperatorType.OPERATOR_ADD_INTEGRAL:
                    case OperatorType.OPERATOR_UPPER_INTEGRAL:
                    case OperatorType.OPERATOR_DIFFERENTIAL:
                    case OperatorType.OPERATOR_TIME:
                    case OperatorType.OPERATOR_POS_EDGE:
                    case OperatorType.OPERATOR_NEG_EDGE:
                    case OperatorType.OPERATOR_FLIPFLOPT:
                    case OperatorType.OPERATOR_FLIPFLOPD:
                    case OperatorType.OPERATOR_MONOFLOP:
                    case OperatorType.OPERATOR_COUNTER:
                    case OperatorType.OPERATOR_TIMEDIFF:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
                    case OperatorType.OPERATOR_IS_NOVALUE:
                        return true;

                    // These types are listed explicitly even though the result matches the
                    // default's.
                    case OperatorType.OPERATOR_BRACKET_OPEN:
                    case OperatorType.OPERATOR_BRACKET_CLOSE:
                    case OperatorType.OPERATOR_ADD:
                    case OperatorType.OPERATOR_SUBSTRACT:
                    case OperatorType.OPERATOR_MULPTIPLY:
                    case OperatorType.OPERATOR_RAISE:
                    case OperatorType.OPERATOR_DIVIDE:
                    case OperatorType.OPERATOR_MODULO:
                    case OperatorType.OPERATOR_ABS:
                    case OperatorType.OPERATOR_SIGN:
                    case OperatorType.OPERATOR_NEGATE:
                    case OperatorType.OPERATOR_NOT:
                    case OperatorType.OPERATOR_EQUAL:
                    case OperatorType.OPERATOR_UNEQUAL:
                    case OperatorType.OPERATOR_LESS:
                    case OperatorType.OPERATOR_LESS_OR_EQUAL:
                    case OperatorType.OPERATOR_LARGER:
                    case OperatorType.OPERATOR_LARGER_OR_EQUAL:
                    case OperatorType.OPERATOR_AND:
                    case OperatorType.OPERATOR_OR:
                    case OperatorType.OPERATOR_XOR:
                    case OperatorType.OPERATOR_SHIFT_LEFT:
                    case OperatorType.OPERATOR_SHIFT_RIGHT:
                    case OperatorType.OPERATOR_SINE:
                    case OperatorType.OPERATOR_COSINE:
                    case OperatorType.OPERATOR_TANGENS:
                    case OperatorType.OPERATOR_SINEH:
                    case OperatorType.OPERATOR_COSINEH:
                    case OperatorType.OPERATOR_TANGENSH:
                    case OperatorType.OPERATOR_ASINE:
                    case OperatorType.OPERATOR_ACOSINE:
                    case OperatorType.OPERATOR_ATANGENS:
                    case OperatorType.OPERATOR_EXP:
                    case OperatorType.OPERATOR_LOG:
                    case OperatorType.OPERATOR_LN:
                    case OperatorType.OPERATOR_SQRT:
                    case OperatorType.OPERATOR_IF:
                    case OperatorType.OPERATOR_ANDB:
                    case OperatorType.OPERATOR_ORB:
                    case OperatorType.OPERATOR_XORB:
                    case OperatorType.OPERATOR_NOTB:
                    case OperatorType.OPERATOR_TESTBIT:
                    case OperatorType.OPERATOR_TESTMASK:
                    case OperatorType.OPERATOR_TESTMASKS:
                    case OperatorType.OPERATOR_MINOR:
                    case OperatorType.OPERATOR_MAJOR:
                    case OperatorType.OPERATOR_VALID:
                    case OperatorType.OPERATOR_FLOOR:
                    case OperatorType.OPERATOR_CEIL:
                    case OperatorType.OPERATOR_ROUND:
                    case OperatorType.OPERATOR_LIN:
                    case OperatorType.OPERATOR_SECOND:
                    case OperatorType.OPERATOR_MINUTE:
                    case OperatorType.OPERATOR_HOUR:
                    case OperatorType.OPERATOR_ANGLE:
                    case OperatorType.OPERATOR_RADIUS:
                        return false;

                    // OPERATOR_EXTERNAL is in neither group, so a plain Operator of that type gets
                    // false here; OperatorExternal overrides this property instead.
                    default:
                        return false; // should never reached
                }
            }
        }

        /// <summary>
        /// True only for the eight types in the first group, each of which also reports HistoryUsed
        /// true. OperatorExternal does not override this property, so an external operator reaches
        /// the default and gets false.
        /// </summary>
        public override bool TimeUsed
        {
            get
            {
                switch (operatorType)
                {
                    // Example: OPERATOR_MONOFLOP gives true here, while OPERATOR_TIMER,
                    // OPERATOR_PREV and the Butterworth filters fall into the false group below
                    // even though they report HistoryUsed true.
                    case OperatorType.OPERATOR_INTEGRAL:
                    case OperatorType.OPERATOR_ADD_INTEGRAL:
                    case OperatorType.OPERATOR_UPPER_INTEGRAL:
                    case OperatorType.OPERATOR_DIFFERENTIAL:
                    case OperatorType.OPERATOR_TIME:
                    case OperatorType.OPERATOR_MONOFLOP:
                    case OperatorType.OPERATOR_TIMEDIFF:
                    case OperatorType.OPERATOR_IS_NOVALUE:
                        return true;

                    // PREV, PREVN, TIMER, MIN, MAX, MEAN, the edge, flip-flop, counter and filter
                    // types sit here beside the plain operators, which is where the two properties
                    // differ.
                    case OperatorType.OPERATOR_BRACKET_OPEN:
                    case OperatorType.OPERATOR_BRACKET_CLOSE:
                    case OperatorType.OPERATOR_ADD:
                    case OperatorType.OPERATOR_SUBSTRACT:
                    case OperatorType.OPERATOR_MULPTIPLY:
                    case OperatorType.OPERATOR_RAISE:
                    case OperatorType.OPERATOR_DIVIDE:
                    case OperatorType.OPERATOR_MODULO:
                    case OperatorType.OPERATOR_ABS:
                    case OperatorType.OPERATOR_SIGN:
                    case OperatorType.OPERATOR_NEGATE:
                    case OperatorType.OPERATOR_PREV:
                    case OperatorType.OPERATOR_PREVN:
                    case OperatorType.OPERATOR_NOT:
                    case OperatorType.OPERATOR_EQUAL:
                    case OperatorType.OPERATOR_UNEQUAL:
                    case OperatorType.OPERATOR_LESS:
                    case OperatorType.OPERATOR_LESS_OR_EQUAL:
                    case OperatorType.OPERATOR_LARGER:
                    case OperatorType.OPERATOR_LARGER_OR_EQUAL:
                    case OperatorType.OPERATOR_AND:
                    case OperatorType.OPERATOR_OR:
                    case OperatorType.OPERATOR_XOR:
                    case OperatorType.OPERATOR_SHIFT_LEFT:
                    case OperatorType.OPERATOR_SHIFT_RIGHT:
                    case OperatorType.OPERATOR_SINE:
                    case OperatorType.OPERATOR_COSINE:
                    case OperatorType.OPERATOR_TANGENS:
                    case OperatorType.OPERATOR_SINEH:
                    case OperatorType.OPERATOR_COSINEH:
                    case OperatorType.OPERATOR_TANGENSH:
                    case OperatorType.OPERATOR_ASINE:
                    case OperatorType.OPERATOR_ACOSINE:
                    case OperatorType.OPERATOR_ATANGENS:
                    case OperatorType.OPERATOR_EXP:
                    case OperatorType.OPERATOR_LOG:
                    case OperatorType.OPERATOR_LN:
                    case OperatorType.OPERATOR_SQRT:
                    case OperatorType.OPERATOR_IF:
                    case OperatorType.OPERATOR_ANDB:
                    case OperatorType.OPERATOR_ORB:
                    case OperatorType.OPERATOR_XORB:
                    case OperatorType.OPERATOR_NOTB:
                    case OperatorType.OPERATOR_TESTBIT:
                    case OperatorType.OPERATOR_TESTMASK:
                    case OperatorType.OPERATOR_TESTMASKS:
                    case OperatorType.OPERATOR_TIMER:
                    case OperatorType.OPERATOR_MIN:
                    case OperatorType.OPERATOR_MAX:
                    case OperatorType.OPERATOR_MEAN:
                    case OperatorType.OPERATOR_MINOR:
                    case OperatorType.OPERATOR_MAJOR:
                    case OperatorType.OPERATOR_VALID:
                    case OperatorType.OPERATOR_FLOOR:
                    case OperatorType.OPERATOR_CEIL:
                    case OperatorType.OPERATOR_ROUND:
                    case OperatorType.OPERATOR_LIN:
                    case OperatorType.OPERATOR_POS_EDGE:
                    case OperatorType.OPERATOR_NEG_EDGE:
                    case OperatorType.OPERATOR_FLIPFLOPT:
                    case OperatorType.OPERATOR_FLIPFLOPD:
                    case OperatorType.OPERATOR_COUNTER:
                    case OperatorType.OPERATOR_SECOND:
                    case OperatorType.OPERATOR_MINUTE:
                    case OperatorType.OPERATOR_HOUR:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
                    case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
                    case OperatorType.OPERATOR_ANGLE:
                    case OperatorType.OPERATOR_RADIUS:
                        return false;

                    default:
                        return false; // should never reached
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can decide where each element goes; here every element becomes the
        /// next operand, so the first call supplies operand 0, the second operand 1, and so on.
        /// </summary>
        public virtual void AddOperandOrInitParameter(FormulaElement element)
        {
            operandList.Add(element);
        }

        /// <summary>
        /// Counts only elements held as operands; OperatorExternal keeps init parameters in a
        /// separate list that this count excludes.
        /// </summary>
        public int GetOperandCount()
        {
            return operandList.Count;
        }

        /// <summary>
        /// Valid indexes run from 0 to GetOperandCount() - 1; any other index makes the List
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public FormulaElement GetOperand(int index)
        {
            return operandList[index];
        }

        /// <summary>
        /// Puts newOperand in oldOperand's place among the operands, as Formula.ReplaceIf does with
        /// the node that replaces an IF.
        /// </summary>
        internal void ReplaceOperand(FormulaElement oldOperand, FormulaElement newOperand)
        {
            // IndexOf finds the first match, so if the same element appears twice only the first
            // is replaced; if oldOperand is absent, IndexOf gives -1 and the indexer throws
            // ArgumentOutOfRangeException, so the caller must pass a current operand.
            operandList[operandList.IndexOf(oldOperand)] = newOperand;
        }
    }
}
