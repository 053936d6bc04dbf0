namespace CALVETIX.GarleVia.Wrapper
{
    using System;

    //
    // Represents an init parameter of a user function of the type <see cref="System.String"/>.
    //
    public class UserFunctionInitParameterString : UserFunctionInitParameter
    {
        /// <summary>
        /// The initial value.
        /// </summary>
        private String initValue = default(String);

        ///<summary>  
        ///Gets the parameter type.  
        ///</summary>  
        ///<returns>Returns <see cref="CALVETIX.GarleVia.Wrapper.ExternalParameterType.PARAMETER_TYPE_INIT_PARAMETER_STRING"/>.</returns>
        public override Int32 GetParameterType()
        {
            return (Int32) ExternalParameterType.PARAMETER_TYPE_INIT_PARAMETER_STRING;
        }

        ///<summary>  
        ///Gets the data type of the init parameter.  
        ///</summary>  
        ///<returns>Returns the data type value of the init parameter
        ///(DATA_TYPE_STRING_ASCII).</returns>
        public override Int32 GetDataType()
        {
            // Fixed regardless of the DataType property. A value assigned through DataType is
            // still returned by its getter, but not by this method.
            return 4097;//GarleViaWrapper.h DATA_TYPE_STRING_ASCII  
        }

        ///<summary>  
        ///Gets the value of the init parameter.
        ///</summary>  
        ///<returns>The string value of the init parameter.</returns>
        public override object GetParameterValue()
        {
            // Null until InitValue is set. GetDoubleValue is not overridden and still returns 0.
            return this.initValue;
        }

        /// <summary>
        /// Gets or sets the initial value.
        /// </summary>
        /// <value>
        /// The initial value.
        /// </value>
        public String InitValue
        {
            get
            {
                return this.initValue;
            }
            set
            {
                this.initValue = value;
            }
        }       
    }
}
