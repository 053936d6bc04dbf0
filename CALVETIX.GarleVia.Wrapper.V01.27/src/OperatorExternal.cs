/*
 * An operator of type OPERATOR_EXTERNAL bound to a user function found by function and DLL name in
 * FormulaWorkspace.UserFunctionList when it is constructed. Added elements are split between
 * operands and a separate init-parameter list according to the declared parameter at the same
 * position. Name properties and the result type pass through from that function, with empty
 * strings or 0 when none was found, and the init-parameter accessors walk its parameter list
 * counting only init parameters.
 */
using System;
using System.Collections.Generic;

namespace CALVETIX.GarleVia.Wrapper
{
    public class OperatorExternal : Operator
    {
        readonly private string functionName;
        readonly private string dllName;
        readonly private UserFunction userFunction;
        /// <summary>
        /// Holds the elements routed to init parameters, in the order added, kept apart from
        /// operandList so GetOperandCount excludes them.
        /// </summary>
        readonly private List<FormulaElement> initParameterList;
        readonly private ElementType elementType;

        public OperatorExternal(string functionName, string dllName, ElementType elementType)
            : base(OperatorType.OPERATOR_EXTERNAL)
        {
            this.functionName = functionName;
            this.dllName = dllName;
            this.elementType = elementType;
            // May yield null when no matching function is found; the name properties,
            // GetResultDataType and GetElementType guard against that, but the parameter methods
            // do not.
            userFunction = FormulaWorkspace.UserFunctionList.FindFunction(this.functionName, this.dllName);
            initParameterList = new List<FormulaElement>();
        }

        /// <summary>
        /// Reports the user function's element type rather than Operator; the elementType
        /// passed to the constructor is used only when no user function was found.
        /// </summary>
        public override ElementType GetElementType()
        {
            if (userFunction == null)
            {
                return elementType;
            }
            return userFunction.GetElementType();
        }

        public override bool HistoryUsed
        {
            // True only when a user function was found and its element type is UserObject; this
            // replaces the base switch, which would give false for OPERATOR_EXTERNAL.
            get { return userFunction != null && userFunction.GetElementType() == ElementType.UserObject; }
        }

        /// <summary>
        /// Elements must arrive in the user function's declared parameter order, because the number
        /// already added across both lists picks the parameter that classifies the next element.
        /// </summary>
        public override void AddOperandOrInitParameter(FormulaElement element)
        {
            // Example: with parameters declared as [init, value, value], the first call sees index
            // 0 and goes to initParameterList, and the next two see 1 and 2 and become operands 0
            // and 1.
            int parameterIndex = operandList.Count + initParameterList.Count;
            UserFunctionParameter userParameter = userFunction.ParameterList[parameterIndex];
            if (userParameter.IsInitParameter())
            {
                initParameterList.Add(element);
            }
            else
            {
                operandList.Add(element);
            }
        }

        public string DllName
        {
            get { return dllName; }
        }

        public string OperationName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.OperationName; 
            }
        }

        public string InitializeFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.InitializeFunctionName; 
            }
        }

        public string DeInitializeFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.DeInitializeFunctionName; 
            }
        }

        public string CreateFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.CreateFunctionName; 
            }
        }

        public string ResetFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.ResetFunctionName; 
            }
        }

        public string DisposeFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.DisposeFunctionName; 
            }
        }

        public string ExecuteFunctionName
        {
            get 
            {
                if (userFunction == null)
                {
                    return string.Empty;
                }
                return userFunction.ExecuteFunctionName;
            }
        }

        public int GetResultDataType()
        {
            if (userFunction == null)
            {
                return 0;
            }
            return userFunction.ResultDataType;
        }

        /// <summary>
        /// The index counts every declared parameter, init ones included, so it differs from an
        /// operand index: with [init, value], operand 0 is parameter index 1.
        /// </summary>
        public int GetParameterDataType(int index)
        {
            return userFunction.ParameterList[index].GetDataType();
        }

        /// <summary>
        /// Counts declared init parameters, which can exceed the number supplied in
        /// initParameterList; GetInitParameterValue fills the difference.
        /// </summary>
        public int GetInitParameterCount()
        {
            int initParameterCount = 0;
            foreach (UserFunctionParameter userParameter in userFunction.ParameterList)
            {
                if (userParameter.IsInitParameter())
                {
                    initParameterCount++;
                }
            }
            return initParameterCount;
        }

        /// <summary>
        /// Example: for [value, init A, init B] and index 1, the value parameter is skipped, A is
        /// passed at count 0 and B matches at count 1.
        /// </summary>
        public int GetInitParameterDataType(int index)
        {
            int initParameterCount = 0;
            foreach (UserFunctionParameter userParameter in userFunction.ParameterList)
            {
                if (userParameter.IsInitParameter())
                {
                    if (index == initParameterCount)
                    {
                        return userParameter.GetDataType();
                    }
                    initParameterCount++;
                }
            }
            return 0; // this should never be reached
        }

        public object GetInitParameterValue(int index)
        {
            // Supplied init values take precedence over the declared ones.
            if (index < initParameterList.Count)
            {
                return initParameterList[index].GetConstantValue();
            }
            else
            {
                // Counting starts at the first declared init parameter, so the index keeps its
                // absolute meaning: with three init parameters and one supplied, index 2 returns
                // the third declared parameter's value.
                int initParameterCount = 0;
                foreach (UserFunctionParameter userParameter in userFunction.ParameterList)
                {
                    if (userParameter.IsInitParameter())
                    {
                        if (index == initParameterCount)
                        {
                            return userParameter.GetParameterValue();
                        }
                        initParameterCount++;
                    }
                }
            }
            // Null when the index is at or past the number of declared init parameters as well as
            // past those supplied.
            return null; // should never be reached
        }
    }
}
