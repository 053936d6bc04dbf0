namespace CALVETIX.GarleVia.Wrapper
{
    using CALVETIX.GarleVia.Wrapper.Properties;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a user defined function or object.
    /// </summary>
    public class UserFunction
    {
        #region members

        /// <summary>
        /// The string value for the function name.
        /// </summary>
        private System.String functionName;

        /// <summary>
        /// The string value for the search name.
        /// </summary>
        private System.String searchName;

        /// <summary>
        /// The string value for the description.
        /// </summary>
        private System.String description;

        /// <summary>
        /// The string value for the DLL name (including the path, if necessary).
        /// </summary>
        private System.String dllName;

        /// <summary>
        /// The string value for the function name
        /// of the initialization function in the current DLL.
        /// </summary>
        private System.String initializeFunctionName;

        /// <summary>
        /// The string value for the function name
        /// of the deinitialization function in the current DLL.
        /// </summary>
        private System.String deInitializeFunctionName;

        /// <summary>
        /// The string value for the functiona name
        /// of the execution function in the current DLL.
        /// </summary>
        private System.String executeFunctionName;

        /// <summary>
        /// List of <see cref="CALVETIX.GarleVia.Wrapper.UserFunctionParameter"/>.
        /// </summary>
        private List<UserFunctionParameter> parameterList;

        /// <summary>
        /// The type the function will return.
        /// The possible types can be found in the "GarleViaWrapper.h/ CALVETIX.GarleVia.Wrapper.dll".
        /// </summary>
        private System.Int32 resultDataType;

        #endregion

        #region ctors       

        /// <summary>
        /// Initializes a new instance of the <see cref="CALVETIX.GarleVia.Wrapper.UserFunction"/> class.
        /// </summary>
        public UserFunction()
        {
            // Created here and never replaced, because there is no setter. ParameterList is
            // therefore never null and AddParameter needs no check.
            this.parameterList = new List<UserFunctionParameter>();
        }       

            

        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the name of the function.
        /// </summary>
        /// <value>
        /// The name of the function.
        /// </value>
        public System.String FunctionName
        {
            get
            {
                // Null until set; no constructor argument fills it.
                return this.functionName;
            }
            set
            {
                this.functionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the operation.
        /// </summary>
        /// <value>
        /// The name of the operation.
        /// </value>
        public System.String OperationName
        {
            get
            {
                // Stored in searchName. FindFunction matches on this name together with DllName,
                // not on FunctionName.
                return this.searchName;
            }
            set
            {
                this.searchName = value;
            }
        }

        /// <summary>
        /// Gets or sets the description for the function.
        /// </summary>
        /// <value>
        /// The description for the function.
        /// </value>
        public System.String Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the DLL.
        /// </summary>
        /// <value>
        /// The name of the DLL.
        /// </value>
        public System.String DllName
        {
            get
            {
                return this.dllName;
            }
            set
            {
                this.dllName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the initialization function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the initialization function in the current DLL.
        /// </value>
        public System.String InitializeFunctionName
        {
            get
            {
                return this.initializeFunctionName;
            }
            set
            {
                this.initializeFunctionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the deinitialization function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the deinitialization function in the current DLL.
        /// </value>
        public System.String DeInitializeFunctionName
        {
            get
            {
                return this.deInitializeFunctionName;
            }
            set
            {
                this.deInitializeFunctionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the create function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the create function in the current DLL.
        /// </value>
        public virtual System.String  CreateFunctionName
        {
            // A plain user function has no create function. The getter always returns an empty
            // string, and the setter discards its value; only UserObject stores one.
            get
            {
                return String.Empty;
            }
            set
            {

            }
        }

        /// <summary>
        /// Gets or sets the name of the reset function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the reset function in the current DLL.
        /// </value>
        public virtual System.String ResetFunctionName
        {
            // Same as CreateFunctionName: an empty string for a plain function, and assignments
            // are dropped.
            get
            {
                return String.Empty;
            }
            set
            {

            }
        }

        /// <summary>
        /// Gets or sets the name of the dispose function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the dispose function in the current DLL.
        /// </value>
        public virtual System.String DisposeFunctionName
        {
            // Same as CreateFunctionName: an empty string for a plain function, and assignments
            // are dropped.
            get
            {
                return String.Empty;
            }
            set
            {

            }
        }


        /// <summary>
        /// Gets or sets the name of the execution function in the current DLL.
        /// </summary>
        /// <value>
        /// The name of the execution function in the current DLL.
        /// </value>
        public System.String ExecuteFunctionName
        {
            get
            {
                return this.executeFunctionName;
            }
            set
            {
                this.executeFunctionName = value;
            }
        }       
        
        /// <summary>
        /// Gets the parameter list.
        /// </summary>
        /// <value>
        /// The parameter list.
        /// </value>
        public List<UserFunctionParameter> ParameterList
        {
            get
            {
                // Returns the live list, not a copy. Adding or removing through it changes this
                // function's parameters directly.
                return this.parameterList;
            }
        }

        /// <summary>
        /// Gets or sets the result data type.
        /// </summary>
        /// <value>
        /// The result data type.
        /// </value>
        public System.Int32 ResultDataType
        {
            get
            {
                return this.resultDataType;
            }
            // Any Int32 is accepted; no check against the known data type codes is made here.
            set
            {
                this.resultDataType = value;
            }
        }     

        
        #endregion      


        #region Methods


        /// <summary>
        /// Adds a parameter to the user object.
        /// </summary>
        /// <param name="parameter">The parameter to add.</param>
        public void AddParameter(
            UserFunctionParameter  parameter
            )
        {
            // Null and duplicate parameters are accepted. The list keeps insertion order, so the
            // add order is the order callers later see.
            parameterList.Add(parameter);         
        }

        /// <summary>
        /// Gets the type of the element, e.g. if the User  element is a function or an object.
        /// </summary>
        public virtual ElementType GetElementType()
        {
            // UserObject overrides this. Callers tell the two apart through this value rather than
            // by testing the create, reset or dispose names.
            return Wrapper.ElementType.UserFunction;
        }
        #endregion
    }


}
