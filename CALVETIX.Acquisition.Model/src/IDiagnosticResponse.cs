using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Describes a basic response, which is part of a diagnostic job response container (psr0k4001, nsr0k4001). 
    /// It is named the same as jr0k4001 in ODX.
    /// Responses, which contains basic messages (of imported ODX file).
    /// it can also manually be created in the HW Configurator.
    /// </summary>
    public interface IDiagnosticResponse : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// response identifier
        /// </summary>
        string ResponseKey { get; set; }

        /// <summary>
        /// response comment
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Response Parameter (list of) assigned to this response (resp_para0k4001)
        /// </summary>
        IList<IDiagnosticResponseParameter> ParameterList { get; }

        /// <summary>
        /// Adding a response parameter (resp_para0k4001)
        /// </summary>
        /// <param name="parameter"></param>
        void AddParameter(IDiagnosticResponseParameter parameter);

        /// <summary>
        /// Removing a response parameter (resp_para0k4001)
        /// </summary>
        /// <param name="parameter"></param>
        void RemoveParameter(IDiagnosticResponseParameter parameter);
    }
}
