using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Object descriptor table: a numbered list of memory entries.
    /// </summary>
    public interface IOdt : IParamObject
    {
        /// <summary>
        /// A byte, so ODT numbers run from 0 to 255.
        /// </summary>
        byte Number { get; set; }

        IOdtEntryList OdtEntries { get; }
        
        // interface defintion for member call: AddOdtEntry
        void AddOdtEntry(IOdtEntry odtEntry);

        // interface defintion for member call: RemoveOdtEntry
	    void RemoveOdtEntry(IOdtEntry odtEntry);
    }
}
