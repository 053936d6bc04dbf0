/*
 * Declares the common node of the test API's tree. Each node has a settable name, comment, active
 * flag and sample rate, a read-only reference, validity and type name, a parent link and a child
 * list. Lookups search children by type name, optionally including descendants. AddSubSystem,
 * DeleteSubSystem and ChangeType reshape the tree. Parameters, functions, commands, import and
 * export formats are all addressed by string name, so a misspelt name is not caught at compile
 * time.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalTestApi
{
	using System.Collections.Generic;
    using CALVETIX.IPEmotion.Acquisition.MalApi;

    public interface IMalTestNode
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

        string Reference
        {
            get;
        }

        double SampleRate
        {
            get;
            set;
        }

        bool Valid
        {
            get;
        }

        string TypeName
        {
            get;
        }

        /// <summary>
        /// Values travel as object, so the caller must box and unbox whatever runtime type the
        /// named parameter uses.
        /// </summary>
        object GetParameterValue(string parameterName);
        void SetParameterValue(string parameterName, object valueToSet);

        List<IMalTestNode> ChildTestMalNodeList
        {
            get;
        }

        /// <summary>
        /// Retrieves all children MAL nodes where MAL Node type is of the given type name.
        /// </summary>
        /// <param name="typeName">
        /// Kind of MAL node type
        /// </param>
        /// <param name="withDescandant">
        /// Include descendants of node type into result
        /// </param>
        /// <returns>
        /// Children nodes matching the type name
        /// </returns>
        List<IMalTestNode> GetChildTestNodeListOfType(string typeName, bool withDescandant);

        /// <summary>
        /// Single-result counterpart of GetChildTestNodeListOfType, taking the same typeName and
        /// withDescandant arguments.
        /// </summary>
        IMalTestNode GetFirstChildTestNodeOfType(string typeName, bool withDescandant);

        IMalTestNode ParentTestMalNode
        {
            get;
        }

        IMalTestNode GetAncestorTestNodeOfType(string typeName);

        /// <summary>
        /// linkedChannel defaults to null, so a subsystem can be added without naming a channel.
        /// </summary>
        IMalTestNode AddSubSystem(string subSystemType, IMalTestChannel linkedChannel = null);

        void DeleteSubSystem(IMalTestNode subSystemNode);

        string DoExecuteFunction(string functionName, bool configuration);

        /// <summary>
        /// data is passed by ref alongside a separate dataSize, so the call may replace the array
        /// the caller holds, not just its contents.
        /// </summary>
        void DoExecuteCommand(string commandName,
                                     ushort dataSize,
                                     ref byte[] data);

        void DoImport(string importFormatName, string fileName);

        /// <summary>
        /// initialFileName is passed by ref, so its value after the call may differ from what the
        /// caller passed in.
        /// </summary>
        void DoExport(string exportFormatName,
                             string fileName,
                             ref string initialFileName);

        IMalTestNode ChangeType(string newTypeName);

        IMalNodeExtension Extension
        {
            get;
        }

        int StatusMessageCount
        {
            get;
        }

        /// <summary>
        /// Count-and-index pattern: read StatusMessageCount, then fetch each id and text by index
        /// through the out parameters.
        /// </summary>
        void GetStatusMessageData(int index,
                                  out ushort statusId,
                                  out string statusMessage);
    }
}
