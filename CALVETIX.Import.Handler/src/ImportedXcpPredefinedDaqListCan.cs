using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// This is a part of XCP over native CAN Protocol import.
    /// </summary>
    public class ImportedXcpPredefinedDaqListCan : ImportedXcpPredefinedDaqList, IXcpDaqCan
    {
        /// <remarks>
        /// Seldom used constructor (just if implementation of IXcpDaq is newly created from the scratch.
        /// If new from the scratch, then the xcp daq list shouldn't be just predefined - so it probably don't make sence to use this constructor anyway )
        /// </remarks>
        public ImportedXcpPredefinedDaqListCan() { }

        /// <summary>
        /// Copies the CAN identifier from the source list's transport layer, so that transport
        /// layer must implement IXcpDaqCan or the cast throws InvalidCastException.
        /// </summary>
        public ImportedXcpPredefinedDaqListCan(IXcpDaqList daqList, IXcpProtocol proto) :
            base(daqList, proto) 
        {
            CanID = ((IXcpDaqCan)daqList.TransportLayer).CanID;
        }

        public uint CanID { get; set; }
    }
}
