/*
 * Provides the leaf and combining nodes of a condition tree evaluated against an
 * IMalNodeUiCondition node. Parameter conditions read a named value through GetParameterData, and
 * property conditions read a named property by reflection, from the node, its parent node, its
 * parent system or its parent module. Both kinds compare that value with the stored ConditionValue
 * by string form and return false when either side is null or the target is missing.
 * MalUiConditionOr and MalUiConditionAnd combine child conditions with early exit, and
 * MalUiConditionImport checks the node's child list.
 */
using System;
using System.ComponentModel;

using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base for parameter comparisons; the parameter name and the expected value are kept in the
    /// parameter store under the keys below.
    /// </summary>
    public abstract class MalUiConditionParameter : MalUiCondition
    {
        #region Property Names / Werte

        public const string PARAMETER_NAME = "parameterName";
        public const string CONDITION_VALUE = "conditionValue";

        #endregion

        #region Parameter

        [Browsable(false)]
        public string ParameterName
        {
            get { return (string)GetValue(PARAMETER_NAME); }
            set { ChangeValue(PARAMETER_NAME, value); }
        }

        [Browsable(false)]
        public Object ConditionValue
        {
            // Returned as stored, of any type; the subclasses compare only its ToString() text.
            get { return GetValue(CONDITION_VALUE); }
            set { ChangeValue(CONDITION_VALUE, value); }
        }

        #endregion
    }

    public class MalUiConditionParameterEqual : MalUiConditionParameter
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            Object value1 = ipeNode.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            // Matching is by text, so a stored int 1 equals a parameter value "1"; a null
            // parameter value or an unset ConditionValue gives false.
            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParameterEqual; }
        }


        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }

        public override string ToString()
        {
            // Renders the test as text, e.g. a parameter "gain" with value 2 shows as "gain == 2".
            return String.Format("{0} == {1}", ParameterName, ConditionValue);
        }
    }

    public class MalUiConditionParameterUnequal : MalUiConditionParameter
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            Object value1 = ipeNode.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            // True only when both values exist and their texts differ, so a null on either side
            // gives false and this is not the negation of the equal test.
            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParameterUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }

        public override string ToString()
        {
            return String.Format("{0} != {1}", ParameterName, ConditionValue);
        }
    }

    public class MalUiConditionParentParameterEqual : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParentParameterEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }

        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // A node without a parent cannot be compared, so the condition fails instead of
            // throwing.
            if (ipeNode.ParentNode == null)
            {
                return false;
            }

            Object value1 = ipeNode.ParentNode.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }
    }

    public class MalUiConditionParentParameterUnequal : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParentParameterUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }

        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // A missing parent also makes the unequal test false.
            if (ipeNode.ParentNode == null)
            {
                return false;
            }

            Object value1 = ipeNode.ParentNode.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }
    }

    public class MalUiConditionSystemParameterEqual : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.SystemParameterEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }


        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Reads the parameter from the node's parent system instead of the node; a node
            // without one fails the test.
            IMalNodeIPEmotion system = ipeNode.ParentSystem;

            if (system == null)
            {
                return false;
            }

            Object value1 = system.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }
    }

    public class MalUiConditionSystemParameterUnequal : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.SystemParameterUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }


        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // No parent system means false here too, even though the test is for inequality.
            IMalNodeIPEmotion system = ipeNode.ParentSystem;

            if (system == null)
            {
                return false;
            }

            Object value1 = system.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }
    }

    public class MalUiConditionModuleParameterEqual : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ModuleParameterEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }


        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Reads from the enclosing module found through ParentModule; without one the
            // condition is false.
            IMalNodeIPEmotion module = ipeNode.ParentModule;

            if (module == null)
            {
                return false;
            }

            Object value1 = module.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }
    }

    public class MalUiConditionModuleParameterUnequal : MalUiConditionParameter
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ModuleParameterUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }


        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // A missing module gives false, as in the equal variant.
            IMalNodeIPEmotion module = ipeNode.ParentModule;

            if (module == null)
            {
                return false;
            }

            Object value1 = module.GetParameterData(ParameterName);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }
    }

    /// <summary>
    /// Works like MalUiConditionParameter, but names a property read by reflection instead of a
    /// stored parameter, and uses the same conditionValue key.
    /// </summary>
    public abstract class MalUiConditionProperty : MalUiCondition
    {
        #region Property Names / Werte

        public const string PROPERTY_NAME = "propertyName";
        public const string CONDITION_VALUE = "conditionValue";

        #endregion

        #region Parameter

        [Browsable(false)]
        public string PropertyName
        {
            get { return (string)GetValue(PROPERTY_NAME); }
            set { ChangeValue(PROPERTY_NAME, value); }
        }

        [Browsable(false)]
        public Object ConditionValue
        {
            get { return GetValue(CONDITION_VALUE); }
            set { ChangeValue(CONDITION_VALUE, value); }
        }

        #endregion
    }

    public class MalUiConditionPropertyEqual : MalUiConditionProperty
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Any failure, such as an unknown property name or a property getter that throws, is
            // caught and yields false.
            try
            {
                Type typeNode = ipeNode.GetType();
                // The property is looked up by name on the node's runtime type, so members of the
                // concrete class are found, not only those of the interface.
                Object propertyValue = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ipeNode, null);

                Object conditionValue = ConditionValue;

                return ((propertyValue != null) && (conditionValue != null) && (propertyValue.ToString() == conditionValue.ToString()));
            }
            catch
            {
                return false;
            }
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.PropertyEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }

        public override string ToString()
        {
            return String.Format("{0} == {1}", PropertyName, ConditionValue);
        }
    }

    public class MalUiConditionPropertyUnequal : MalUiConditionProperty
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            Type typeNode = ipeNode.GetType();
            // Here a failing lookup, such as an unknown property name, throws to the caller
            // instead of yielding false.
            Object value1 = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ipeNode, null);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.PropertyUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }

        public override string ToString()
        {
            return String.Format("{0} != {1}", PropertyName, ConditionValue);
        }
    }

    public class MalUiConditionParentPropertyEqual : MalUiConditionProperty
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParentPropertyEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }

        /// <summary>
        /// The result compares value1 and ConditionValue by their string form; null on either side
        /// gives false.
        /// </summary>
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            if (ipeNode.ParentNode == null)
            {
                return false;
            }

            // Reflection uses the parent's runtime type and reads the value from the parent, not
            // from ipeNode.
            Type typeNode = ipeNode.ParentNode.GetType();
            Object value1 = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ipeNode.ParentNode, null);
            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }
    }

    public class MalUiConditionParentPropertyUnequal : MalUiConditionProperty
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.ParentPropertyUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }

        /// <summary>
        /// The result compares value1 and ConditionValue by their string form; null on either side
        /// gives false.
        /// </summary>
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            if (ipeNode.ParentNode == null)
            {
                return false;
            }

            // Uses the same lookup on the parent as MalUiConditionParentPropertyEqual, with the
            // result inverted only for two non-null values.
            Type typeNode = ipeNode.ParentNode.GetType();
            Object value1 = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ipeNode.ParentNode, null);
            Object value2 = ConditionValue;
            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }
    }

    public class MalUiConditionSystemPropertyEqual : MalUiConditionProperty
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.SystemPropertyEqual; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "=="; }
        }

        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            IMalNodeIPEmotion system = ipeNode.ParentSystem;

            if (system == null)
            {
                return false;
            }

            // Reads the property by reflection from the system object returned by ParentSystem.
            Type typeNode = system.GetType();
            Object value1 = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, system, null);

            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() == value2.ToString())));
        }
    }

    public class MalUiConditionSystemPropertyUnequal : MalUiConditionProperty
    {
        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.SystemPropertyUnequal; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "!="; }
        }

        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            IMalNodeIPEmotion system = ipeNode.ParentSystem;

            if (system == null)
            {
                return false;
            }

            Type typeNode = system.GetType();
            // Same reflective read as the equal variant; two non-null values with differing text
            // give true.
            Object value1 = typeNode.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, system, null);

            Object value2 = ConditionValue;

            return ((value1 != null) && (value2 != null) && ((value1.ToString() != value2.ToString())));
        }
    }

    public class MalUiConditionOr : MalUiCondition
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Returns at the first child that holds, so for children false, true, x the child x is
            // never evaluated; an empty list gives false, and every child must be a MalUiCondition
            // for the loop's cast.
            foreach (MalUiCondition condition in childList)
            {
                if (condition.IsTrue(ipeNode))
                {
                    return true;
                }
            }

            return false;
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.Or; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "||"; }
        }


        public override string ToString()
        {
            // Shows only the operator; the children are not listed.
            return String.Format("||");
        }
    }

    public class MalUiConditionAnd : MalUiCondition
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Returns at the first child that fails; an empty list gives true, so an empty And is
            // always met.
            foreach (MalUiCondition condition in childList)
            {
                if (!condition.IsTrue(ipeNode))
                {
                    return false;
                }
            }

            return true;
        }

        [Browsable(false)]
        public override MalUiConditionType ConditionType
        {
            get { return MalUiConditionType.And; }
        }

        [Browsable(false)]
        public override string Operator
        {
            get { return "&&"; }
        }


        public override string ToString()
        {
            return String.Format("&&");
        }
    }

    public class MalUiConditionImport : MalUiCondition
    {
        public override bool IsTrue(IMalNodeUiCondition ipeNode)
        {
            // Any count other than one, including none, passes; e.g. a node with two children
            // gives true.
            if (ipeNode.ChildMalNodeList.Count != 1)
            {
                return true;
            }

            IMalNode mal = ipeNode.ChildMalNodeList[0];

            // With exactly one child, the condition fails only when that child is an
            // IMalEcuConfiguration.
            return !(mal is IMalEcuConfiguration);
        }
    }
}
