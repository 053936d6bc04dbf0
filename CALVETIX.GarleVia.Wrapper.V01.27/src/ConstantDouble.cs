/*
 * Wraps a double literal read from a parsed formula as a FormulaElement, reporting
 * OperandConstantDouble and handing out the value both typed and boxed through GetConstantValue.
 */
using System;

namespace CALVETIX.GarleVia.Wrapper
{
    public class ConstantDouble : FormulaElement
    {
        readonly double doubleValue = 0.0;

        public ConstantDouble(double value)
        {
            doubleValue = value;
        }

        public override ElementType GetElementType()
        {
            return ElementType.OperandConstantDouble;
        }

        public double DoubleValue
        {
            get { return doubleValue; }
        }

        public override Object GetConstantValue()
        {
            return doubleValue;
        }
    }
}
