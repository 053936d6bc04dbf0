/*
 * A formula operand that holds only an InternalDoubleType, fixed at construction, and reports
 * itself as ElementType.OperandInternalDouble.
 */
namespace CALVETIX.GarleVia.Wrapper
{
    public class InternalDouble : FormulaElement
    {
        readonly InternalDoubleType internalDoubleType;

        public InternalDouble(InternalDoubleType type)
        {
            internalDoubleType = type;
        }

        public override ElementType GetElementType()
        {
            return ElementType.OperandInternalDouble;
        }

        public InternalDoubleType InternalDoubleType
        {
            get { return internalDoubleType; }
        }
    }
}
