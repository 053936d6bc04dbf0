/*
 * Models an imported J1939 signal. Message-level values (CAN ID, sender, message name,
 * OnRequestOnly) are read from the parent message, and the protocol is the grandparent, cached
 * when Parent is set. The signal keeps its own timeout, SPN, cyclic flag and a data filter
 * collection that exists only while it holds at least one filter. The Mixed flags are cleared in
 * both constructors and raised by ImportedMergedJ1939Signal. Most getters cast Parent, so they
 * need a J1939 message as parent.
 */
namespace CALVETIX.Import.Handler
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedJ1939Signal : ImportedSignal, IJ1939Signal 
    {
        private IImportedProtocol protocol;
        /// <summary>
        /// Null until the first AddDataFilter call, and set back to null when the last filter is
        /// removed. DataFilters can therefore return null.
        /// </summary>
        private IGenericParamObjectCollection<IDataFilter> dataFilters;
        private double timeout;

        /// <summary>
        /// A new signal starts cyclic, with a timeout of 0.
        /// </summary>
        public ImportedJ1939Signal(bool s, string n, string k, string d) : base(s, n, k, d)
        {
            timeout = 0;
            Cyclic = true;
            CanIdMixed = false;
            TimeoutMixed = false;
            SPNMixed = false;
            CyclicMixed = false;
        }

        public bool CanIdMixed { get; set; }

        /// <summary>
        /// Unlike the other Mixed flags, this one is internal, so it cannot be read outside this
        /// assembly.
        /// </summary>
        internal bool TimeoutMixed { get; set; }
                
        public bool SPNMixed { get; set; }

        public bool CyclicMixed { get; set; }

        /// <summary>
        /// Copies only timeout and Cyclic among this class's own fields. SPN starts at 0, there are
        /// no data filters, and every Mixed flag is reset.
        /// </summary>
        protected internal ImportedJ1939Signal(ImportedJ1939Signal sig) : base(sig)
        {
            timeout = sig.timeout;
            Cyclic = sig.Cyclic;
            CanIdMixed = false;
            TimeoutMixed = false;
            SPNMixed = false;
            CyclicMixed = false;
        }

        /// <summary>
        /// As for the GMLAN signal, a null value clears the protocol; otherwise the protocol is
        /// taken from the parent (the message), cast without a check.
        /// </summary>
        public override IParamObject Parent 
        { 
            set 
            { 
                base.Parent = value;
                protocol = (value != null) ? (IImportedProtocol)value.Parent : null; 
            } 
        }
        
        public void AddDataFilter(IDataFilter dataFilter)
        {
            // The collection is created lazily on the first add.
            if (dataFilters == null)
            {
                dataFilters = new GenericImportedParamObjectCollection<IDataFilter>();
            }

            dataFilters.Add(dataFilter);
        }
        
        public uint CanID
        {
            get
            {
                // Reads the CAN ID from the parent message. CanId further down returns the same
                // value through a different member name.
                return ((IJ1939Message)Parent).CanID;
            }
        }
        
        public IGenericParamObjectCollection<IDataFilter> DataFilters 
        { 
            get 
            { 
                return dataFilters; 
            } 
        }
        
        public void RemoveDataFilter(IDataFilter dataFilter)
        {
            if (dataFilters != null)
            {
                dataFilters.Remove(dataFilter);
                // Once the count drops to 0, the collection is discarded. DataFilters then reports
                // null, just as it does before any filter was added.
                if(dataFilters.Count < 1)
                {
                    dataFilters = null;
                }
            }
        }
        
        public double Timeout 
        { 
            get 
            {
                return timeout; 
            } 
            set 
            { 
                timeout = value;
            } 
        }
        
        public int SPN { get; set; }
        
        public uint Baudrate
        {
            get
            {
                // Reads through Protocol cast to the J1939 protocol interface. This needs a cached
                // protocol of that type.
                return ((IImportedProtocolJ1939)Protocol).Baudrate;
            }

            set
            {
                // ignored, because object is in a clone
            }
        }

        public override string ProtocolName 
        { 
            get 
            { 
                // ProtocolName and ProtocolType use the cached field directly, so they throw
                // NullReferenceException while no protocol is cached.
                return protocol.ProtocolName; 
            } 
        }
       
        public override ProtocolTypes ProtocolType 
        {
            get
            {
                return protocol.ProtocolType; 
            }
        }

        public override IImportedProtocol Protocol
        {
            get
            {
                return protocol;
            }
        }

        public override string Sender { get { return ((IJ1939Message)Parent).Sender; } }

        public override string Message { get { return Parent.Name; } }

        public override uint CanId { get { return ((IJ1939Message)Parent).CanID; } }

        public override bool J1939StatusAvailable
        {
            get
            {
                // True only for SPN values from 1 to 524286. For example, 0 gives false, 100 gives
                // true and 524287 gives false.
                return SPN > 0 && SPN < 524287;
            }
        }

        public override bool OnRequestOnly
        {
            get
            {
                // The flag is stored on the parent message, not on the signal. Setting it through
                // one signal changes what any signal with the same parent reads.
                return ((IJ1939MessageImporter)Parent).OnRequestOnly;
            }
            set
            {
                ((IJ1939MessageImporter)Parent).OnRequestOnly = value;
            }
        }
    }
}
