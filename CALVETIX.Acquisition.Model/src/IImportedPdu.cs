/*
 * Extends the pdu contract with a settable key string for imported pdus.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IImportedPdu : IPdu
    {
        string PduKey { 
            get;  
            set; 
        }
    }
}
