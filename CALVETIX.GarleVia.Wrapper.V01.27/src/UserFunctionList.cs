namespace CALVETIX.GarleVia.Wrapper
{
    using System;
    using System.Collections.Generic;

    //
    // Represents a list of <see cref="CALVETIX.GarleVia.Wrapper.UserFunction"/>.
    //
    public class UserFunctionList: 
        List<UserFunction>
    {
        /// <summary>
        /// Finds the function with the specified name and DLL name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dllName">Name of the DLL.</param>
        /// <returns>The matching function, or <c>null</c> if none is found.</returns>
        public UserFunction FindFunction(System.String name, System.String dllName)
        {
            foreach (UserFunction func in this)
            {
                // String.Compare is case-sensitive here. Two null strings compare equal, so a null
                // name matches a function whose OperationName is null. With duplicates, the first
                // match in list order wins.
                if (String.Compare(name, func.OperationName) == 0 && String.Compare(dllName, func.DllName) == 0) 
                {
                    return func;
                }

            }
            
            // Also the result for an empty list.
            return null;
        }
    }
}
