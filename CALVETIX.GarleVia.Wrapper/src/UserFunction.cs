using System;
using System.Collections.Generic;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// User function.
	/// </summary>
	public class UserFunction
	{
    	/// <summary>
	    /// Name of the function.
    	/// </summary>
	    string functionName;

        /// <summary>
        /// Name of the search.
        /// </summary>
        string searchName;

        /// <summary>
        /// The description.
        /// </summary>
        string description;

	    /// <summary>
	    /// Name of the dll.
    	/// </summary>
    	string dllName;

	    /// <summary>
	    /// Name of the initialize function.
    	/// </summary>
	    string initializeFunctionName;

	    /// <summary>
	    /// Name of the de initialize function.
    	/// </summary>
	    string deInitializeFunctionName;

	    /// <summary>
	    /// Name of the execute function.
    	/// </summary>
    	string executeFunctionName;

		/// <summary>
		/// The parameter list.
		/// </summary>
		List<UserFunctionParameter> parameterList;

	    /// <summary>
	    /// Type of the result data.
    	/// </summary>
    	int resultDataType;

		/// <summary>
		/// initializes a new instance of the <see cref="UserFunction"/> class.
		/// </summary>
		public UserFunction()
		{
			parameterList = new List<UserFunctionParameter>();
		}

		/// <summary>
		/// Gets or sets the name of the function.
		/// </summary>
		/// <value>The name of the function.</value>
		public string FunctionName
		{
			get
			{
				return functionName;
			}
			set
			{
				functionName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the operation.
		/// </summary>
		/// <value>The name of the operation.</value>
		public string OperationName
		{
			get
			{
				// Backed by searchName. FindFunction matches on this value, not on FunctionName.
				return searchName;
			}
			set
			{
				searchName = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the Dll.
		/// </summary>
		/// <value>The name of the Dll.</value>
		public string DllName
		{
			get
			{
				return dllName;
			}
			set
			{
				dllName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the initialize function.
		/// </summary>
		/// <value>The name of the initialize function.</value>
		public string InitializeFunctionName
		{
			get
			{
				return initializeFunctionName;
			}
			set
			{
				initializeFunctionName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the de initialize function.
		/// </summary>
		/// <value>The name of the de initialize function.</value>
		public string DeInitializeFunctionName
		{
			get
			{
				return deInitializeFunctionName;
			}
			set
			{
				deInitializeFunctionName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the create function.
		/// </summary>
		/// <value>The name of the create function.</value>
		public virtual string CreateFunctionName
		{
			get
			{
				// A plain user function has no create, reset or dispose entry. The getters return
				// empty and the setters discard the value. Only UserObject stores these names.
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the name of the reset function.
		/// </summary>
		/// <value>The name of the reset function.</value>
		public virtual string ResetFunctionName
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the name of the dispose function.
		/// </summary>
		/// <value>The name of the dispose function.</value>
		public virtual string DisposeFunctionName
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the name of the execute function.
		/// </summary>
		/// <value>The name of the execute function.</value>
		public string ExecuteFunctionName
		{
			get
			{
				return executeFunctionName;
			}
			set
			{
				executeFunctionName = value;
			}
		}

		/// <summary>
		/// Adds the parameter.
		/// </summary>
		/// <param name="parameter">Parameter.</param>
		public void AddParameter(UserFunctionParameter parameter)
		{
			// The order of calls defines the argument positions that OperatorExternal uses to
			// route arguments into init parameters or operands. The two kinds may be interleaved.
			parameterList.Add(parameter);
		}

		/// <summary>
		/// Gets the parameter list.
		/// </summary>
		/// <value>The parameter list.</value>
		public List<UserFunctionParameter> ParameterList
		{
			get
			{
				return parameterList;
			}
		}

		/// <summary>
		/// Gets or sets the type of the result data.
		/// </summary>
		/// <value>The type of the result data.</value>
		public int ResultDataType
		{
			get
			{
				return resultDataType;
			}
			set
			{
				resultDataType = value;
			}
		}

	    /// <summary>
	    /// Gets the type of the element.
	    /// </summary>
	    /// <returns>The element type.</returns>
		public virtual ElementType GetElementType()
		{
			// UserObject overrides this. OperatorExternal reports history use only for that
			// result.
			return ElementType.UserFunction;
		}
	}

	/// <summary>
	/// User function list.
	/// </summary>
	public class UserFunctionList : List<UserFunction>
	{
		/// <summary>
		/// Finds the function.
		/// </summary>
		/// <returns>The function.</returns>
		/// <param name="name">Name.</param>
		/// <param name="dllName">Dll name.</param>
		public UserFunction FindFunction(string name, string dllName)
		{
			// Linear scan; with duplicate name and DLL pairs, the first added wins. string.Compare
			// here is case- and culture-sensitive, and a null argument matches only a null
			// property.
			foreach (UserFunction function in this)
			{
				if (string.Compare(name, function.OperationName) == 0 && string.Compare(dllName, function.DllName) == 0)
				{
					return function;
				}
			}

			return null;
		}
	}
}
