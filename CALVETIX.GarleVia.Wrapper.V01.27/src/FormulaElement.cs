/*
 * Base class for formula nodes: holds the link to the parent Operator and supplies defaults,
 * Undefined type, no history or time use and a null constant, that subclasses override.
 */
using System;

namespace CALVETIX.GarleVia.Wrapper
{
    public partial class FormulaElement
    {
        private Operator parentOperator = null;
        public Operator ParentOperator
        {
            set { parentOperator = value; }
            get { return parentOperator; }
        }
 
        public virtual ElementType GetElementType() { return ElementType.Undefined; }

        public virtual bool HistoryUsed { get { return false; } }
        public virtual bool TimeUsed { get { return false; } }

        public virtual Object GetConstantValue() { return null; }
   }
}
