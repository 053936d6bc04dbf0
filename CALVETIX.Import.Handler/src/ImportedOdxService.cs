/*
 * Holds one imported ODX diagnostic service: descriptive settings, functional classes, the
 * request, and the positive and negative responses. ServiceIdentifier is derived from the request
 * on each read. The collections are created once and exposed directly, so callers can change them
 * without using the add and remove methods.
 */
namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;

    using CALVETIX.Import.Interfaces;


    public class ImportedOdxService : IOdxDiagnosticService
    {
        public string Name { get; set; }
        
        public string ServiceKey { get; set; }
        
        public string Comment { get; set; }
        
        public bool Active { get; set; }

        public bool IsCyclic { get; set; }

        public bool IsMultiple { get; set; }

        public IList<string> FunctionalClasses => functionalClasses;

        /// <summary>
        /// Only defined when there is exactly one functional class. With zero or several classes it
        /// is an empty string.
        /// </summary>
        public string FunctionalClass => functionalClasses.Count != 1 ? string.Empty : functionalClasses[0];
        
        public OdxTransmissionMode TransmissionMode { get; set; }
        
        public OdxAddressing Addressing { get; set; }

        public OdxDiagnosticClass DiagnosticClass { get; set; }

        public byte ServiceIdentifier
        {
            get
            {
                // With no request set, the identifier is 0.
                if (Request == null)
                    return 0x00;

                // The first SERVICE_ID parameter whose value is exactly one byte wins. For
                // example, a value of {0x22} yields 0x22, while a two-byte value is skipped.
                foreach (IOdxDiagnosticParam parameter in Request.ParameterList)
                {
                    if (parameter.Semantic == OdxParamSemantic.SERVICE_ID && parameter.Value != null && parameter.Value.Length == 1)
                        return parameter.Value[0];
                }

                // Falls back to the first raw request byte, or 0 when the request has no bytes.
                byte[] requestBytes = Request.RequestBytes;
                return requestBytes.Length == 0 ? (byte)0x00 : requestBytes[0];
            }
        }

        /// <summary>
        /// Private auto-property that backs Request and adds no checks of its own.
        /// </summary>
        private IOdxDiagnosticReqeust request { get; set; }

        public IOdxDiagnosticReqeust Request
        {
            get => request;

            set => request = value;
        }

        public IList<IOdxDiagnosticPositiveResponse> PositiveResponses => positiveResponses;

        public IList<IOdxDiagnosticNegativeResponse> NegativeResponses => negativeResponses;

        public void AddPositiveResponse(IOdxDiagnosticPositiveResponse response)
        {
            positiveResponses.Add(response);
        }

        public void RemovePositiveResponse(IOdxDiagnosticPositiveResponse response)
        {
            positiveResponses.Remove(response);
        }

        public void AddNegativeResponse(IOdxDiagnosticNegativeResponse response)
        {
            negativeResponses.Add(response);
        }

        public void RemoveNegativeResponse(IOdxDiagnosticNegativeResponse response)
        {
            negativeResponses.Remove(response);
        }

        private readonly IList<IOdxDiagnosticPositiveResponse> positiveResponses = new List<IOdxDiagnosticPositiveResponse>();
        private readonly IList<IOdxDiagnosticNegativeResponse> negativeResponses = new List<IOdxDiagnosticNegativeResponse>();
        private readonly IList<string> functionalClasses = new List<string>();
    }
}
