/*
 * Holds an imported ODT: a byte number plus the entries it owns, each with an address, address
 * extension, entry number, offset and size. The two list classes add nothing to the generic
 * imported collection apart from the interface they implement. Entries are linked to their ODT
 * through AddOdtEntry.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    internal class ImportedOdtList : GenericImportedParamObjectCollection<IOdt>, IOdtList
    {
        
    }

    internal class ImportedOdt : ImportedParamObject, IOdt
    {
        private byte number;

        /// <summary>
        /// The same instance is returned by OdtEntries, so callers see every later add and remove.
        /// </summary>
        private readonly ImportedOdtEntryList entryList = new ImportedOdtEntryList();

        public void AddOdtEntry(IOdtEntry odtEntry)
        {
            // Parent is set before the entry joins the list, so anything listed already points
            // back to this ODT.
            odtEntry.Parent = this;
            entryList.Add(odtEntry);
        }

        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        public IOdtEntryList OdtEntries
        { get { return entryList; } }

        public void RemoveOdtEntry(IOdtEntry odtEntry)
        {
            // Only the list membership changes; the entry's Parent is left as it was.
            entryList.Remove(odtEntry);
        }
    }

    internal class ImportedOdtEntryList : GenericImportedParamObjectCollection<IOdtEntry>, IOdtEntryList
    {
        
    }

    internal class ImportedOdtEntry : ImportedParamObject, IOdtEntry
    {
        private uint address;

        private byte addressExt;

        private byte entryNumber;

        private byte offset;

        private byte size;

        public uint Address
        {
            set { address = value; }
            get { return address; }
        }

        public byte AddressExt
        {
            set { addressExt = value; }
            get { return addressExt; }
        }

        public byte EntryNumber
        {
            set { entryNumber = value; }
            get { return entryNumber; }
        }

        public byte Offset
        {
            set { offset = value; }
            get { return offset; }
        }

        public byte Size
        {
            set { size = value; }
            get { return size; }
        }
    }
}
