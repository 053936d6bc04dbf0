namespace CALVETIX.GarleVia.Wrapper
{
    using System;

    //
    // Represents an init parameter of a user function.
    //
    public class UserFunctionInitParameter : UserFunctionParameter
    {
        ///<summary>  
        ///Checks if the parameter is an initializing parameter.  
        ///</summary>  
        ///<returns><c>true</c>
        /// if it is an init parameter otherwise <c>false</c>.</returns>
        public override Boolean IsInitParameter()
        {
            // Shared by the double and string init parameters; the value itself lives in those
            // subclasses.
            return true;
        }
    }
}
