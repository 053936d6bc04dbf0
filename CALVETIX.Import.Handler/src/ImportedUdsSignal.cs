/*
 * Holds a UDS diagnostic signal: its address, address extension, address type, read service, limit
 * and display values, and string-parameter settings. The public constructor sets default
 * addressing: address 0 and extension 0, LocalId type, and the predefined-local-identifier read
 * service. The copy constructor takes addressing and string settings from another signal and
 * clears every Mixed flag. Those Mixed flags are later set by ImportedMergedUdsSignal when signals
 * are compared. Sender finds the owning ECU through the parent protocol.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedUdsSignal : ImportedArraySignal, IUdsSignal
    {
        /// <summary>
        /// All nine Mixed flags start false, so a new signal reports no differences until a
        /// comparison sets them.
        /// </summary>
        public ImportedUdsSignal(bool s, string n, string k, string d) : base(s, n, k, d)
        {
            AddressType = AddressType.LocalId;
            Address = 0x0000;
            AddressExt = 0x00;
            AddressType = AddressType.LocalId;
            ReadService = ServiceJobType.ReadDataByPredefinedLocalIdentifier;
            AddressMixed = false;            AddressExtMixed = false;            AddressTypeMixed = false;            ReadServiceMixed = false;
            StringEncodingMixed = false;            StringLengthInfoMixed = false;            StringTerminationMixed = false;            StringMinLengthMixed = false;            StringMaxLengthMixed = false;
        }

        // Mixed properties.
        public bool AddressMixed { get; set; }
        public bool AddressExtMixed { get; set; }
        public bool AddressTypeMixed { get; set; }
        public bool ReadServiceMixed { get; set; }
        public bool StringEncodingMixed { get; set; }
        public bool StringLengthInfoMixed { get; set; }
        public bool StringTerminationMixed { get; set; }
        public bool StringMinLengthMixed { get; set; }
        public bool StringMaxLengthMixed { get; set; }

        /// <summary>
        /// The Mixed flags are reset to false here rather than copied, so a copy starts with no
        /// recorded differences whatever the source had.
        /// </summary>
        protected internal ImportedUdsSignal(ImportedUdsSignal sig) : base(sig)
        {
            StringEncoding = sig.StringEncoding;
            StringLengthInfo = sig.StringLengthInfo;
            StringTermination = sig.StringTermination;
            StringMinLength = sig.StringMinLength;
            StringMaxLength = sig.StringMaxLength;
            // This LocalId value is overwritten a few lines below by sig's address type.
            AddressType = AddressType.LocalId;
            uint addr;
            addr = sig.Address;
            Address = addr;
            int addrExt;
            addrExt = sig.AddressExt;
            AddressExt = addrExt;
            AddressType addrTyp;
            addrTyp = sig.AddressType;
            AddressType = addrTyp;
            ServiceJobType readServ;
            readServ = sig.ReadService;
            ReadService = readServ;
            AddressMixed = false;            AddressExtMixed = false;            AddressTypeMixed = false;            ReadServiceMixed = false;
            StringEncodingMixed = false;            StringLengthInfoMixed = false;            StringTerminationMixed = false;            StringMinLengthMixed = false;            StringMaxLengthMixed = false;
        }

        // IUdsSignal
        public override uint Address { get; set; }
        public int AddressExt { get; set; }
        public AddressType AddressType { get; set; }
        public ServiceJobType ReadService { get; set; }
        public double BinaryMax { get; set; }
        public double BinaryMin { get; set; }
        public double DisplayMax { get; set; }
        public bool LimitActive { get; set; }
        public bool LimitIncludeInMinMax { get; set; }
        public double LimitMax { get; set; }
        public double LimitMin { get; set; }
        public byte[] NoValueValue { get; set; }
        public int NoValueSetting { get; set; }
        /// <summary>
        /// Resolves the sender only through a parent that is an ImportedProtocolUds whose own
        /// parent is an IEcu, and returns that ECU's key. Any other parent, or a missing one, gives
        /// an empty string rather than null.
        /// </summary>
        public override string Sender
        {
            get
            {
                IEcu parentEcu = (Parent as ImportedProtocolUds)?.Parent as IEcu;
                if (parentEcu == null)
                {
                    return string.Empty;
                }
                return parentEcu.EcuKey;
            }
        }

        // IDiagnosticStringParameter
        public StringEncodingType StringEncoding { get; set; }
        public StringLengthInfoType StringLengthInfo { get; set; }
        public StringTerminationType StringTermination { get; set; }
        public uint StringMinLength { get; set; }
        public uint StringMaxLength { get; set; }
    }
}
