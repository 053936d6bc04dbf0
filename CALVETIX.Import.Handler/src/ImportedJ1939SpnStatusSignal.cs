/*
 * Adds a settable Status flag to the J1939 signal and carries it into copies made through the copy
 * constructor.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;


    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedJ1939SpnStatusSignal : ImportedJ1939Signal, IJ1939SpnStatusSignal
    {
        public ImportedJ1939SpnStatusSignal(bool s, string n, string k, string d) : base(s, n, k, d)
        {
        }

        protected internal ImportedJ1939SpnStatusSignal(ImportedJ1939SpnStatusSignal sig): base(sig)
        {
            // The base copy constructor does not set Status, so without this line a copy would
            // read false.
            Status = sig.Status;
        }
        
        public bool Status { get; set; }
    }
}
