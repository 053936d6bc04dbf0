using System;
using System.Collections;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base condition for ui nodes. This default condition is always true.
    /// </summary>
    public class MalUiCondition : MalPoolObject
    {
        // a node shall provide a method which evaluates this condition and return true or false.

        /// <summary>
        /// Checks if the Constraint is True or False.
        /// </summary>
        /// <param name="ipeNode">IpeNode to do the constraint check on.</param>
        /// <returns>True if the Constraint returns true otherwise False.</returns>
        virtual public bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // The base condition holds for every node. Subclasses override this to restrict
            // visibility.
            return true;
        }

        // default impl for a node list: node shall be visible if all nodes in condition evaluation return true
        /// <summary>
        /// Checks if the Constraint is True or False.
        /// </summary>
        /// <param name="ipeNodeList">A list with IpeNodes to do the constraint check on.</param>
        /// <returns>True if the Constraint returns true otherwise False.</returns>
        public bool IsTrue(IList ipeNodeList)
        {
            // Every element must implement IMalNodeUiCondition, otherwise the cast throws.
            // Evaluation stops at the first false.
            foreach (IMalNodeUiCondition uiNode in ipeNodeList)
            {
                if (!IsTrue(uiNode)) return false;
            }

            // An empty list counts as true.
            return true;
        }

        /// <summary>
        /// Type of the Constrain
        /// </summary>
        virtual public MalUiConditionType ConditionType
        {
            // Matches IsTrue, which always returns true in the base class.
            get { return MalUiConditionType.True; }
        }

        /// <summary>
        /// operator of the Constrain
        /// </summary>
        virtual public string Operator
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// represent Constraint as a string
        /// </summary>
        /// <returns>Constrain as string</returns>
        override public string ToString()
        {
            // Gives "True", the same text as Boolean.ToString for the constant result.
            return true.ToString();
        }
    }
}
