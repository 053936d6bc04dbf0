namespace CALVETIX.GarleVia.Wrapper
{
    using System;

    //
    // Represents an init parameter of a user function of the type <see cref="System.Double"/>.
    //
    public class UserFunctionInitParameterDouble : UserFunctionInitParameter
    {
        /// <summary>
        /// The initial value.
        /// </summary>
        private Double initValue = default(Double);

        ///<summary>  
        ///Gets the parameter type.  
        ///</summary>  
        ///<returns>Returns <see cref="CALVETIX.GarleVia.Wrapper.ExternalParameterType.PARAMETER_TYPE_INIT_PARAMETER_DOUBLE"/>.</returns>
        public override Int32 GetParameterType()
        {
            return (Int32)ExternalParameterType.PARAMETER_TYPE_INIT_PARAMETER_DOUBLE;
        }

        ///<summary>  
        ///Gets the double value of the init parameter.  
        ///</summary>  
        ///<returns>The double value of the init parameter.</returns>
        public override double GetDoubleValue()
        {
            // GetParameterValue in the base calls this, so it returns this value boxed. It is 0.0
            // until InitValue is set.
            return initValue;
        }

        /// <summary>
        /// Gets or sets the initial value.
        /// </summary>
        /// <value>
        /// The initial value.
        /// </value>
        public Double InitValue
        {
            get
            {
                return this.initValue;
            }
            set
            {
                // No range check: NaN and infinities are stored as given.
                this.initValue = value;
            }
        }
    }
}
