namespace CALVETIX.GarleVia.Wrapper
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A variable parameter, so IsInitParameter stays false and GetDoubleValue stays 0.
    /// </summary>
    public class UserFunctionOperand
        : UserFunctionParameter
    {

        #region Methods

        ///<summary>  
        ///Gets the parameter type.  
        ///</summary>  
        ///<returns>Returns <see cref="CALVETIX.GarleVia.Wrapper.ExternalParameterType.PARAMETER_TYPE_VARIABLE_DOUBLE"/>, 
        /// or <see cref="CALVETIX.GarleVia.Wrapper.ExternalParameterType.PARAMETER_TYPE_VARIABLE_DOUBLE_OPTIONAL"/> if <see cref="Optional"/>
        /// is <c>true</c>.</returns>
        public override int GetParameterType()
        {
            // Optional defaults to false, so a new operand reports PARAMETER_TYPE_VARIABLE_DOUBLE.
            if (Optional)
            {
                return (Int32)ExternalParameterType.PARAMETER_TYPE_VARIABLE_DOUBLE_OPTIONAL;
            }
            else
            {
                return (Int32)ExternalParameterType.PARAMETER_TYPE_VARIABLE_DOUBLE;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UserFunctionOperand"/> is optional.
        /// </summary>
        /// <value>
        ///   <c>true</c> if optional; otherwise, <c>false</c>.
        /// </value>
        public bool Optional
        {
            get;
            set;
        }

        #endregion
    }
}
