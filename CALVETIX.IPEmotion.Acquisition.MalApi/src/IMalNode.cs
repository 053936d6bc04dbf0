namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface eines MAL-Knotens: the node of the configuration tree as a plug-in sees it.
    /// </summary>
    public interface IMalNode
    {
        string Name
        {
            get;
            set;
        }

        string Comment
        {
            get;
            set;
        }

        bool Active
        {
            get;
            set;
        }

        string TypeName
        {
            get;
        }

        double SampleRate
        {
            get;
            set;
        }

        /// <summary>
        /// The plug-in's own object for this node, or null if its description names none.
        /// </summary>
        IMalNodeExtension Extension
        {
            get;
        }

        IMalNodeExtension ParentExtension
        {
            get;
        }

        List<IMalNodeExtension> ChildExtensionList
        {
            get;
        }

        IMalNode ParentMalNode
        {
            get;
        }

        List<IMalNode> ChildMalNodeList
        {
            get;
        }

        string CustomDirectory
        {
            get;
        }

        /// <summary>
        /// Parameters of the node's description; an unknown name reads null and writes nothing.
        /// </summary>
        object GetParameter(string parameterName);

        void SetParameter(string parameterName, object newValue);

        /// <summary>
        /// Values the plug-in keeps on the node itself; the default is returned for a missing key.
        /// </summary>
        object ReadParameterValue(string parameterName, object defaultValue);

        void AddStatusWarning(ushort statusId, string statusInformation);

        void AddStatusError(ushort statusId, string statusInformation);

        void RemoveStatus(ushort statusId);
    }
}
