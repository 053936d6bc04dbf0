using CALVETIX.Acquisition.Model;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// ParameterList has no setter. AddParameter and RemoveParameter are provided for changing it.
    /// The response exposes the list as IList, whereas the request exposes List.
    /// </summary>
    public interface IOdxDiagnosticResponse
    {
        /// <summary>
        /// Property to get key of the response
        /// </summary>
        string ResponseKey { get; set; }

        /// <summary>
        /// Property to get name of the response
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Property to get comment on the response
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Property to get the parameter list of the response
        /// </summary>
        IList<IOdxDiagnosticParam> ParameterList { get; }

        /// <summary>
        /// Method for add parameter to the response
        /// </summary>
        /// <param name="parameter">added parameter</param>
        void AddParameter(IOdxDiagnosticParam parameter);

        /// <summary>
        /// Method for remove parameter to the response
        /// </summary>
        /// <param name="parameter">removed parameter</param>
        void RemoveParameter(IOdxDiagnosticParam parameter);
    }
}
