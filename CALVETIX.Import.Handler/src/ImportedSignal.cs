using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// A non-array signal that takes part in the import dialog. Its array members return fixed
    /// empty values.
    /// </summary>
    public abstract class ImportedSignal : ImportedSignalBase, IImportDialogSignal, IImportedSignal, IImportedProtocol
    {
        /// <summary>
        /// The constructor to hand over the signal name
        /// </summary>
        /// <param name="s">Status (Active or Inactive)</param>
        /// <param name="n">The signal name</param>
        /// <param name="k">The long name of the signal</param>
        /// <param name="d">The display identifier for the signal</param>
        protected ImportedSignal( bool s, String n, String k, String d ) : base( n, k )
        {
            // Active stores the dialog status; Selected reads and writes the same field.
            Active = s;
            DisplayIdentifier = d;
        }

        /// <summary>
        /// Copy constructor to copy the content of the given ImportedSignal
        /// </summary>
        /// <param name="sig">The ImportedSignal to copy</param>
        protected internal ImportedSignal( ImportedSignal sig )
            : base( sig )
        {
        }

        #region ICrossTableSignal Members

        /// <summary>
        /// Selected is another name for Active, so a change through either one shows through both.
        /// </summary>
        public bool Selected
        {
            get
            {
                return Active;
            }
            set
            {
                Active = value;
            }
        }

        #endregion

        #region IProtocolExtension Members

        public virtual String ProtocolName

        {
            get
            {
                // A signal without a parent has no protocol, so an empty name is returned instead
                // of throwing.
                if ( Parent == null )
                {
                    return String.Empty;
                }
                // The parent must implement IImportedProtocol, or this cast throws
                // InvalidCastException.
                return ( (IImportedProtocol) Parent ).ProtocolName;
            }
        }

        public String PhysicalRange
        {
            get
            {
                // Built from PhysMin, PhysMax and Unit on each read. The setter ignores its value,
                // so the range can only be changed through those properties.
                return new RangeWithUnit( PhysMin, PhysMax, Unit ).ToString();
            }
            set
            {
            }
        }

        public virtual ProtocolTypes ProtocolType
        {
            get
            {
                if ( Parent == null )
                {
                    // Without a parent the type is reported as unknown, which matches ProtocolName
                    // returning an empty name.
                    return ProtocolTypes.None;
                }
                return ( (IImportedProtocol) Parent ).ProtocolType;
            }
        }

        /// <summary>
        /// Unlike ProtocolName and ProtocolType, this returns null when there is no parent.
        /// </summary>
        public virtual IImportedProtocol Protocol { get { return (IImportedProtocol) Parent; } }

        public String ProtocolTypeString
        {
            get
            {
                return ( new EProtocolToString( ProtocolType, EProtocolToStringType.Short ) ).ToString();
            }
        }

        /// <summary>
        /// Gets/Sets a value whether the array should split up into single signals
        /// </summary>
        public Boolean? SplitArray
        {
            // A scalar signal cannot be split, so this always reads null and ignores writes.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Always null for scalar signals; callers must check before using it.
        /// </summary>
        public IDictionary<Int32, String> CsvArrayIndexList { get; } = null;
        #endregion

        #region ImportDialogSignal Members
        /// <summary>
        /// The name of the signal in the file and maybe other contexts
        /// </summary>
        public virtual String SignalName { get; set; }
        /// <summary>
        /// Gets or sets the name of the frame 
        /// </summary>
        public virtual String FrameName { get; set; }
        /// <summary>
        /// Gets or sets the name of the ecu
        /// </summary>
        public virtual String EcuName { get; set; }
        /// <summary>
        /// Gets or sets the id of this slot
        /// </summary>
        public virtual String SlotId { get; set; }
        /// <summary>
        /// A simple index for the serialization
        /// </summary>
        public Int32 DaqListInsertionIndex { get; set; }

        #endregion
    }

    /// <summary>
    /// Base class for all signals imported by the import handler
    /// </summary>
    public abstract class ImportedArraySignal : ImportedArraySignalBase, IImportDialogSignal, IImportedSignal, IImportedProtocol
    {
        private bool splitArray;
        /// <summary>
        /// Created with the signal. The property has no setter, so the reference never changes, but
        /// entries can still be added.
        /// </summary>
        public IDictionary<Int32, String> CsvArrayIndexList { get; } = new Dictionary<Int32, String>();
        /// <summary>
        /// The constructor to hand over the signal name
        /// </summary>
        /// <param name="s">Status (Active or Inactive)</param>
        /// <param name="n">The signal name</param>
        /// <param name="k">The long name of the signal</param>
        /// <param name="d">The display identifier for the signal</param>
        protected ImportedArraySignal(bool s, String n, String k, String d) : base(n, k)
        {
            Active = s;
            DisplayIdentifier = d;
        }


        /// <summary>
        /// Copy Constructor to init the content of an existing signal
        /// </summary>
        /// <param name="sig">The base signal</param>

        protected internal ImportedArraySignal( ImportedArraySignal sig ) : base( sig )
        {
        }

        #region ICrossTableSignal Members

        public bool Selected
        {
            get
            {
                return Active;
            }
            set
            {
                Active = value;
            }
        }

        #endregion

        #region IProtocolExtension Members
        /// <summary>
        /// Unlike ImportedSignal, there is no parent check, so a signal without a parent throws
        /// NullReferenceException here.
        /// </summary>
        public String ProtocolName
        {
            get
            {
                return Protocol.ProtocolName;
            }
        }

        public String PhysicalRange
        {
            get
            {
                return new RangeWithUnit( PhysMin, PhysMax, Unit ).ToString();
            }
            set
            {
            }
        }

        public ProtocolTypes ProtocolType
        {
            get
            {
                // Throws NullReferenceException when there is no parent, because there is no
                // fallback to the unknown type.
                return Protocol.ProtocolType;
            }
        }

        public virtual IImportedProtocol Protocol { get { return (IImportedProtocol) Parent; } }

        public String ProtocolTypeString
        {
            get
            {
                return ( new EProtocolToString( ProtocolType, EProtocolToStringType.Short ) ).ToString();
            }
        }

        /// <summary>
        /// Gets/Sets a value whether the array should split up into single signals
        /// </summary>
        public Boolean? SplitArray
        {
            get
            {
                // Splitting applies only when ArrayIndex is 2 or more. Below that, including the
                // unset value -1, null is returned.
                if (ArrayIndex < 2)
                    return null;

                return this.splitArray;
            }
            set
            {                
                // Writes are dropped below an ArrayIndex of 2. A value set before ArrayIndex is
                // assigned is lost, so assign ArrayIndex first.
                if (ArrayIndex < 2)
                    return;

                // Writing null stores false, so after a valid write the getter never returns null
                // while ArrayIndex stays at 2 or more.
                this.splitArray = value ?? false;
            }
        }

        #endregion

        #region ImportDialogSignal Members
        /// <summary>
        /// The name of the signal in the file and maybe other contexts
        /// </summary>
        public virtual String SignalName { get; set; }
        /// <summary>
        /// Gets or sets the name of the frame 
        /// </summary>
        public virtual String FrameName { get; set; }
        /// <summary>
        /// Gets or sets the name of the ecu
        /// </summary>
        public virtual String EcuName { get; set; }
        /// <summary>
        /// Gets or sets the id of this slot
        /// </summary>
        public virtual String SlotId { get; set; }
        /// <summary>
        /// A simple index for the serialization
        /// </summary>
        public Int32 DaqListInsertionIndex { get; set; }

        #endregion
    }
}
