using System.Collections.Generic;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Importer for FlexRay description files.
    /// </summary>
    public class FlexRayImporter : DescriptionFileImporter
    {
        /// <summary>
        /// The frame map ( key: FrameID, Value: A dictinoary with keys based on cycle counter and repetition, value=the ImporterFlexRayFrame)
        /// 
        /// </summary>
        Dictionary<uint, FlexRayFrameMap> frameMap;

               
        /// <summary>
        /// Imports the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public bool Import(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            // A new connector replaces the previous one on each import, and a frameMap built
            // earlier is reset, so FramesMap is rebuilt from the newly imported file.
            connector = new FlexRayConnector();
            frameMap = null;
            ProtocolTypes protocolTypes = ProtocolTypes.FlexRay;
           return ImportFile(fileName, protocolTypes);
        }

        /// <summary>
        /// Return the flexray protocol info .
        /// if the file is not found or the read faild null will be returned.
        /// </summary>
        /// <value>The protocol info read from file.</value>
        public ImporterFlexRayProtocol ProtocolInfo
        {
            get
            {
                if (connector == null)
                {
                    return null;
                }
                return connector.GetChildWithType(typeof(ImporterFlexRayProtocol)) as ImporterFlexRayProtocol;
            }
        }


        /// <summary>
        /// Return the container of all frames (flexray frames) go found in the file.
        /// if the file is not found or the read faild an empty list will be returned.
        /// </summary>
        /// <value>The frame list read from file.</value>
        public List<ImporterFlexRayFrame> MessageList
        {
            get
            {
                List<ImporterFlexRayFrame> messageList = new List<ImporterFlexRayFrame>();

                if (connector == null)
                {
                    // Before any import this returns an empty list, never null.
                    return messageList;
                }

                IParamObjectList frameList = connector.GetChildListWithType(typeof(ImporterFlexRayFrame), true);
                foreach (IParamObject param in frameList)
                {
                    // Any child that is not an ImporterFlexRayFrame is added as null by the as
                    // cast, and FramesMap would then throw on it.
                    messageList.Add(param as ImporterFlexRayFrame);
                }
                return messageList;
            }
        }

        /// <summary>
        /// Gets the frame map. 
        /// </summary>
        public Dictionary<uint, FlexRayFrameMap> FramesMap
        {
            get
            {
                // The map is built once per import.
                if (frameMap != null)
                {
                    return frameMap;
                }
                List<ImporterFlexRayFrame> messageList = MessageList;

                frameMap = new Dictionary<uint, FlexRayFrameMap>();

                foreach (ImporterFlexRayFrame frame in messageList)
                {
                    // Frames that share a FrameID, for instance with different cycle offsets or
                    // repetitions, are grouped in one FlexRayFrameMap, and how it keys them is
                    // left to that class.
                    if (!frameMap.ContainsKey(frame.FrameID))
                    {
                        FlexRayFrameMap _flexRayFrameMap = new FlexRayFrameMap();
                        _flexRayFrameMap.Add(frame);
                        frameMap.Add(frame.FrameID, _flexRayFrameMap);
                    }
                    else
                    {
                        FlexRayFrameMap _flexRayFrameMap;
                        if (frameMap.TryGetValue(frame.FrameID, out _flexRayFrameMap))
                        {
                            _flexRayFrameMap.Add(frame);
                        }
                    }
                }

                return frameMap;
            }

        }
    }
}
