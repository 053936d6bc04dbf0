/*
 * Enumerations for ODX service data: addressing, diagnostic class, parameter semantic, parameter
 * type and transmission mode. Every member has an explicit value starting at 1, so a field left at
 * its default of 0 holds no named member and can be told apart from a value that was set.
 */
namespace CALVETIX.Import.Interfaces
{
    public enum OdxAddressing
    {
        /// <summary>
        /// FunctionalOrPhysical is 3, the bitwise OR of Functional and Physical, although the enum
        /// carries no Flags attribute.
        /// </summary>
        Functional = 1,
        Physical = 2,
        FunctionalOrPhysical = 3,
    }

    public enum OdxDiagnosticClass
    {
        StartComm = 1,
        StopComm = 2,
        VariantIdentification = 3,
        ReadDynDefinedMessage = 4,
        DynDefMEssage = 5,
        ClearDynDefMessage = 6,
    }

    public enum OdxParamSemantic
    {
        ID = 1,
        SERVICE_ID = 2,
        SUBFUNCTION = 3,
        CONTROL = 4,
        DATA = 5,
        LOCAL_ID = 6,
        COMMON_ID = 7,
        CONTROLPARAMETER_ID = 8,
        DATA_ID = 9,
        DATAPACKAGE_ID = 10,
        PARAMETER_ID = 11,
        DYN_ID = 12,
        SERVICEIDRQ = 13,
    }

    public enum OdxParameterType
    {
        CODED_CONST = 1,
        DYNAMIC = 2,
        LENGTH_KEY = 3,
        MATCHING_REQUEST_PARAM = 4,
        NRC_CONST = 5,
        PHYS_CONST = 6,
        RESERVED = 7,
        SYSTEM = 8,
        TABLE_ENTRY = 9,
        TABLE_KEY = 10,
        TABLE_STRUCT = 11,
        VALUE = 12,
    }

    public enum OdxTransmissionMode
    {
        SendOnly = 1,
        ReceiveOnly = 2,
        SendAndReceive = 3,
        SendOrReceive = 4,
    }
}
