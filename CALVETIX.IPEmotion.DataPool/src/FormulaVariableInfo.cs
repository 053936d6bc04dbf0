/*
 * Pairs a DataObject with a VariableDouble built from a caller-supplied id, the object's name, and
 * a label made of the name followed by the group name in parentheses, for example "Speed(Group1)".
 * Disposing releases the VariableDouble.
 */
using CALVETIX.GarleVia.Wrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    public class FormulaVariableInfo : System.IDisposable
    {
        private readonly DataObject dataObject;
        private readonly VariableDouble variableDouble;

        public FormulaVariableInfo(DataObject dataObject, int id)
        {
            this.dataObject = dataObject;
            variableDouble = new VariableDouble(id, dataObject.Name, dataObject.Name + string.Format("({0})", dataObject.DataGroup.Name));
        }

        public DataObject DataObject
        {
            get { return dataObject; }
        }

        public VariableDouble VariableDouble
        {
            get { return variableDouble; }
        }

        /// <summary>
        /// Only the explicit Dispose path releases the VariableDouble. The finalizer passes false
        /// and touches nothing, since other managed objects may already be finalized by then.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && variableDouble != null)
            {
                variableDouble.Dispose();
            }
        }

        ~FormulaVariableInfo()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
