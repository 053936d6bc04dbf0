using System.Collections.Generic;

using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Represent a lin protocol of an ecu.
	/// </summary>
	/// <remarks>
	/// Inherits from Protocol.
	/// </remarks>
	public class ProtocolLin : Protocol, ILinProtocol, IMalProtocolLin, ISynchronizableImporterObject
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ProtocolLin class.
		/// </summary>
		public ProtocolLin() { }

        public ProtocolLin(IDServer idServer) : base(idServer) { }

		#endregion Constructors

		/// <summary>
		/// Gets the type of the object as an AcquisitionNodeType enum value.
		/// Used for creation of ChildNodes in the GUI.
		/// </summary>
		public override AcquisitionNodeType AcquisitionNodeType { get { return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_LIN; } }	

		/// <summary>
		/// Check if this node is shown in the setup or background tree.
		/// Used to filter the nodes of the setup tree
		/// </summary>
		/// <returns>
		/// Returns a bitmap value of the AppTreeVisibilityFlags enum.
		/// </returns>
		public override int ShownInSetupTree()
		{
			// Bit combination of AppTreeVisibilityFlags values that controls the trees this node
			// appears in.
			return 23;
		}
    
		/// <summary>
		/// Called after the copied node was inserted to the tree.
		/// Copy the message lengths and the version.
		/// </summary>
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			// The base paste runs first; the LIN-specific values are copied only when the source
			// is also a ProtocolLin.
			base.EditPaste(sourceNode, insertIndex);
			ProtocolLin sourceProtocolLin = sourceNode as ProtocolLin;
			if( sourceProtocolLin == null )
				return;				
			try 
			{
				// Each setter fires a ConfiguredRtInit node change, so a paste raises two change
				// notifications.
				MessageLengths = sourceProtocolLin.MessageLengths;
				Version  = sourceProtocolLin.Version;
			}
			catch (System.Exception e)
			{
				IpeTrace.Trace ( IpeTrace.Severity.Info , IpeTrace.Filter.UserMessage ,
					"CONFIGURATION" , "Paste-ProtocolLin {0}: {1}" , Name , e.ToString () );
			}

		}

		public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
		{
			// Deleting the last remaining child of a protocol under an Ecu removes this protocol
			// from the Ecu instead, so a protocol never remains with an empty child list.
			if((this.parent is Ecu) && (this.childList.Count <= 1))
			{
				((Ecu)this.parent).DeleteChildNode(this);
			}
			else
			{
				base.DeleteChildNode(node, checkCanDelete);
			}
		}

		#region Public Methods And Properties

		/// <summary>
		/// Gets or sets the 2-nibbles information about the length
		/// of all messages of the ECU. The length is given in bytes.
		/// </summary>
		public byte[] MessageLengths
		{
			// Returns null when no message lengths have been stored.
			get { return (byte[])GetValue(PARAMETER_MESSAGE_LENGTH, null); }
			set
			{
				SetOrAddValue(PARAMETER_MESSAGE_LENGTH, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}
		/// <summary>
		/// Gets or sets the version of the bus protocol.
		/// </summary>
		public double Version
		{
			// Defaults to 1.1 when no version has been stored.
			get { return (double)GetValue(PARAMETER_VERSION , 1.1 ); }
			set
			{
				SetOrAddValue(PARAMETER_VERSION, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        public void AddCanMsgList( ICanMessageList canMsgListToAdd)
        {
			// The list must be a MessageListCanDb; any other ICanMessageList implementation fails
			// the cast after it has already been added as a child.
			AddChild( canMsgListToAdd );
            ((MessageListCanDb)canMsgListToAdd).FireNodeChange(ConfigurationActions.Created);
        }

        public ICanMessageList CanMessageList
        {
            get
            {
                // Returns the first child of type MessageListCanDb, or null if none exists.
                MessageListCanDb messageListCanDb = (MessageListCanDb)GetChildWithType(typeof(MessageListCanDb));
                return messageListCanDb;
            }


        }

        public void RemoveCanMsgList( ICanMessageList canMsgListToRemove)
        {
            ((MessageListCanDb)canMsgListToRemove).PrepareRemove();
            RemoveChild(canMsgListToRemove);
        }

        public IMalMessageListCanDb MalMessageListCanDb
        {
            get
            {
                MessageListCanDb messageListCanDb = (MessageListCanDb)GetChildWithType(typeof(MessageListCanDb));
                return messageListCanDb;
            }

        }


		/// <summary>
		/// Indicates whether a specified node property can be edited
		/// </summary>
		/// <param name="propName">
		/// The name of the property to test
		/// </param>
		/// <returns>
		/// true if the property is editable, otherwise false.
		/// </returns>
		public bool IsPropertyEditable(string propName)
		{
			switch (propName)
			{ 
				// BaudRate is always editable, even though it is not part of this node's property
				// set.
				case "BaudRate":
					return true;
				default:
					break;
			}
			
			// Other properties are editable only if listed in the property set and both visible
			// and settable; unknown names return false.
			IpeMotionNodePropertySet propSet = GetPropertySet();
			foreach (IpeMotionNodePropertyGroup propGroup in propSet.GroupList)
			{
				foreach( IpeMotionNodeProperty prop in propGroup.NodeList)
				{
					if (prop.Name.Equals(propName))
					{
						return !prop.Hidden && prop.Setable;
					}
				}
			}
			
			return false;
		}


		#endregion


		#region Dynamic Script Support

		/// <summary>
		/// Gets a dictionary containing all known properties of this node.
		/// </summary>
		/// <returns>
		/// An ICloneable object containing all know properties of this node.
		/// </returns>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (!commandListInited)
				{
					// The dictionary is static, so it is built once for all ProtocolLin instances
					// from the first instance's base properties; later instances reuse it
					// unchanged.
					commands = new  Dictionary<string, string>(base.KnownProperties);
					commands.Add(PARAMETER_MESSAGE_LENGTH, "");
					commands.Add(PARAMETER_VERSION, "");
					commandListInited = true;
				}
				return commands;
			}
		}
		/// <summary>
		/// Gets the object id relative to the tree root. 
		/// This is the absolute pathname of this object to macro call.
		/// </summary>
		/// <remarks>
		/// In addition to the base part, get the object id of
		/// ProtocolLin object: .ProtocolLIN
		/// </remarks>
		/// <returns>
		/// Returns the Hierarchie to Script Code
		/// </returns>
		public override string HierarchieToScriptCode()
		{
			string path = string.Empty;
            IParamObject parentObject = Parent;
            if (parentObject != null)
            {
                // A path is produced only for Python recording; for any other script language this
                // method returns an empty string.
                if (CALVETIX.Shared.ScriptRecorder.Language == ScriptLanguage.Python)
                {
                    IEcu ecu = parentObject as IEcu;
                    IEcuList ecuList = (ecu != null) ? ecu.Parent as IEcuList : null;
                    IBusConnector busConnector = (ecuList != null) ? ecuList.Parent as IBusConnector : null;
                    if (busConnector != null)
                    {

                        // When the parent Ecu sits in an Ecu list under a bus connector, the path
                        // is built through the connector interface and the Ecu's index in that
                        // list, e.g. index 2 gives ".Ecus.Item(2).ProtocolLIN".
                        path = busConnector.HierarchieToScriptCode();
                        if (path.Length > 0)
                        {
                            int index = ecuList.GetChildIndex(ecu);
                            path += ".GetInterface(\"IMalConnectorBus\")"; // is important for line hardwareconfigproject.python
                            path += ".Ecus.Item(" + index + ")";
                            path += ".ProtocolLIN";
                            return path;
                        }
                    }

                    // Reached when the parent chain is not Ecu, list, bus connector, or when the
                    // connector yields an empty path; the suffix is added only to a non-empty
                    // parent path.
                    path = parentObject.HierarchieToScriptCode();
                    if (path.Length > 0)
                    {
                        path += ".ProtocolLIN";
                    }
                }
            }
			return path;
		}

		/// <summary>
		/// Translate a command with its parameters and its hierarchies to
		/// a macro-command.
		/// </summary>
		/// <param name="command">
		/// Name of the command
		/// </param>
		/// <param name="parameter">
		/// Array of parameters
		/// </param>
		/// <param name="hier">
		/// Absolute hierarchie information for the platform-object to script. 
		/// Typically an object id.
		/// </param>
		/// <returns>
		/// Always an empty string, ProtocolLin has no commands of its own.
		/// </returns>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			// Commands are recorded through the base hierarchy and known properties only.
			return string.Empty;
		}

		#endregion	

        /// <summary>
        /// Provide the protocols human readable type name. It is used by i.e. the
        /// ProtocolSrcCfgDialog to indicate the protocol and for resources.
        /// </summary>
        /// <value>Provide the name of the protocols type as string.</value>
        public override string ProtocolTypeName
        {
            get { return "LIN"; }
        }

		/// <summary>
		/// Gets the filename of *.a2l file.
		/// </summary>
		public string LinDbFile
		{
			get
			{
				// With no Ecu parent, the file name falls back to an empty string.
				Ecu ecu = parent as Ecu;
				if (ecu == null)
				{
					return string.Empty;
				}
				else
				{
					return ecu.A2LFile;
				}
			}
		}
			
		/// <summary>
		/// Gets the full path and filename of *.dbc file.
		/// </summary>
		public string SourcePath
		{
			get
			{
				// With no Ecu parent, the path falls back to an empty string.
				Ecu ecu = parent as Ecu;
				if (ecu == null)
				{
					return string.Empty;
				}
				else
				{
					return ecu.SourcePath;
				}
			}
		}
		
		/// <summary>
		/// Gets the file date of the source file from which SourcePath
		/// and SourceDate come from.
		/// </summary>
		public System.DateTime SourceDate
		{
			get
			{
				Ecu ecu = parent as Ecu;
				// With no Ecu parent, the current time is returned, so the value changes on every
				// read.
				if (ecu == null)
				{
					return System.DateTime.Now;
				}
				else
				{
					return ecu.SourceDate;
				}
			}
		}
        public override CALVETIX.IPEmotion.Model.IpeMotionNodePropertySet GetPropertySet()
        {
            // The property set is static and built lazily on first use, then shared by every
            // ProtocolLin instance.
            if (propertySetProtocolLin == null)
            {
                propertySetProtocolLin = new CALVETIX.IPEmotion.Model.IpeMotionNodePropertySet("ProtocolLin");
                IpeMotionNodePropertyGroup prog = new CALVETIX.IPEmotion.Model.IpeMotionNodePropertyGroup(
                    Properties.Resources.GROUP_GENERAL,
                    Properties.Resources.GROUP_GENERAL);

                prog.AddNode(new IpeMotionNodeProperty(
                    "ProtocolTypeName",
                    Properties.Resources.PROPERTY_PROTOCOL_TYPE,
                    Properties.Resources.PROPERTY_PROTOCOL_TYPE));
                prog.AddNode(new IpeMotionNodeProperty(
                    "LinDbFile",
                    Properties.Resources.PROPERTY_FILENAME,
                    Properties.Resources.PROPERTY_DESCRIPTION_FILENAME));
                prog.AddNode(new IpeMotionNodeProperty(
                    "SourcePath",
                    Properties.Resources.PROPERTY_PATH,
                    Properties.Resources.PROPERTY_DESCRIPTION_SOURCE_PATH));
                // Only SourceDate uses the constructor overload with an extra name argument and a
                // trailing true flag.
                prog.AddNode(new IpeMotionNodeProperty(
                    "SourceDate",
					"SourceDate",
                    Properties.Resources.PROPERTY_DATE,
                    Properties.Resources.PROPERTY_DESCRIPTION_DATE,
					true));
				prog.AddNode(new IpeMotionNodeProperty(
					"Version",
					Properties.Resources.PROPERTY_VERSION,
					Properties.Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
                propertySetProtocolLin.AddGroup(prog);
                // Init runs after all groups are added, so any new group must be added before this
                // call.
                propertySetProtocolLin.Init();
            }
            return propertySetProtocolLin;
        }


		#region Static Fields

		# region KnownProperties

		/// <summary>
		/// Simple set of commands.
		/// Determine this dictionary, by adding your commands for you class.
		/// This static variable is used by HasCommand function.
		/// </summary>
		static Dictionary<string, string> commands;
		static bool commandListInited = false;

		#endregion

		public const string PARAMETER_MESSAGE_LENGTH = "messageLengths";
		public const string PARAMETER_VERSION = "version";

        static IpeMotionNodePropertySet propertySetProtocolLin;
		#endregion	

		public string ScheduleTableName
		{
		    get { return (string)GetValue("scheduleTableName", string.Empty); }
		    set { SetOrAddValue("scheduleTableName", value); }
		}
	}
}
