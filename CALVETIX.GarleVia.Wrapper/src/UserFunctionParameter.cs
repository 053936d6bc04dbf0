using System;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// User function parameter.
	/// </summary>
	public class UserFunctionParameter
	{
    	/// <summary>
	    /// Type of the data.
    	/// </summary>
	    int dataType;

	    /// <summary>
	    /// Gets or sets the type of the data.
	    /// </summary>
	    /// <value>The type of the data.</value>
		public int DataType
		{
			get
			{
				return dataType;
			}
			set
			{
				dataType = value;
			}
		}

	    /// <summary>
	    /// Determines whether this instance is init parameter.
	    /// </summary>
	    /// <returns><c>true</c> if this instance is init parameter; otherwise, <c>false</c>.</returns>
		public virtual bool IsInitParameter()
		{
			// Parameters are operands unless a subclass of UserFunctionInitParameter overrides
			// this. The init/operand split in OperatorExternal depends on this flag.
			return false;
		}

	    /// <summary>
	    /// Gets the type of the parameter.
	    /// </summary>
	    /// <returns>The parameter type.</returns>
		public virtual int GetParameterType()
		{
			// Type codes used across the subclasses: 0 for a double init value, 1 for a string
			// init value, 16 for a required operand and 32784 for an optional one.
			return 0;
		}

	    /// <summary>
	    /// Gets the type of the data.
	    /// </summary>
	    /// <returns>The data type.</returns>
		public virtual int GetDataType()
		{
			return dataType;
		}

	    /// <summary>
	    /// Gets the value of the parameter.
	    /// </summary>
	    /// <returns>The parameter value.</returns>
		public virtual object GetParameterValue()
		{
			// By default the value is the boxed double. The string init parameter overrides this
			// to return its string instead.
			return GetDoubleValue();
		}

	    /// <summary>
	    /// Gets the double value.
	    /// </summary>
	    /// <returns>The double value.</returns>
		public virtual double GetDoubleValue()
		{
			// Parameters without a stored value report 0.0.
			return 0.0;
		}
	}

	/// <summary>
	/// User function init parameter.
	/// </summary>
	public class UserFunctionInitParameter : UserFunctionParameter
	{
	    /// <summary>
	    /// Parameter type codes of init parameters, as GetParameterType returns them.
	    /// </summary>
		public enum Type
		{
			/// <summary>
			/// Init parameter of the type string.
			/// </summary>
			PARAMETER_TYPE_INITPARAM_TEXT = ExternalParameterType.PARAMETER_TYPE_INIT_PARAMETER_STRING
		}

	    /// <summary>
	    /// Determines whether this instance is init parameter.
	    /// </summary>
	    /// <returns><c>true</c> if this instance is init parameter; otherwise, <c>false</c>.</returns>
		public override bool IsInitParameter()
		{
			return true;
		}
	}

	/// <summary>
	/// User function init parameter double.
	/// </summary>
	public class UserFunctionInitParameterDouble : UserFunctionInitParameter
	{
		/// <summary>
		/// The init value.
		/// </summary>
		double initValue;

		/// <summary>
		/// Gets the type of the parameter.
		/// </summary>
		/// <returns>The parameter type.</returns>
		public override int GetParameterType()
		{
			return 0;
		}

		/// <summary>
		/// Gets the double value.
		/// </summary>
		/// <returns>The double value.</returns>
		public override double GetDoubleValue()
		{
			return initValue;
		}

		/// <summary>
		/// Gets or sets the init value.
		/// </summary>
		/// <value>The init value.</value>
		public double InitValue
		{
			get
			{
				return initValue;
			}
			set
			{
				initValue = value;
			}
		}
	}

	/// <summary>
	/// User function init parameter string.
	/// </summary>
	public class UserFunctionInitParameterString : UserFunctionInitParameter
	{
		/// <summary>
		/// The init value.
		/// </summary>
		string initValue;

		/// <summary>
		/// Gets the type of the parameter.
		/// </summary>
		/// <returns>The parameter type.</returns>
		public override int GetParameterType()
		{
			return 1;
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <returns>The data type.</returns>
		public override int GetDataType()
		{
			// Always 4097, whatever was assigned to DataType.
			return 4097;
		}

		/// <summary>
		/// Gets the value of the parameter.
		/// </summary>
		/// <returns>The parameter value.</returns>
		public override object GetParameterValue()
		{
			// Stays null until InitValue is set. It is returned unchanged through
			// OperatorExternal.GetInitParameterValue.
			return initValue;
		}

		/// <summary>
		/// Gets or sets the init value.
		/// </summary>
		/// <value>The init value.</value>
		public string InitValue
		{
			get
			{
				return initValue;
			}
			set
			{
				initValue = value;
			}
		}
	}

	/// <summary>
	/// User function operand.
	/// </summary>
	public class UserFunctionOperand : UserFunctionParameter
	{
		/// <summary>
		/// Gets the type of the parameter.
		/// </summary>
		/// <returns>The parameter type.</returns>
		public override int GetParameterType()
		{
			// Optional and required operands differ only in this code.
			return Optional ? 32784 : 16;
		}

	    /// <summary>
	    /// Gets or sets a value indicating whether this <see cref="UserFunctionOperand"/> is optional.
	    /// </summary>
	    /// <value><c>true</c> if optional; otherwise, <c>false</c>.</value>
	    public bool Optional { get; set; }
	}
}
