using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Node as seen by the host application, extending the condition view with template, functions
    /// and parameter access.
    /// </summary>
    public interface IMalNodeIPEmotion : IMalNode, IMalNodeUiCondition
    {
        MalTemplate MalTemplate { get; }
        void DoExecuteFunction(MalFunction function, IList ipeNodeList);
        /// <summary>
        /// The sensor mode as interpreted by IPEmotion.
        /// </summary>
        SensorMode SensorMode { get; }

        /// <summary>
        /// The connector index starting with climbing up the parent chain from the current node.
        /// The nearest connector node will define the current, 0-based index.
        /// In case no connector node is available, as in standalone modules, a default of 1 is returned.
        /// </summary>
        int ConnectorIndex { get; }
        /// <summary>
        /// The default value is returned when the key has no stored value.
        /// </summary>
        object GetParameterValue(object key, object defaultValue);
        void SetParameterValue(object key, object newValue);
    }
}
