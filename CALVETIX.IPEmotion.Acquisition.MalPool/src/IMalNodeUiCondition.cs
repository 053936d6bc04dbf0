/*
 * A node's view for UI condition checks: its child nodes, parameter data looked up by name, and
 * its parent node, system and module.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public interface IMalNodeUiCondition
    {
        List<IMalNode> ChildMalNodeList { get; }

        object GetParameterData(string parameterName);

        IMalNodeIPEmotion ParentNode { get; }

        IMalNodeIPEmotion ParentSystem { get; }

        IMalNodeIPEmotion ParentModule { get; }
    }
}
