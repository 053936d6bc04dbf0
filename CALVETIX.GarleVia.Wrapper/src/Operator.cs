using System;
using System.Collections.Generic;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// Operator element
	/// </summary>
	public class Operator : FormulaElement
	{
    	/// <summary>
	    /// The type of the operator
    	/// </summary>
	    readonly OperatorType operatorType;

	    /// <summary>
	    /// The operand list the operator uses
	    /// </summary>
    	protected List<FormulaElement> operandList;

		/// <summary>
		/// initializes a new instance of the <see cref="Operator"/> class.
		/// </summary>
		/// <param name="type">Type.</param>
		public Operator(OperatorType type)
		{
			operatorType = type;
			// Operands are appended in the order AddOperandOrInitParameter is called, so
			// GetOperand indices follow that call order.
			operandList = new List<FormulaElement>();
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns>The element type.</returns>
		public override ElementType GetElementType()
		{
			return ElementType.Operator;
		}

		/// <summary>
		/// Gets the type of the operator.
		/// </summary>
		/// <value>The type of the operator.</value>
		public OperatorType OperatorType
		{
			get
			{
				return operatorType;
			}
		}

        /// <summary>
        /// Gets the used status of the history.
        /// </summary>
        /// <value><c>true</c> if this instance is history used; otherwise, <c>false</c>.</value>
		public override bool HistoryUsed
		{
			get
			{
				// True for operators whose result depends on earlier samples: previous values,
				// running min/max/mean, integrals, edges, flip-flops, counters and filters. Any
				// type not in the true list, including types added to the enum later, falls
				// through to false. A new stateful operator therefore has to be added to the true
				// list.
				switch (operatorType)
				{
					case OperatorType.OPERATOR_PREV:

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

					case OperatorType.OPERATOR_IS_NOVALUE:

					case OperatorType.OPERATOR_PREVN:

					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
						{
							return true;
						}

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
					case OperatorType.OPERATOR_FLOOR:
					case OperatorType.OPERATOR_CEIL:
					case OperatorType.OPERATOR_ROUND:

					case OperatorType.OPERATOR_LIN:

					case OperatorType.OPERATOR_NEGATE:

					case OperatorType.OPERATOR_NOT:
					case OperatorType.OPERATOR_VALID:

					case OperatorType.OPERATOR_SECOND:
					case OperatorType.OPERATOR_MINUTE:
					case OperatorType.OPERATOR_HOUR:

					case OperatorType.OPERATOR_ANGLE:
					case OperatorType.OPERATOR_RADIUS:
						{
							// This explicit list returns the same as the default branch. It only
							// makes each operator's classification visible.
							return false;
						}

					default:
						{
							return false;
						}
				}
			}
		}

        /// <summary>
        /// Gets the used status of the time.
        /// </summary>
        /// <value><c>true</c> if this instance is time used; otherwise, <c>false</c>.</value>
		public override bool TimeUsed
		{
			get
			{
				// True only for operators that also need the sample time. Every type listed here
				// is also in the HistoryUsed true list, so keep that subset relation when adding
				// entries. OPERATOR_TIMER needs history but is classed here as not using time.
				switch (operatorType)
				{
					case OperatorType.OPERATOR_INTEGRAL:
					case OperatorType.OPERATOR_ADD_INTEGRAL:
					case OperatorType.OPERATOR_UPPER_INTEGRAL:
					case OperatorType.OPERATOR_DIFFERENTIAL:
					case OperatorType.OPERATOR_TIME:
					case OperatorType.OPERATOR_MONOFLOP:
					case OperatorType.OPERATOR_TIMEDIFF:
					case OperatorType.OPERATOR_IS_NOVALUE:
						{
							return true;
						}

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
					case OperatorType.OPERATOR_PREV:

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
					case OperatorType.OPERATOR_FLOOR:
					case OperatorType.OPERATOR_CEIL:
					case OperatorType.OPERATOR_ROUND:

					case OperatorType.OPERATOR_LIN:

					case OperatorType.OPERATOR_POS_EDGE:
					case OperatorType.OPERATOR_NEG_EDGE:
					case OperatorType.OPERATOR_FLIPFLOPT:
					case OperatorType.OPERATOR_FLIPFLOPD:
					case OperatorType.OPERATOR_COUNTER:

					case OperatorType.OPERATOR_NEGATE:

					case OperatorType.OPERATOR_PREVN:

					case OperatorType.OPERATOR_NOT:
					case OperatorType.OPERATOR_VALID:

					case OperatorType.OPERATOR_SECOND:
					case OperatorType.OPERATOR_MINUTE:
					case OperatorType.OPERATOR_HOUR:

					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:

					case OperatorType.OPERATOR_ANGLE:
					case OperatorType.OPERATOR_RADIUS:
						{
							return false;
						}

					default:
						{
							return false;
						}
				}
			}
		}

		/// <summary>
		/// Adds the operand or init parameter.
		/// </summary>
		/// <param name="element">Element.</param>
		public virtual void AddOperandOrInitParameter(FormulaElement element)
		{
			// The base operator accepts any number of elements. The arity is not checked here.
			operandList.Add(element);
		}

		/// <summary>
		/// Gets the operand count.
		/// </summary>
		/// <returns>The operand count.</returns>
		public int GetOperandCount()
		{
			return operandList.Count;
		}

		/// <summary>
		/// Gets the operand.
		/// </summary>
		/// <returns>The operand.</returns>
		/// <param name="index">Index.</param>
		public FormulaElement GetOperand(int index)
		{
			// index must be in 0..GetOperandCount()-1, otherwise List throws
			// ArgumentOutOfRangeException.
			return operandList[index];
		}

		/// <summary>
		/// Puts newOperand in oldOperand's place among the operands, as Formula.ReplaceIf does with
		/// the operator that replaces an IF.
		/// </summary>
		/// <param name="oldOperand">Operand to be replaced.</param>
		/// <param name="newOperand">Operand taking its place.</param>
		internal void ReplaceOperand(FormulaElement oldOperand, FormulaElement newOperand)
		{
			operandList[operandList.IndexOf(oldOperand)] = newOperand;
		}
	}

	/// <summary>
	/// Operator external.
	/// </summary>
	public class OperatorExternal : Operator
	{
    	/// <summary>
	    /// Name of the function.
    	/// </summary>
	    string functionName;

	    /// <summary>
	    /// Name of the Dll.
    	/// </summary>
    	string dllName;

		/// <summary>
		/// The user function.
		/// </summary>
		UserFunction userFunction;

		/// <summary>
		/// The init parameter list.
		/// </summary>
		List<FormulaElement> initParameterList;

		/// <summary>
		/// Type of the element.
		/// </summary>
		ElementType elementType;

		/// <summary>
		/// initializes a new instance of the <see cref="OperatorExternal"/> class.
		/// </summary>
		/// <param name="functionName">Function name.</param>
		/// <param name="dllName">Dll name.</param>
		/// <param name="elementType">Element type.</param>
		public OperatorExternal(string functionName, string dllName, ElementType elementType) : base(OperatorType.OPERATOR_EXTERNAL)
		{
			this.functionName = functionName;
			this.dllName = dllName;
			this.elementType = elementType;

			// Resolved once, by operation name and DLL name, so the workspace list must be filled
			// before construction. Functions added later are not picked up. A miss leaves
			// userFunction null. The name getters, GetResultDataType and HistoryUsed handle that
			// case. GetElementType, AddOperandOrInitParameter and the parameter-type methods
			// require a match.
			userFunction = FormulaWorkspace.UserFunctionList.FindFunction(this.functionName, this.dllName);

			initParameterList = new List<FormulaElement>();
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns>The element type.</returns>
		public override ElementType GetElementType()
		{
			// Delegates so that an external reports UserFunction or UserObject according to what
			// was found.
			return userFunction.GetElementType();
		}

	    /// <summary>
	    /// Gets the used status of the history.
	    /// </summary>
	    /// <value><c>true</c> if this instance is history used; otherwise, <c>false</c>.</value>
		public override bool HistoryUsed
		{
			get
			{
				// Only user objects keep state between samples. Plain user functions, and an
				// unresolved lookup, report no history use.
				return (userFunction != null) && (userFunction.GetElementType() == ElementType.UserObject);
			}
		}

        /// <summary>
        /// Adds the operand or init parameter.
        /// </summary>
        /// <param name="element">Element.</param>
		public override void AddOperandOrInitParameter(FormulaElement element)
		{
			// Arguments arrive in declaration order, so the number already received is the
			// ParameterList position of this one. Example: declared [init, operand, init] routes
			// the first argument to initParameterList, the second to operandList and the third to
			// initParameterList. More arguments than declared parameters throws
			// ArgumentOutOfRangeException.
			int index = operandList.Count + initParameterList.Count;

			if (userFunction.ParameterList[index].IsInitParameter())
			{
				initParameterList.Add(element);
			}
			else
			{
				operandList.Add(element);
			}
		}

		/// <summary>
		/// Gets the name of the Dll.
		/// </summary>
		/// <value>The name of the Dll.</value>
		public string DllName
		{
			get
			{
				return dllName;
			}
		}

		/// <summary>
		/// Gets the name of the operation.
		/// </summary>
		/// <value>The name of the operation.</value>
		public string OperationName
		{
			get
			{
				if (userFunction == null)
				{
					// An unresolved function yields an empty name rather than null. The same holds
					// for the other name getters below.
					return string.Empty;
				}

				return userFunction.OperationName;
			}
		}

		/// <summary>
		/// Gets the name of the initialize function.
		/// </summary>
		/// <value>The name of the initialize function.</value>
		public string InitializeFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.InitializeFunctionName;
			}
		}

		/// <summary>
		/// Gets the name of the de initialize function.
		/// </summary>
		/// <value>The name of the de initialize function.</value>
		public string DeInitializeFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.DeInitializeFunctionName;
			}
		}

		/// <summary>
		/// Gets the name of the create function.
		/// </summary>
		/// <value>The name of the create function.</value>
		public string CreateFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.CreateFunctionName;
			}
		}

		/// <summary>
		/// Gets the name of the reset function.
		/// </summary>
		/// <value>The name of the reset function.</value>
		public string ResetFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.ResetFunctionName;
			}
		}

		/// <summary>
		/// Gets the name of the dispose function.
		/// </summary>
		/// <value>The name of the dispose function.</value>
		public string DisposeFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.DisposeFunctionName;
			}
		}

		/// <summary>
		/// Gets the name of the execute function.
		/// </summary>
		/// <value>The name of the execute function.</value>
		public string ExecuteFunctionName
		{
			get
			{
				if (userFunction == null)
				{
					return string.Empty;
				}

				return userFunction.ExecuteFunctionName;
			}
		}

		/// <summary>
		/// Gets the type of the result data.
		/// </summary>
		/// <returns>The result data type.</returns>
		public int GetResultDataType()
		{
			if (userFunction == null)
			{
				// 0 is returned when the function could not be resolved.
				return 0;
			}

			return userFunction.ResultDataType;
		}

		/// <summary>
		/// Gets the type of the parameter data.
		/// </summary>
		/// <returns>The parameter data type.</returns>
		/// <param name="index">Index.</param>
		public int GetParameterDataType(int index)
		{
			// index is a position in the full ParameterList, with init parameters and operands
			// counted together. It is not an index into the operand list.
			return userFunction.ParameterList[index].GetDataType();
		}

		/// <summary>
		/// Gets the init parameter count.
		/// </summary>
		/// <returns>The init parameter count.</returns>
		public int GetInitParameterCount()
		{
			// Counts the declared init parameters, not the ones supplied in the formula.
			int nCount = 0;

			foreach (UserFunctionParameter userFunctionParameter in userFunction.ParameterList)
			{
				if (userFunctionParameter.IsInitParameter())
				{
					nCount++;
				}
			}

			return nCount;
		}

		/// <summary>
		/// Gets the type of the init parameter data.
		/// </summary>
		/// <returns>The init parameter data type.</returns>
		/// <param name="index">Index.</param>
		public int GetInitParameterDataType(int index)
		{
			// index counts init parameters only. Example: declared [operand, initA, initB] with
			// index 1 returns initB's type. 0 is returned when index is past the last init
			// parameter.
			int nCount = 0;

			foreach (UserFunctionParameter userFunctionParameter in userFunction.ParameterList)
			{
				if (userFunctionParameter.IsInitParameter())
				{
					if (index == nCount)
					{
						return userFunctionParameter.GetDataType();
					}
					else
					{
						nCount++;
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Gets the value of the init parameter.
		/// </summary>
		/// <returns>The init parameter value.</returns>
		/// <param name="index">Index.</param>
		public object GetInitParameterValue(int index)
		{
			// Values supplied in the formula take precedence. Positions beyond them fall back to
			// the declared parameter value. Example: 3 declared init parameters with 1 supplied:
			// index 0 comes from the formula, indices 1 and 2 from the declarations.
			if (index < initParameterList.Count)
			{
				return initParameterList[index].GetConstantValue();
			}
			else
			{
				int nCount = 0;

				foreach (UserFunctionParameter userFunctionParameter in userFunction.ParameterList)
				{
					if (userFunctionParameter.IsInitParameter())
					{
						if (index == nCount)
						{
							return userFunctionParameter.GetParameterValue();
						}
						else
						{
							nCount++;
						}
					}
				}
			}

			// Reached only when index is past every declared init parameter.
			return null;
		}
	}
}
