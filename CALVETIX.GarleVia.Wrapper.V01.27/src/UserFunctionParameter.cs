namespace CALVETIX.GarleVia.Wrapper
{
    using System;

    //
    // Represents a parameter of a user function.
    //
    public class UserFunctionParameter
    {
        /// <summary>
        /// The data type of the parameter.
        /// </summary>
        private System.Int32 dataType;

        /// <summary>
        /// Gets or sets the data type of the parameter.
        /// </summary>
        /// <value>
        /// The data type of the parameter.
        /// </value>
        public System.Int32 DataType
        {
            get
            {
                return this.dataType;
            }
            set
            {
                this.dataType = value;
            }
        }

        ///<summary>  
        ///Checks if the parameter is an initializing parameter.  
        ///</summary>  
        ///<returns><c>true</c> if it is an init parameter otherwise <c>false</c>.</returns> 
        public virtual System.Boolean IsInitParameter()
        {
            // Only the init parameter subclasses override this. Operands and plain parameters stay
            // false.
            return false;
        }
        ///<summary>  
        ///Gets the parameter type.  
        ///</summary>  
        ///<returns>One of the defined <see cref="CALVETIX.GarleVia.Wrapper.ExternalParameterType"/> values.</returns> 
        public virtual Int32 GetParameterType()
        {
            // Subclasses override this with their ExternalParameterType code; the base code is
            // only a fallback.
            return 0;
        }

        /// <summary>
        /// Gets the type of the data.
        /// </summary>
        /// <returns>The data type of the parameter.</returns>
        public virtual Int32 GetDataType()
        {
            // Virtual so the string init parameter can report a fixed code instead of the stored
            // dataType.
            return dataType;
        }
        
        ///<summary>  
        ///Gets the parameter value.  
        ///</summary>  
        ///<returns>The value of the init or variable parameter.</returns> 
        public virtual object GetParameterValue()
        {
            // Boxes the double by default. The string init parameter overrides this to return its
            // string instead.
            return GetDoubleValue();
        }
        ///<summary>  
        ///Gets the double value of the init parameter.  
        ///</summary>  
        ///<returns>The double value of the init parameter.</returns> 
        public virtual double GetDoubleValue()
        {
            // Parameters without an init value, operands included, report 0.
            return 0;
        }
    }
}
