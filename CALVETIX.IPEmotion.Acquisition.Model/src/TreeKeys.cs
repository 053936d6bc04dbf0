namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Setup tree icons of the classifications and connectors (see ShownInSetupTree): the
    /// classifications follow the classification configuration (14) in the order of their types.
    /// </summary>
    public enum BaseType
    {
        MAL_CONNECTOR = 4,
        CLASSIFICATION_RANDOM_SAMPLE = 15,
        CLASSIFICATION_TRANSITION_MATRIX = 16,
        CLASSIFICATION_LEVEL_CROSSING = 18,
        CLASSIFICATION_RAINFLOW = 19,
        CLASSIFICATION_TIME_IN_LEVEL = 20,
    }
}

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // Numbers the setup tree and the node dialogs take from the nodes, by the names the nodes use.
    // Tree icons follow their neighbours (protocols 13..23, configurations, controls); a negative
    // value hides the node, a selection answers with the priority of a selected node (2).

    public enum SetupTreeIconType { PROTOCOL_XCP_CAN = 18 }

    public enum IpeSetupTreeAddNodeMethod { cstSETUPTREE_ADDNODE_AS_CHILD = 3 }

    public enum TreeIconKey { TrafficSimulationConfiguration = 7, VariableConfiguration = 9, TransmissionClassGmLan = 30 }

    public enum ImageIndex { SequenceControl = 33, ScalingConfiguration = 34 }

    public enum ConfigurationTreeImageIndex { BASIC_CONFIGURATION_ROUTER_CONFIGURATION = 35, BASIC_CONFIGURATION_ROUTER = 36 }

    public enum TreeNodeImageIndex { Sequence = 37 }

    public enum MoperTreeViewOrder { MOPER_TREE_LIST_CHANNEL_LINK = 38 }

    public enum SimpleModeSetupTreeObjectType { MalService = 43 }

    public enum ShowInSetupTree { PID_CONTROLLER_CONFIGURATION = 44 }

    public enum NodeVisibilityInSetupTree { Hidden = -1, ParentRequiresChildSelection = 25 }

    public enum AcquisitionNodeTab { MLOG = 7 }

    public enum NodeTab { Advanced = 10 }

    public enum DisplayObjectType { MULTIFUNCTIONPARAMSHEET = 2 }

    public enum AcquisitionNodeGridType { SignalGrid = 2 }

    public enum ConfigurationSelectResult { CHANGED = 2 }

    public enum NodeChangedStatus { NODE_CHANGED_STATUS_NODE_CHANGED = 2 }

    public enum Response { Complete = 2 }

    public enum TrafficSimulationSelected { TrafficCategories = 2 }

    /// <summary>
    /// Return code of the acquisition kernel.
    /// </summary>
    public enum ERROR : uint { EC_OK = 0 }

    public static class MalCommonTypes
    {
        /// <summary>
        /// Only a list of type 1 is dynamic; DaqList is a static list.
        /// </summary>
        public enum DaqListType { DaqList = 0 }
    }

    /// <summary>
    /// MAL definition of the CAN FD plug-in, newer than the definition this program writes.
    /// </summary>
    public static class MalDefinition
    {
        public const int MalCanFD = 27;
    }

    /// <summary>
    /// Template files of the function generators in the template folder.
    /// </summary>
    public static class XmlTemplates
    {
        public const string FUNCTIONGENERATOR_SINE_XML = "FunctionGeneratorSine.xml";
        public const string FUNCTIONGENERATOR_SAWTOOTH_XML = "FunctionGeneratorSawtooth.xml";
        public const string FUNCTIONGENERATOR_RECTANGLE_XML = "FunctionGeneratorRectangle.xml";
        public const string FUNCTIONGENERATOR_RAMP_XML = "FunctionGeneratorRamp.xml";
        public const string FUNCTIONGENERATOR_FILE_XML = "FunctionGeneratorFile.xml";
    }
}
