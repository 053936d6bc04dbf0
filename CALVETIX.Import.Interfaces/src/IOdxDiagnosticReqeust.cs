using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// Interface for an ODX service request
    /// </summary>
    public interface IOdxDiagnosticReqeust
    {
        /// <summary>
        /// Property to get request key
        /// </summary>
        string RequestKey { get; set; }

        /// <summary>
        /// Property to get name of the request
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Property to get comment on the request
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Property to get the parameter list of the request
        /// </summary>
        List<IOdxDiagnosticParam> ParameterList { get; }

        /// <summary>
        /// Method for add parameter to the request
        /// </summary>
        /// <param name="parameter">added parameter</param>
        void AddParameter(IOdxDiagnosticParam parameter);

        /// <summary>
        /// Method for remove parameter to the request
        /// </summary>
        /// <param name="parameter">removed parameter</param>
        void RemoveParameter(IOdxDiagnosticParam parameter);

        /// <summary>
        /// Property to get the bytes of the request unit
        /// </summary>
        byte[] RequestBytes { get; }
    }
}
