/*
 * Represents a signal imported from a CAN database, with CAN ID, timeout, cyclic flag, update bit
 * position and an optional set of data filters. Setting Parent caches the owning protocol by
 * walking up the tree: three levels when the parent is a PDU, two when it is the message itself.
 * Protocol, ProtocolName, ProtocolType, Baudrate and IsJ1939 all read that cached value, so they
 * need a parent to be assigned first. Sender, Message and PduName likewise look past an optional
 * PDU level to the message. The Mixed flags start false; the merged subclass raises them when
 * compared signals differ.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    public class ImportedCanDbSignal : ImportedSignal, ICanDBSignal
    {            
        /// <summary>
        /// Set only by the Parent setter; stays null until a parent is assigned.
        /// </summary>
        private IImportedProtocol       protocol;
        /// <summary>
        /// Created on the first AddDataFilter call and set back to null when the last filter is
        /// removed, so DataFilters returns null, not an empty collection, when the signal has no
        /// filters.
        /// </summary>
        private IGenericParamObjectCollection<IDataFilter> dataFilters = null;

        /// <summary>
        /// Creates a new ImportedCanDbSignal object.
        /// </summary>
        /// <param name="sig">Determines if signal or label is created.</param>
        /// <param name="name">Name of the signal.</param>
        /// <param name="sigKey">Symbol of the signal.</param>
        /// <param name="displayIdentifier">Unique identifier of the signal used for display purposes.</param>
        public ImportedCanDbSignal(bool sig, string name, string sigKey, string displayIdentifier)
            : base(sig, name, sigKey, displayIdentifier)
        {
            // A new signal starts as a non-multiplexed, cyclic signal with CAN ID 0, timeout 0 and
            // update bit position -1.
            MultiplexerType = MultiplexerType.NormalSignal;
            MultiplexerBitCount = 0;
            CanID = 0;
            Timeout = 0.0;
            Cyclic = true;
            UpdateBitPosition = -1;

            CanIdMixed = false;
            TimeoutMixed = false;
            MultiplexerTypeMixed = false;
            CyclicMixed = false;
            UpdateBitPositionMixed = false;
        }

        public bool CanIdMixed { get; set; }

        public bool TimeoutMixed { get; set; }

        public bool CyclicMixed { get; set; }

        public bool UpdateBitPositionMixed { get; set; }

        /// <summary>
        /// Copies the CAN-specific values from sig but resets every Mixed flag to false, so the
        /// copy starts as an unmerged signal.
        /// </summary>
        protected internal ImportedCanDbSignal(ImportedCanDbSignal sig) : base(sig)
        {
            CanID = sig.CanID;
            Timeout = sig.Timeout;
            MultiplexerType = sig.MultiplexerType;
            Cyclic = sig.Cyclic;
            UpdateBitPosition = sig.UpdateBitPosition;
            CanIdMixed = false;
            TimeoutMixed = false;
            MultiplexerTypeMixed = false;
            CyclicMixed = false;
            UpdateBitPositionMixed = false;
        }   
       #region Properties
        public override IParamObject Parent
        {
            set
            {
                base.Parent = value;
                // A null value is not an IPdu, so it falls into the else branch, which clears the
                // cached protocol.
                if (value is IPdu)
                {
                    // The chain goes PDU to message to the next level to the protocol. The cast
                    // throws InvalidCastException if that ancestor is not an IImportedProtocol.
                    protocol = (IImportedProtocol)value.Parent.Parent.Parent;
                }
                else
                {
                    protocol = (value != null) ? (IImportedProtocol)value.Parent.Parent : null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds a data filter for this signal.
        /// </summary>
        /// <param name="dataFilter">Data filter to add.</param>
        public void AddDataFilter(IDataFilter dataFilter)
        {
            if (null == dataFilters)
            {
                dataFilters = new GenericImportedParamObjectCollection<IDataFilter>();
            }
            // Each call adds another entry; this code does not check for the same filter twice.
            dataFilters.Add(dataFilter);
        }

        #region ICanDBSignal Members

        public uint CanID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a list of data filters which are used for this signal.
        /// </summary>
        /// <value>A list of data filters.</value>
        public IGenericParamObjectCollection<IDataFilter> DataFilters => dataFilters;

        /// <summary>
        /// Removes a data filter from this signal.
        /// </summary>
        /// <param name="dataFilter">Data filter to remove.</param>
        public void RemoveDataFilter(IDataFilter dataFilter)
        {
            if (null != dataFilters)
            {
                dataFilters.Remove(dataFilter);
                // Dropping the emptied collection brings back the null state that DataFilters
                // reports for a signal without filters.
                if (dataFilters.Count < 1)
                {
                    dataFilters = null;
                }
            }
        }

        public double Timeout
        {
            get;
            set;
        }

        public int UpdateBitPosition
        {
            get;
            set;
        }

        public uint Baudrate
        {
            get
            {
                // The cached protocol must be an IImportedProtocolFreeRunning, or the cast throws.
                // The setter discards the assigned value, as the one of IsJ1939 does.
                return ((IImportedProtocolFreeRunning)Protocol).Baudrate;
            }
            set
            {
            }
        }

        public bool IsJ1939
        {
            get
            {
                return ((IImportedProtocolFreeRunning)Protocol).IsJ1939;
            }
            set
            {
            }
        }

        public override string ProtocolName
        {
            get
            {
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

        public override string Sender
        {
            get
            {
                // Inside a PDU, the sender lives on the PDU's parent message. Otherwise the parent
                // itself must be an ICanMessage, or the cast throws.
                var pdu = Parent as IPdu;
                if (pdu != null)
                {
                    return ((ICanMessage)pdu.Parent).Sender;
                }
                else
                {
                    return ((ICanMessage)Parent).Sender;
                }             
            }
        }

        public string SendConditions { get; set; }

        public override string Message
        {
            get
            {
                // Returns the message name in both layouts: the PDU's parent when the signal sits
                // in a PDU, else the direct parent.
                if (Parent is IPdu)
                {
                    return (Parent.Parent).Name;
                }
                else
                {
                    return (Parent).Name;
                }
            }
        }

        public override uint CanId
        {
            get
            {
                // Exposes the same value as CanID under the name the base signal type declares.
                return CanID;
            }
        }

        public override string PduName
        {
            get
            {
                // Only an ImportedPdu parent counts here. Any other parent, including a direct
                // message, gives an empty string.
                var pdu = Parent as ImportedPdu;
                return null != pdu ? pdu.Name : string.Empty;
            }
        }

        #endregion
    }

}
