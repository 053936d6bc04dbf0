/*
 * Represents one entry of an ODT as a MAL node holding five parameters: entry number, address,
 * address extension, offset and size. Each is kept in the node's parameter store under its own key
 * with a fixed default. Each setter writes and raises a ConfiguredRtInit change only when the new
 * value differs from what the getter currently reports. Pasting copies all five values from a
 * source entry, CanDelete always reports false, and the node supplies no property list or script
 * code.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class OdtEntry : MalNode, CALVETIX.Acquisition.Model.IOdtEntry, IMalOdtEntry
    {
        /// <summary>
        /// Keys under which the five values are stored; after a key is renamed, values already
        /// stored under the old key no longer read back.
        /// </summary>
        public const string PARAMETER_ENTRY_NUMBER = "entryNumber";
        public const string PARAMETER_ADDRESS = "address";
        public const string PARAMETER_ADDRESS_EXT = "addressExt";
        public const string PARAMETER_OFFSET = "offset";
        public const string PARAMETER_SIZE = "size";

        /// <summary>
        /// Defaults returned while a value is unset: entry number, address, address extension and
        /// size read 1, and offset reads 0.
        /// </summary>
        private const byte defaultEntryNumber = 1;
        private const uint defaultAddress = 1;
        private const byte defaultAddressExt = 1;
        private const byte defaultOffset = 0;
        private const byte defaultSize = 1;

        public OdtEntry()
        { }

        public OdtEntry(IDServer idServer)
            : base(idServer)
        { }

        override public GroupType GetGroup()
        {
            return GroupType.MalNode;
        }

        override public AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL;
            }
        }

        override public int ShownInSetupTree()
        {
            return 4;
        }

        override public void EditPaste(IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first, then the five values are copied in order, each firing its
            // own change if it differs. If one assignment throws, the later ones are skipped and
            // the error is only traced.
            base.EditPaste(sourceNode, insertIndex);

            // check param 
            OdtEntry originNode = sourceNode as OdtEntry;
            if (originNode == null)
                return;

            try
            {
                this.EntryNumber = originNode.EntryNumber;
                this.Address = originNode.Address;
                this.AddressExt = originNode.AddressExt;
                this.Offset = originNode.Offset;
                this.Size = originNode.Size;
            }

            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-OdtEntry {0}: {1}", this.Name, ex.ToString());
            }
        }

        override public bool CanDelete()
        {
            return false;
        }


        public byte EntryNumber
        {
            get
            {
                return (byte)GetValue(PARAMETER_ENTRY_NUMBER, defaultEntryNumber);
            }
            set
            {
                // Example: with no stored entry number the getter reports 1, so assigning 1 stores
                // nothing. Assigning 3 stores 3 and fires ConfiguredRtInit.
                if (value != this.EntryNumber)
                {
                    SetOrAddValue(PARAMETER_ENTRY_NUMBER, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }
        public uint Address
        {
            get
            {
                // The address is a 32-bit unsigned value, unlike the other four values, which are
                // single bytes.
                return (uint)GetValue(PARAMETER_ADDRESS, defaultAddress);
            }
            set
            {
                if (value != this.Address)
                {
                    SetOrAddValue(PARAMETER_ADDRESS, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }
        public byte AddressExt
        {
            get
            {
                return (byte)GetValue(PARAMETER_ADDRESS_EXT, defaultAddressExt);
            }
            set
            {
                if (value != this.AddressExt)
                {
                    SetOrAddValue(PARAMETER_ADDRESS_EXT, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }
        public byte Offset
        {
            get
            {
                return (byte)GetValue(PARAMETER_OFFSET, defaultOffset);
            }
            set
            {
                if (value != this.Offset)
                {
                    SetOrAddValue(PARAMETER_OFFSET, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }
        public byte Size
        {
            get
            {
                return (byte)GetValue(PARAMETER_SIZE, defaultSize);
            }
            set
            {
                if (value != this.Size)
                {
                    SetOrAddValue(PARAMETER_SIZE, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                return null;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // Entries return no VBScript path, and CommandToVBScriptCode below returns empty text
            // for every command.
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

    }
}
