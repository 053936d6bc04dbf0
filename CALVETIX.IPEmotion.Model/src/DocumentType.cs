namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Document types.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Invalid 
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// Document is a Setup file.
        /// </summary>
        MalSetup,

        /// <summary>
        /// Document is a Description file.
        /// </summary>
        MalDescription,

        /// <summary>
        /// Document is a Option file.
        /// </summary>
        MalOptionSettings,

        /// <summary>
        /// Document is a Template file.
        /// </summary>
        MalTemplate,

        /// <summary>
        /// Document is a Option file.
        /// </summary>
        MalTemplateSettings,

        /// <summary>
        /// Document is a UITab file.
        /// </summary>
        MalUiTab,

        /// <summary>
        /// Document is a acquisition configuration file.
        /// </summary>
        AcquisitionConfiguration,

        /// <summary>
        /// Document is a online view configuration file.
        /// </summary>
        OnlineViewConfiguration,

        /// <summary>
        /// Document is a acquisition template file.
        /// </summary>
        AcquisitionTemplate,

        /// <summary>
        /// Document is a script configuration file.
        /// </summary>
        ScriptingConfiguration,

        /// <summary>
        /// Document is a project configuration file.
        /// </summary>
        ProjectConfiguration,

        /// <summary>
        /// Document is a mal node.
        /// </summary>
        MalNode,

        /// <summary>
        /// Document is a analysis view configuration file.
        /// </summary>
        AnalysisViewConfiguration,

        /// <summary>
        /// Document is a xml representation.
        /// </summary>
        XmlRepresentation,

        /// <summary>
        /// Document is a windaq header.
        /// </summary>
        AcquisitionDataHeader,

        /// <summary>
        /// Document is a measurepoint plan.
        /// </summary>
        MeasurePointPlan,

        /// <summary>
        /// Document is a ClipboardData.
        /// </summary>
        ClipboardData,

        /// <summary>
        /// Document is a ObjectPool.
        /// </summary>
        ObjectPool,

        /// <summary>
        /// Document is a UserTemplate.
        /// </summary>
        UserTemplate,

        /// <summary>
        /// Document is a online view template.
        /// </summary>
        OnlineViewTemplate,

        /// <summary>
        /// Document is a analysis operation configuration.
        /// </summary>
        AnalysisOperationConfiguration,

        /// <summary>
        /// Document is a Ui plugin description file.
        /// </summary>
        UiPluginDescription,

        /// <summary>
        /// Document is a Ui plugin template file.
        /// </summary>
        UiPluginTemplate,

        /// <summary>
        /// Document is a ui tab file.
        /// </summary>
        UiPluginUiTab,

        /// <summary>
        /// Document is a communication configuration file.
        /// </summary>
        CommunicationConfiguration,

        /// <summary>
        /// Document is a communication template file.
        /// </summary>
        CommunicationTemplate
    }
}
