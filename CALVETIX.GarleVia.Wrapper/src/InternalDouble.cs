using System;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// Internal double value
	/// </summary>
	public class InternalDouble : FormulaElement
	{
    	/// <summary>
	    /// The internal double type
    	/// </summary>
	    readonly InternalDoubleType internalDoubleType;


		/// <summary>
		/// initializes a new instance of the <see cref="InternalDouble"/> class.
		/// </summary>
		/// <param name="type">Type.</param>
		public InternalDouble(InternalDoubleType type)
		{
			internalDoubleType = type;
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns>The element type.</returns>
		public override ElementType GetElementType()
		{
			// Reports the generic internal-double kind. Which internal value this is comes from
			// InternalDoubleType, which is set once in the constructor and never changes.
			return ElementType.OperandInternalDouble;
		}

		/// <summary>
		/// Gets the type of the internal double.
		/// </summary>
		/// <value>The type of the internal double.</value>
		public InternalDoubleType InternalDoubleType
		{
			get
			{
				return internalDoubleType;
			}
		}
	}
}
