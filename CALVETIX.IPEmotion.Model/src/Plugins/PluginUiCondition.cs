using System;

using System.Collections;
using System.Reflection;
namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// Basis condition class using boolean comparison.
	/// </summary>
	public class PluginUiCondition : PluginObject
	{
		#region Condition check
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public virtual bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			// The base condition is always true, so it acts as the neutral "no condition" value.
			return true;
		}
		
		/// <summary>
		/// Checks a condition on a list.
		/// </summary>
		/// <param name="ipeNodeList">The list to check.</param>
		/// <returns>The result of the comparison.</returns>
		public bool IsTrue(IList ipeNodeList)
		{
			// Every node in the list must pass, so an empty list yields true. Each element is cast
			// to IPluginNodeUiCondition, and an element of any other type throws
			// InvalidCastException.
			foreach (IPluginNodeUiCondition ipeNode in ipeNodeList)
			{
				if (!IsTrue(ipeNode))
				{
					return false;
				}
			}
			return true;
		}
		
		#endregion
		
		
		#region Underlying notational properties
		
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public virtual PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.True;
			}
		}
		
		/// <summary>
		/// The condition's notational operator as a string.
		/// </summary>
		public virtual string Operator
		{
			get
			{
				return string.Empty;
			}
		}
		
		#endregion
		
		
		#region Basic method overrides
		
		/// <summary>
		/// ToString() method override.
		/// </summary>
		/// <returns>A string representation of the node.</returns>
		public override string ToString()
		{
			return ""+ true;
		}

		#endregion
	}
	
	#region Parameter condition classes
	
	/// <summary>
	/// Base class for parameter condition.
	/// </summary>
	public abstract class PluginUiConditionParameter : PluginUiCondition
	{
		#region Parameter usage constants
		
		/// <summary>
		/// The condition's parameter name name.
		/// </summary>
		public const string PARAMETER_NAME = "parameterName";
		
		/// <summary>
		/// The condition's condition value parameter name name.
		/// </summary>
		public const string CONDITION_VALUE = "conditionValue";
		
		#endregion
		
		
		#region Parameter usage accessors
		
		/// <summary>
		/// The condition's parameter name.
		/// </summary>
		public string ParameterName
		{
			get
			{
				return (string)GetValue(PARAMETER_NAME);
			}
			
			set
			{	
				ChangeValue(PARAMETER_NAME, value);
			}
		}
		
		/// <summary>
		/// The condition's condition value.
		/// </summary>
		public object ConditionValue
		{
			get
			{
				return GetValue(CONDITION_VALUE);
			}
			
			set
			{	
				ChangeValue(CONDITION_VALUE, value);
			}
		}
		
		#endregion
	}

	/// <summary>
	/// Parameter condition class using value comparison.
	/// </summary>
	public class PluginUiConditionParameterEqual : PluginUiConditionParameter
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			object parameterValue = ipeNode.GetParameterData(ParameterName);
			object conditionValue = ConditionValue;
			
			// Values are compared through their ToString() text, so 1 and "1" are equal, and
			// formatting depends on the current culture. If either value is null the result is
			// false.
			return ((parameterValue != null) && (conditionValue != null) && (parameterValue.ToString() == conditionValue.ToString()));
		}
		
		#endregion
		
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.ParameterEqual;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "==";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return String.Format("{0} == {1}", ParameterName, ConditionValue);
		}

		#endregion
	}
	
	/// <summary>
	/// Parameter condition class using value unequal comparison.
	/// </summary>
	public class PluginUiConditionParameterUnequal : PluginUiConditionParameter
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			object parameterValue = ipeNode.GetParameterData(ParameterName);
			object conditionValue = ConditionValue;
			
			// A null on either side makes this false too, so Unequal is not the negation of Equal:
			// a missing parameter fails both conditions.
			return ((parameterValue != null) && (conditionValue != null) && (parameterValue.ToString() != conditionValue.ToString()));
		}

		#endregion
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.ParameterUnequal;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "!=";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return String.Format("{0} != {1}", ParameterName, ConditionValue);
		}

		#endregion
	}
	
	/// <summary>
	/// Parameter condition class using value comparison on a parent node
	/// </summary>
	public class PluginUiConditionParentParameterEqual : PluginUiConditionParameter
	{
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.ParentParameterEqual;
			}
		}

		/// <summary>
		/// The condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "==";
			}
		}
		#endregion
		
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			// A node without a parent fails the condition instead of throwing.
			if (ipeNode.ParentNode == null)
			{
				return false;
			}
			object parameterValue = ipeNode.ParentNode.GetParameterData(ParameterName);
			object conditionValue = ConditionValue;
			
			return ((parameterValue != null) && (conditionValue != null) && (parameterValue.ToString() == conditionValue.ToString()));
		}
		#endregion
	}

	/// <summary>
	/// Parameter condition class using value unequal comparison on a parent node
	/// </summary>
	public class PluginUiConditionParentParameterUnequal : PluginUiConditionParameter
	{
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.ParentParameterUnequal;
			}
		}

		/// <summary>
		/// The condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "!=";
			}
		}
		#endregion
		
		#region Conditional invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			if (ipeNode.ParentNode == null)
			{
				return false;
			}
			object parameterValue = ipeNode.ParentNode.GetParameterData(ParameterName);
			object conditionValue = ConditionValue;
			
			// As in Equal, a null on either side yields false rather than true.
			return ((parameterValue != null) && (conditionValue != null) && (parameterValue.ToString() != conditionValue.ToString()));
		}

		#endregion
	}
	
	#endregion
	
	#region Property condition classes
	
	/// <summary>
	/// Base class for property condition.
	/// </summary>
	public abstract class PluginUiConditionProperty : PluginUiCondition
	{
		#region Parameter usage constants
		
		/// <summary>
		/// The condition's parameter name name.
		/// </summary>
		public const string PROPERTY_NAME = "propertyName";
		
		/// <summary>
		/// The condition's condition value parameter name name.
		/// </summary>
		public const string CONDITION_VALUE = "conditionValue";
		
		#endregion
		
		
		#region Parameter usage accessors
		
		/// <summary>
		/// The condition's parameter name.
		/// </summary>
		public string PropertyName
		{
			get
			{
				return (string)GetValue(PROPERTY_NAME);
			}
			
			set
			{	
				ChangeValue(PROPERTY_NAME, value);
			}
		}
		
		/// <summary>
		/// The condition's condition value.
		/// </summary>
		public object ConditionValue
		{
			get
			{
				return GetValue(CONDITION_VALUE);
			}
			
			set
			{	
				ChangeValue(CONDITION_VALUE, value);
			}
		}
		
		#endregion
	}
	
	/// <summary>
	/// Property condition class using value comparison.
	/// </summary>
	public class PluginUiConditionPropertyEqual : PluginUiConditionProperty
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
		    try
		    {
				Type type = ipeNode.GetType();
				// The property is read by name through reflection on the node's runtime type, so
				// it must be a public instance property with that exact, case-sensitive name.
				Object propertyValue = type.InvokeMember(PropertyName, BindingFlags.GetProperty, null, ipeNode, null);
				object conditionValue = ConditionValue;
				
				return ((propertyValue != null) && (conditionValue != null) && (propertyValue.ToString() == conditionValue.ToString()));
		    }
		    catch
		    {
		        return false;   // a property that cannot be read counts as a failed condition
		    }
		}

		#endregion
		
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.PropertyEqual;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "==";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return String.Format("{0} == {1}", PropertyName, ConditionValue);
		}

		#endregion
	}
	
	/// <summary>
	/// Property condition class using value unequal comparison.
	/// </summary>
	public class PluginUiConditionPropertyUnequal : PluginUiConditionProperty
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			// There is no try/catch here, unlike PropertyEqual, so a missing property name raises
			// MissingMethodException to the caller.
			Type type = ipeNode.GetType();
			Object propertyValue = type.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ipeNode, null);
			object conditionValue = ConditionValue;
			
			return ((propertyValue != null) && (conditionValue != null) && (propertyValue.ToString() != conditionValue.ToString()));
		}

		#endregion
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.PropertyUnequal;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "!=";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return String.Format("{0} != {1}", PropertyName, ConditionValue);
		}

		#endregion
	}
	
	#endregion
	
	#region Aggregating condition classes
	
	/// <summary>
	/// Class to or-aggregate conditions.
	/// </summary>
	public class PluginUiConditionOr : PluginUiCondition
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			// The check stops at the first true child, and an empty child list yields false.
			foreach (PluginUiCondition condition in childList)
			{
				if (condition.IsTrue(ipeNode))
				{
					return true;
				}
			}
			return false;
		}
		
		#endregion
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.Or;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "||";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return string.Format("||");
		}

		#endregion
	}
	
	/// <summary>
	/// Class to and-aggregate conditions.
	/// </summary>
	public class PluginUiConditionAnd : PluginUiCondition
	{
		#region Condition invocation method overrides
		
		/// <summary>
		/// Checks the condition.
		/// </summary>
		/// <param name="ipeNode">The IPEmotion node to check.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool IsTrue(IPluginNodeUiCondition ipeNode)
		{
			// The check stops at the first false child, and an empty child list yields true.
			foreach (PluginUiCondition condition in childList)
			{
				if (!condition.IsTrue(ipeNode))
				{
					return false;
				}
			}
			return true;
		}
		
		#endregion
		
		#region Overriden basic properties
		/// <summary>
		/// The condition's type of condition.
		/// </summary>
		public override PluginUiConditionType ConditionType
		{
			get
			{
				return PluginUiConditionType.And;
			}
		}
		#endregion
		
		#region Basic method overrides
		
		/// <summary>
		/// Retrieves the condition's notational operator as a string.
		/// </summary>
		public override string Operator
		{
			get
			{
				return "&&";
			}
		}
		
		/// <summary>
		/// Creates a string representation of this object.
		/// </summary>
		/// <returns>The string representing this object.</returns>
		public override string ToString()
		{
			return string.Format("&&");
		}

		#endregion
	}
	
	#endregion
}
