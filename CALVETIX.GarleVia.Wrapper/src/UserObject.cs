namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// User object.
	/// </summary>
	public class UserObject : UserFunction
	{
    	/// <summary>
	    /// Name of the create function.
	    /// </summary>
	    string createFunctionName;

    	/// <summary>
	    /// Name of the reset function.
    	/// </summary>
	    string resetFunctionName;

	    /// <summary>
	    /// Name of the dispose function.
    	/// </summary>
    	string disposeFunctionName;

	    #region Properties

	    /// <summary>
	    /// Gets or sets the name of the create function.
	    /// </summary>
	    /// <value>The name of the create function.</value>
		public override string CreateFunctionName
		{
			get
			{
				return createFunctionName;
			}
			set
			{
				createFunctionName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the reset function.
		/// </summary>
		/// <value>The name of the reset function.</value>
		public override string ResetFunctionName
		{
			get
			{
				return resetFunctionName;
			}
			set
			{
				resetFunctionName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the dispose function.
		/// </summary>
		/// <value>The name of the dispose function.</value>
		public override string DisposeFunctionName
		{
			get
			{
				return disposeFunctionName;
			}
			set
			{
				disposeFunctionName = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns>The element type.</returns>
		public override ElementType GetElementType()
		{
			// This return value is what makes OperatorExternal.HistoryUsed true. The three name
			// overrides above keep the create, reset and dispose names that the base UserFunction
			// discards.
			return ElementType.UserObject;
		}

		#endregion
	}
}
