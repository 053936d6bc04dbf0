/*
 * Represents a J1939 protocol node in the acquisition configuration tree, holding MessageJ1939
 * children and passing on the source file details of its parent Ecu. Messages are added by setting
 * their parent, initializing them, appending them to the base child list and then firing a Created
 * change; on removal a message is prepared before it is detached. Whether a property can be edited
 * is looked up in a property set that is built once and shared by all instances. A VBScript path
 * to the node is built either through the parent's bus connector or from the parent itself.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Xml.Schema;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Types;
    
    #endregion

    public class ProtocolJ1939 : Protocol, IJ1939Protocol, IMalProtocolJ1939, ISynchronizableImporterObject
    {
        #region Konstruktor(en) / Destruktor

        public ProtocolJ1939()
            : base()
        {

        }

        public ProtocolJ1939(CALVETIX.Shared.Model.IDServer idServer)
            : base(idServer)
        {

        }

        #endregion

        #region Public Methods und Properties

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_J1939;
            }
        }

        public override int ShownInSetupTree()
        {
            return 15;
        }

        public override string DefaultName
        {
            get { return Properties.Resources.PROPERTY_J1939; }
        }

        /// <summary>
        /// When the parent is an Ecu and this protocol has at most one child, the whole protocol is
        /// removed from the Ecu instead, so the node and checkCanDelete arguments are ignored in
        /// that case.
        /// </summary>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            if (this.parent is Ecu && this.childList.Count <= 1)
            {
                ((Ecu)this.parent).DeleteChildNode(this, true);
            }
            else
            {
                base.DeleteChildNode(node, checkCanDelete);
            }
        }
        #endregion

        #region IProtocolJ1939 Member

        public void AddJ1939Message(IJ1939Message j1939MsgToAdd)
        {
            // Parent is set and InitAfterCreation runs before the message enters the child list,
            // and Created fires only once it is listed; the casts throw for IJ1939Message
            // implementations other than MessageJ1939.
            j1939MsgToAdd.Parent = this;
            ((MessageJ1939)j1939MsgToAdd).InitAfterCreation();

            // Add them to the base class's child list
            base.AddChild(j1939MsgToAdd);
            ((MessageJ1939)j1939MsgToAdd).FireNodeChange(ConfigurationActions.Created);
        }

        public System.Collections.IEnumerable J1939MessageList
        {
            // Only children of type MessageJ1939 are yielded, so other child node types stay out
            // of this list.
            get { return base.GetChildListWithType(typeof(MessageJ1939), false); }
        }

        public void RemoveJ1939Message(IJ1939Message j1939MsgToRemove)
        {
            ((MessageJ1939)j1939MsgToRemove).PrepareRemove();
            // PrepareRemove runs while the message is still a child, before it is detached here;
            // the cast above throws for other IJ1939Message types.
            base.RemoveChild(j1939MsgToRemove);
        }

        #endregion	

        /// <summary>
        /// Returns whether the given property can be edited.
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public bool IsPropertyEditable(string propName)
        {
            // BaudRate is always editable, although it is not among the four properties of this
            // node's property set.
            if (propName == "BaudRate")
            {
                return true;
            }
            else
            {
                IpeMotionNodePropertySet PropSet = this.GetPropertySet();
                // The first property whose name matches exactly (case-sensitive) decides the
                // result: it is editable only if it is neither hidden nor unsettable, and unknown
                // names fall through to false.
                foreach (IpeMotionNodePropertyGroup nodeGroup in PropSet.GroupList)
                {
                    foreach (IpeMotionNodeProperty propGroup in nodeGroup.NodeList)
                    {
                        if (propGroup.Name.Equals(propName))
                        {
                            return !(propGroup.Hidden || (propGroup.Setable == false));
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// The command list
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public override Dictionary<System.String, System.String> KnownProperties
        {
            get
            {
                // The base dictionary is copied on first access and cached in a static field
                // shared by every instance, so later changes to the base properties are not picked
                // up.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string returnValue = string.Empty;
            // An empty string comes back when there is no parent or the recorder language is not
            // VBScript.
            IParamObject obj = Parent;
            if (obj != null)
            {
                if (ScriptRecorder.Language == ScriptLanguage.VBScript)
                {
                    IEcu ecu = obj as IEcu;
                    IEcuList ecuList = ecu?.Parent as IEcuList;
                    // For an Ecu inside an Ecu list on a bus connector, the path goes through the
                    // connector, e.g. an Ecu at child index 2 gives the connector path followed by
                    // .GetInterface("IMalConnectorBus").Ecus.Item(2).ProtocolJ1939.
                    if (ecuList?.Parent is IBusConnector busConnector)
                    {
                        returnValue = ((IMacroRecording)busConnector).HierarchieToScriptCode();
                        if (returnValue.Length > 0)
                        {
                            var nr = ecuList.GetChildIndex(ecu);

                            returnValue += $".GetInterface(\"IMalConnectorBus\")";

                            returnValue += $".Ecus.Item({nr})";

                            returnValue += ".ProtocolJ1939";

                            return returnValue;
                        }
                    }
                    // This fallback is also reached when the connector yields an empty path; the
                    // parent's own path gets .ProtocolJ1939 appended, and the cast throws if the
                    // parent does not implement IMacroRecording.
                    returnValue = ((IMacroRecording)obj).HierarchieToScriptCode();
                    if (returnValue.Length > 0)
                    {
                        returnValue += ".ProtocolJ1939";
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// No script code is recorded for commands on this node.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        #region Properties and Methods

        public override string ProtocolTypeName
        {
            get
            {
                return "J1939";
            }
        }


        /// <summary>
        /// The name of the source A2L file
        /// </summary>
        public string CanDbFile
        {
            get
            {
                // CanDbFile returns the parent Ecu's A2LFile, or an empty string when the parent
                // is not an Ecu.
                var ecu = this.parent as Ecu;

                if (ecu == null)
                    return string.Empty;

                return ecu.A2LFile;
            }
        }

        /// <summary>
        /// The path to the source file
        /// </summary>
        public string SourcePath
        {
            get
            {                
                var ecu = this.parent as Ecu;

                if (ecu == null)
                    return string.Empty;

                return ecu.SourcePath;
            }
        }
        /// <summary>
        /// The DataTime of the source file
        /// </summary>
        public DateTime SourceDate
        {
            get
            {
                var ecu = this.parent as Ecu;

                // Without an Ecu parent the current time is returned, so the value changes on each
                // read.
                if (ecu == null)
                    return DateTime.Now;

                return ecu.SourceDate;
            }
        }
        #endregion


        #region Property sets
        /// <summary>
        /// The property set
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static IpeMotionNodePropertySet propertySetProtocolJ1939;

        /// <summary>
        /// Returns the property set for a ProtocolJ1939 object
        /// </summary>
        /// <returns></returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The set is built lazily on first call and then reused by all instances; its single
            // general group lists ProtocolTypeName, CanDbFile, SourcePath and SourceDate, and Init
            // runs only after the group is added.
            if (propertySetProtocolJ1939 == null)
            {
                propertySetProtocolJ1939 = new IpeMotionNodePropertySet("ProtocolJ1939");

                IpeMotionNodePropertyGroup groupEcu = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);
                groupEcu.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Properties.Resources.PROPERTY_PROTOCOL_TYPE,
                Properties.Resources.PROPERTY_PROTOCOL_TYPE));
                groupEcu.AddNode(new IpeMotionNodeProperty("CanDbFile", Properties.Resources.PROPERTY_FILENAME,
                    Properties.Resources.PROPERTY_DESCRIPTION_FILENAME));
                groupEcu.AddNode(new IpeMotionNodeProperty("SourcePath", Properties.Resources.PROPERTY_PATH,
                    Properties.Resources.PROPERTY_DESCRIPTION_SOURCE_PATH));
                groupEcu.AddNode(new IpeMotionNodeProperty("SourceDate", "SourceDate", Properties.Resources.PROPERTY_DATE,
                    Properties.Resources.PROPERTY_DESCRIPTION_DATE, true));
                propertySetProtocolJ1939.AddGroup(groupEcu);
                propertySetProtocolJ1939.Init();
            }
            return propertySetProtocolJ1939;
        }
        #endregion //Property sets

    }
}
