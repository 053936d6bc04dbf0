using System;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// ParamObject group types.
    /// </summary>
    public enum GroupType
    {
        /// <summary>
        /// Undefined group type.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// System group type.
        /// </summary>
        System,

        /// <summary>
        /// Device group type.
        /// </summary>
        MalNode,

        /// <summary>
        /// Channel group type.
        /// </summary>
        Channel, 

        /// <summary>
        /// ChannelLink container group type.
        /// </summary>
        ChannelLinkContainer,

        /// <summary>
        /// ChannelLink group type.
        /// </summary>
        ChannelLink,

        /// <summary>
        /// Formula group type.
        /// </summary>
        Formula,

		/// <summary>
		/// Scaling group type.
		/// </summary>
		Scaling,

        /// <summary>
        /// StorageGroup type.
        /// </summary>
        StorageGroup,

        /// <summary>
        /// limit group type.
        /// </summary>
        Limit,

        /// <summary>
        /// range group type.
        /// </summary>
        Range,

        /// <summary>
        /// FFT group type
        /// </summary>
        Fft,

        /// <summary>
        /// SPECTRUM group type
        /// </summary>
        Spectrum,

        /// <summary>
        /// CLASSIFICATION group type
        /// </summary>
        Classification,

        /// <summary>
        /// FUNCTIONGENERATOR group type
        /// </summary>
        FunctionGenerator,

        /// <summary>
        /// PIDCONTROLLER group type
        /// </summary>
        PidController,

        /// <summary>
        /// ROUTER group type
        /// </summary>
        Router,

        /// <summary>
        /// ROUTERELEMENT group type
        /// </summary>
        RouterElement,

        /// <summary>
        /// SEQUENCECONTROL group type
        /// </summary>
        SequenceControl,

        /// <summary>
        /// SEQUENCECONTROLSTEP group type
        /// </summary>
        SequenceControlStep,

        /// <summary>
        /// SEQUENCECONTROLBLOCK group type
        /// </summary>
        SequenceControlBlock,

        /// <summary>
        /// TRAFFICSIMULATION group type
        /// </summary>
        TrafficSimulation,

        /// <summary>
        /// PROFILGENERATOR group type
        /// </summary>
        ProfileGenerator,

        /// <summary>
        /// VIEW group type
        /// </summary>
        Screen,

        /// <summary>
        /// AREA group type
        /// </summary>
        Area,

        /// <summary>
        /// VISUALELEMENT group type
        /// </summary>
        VisualElement,

        /// <summary>
        /// VISUALELEMENTITEM group type
        /// </summary>
        VisualElementItem,

        /// <summary>
        /// VISUALELEMENTCHANNELITEM group type
        /// </summary>
        VisualElementChannelItem,

        /// <summary>
        /// VISUALELEMENTCOUPLECHANNELITEM
        /// </summary>
        VisualElementCoupleChannelItem,

        /// <summary>
        /// VISUALELEMENTSINGLECHANNELITEM group type
        /// </summary>
        VisualElementSingleChannelItem,

        /// <summary>
        /// VISUALELEMENTBLOCKCHANNELITEM group type
        /// </summary>
        VisualElementBlockChannelItem,


        /// <summary>
        /// ONLINEVISUALELEMENT group type
        /// </summary>
        OnlineVisualElement,

        /// <summary>
        /// ONLINEVISUALELEMENTCHANNELITEM group type
        /// </summary>
        OnlineVisualElementChannelItem,

        /// <summary>
        /// ONLINEVISUALELEMENTCOUPLECHANNELITEM group type
        /// </summary>
        OnlineVisualElementCoupleChannelItem,


        /// <summary>
        /// ANALYSISVISUALELEMENT group type
        /// </summary>
        AnalysisVisualElement,

        /// <summary>
        /// ANALYSISVISUALELEMENTCHANNELITEM group type
        /// </summary>
        AnalysisVisualElementChannelItem,

        /// <summary>
        /// ANALYSISVISUALELEMENTCOUPLECHANNELITEM group type
        /// </summary>
        AnalysisVisualElementCoupleChannelItem,

        /// <summary>
        /// ANALYSISOPERATION group type
        /// </summary>
        AnalysisOperation,

        /// <summary>
        /// ANALYSISOPERATIONSEQUENCE group type
        /// </summary>
        AnalysisOperationSequence,

        /// <summary>
        /// SCRIPT
        /// </summary>
        Script,

        /// <summary>
        /// SCRIPTGROUP
        /// </summary>
        ScriptGroup,
        
        /// <summary>
        /// PROJECTSETTINGS
        /// </summary>
        ProjectSettings,
        
        /// <summary>
        /// project parameter
        /// </summary>
        ProjectParameter,

        /// <summary>
        /// report page
        /// </summary>
        ReportPage,

        /// <summary>
        /// ftp protocol
        /// </summary>
        FtpProtocol,

        /// <summary>
        /// ftp server
        /// </summary>
        FtpServer,

        /// <summary>
        /// lan connection
        /// </summary>
        LanConnection,
        SENSORS,
        MEASUREMENTAREAS,
        SequenceControlStepReferenceValue,
    }
}
