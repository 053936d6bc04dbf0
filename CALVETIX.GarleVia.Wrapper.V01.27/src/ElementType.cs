/*
 * Defines the kinds of formula elements. Operator, UserFunction and UserObject implicitly take 0,
 * 1 and 2, while the operand kinds take explicit hex values.
 */
namespace CALVETIX.GarleVia.Wrapper
{
    public enum ElementType
    {
        Operator,
        UserFunction,
        UserObject,
        OperandConstantDouble = 0x10,
        OperandInternalDouble = 0x11,
        OperandVariableDouble = 0x12,
        Undefined = -1
   }

   public partial class FormulaElement
   {
        public FormulaElement()
       {
       }
   }
}
