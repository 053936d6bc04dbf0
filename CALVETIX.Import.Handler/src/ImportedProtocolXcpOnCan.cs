using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    ///    <para>Represents a XCPonCAN protocol.
    /// </para>
    /// </summary>
    public class ImportedProtocolXcpOnCan : ImportedProtocolXcp, IXcpProtocolCan, IImportedProtocolXcpOnCan
    {
        #region Fields
        private uint baudrate; 
        private double samplepoint; 
        private uint canIdMaster; 
        private uint canIdSlave;
        private bool maxDlcRequired;
        private byte btlCycles;
        private byte sjw;
        private double busLoadMax;
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor first sets None, and this one then overrides it.
        /// </summary>
        public ImportedProtocolXcpOnCan()
        {
            this.ProtocolType = ProtocolTypes.XCPonCAN;
        }

        public ImportedProtocolXcpOnCan(ImportedProtocolXcpOnCan srcProto) :
            base(srcProto)
        {
            // The base copy constructor chains to the base default constructor, which sets
            // None. The type must therefore be set again here.
            this.ProtocolType = ProtocolTypes.XCPonCAN;
            // SamplePoint, BtlCycles and Sjw are among the copied values.
            this.Baudrate = srcProto.Baudrate;
            this.SamplePoint = srcProto.SamplePoint;
            this.BtlCycles = srcProto.BtlCycles;
            this.Sjw = srcProto.Sjw;
            this.CanIDMaster = srcProto.CanIDMaster;
            this.CanIDSlave = srcProto.CanIDSlave;
            this.MaxDlcRequired = srcProto.MaxDlcRequired;
            // The shared transport layer is attached by the base constructor, so each of these
            // setters writes into it again.
            this.MaxBusLoad = srcProto.MaxBusLoad;
        }

        #endregion

        #region Implementation of IXcpProtocolCan

        /// <summary>
        ///  <para>Gets or sets the baudrate of the ECU.
        /// </para>
        /// </summary>
        public uint Baudrate
        {
            set
            {
                this.baudrate = value;
                // Forwarding casts the layer to IXcpProtocolCan. An attached layer that only
                // implements IXcpProtocol throws InvalidCastException after the field has already
                // been set.
                if (this.TransportLayer != null)
                    ((IXcpProtocolCan) this.TransportLayer).Baudrate = value;
            }

            get
            {
                // Unlike the base-class properties, the CAN getters read from the attached layer.
                // The local field is only the fallback while no layer is attached.
                if (transportLayer == null)
                    return baudrate;
                
                // If the layer was attached after this value was set, the earlier value is not
                // returned, because TransportLayer's setter does not push it.
                return ((IXcpProtocolCan)this.transportLayer).Baudrate;
            }
        }

        /// <summary>
        /// <para>Gets or sets the sample point of the ECU.
        /// </para>
        /// </summary>
        public double SamplePoint
        {
            set
            {
                this.samplepoint = value;
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).SamplePoint = value;
            }
            get
            {
                if (this.transportLayer == null)
                    return samplepoint;
                
                return ((IXcpProtocolCan)this.transportLayer).SamplePoint;
            }
        }

        /// <summary>
        ///  <para>Gets or sets the CAN ID master of the ECU.
        /// </para>
        /// </summary>
        public uint CanIDMaster
        {
            set
            {
                this.canIdMaster = value;
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).CanIDMaster = value;
            }
            get
            {
                if (this.transportLayer == null)
                    return canIdMaster;
                
                return ((IXcpProtocolCan)this.transportLayer).CanIDMaster;
            }
        }

        /// <summary>
        /// <para>Gets or sets the CAN ID slave of the ECU.
        ///     
        /// </para>
        /// </summary>
        public uint CanIDSlave
        {
            set
            {
                this.canIdSlave = value;
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).CanIDSlave = value;
            }
            get
            {
                if (this.transportLayer == null)
                    return canIdSlave;
                
                return ((IXcpProtocolCan)this.transportLayer).CanIDSlave;
            }
        }

        /// <summary>
        ///  <para>Gets or sets whether Max DLC Required is supported or not.
        /// </para>
        /// </summary>
        public bool MaxDlcRequired
        {
            set
            {
                this.maxDlcRequired = value;
                if (transportLayer != null)
                    ((IXcpProtocolCan) this.transportLayer).MaxDlcRequired = value;
            }
            get
            {
                if (transportLayer == null)
                    return maxDlcRequired;
                
                return ((IXcpProtocolCan)transportLayer).MaxDlcRequired;
            }
        }
        #endregion

        #region Implementation of ICanBasedProtocol

        /// <summary>
        ///  <para>Gets or sets number of samples per point on bus.</para>
        /// </summary>
        public byte BtlCycles
        {
            set
            {
                this.btlCycles = value;
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).BtlCycles = value;
            }
            
            get
            { 
                if (this.transportLayer == null)
                    return btlCycles;
                
                return ((IXcpProtocolCan)this.transportLayer).BtlCycles;
            }
        }

        /// <summary>
        /// <para>Gets or sets synchronization jump width.</para>
        /// </summary>
        public byte Sjw
        {
            set
            {
                this.sjw = value; 
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).Sjw = value;
            }

            get
            {
                if (this.transportLayer == null)
                    return sjw;
                
                return ((IXcpProtocolCan)this.transportLayer).Sjw;
            }
        }

        /// <summary>
        ///  <para>Gets or sets the maximum bus load.</para>
        /// </summary>
        public double MaxBusLoad
        {
            set
            {
                this.busLoadMax = value;
                if (this.transportLayer != null)
                    ((IXcpProtocolCan)this.transportLayer).MaxBusLoad = value;
            }
            
            get
            {
                if (this.transportLayer == null)
                    return busLoadMax;
                
                return ((IXcpProtocolCan)this.transportLayer).MaxBusLoad;
            }
        }
        #endregion
    }
}
