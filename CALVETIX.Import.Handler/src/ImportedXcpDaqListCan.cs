using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    ///  <para>Represents a XCP DAQ list on CAN.
    /// </para>
    /// </summary>
    public class ImportedXcpDaqListCan : ImportedXcpDaqList, IXcpDaqCan
    {
        #region public members

        /// <summary>
        /// Initializes a new instance of the ImportedXcpDaqListCan class.
        /// </summary>
        public ImportedXcpDaqListCan()
        {
        }

        public ImportedXcpDaqListCan(IXcpDaqList daqList, IXcpProtocol proto)
            : base(daqList, proto)
        {
            // The source list's TransportLayer must implement IXcpDaqCan and must not be null.
            // Otherwise this throws InvalidCastException or NullReferenceException after the base
            // copy has already run.
            this.CanID = ((IXcpDaqCan) daqList.TransportLayer).CanID;
        }


        /// <summary>
        ///  <para>Gets or sets the CAN ID of the DAQ list.
        /// </para>
        /// </summary>
        public uint CanID { get; set; }

        #endregion public members
    }
}
