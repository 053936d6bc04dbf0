using System;

namespace CALVETIX.GarleVia.Wrapper
{
    /// <summary>
    /// Represents a user defined object.
    /// </summary>
    public class UserObject:
        UserFunction
    {
        #region members
        
        /// <summary>
        /// The value for the create function name.
        /// </summary>
        private String createFunctionName;

        /// <summary>
        /// The value for the reset function name.
        /// </summary>
        private String resetFunctionName;

        /// <summary>
        /// The value for the dispose function name.
        /// </summary>
        private System.String disposeFunctionName;

        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the name of the create function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the create function in the current DLL.
        /// </value>
        public override System.String CreateFunctionName
        {
            get
            {
                // Unlike the base class, these names are stored. An unset name is null here,
                // whereas a plain UserFunction returns an empty string.
                return this.createFunctionName;
            }
            set
            {
                this.createFunctionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the reset function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the reset function in the current DLL.
        /// </value>
        public override System.String ResetFunctionName
        {
            get
            {
                // Null until set, unlike the empty string of the base property.
                return this.resetFunctionName;
            }
            set
            {
                this.resetFunctionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the dispose function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the dispose function in the current DLL.
        /// </value>
        public override System.String DisposeFunctionName
        {
            get
            {
                // Null until set, unlike the empty string of the base property.
                return this.disposeFunctionName;
            }
            set
            {
                this.disposeFunctionName = value;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Gets the type of the element, e.g. if the User  element is a function or an object.
        /// </summary>
        public override ElementType GetElementType()
        {
            // With the three stored names, this is what separates an object from a plain user
            // function.
            return ElementType.UserObject;
        }
        #endregion
    }
}
