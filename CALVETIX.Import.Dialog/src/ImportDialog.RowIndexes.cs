namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog
    {
        // The dialog's files name the property grid's category rows in several ways; all of them index the
        // rows that InitializePropertyVGrid adds in the order of SignalPropertyGroup.
        private const int PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS = (int)SignalPropertyGroup.PROTOCOL;
        private const int INDEX_CATEGORY_ECU = (int)SignalPropertyGroup.ECU;
        private const int INDEX_CATEGORY_PROTOCOL = (int)SignalPropertyGroup.PROTOCOL;
        private const int INDEX_CATEGORY_MESSAGE = (int)SignalPropertyGroup.DAQ_LISTS_OR_MESSAGE;
        private const int INDEX_CATEGORY_PDU = (int)SignalPropertyGroup.PDU;
        private const int INDEX_CATEGORY_SIGNAL = (int)SignalPropertyGroup.SIGNAL;
        private const int INDEX_CATEGORY_SIGNAL_SCALING = (int)SignalPropertyGroup.COMPUTAB;

        private enum ContainerRowGroupIndex
        {
            Frame = SignalPropertyGroup.DAQ_LISTS_OR_MESSAGE,
            Pdu = SignalPropertyGroup.PDU,
            SignalProps = SignalPropertyGroup.SIGNAL,
            CompuTab = SignalPropertyGroup.COMPUTAB,
        }

        private enum SignalImportDefinitionIndex
        {
            XCPSIGNALIMPORT_PROPS_XCP_SIGNAL_EVENT = SignalPropertyGroup.DAQ_LISTS_OR_MESSAGE,
            XCPSIGNALIMPORT_PROPS_CCP_SIGNAL = SignalPropertyGroup.PDU,
            XCPSIGNALIMPORT_PROPS_XCP_SIGNAL = SignalPropertyGroup.SIGNAL,
            XCPSIGNALIMPORT_PROPS_XCP_VTAB_NUMERIC_TO_TEXT = SignalPropertyGroup.VTAB,
            XCPSIGNALIMPORT_PROPS_XCP_VTAB_NUMERIC_TO_TEXT_RANGE = SignalPropertyGroup.VTAB,
            XCPSIGNALIMPORT_PROPS_XCP_VTAB_TEXT_TO_NUMERIC_RANGE = SignalPropertyGroup.VTAB,
            XCPSIGNALIMPORT_PROPS_BLOCK_TEXT_MESSAGE_RANGE = SignalPropertyGroup.VTAB,
            XCPSIGNALIMPORT_PROPS_XCP_COMPUTABS = SignalPropertyGroup.COMPUTAB,
            XCPSIGNALIMPORT_PROPS_BLOCK_RANGE = SignalPropertyGroup.COMPUTAB,
            XCPSIGNALIMPORT_PROPS_XCP_SIGNAL_FLOAT_FORMAT = SignalPropertyGroup.MULTICYCLE,
        }
    }

    /// <summary>
    /// The types of an XCP DAQ list as its ListType byte holds them (bit 0: DAQ, bit 1: STIM).
    /// </summary>
    internal static class XcpDaqListType
    {
        public const byte DAQ = 1;
        public const byte STIM = 2;
        public const byte DAQ_STIM = 3;
    }
}
