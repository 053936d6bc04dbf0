using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{

    /// <summary>
    /// Extends IAcquisitionFactory with one creator for each ODX object type, so importers build
    /// service, request, response and parameter trees through interfaces only. The create methods
    /// take no arguments, so linking the created objects together is done by the caller.
    /// </summary>
    public interface IOdxDiagnosticAcquisitionFactory : IAcquisitionFactory
    {
        /// <summary>
        /// Create an ODX diagnostic unit
        /// </summary>
        /// <returns>a diagnostic unit</returns>
        IOdxDiagnostic CreateOdxDiagnosticUnit();

        /// <summary>
        /// Create an ODX service
        /// </summary>
        /// <returns>an odx diagnostic service</returns>
        IOdxDiagnosticService CreateOdxService();

        /// <summary>
        /// Create an ODX service request
        /// </summary>
        /// <returns>an odx diagnostic service request</returns>
        IOdxDiagnosticReqeust CreateOdxServiceRequest();

        /// <summary>
        /// Create an ODX service response
        /// </summary>
        /// <returns>an odx diagnostic service response</returns>
        IOdxDiagnosticPositiveResponse CreateOdxServicePositiveResponse();

        /// <summary>
        /// Create an ODX service negative response
        /// </summary>
        /// <returns>an odx diagnostic negative service response</returns>
        IOdxDiagnosticNegativeResponse CreateOdxServiceNegativeResponse();

        /// <summary>
        /// Create an ODX service parameter
        /// </summary>
        /// <returns>an odx diagnostic service parameter</returns>
        IOdxDiagnosticParam CreateOdxDiagnosticParameter();

        /// <summary>
        /// Create an ODX matching request parameter
        /// </summary>
        /// <returns>an odx diagnostic matching request</returns>
        IOdxDiagnosticMatchingRequestParam CreateOdxDiagnosticMatchingRequestParam();
    }
}
