using System;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// One diagnostic service with its request and its positive and negative responses.
    /// ServiceIdentifier and FunctionalClass cannot be set through this interface. The two response
    /// lists have no setters, and Add and Remove methods are provided for changing them. Request
    /// can be replaced as a whole. FunctionalClass is a single string kept alongside the
    /// FunctionalClasses list.
    /// </summary>
    public interface IOdxDiagnosticService
    {
        /// <summary>
        /// Property to get the service key
        /// </summary>
        string ServiceKey { get; set; }
        /// <summary>
        /// Property to get the name of the service
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Property to get the active state of the service
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Property to get the diagnostic service identifier
        /// </summary>
        Byte ServiceIdentifier { get; }

        /// <summary>
        /// Property to get the comment associated with the service
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Property to get the cyclic condition of the service
        /// </summary>
        bool IsCyclic { get; set; }

        /// <summary>
        /// Property to get the multiple condition of the service
        /// </summary>
        bool IsMultiple { get; set; }

        /// <summary>
        /// Property to get the functional classes list of the service
        /// </summary>
        IList<string> FunctionalClasses { get; }

        /// <summary>
        /// Property to get the functional class of the service
        /// </summary>
        string FunctionalClass { get; }

        /// <summary>
        /// Property to get the transmission mode for the service
        /// </summary>
        OdxTransmissionMode TransmissionMode { get; set; }

        /// <summary>
        /// Property to get the addressing for the service
        /// </summary>
        OdxAddressing Addressing { get; set; }

        /// <summary>
        /// Property to get the diagnostic class of the service
        /// </summary>
        OdxDiagnosticClass DiagnosticClass { get; set; }

        /// <summary>
        /// Property to get the request of the service
        /// </summary>
        IOdxDiagnosticReqeust Request { get; set; }

        /// <summary>
        /// Property to get the positive response list of the service
        /// </summary>
        IList<IOdxDiagnosticPositiveResponse> PositiveResponses { get; }

        /// <summary>
        /// Property to get the negative response list of the service
        /// </summary>
        IList<IOdxDiagnosticNegativeResponse> NegativeResponses { get; }

        /// <summary>
        /// Add positive response to the service
        /// </summary>
        /// <param name="response">positive response</param>
        void AddPositiveResponse(IOdxDiagnosticPositiveResponse response);

        /// <summary>
        /// Remove positive response to the service
        /// </summary>
        /// <param name="response">positive response</param>
        void RemovePositiveResponse(IOdxDiagnosticPositiveResponse response);

        /// <summary>
        /// Add negative response to the service
        /// </summary>
        /// <param name="response">negative response</param>
        void AddNegativeResponse(IOdxDiagnosticNegativeResponse response);

        /// <summary>
        /// Remove negative response to the service
        /// </summary>
        /// <param name="response">negative response</param>
        void RemoveNegativeResponse(IOdxDiagnosticNegativeResponse response);
    }
}
