using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// This class represents the router configuration.
    /// </summary>
	public class RouterConfiguration : AcquisitionNode
	{
        /// <summary>
        /// Gets the routers.
        /// </summary>
        /// <value>
        /// The routers.
        /// </value>
        public ArrayList RouterArray
	    {
			get
			{
                ArrayList resultList = new ArrayList();

			    // The list is rebuilt on every access, so it should be cached in a local variable
			    // inside loops.
			    foreach (object obj in childList)
			    {
			        if (obj is Router)
                        resultList.Add(obj);
			    }

                return resultList;
			}
	    }

        /// <summary>
        /// Adds a new router.
        /// </summary>
        /// <returns></returns>
        public Router AddNewRouter()
        {
			return InsertNewRouter(childList.Count);
        }

        /// <summary>
        /// Remove a router.
        /// </summary>
        /// <param name="deleteRouter">The delete router.</param>
        public void DeleteRouter(Router deleteRouter)
        {
            // The index used here counts routers only, but it is passed to RemoveChildAt, which
            // works on all children. The two agree only while every child is a router.
            for (int index = 0; index < RouterArray.Count; index++)
            {
                Router router = (Router) RouterArray[index];

                if (deleteRouter == router)
                {

                    object[] parameter = new object[] { router };
                    // Recorded before removal so the script code can still resolve the router's
                    // position in the hierarchy.
                    RecordCommand("DeleteRouter", parameter);

                    // Flush all Events from the object to be deleted
                    router.ResetEvents();
                    deleteRouter.FireNodeChange(ConfigurationActions.Deleted);

                    RemoveChildAt(index);

                    Selected = true;

                    FireNodeChange(ConfigurationActions.Deleted);

                    if (deleteRouter.ConfigurationStatusType > StatusType.STATUS_OK)
                    {
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    }

                    return;
                }
            }
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="RouterConfiguration"/> class.
		/// </summary>
		public RouterConfiguration()
		{

		}

        /// <summary>
        /// Initializes a new instance of the <see cref="RouterConfiguration"/> class.
        /// </summary>
        /// <param name="idServer">The ID server.</param>
        public RouterConfiguration(IDServer idServer)
            : base(idServer)
		{

		}

        public override bool CanPaste(GroupType group)
        {
            if (this.Configuration.IsAcquisitionRunning() == true)
                return false;

            if (group == GroupType.Router)
                return true;

            return false;
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType objectType = sourceNode.GetGroup();

            if (objectType != GroupType.Router)
            {
                return;
            }

            // Create new router
            Router newRouter = InsertNewRouter(insertIndex);

            if (newRouter == null)
                return;

            // Copy router
            newRouter.EditPaste(sourceNode, -1);

            // Select the new router
            newRouter.Selected = true;
        }

        /// <summary>
        /// Delete all child objects from this node and release resources
        /// </summary>
        public override void EditClear()
        {
            // Walks backwards so that each deletion leaves the indexes still to be visited
            // unchanged.
            for (int index = childList.Count - 1; index >= 0; index--)
            {
                DeleteRouter(childList[index] as Router);
            }
        }

        /// <summary>
        /// Returns the acquisition node type.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_ROUTER_CONFIGURATION; }
        }


		/// <summary>
		/// Name property, is always overwritten
		/// The name of the property is never shown in tree or property grid, but in property window
		/// </summary>
		public override string Name
		{
			get
			{
                return Properties.Resources.CONFIGURATION_ROUTER;
			}
		}


		/// <summary>
		/// Never deletes the node router configuration, it's mandatory
		/// </summary>
		/// <returns>false</returns>
		public override bool CanDelete()
		{
			return false;
		}


		/// <summary>
		/// Determines whether this object is shown in the setup tree (AcquisitionTreeView)
		/// </summary>
		public override int ShownInSetupTree()
		{
            return ((int)ConfigurationTreeImageIndex.BASIC_CONFIGURATION_ROUTER_CONFIGURATION);
		}


        /// <summary>
        /// Inserts the new router.
        /// </summary>
        /// <param name="insertIndex">Index of the insert.</param>
        /// <returns></returns>
        public Router InsertNewRouter(int insertIndex)
        {
            // The template file name is added straight onto the template path, so that path must
            // end with a directory separator.
            string currentPath = ApplicationSettings.TemplatePath + "Router.xml";

            // If no router is available as template, we will not
            // insert a new one
            if (!File.Exists(currentPath))
                return null;

            // Load the template
            XmlModelReader xmlReader = new XmlModelReader(currentPath, AcquisitionConfiguration.ModelVersion);
            // The cast throws if the template's root object is not a router.
            Router newRouter = (Router)xmlReader.Read(AcquisitionConfiguration.Factory);

            bool currentRecordState = ScriptRecorder.RecorderActive;

            try
            {
                ScriptRecorder.RecorderActive = false;

                // Init the id's of this acquisition tree object
                newRouter.InitId(documentIdServer);

                // Unselect the configuration
                Selected = false;

                // Select the new router
                newRouter.Selected = true;

                // Set the parent of the new router
                newRouter.Parent = this;

                // Unselect the other router
                foreach (Router item in RouterArray)
                {
                    item.Selected = false;
                }

                // Add the router to the list
                InsertChildAt(insertIndex, newRouter);

                // Go all to the index of next router
                int index = 1;
                string name;

                do
                {
                    // Takes the first free suffix starting at 1, so the name is unique among
                    // routers, compared case-sensitively.
                    name = string.Format("{0}-{1}", Properties.Resources.ROUTER, index);
                    index++;
                } while (FindRouter(name) != null);

                // Set name
                newRouter.Name = name;

                // Set name of router triggers
                ChannelFormulaTriggerStart startTrigger = newRouter.TriggerStart;
                // Each trigger name gets the router name appended, for example a template name
                // "Start" for the router named with suffix 2 ends in "-2".
                startTrigger.Name = startTrigger.Name + "-" + newRouter.Name;

                // Channel Trigger Stop
                ChannelFormulaTriggerStop stopTrigger = newRouter.TriggerStop;
                stopTrigger.Name = stopTrigger.Name + "-" + newRouter.Name;

                // Channel Trigger Hold
                ChannelFormulaTriggerHold holdTrigger = newRouter.TriggerHold;
                holdTrigger.Name = holdTrigger.Name + "-" + newRouter.Name;

                newRouter.SetStatusMessages(null);
                newRouter.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = currentRecordState;
            }

            object[] aobjParam = new object[] { newRouter };
            // Only the single "AddNewRouter" line is recorded; the setup steps above ran with
            // recording turned off.
            RecordCommand("AddNewRouter", aobjParam);

            return newRouter;
        }



        /// <summary>
        /// Get the router with the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private Router FindRouter(string name)
        {
            foreach (Router router in RouterArray)
            {
                if (string.Compare(name, router.Name) == 0)
                {
                    return router;
                }
            }

            return null;
        }


        /// <summary>
        /// Gets a list, which contains all internal channels.
        /// </summary>
        public IList InternalChannelArray
		{
			get
			{
			    IList resultList = new List<Channel>();

			    foreach (Router router in RouterArray)
			    {
			        foreach (Channel channel in router.InternalChannelArray)
			        {
			            resultList.Add(channel);
			        }
			    }

                return resultList;
			}
		}

        /// <summary>
        /// Gets the selected routers.
        /// </summary>
        /// <returns></returns>
        public List<Router> GetSelectedRouters()
        {
            List<Router> result = new List<Router>();

            IParamObjectList routers = GetChildListWithType(typeof(Router), false);

            foreach (Router router in routers)
            {
                if (router.Selected == true)
                    result.Add(router);
            }

            return result;
        }

        /// <summary>
        /// Processes the undo redo.
        /// </summary>
        /// <param name="command"> </param>
        public override void NotifyUndoRedo(ICommand command)
        {
            // This notification is sent before the base undo/redo handling runs.
            FireNodeChange(ConfigurationActions.OnlineView);

            base.NotifyUndoRedo(command);

            // For paste actions only this node handles the notification; it is not forwarded to
            // the source object.
            if (command.GetActionType() == CommandActionType.Create)
                return;

            ControlNode obj = command.GetSourceObject() as ControlNode;

            if (obj == null)
                return;

            obj.NotifyUndoRedo(command);
        }

        /// <summary>
        /// Object also needed for import/export
        /// </summary>
        /// <value>The known properties.</value>
        public override Dictionary<string, string> KnownProperties
        {
            // Returns null rather than an empty dictionary, because this node has no properties of
            // its own to export.
            get { return null; }
        }

        /// <summary>
        /// Convert the hierarchie to vb script code.e.g. Acquisition.RouterConfiguration...
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;

            IParamObject parent = Parent;

            if (parent != null)
            {
                ScriptLanguage language = ScriptRecorder.Language;

                if (language == ScriptLanguage.VBScript)
                {
                    hier = (parent as IMacroRecording).HierarchieToScriptCode();

                    if (hier.Length > 0)
                        hier += ".RouterConfiguration";
                }
            }
            return hier;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;

            switch (command)
            {
                case "AddNewRouter":
                    // Only creation is recorded; the generated name and the template settings are
                    // not part of the script line.
                    code = "Set x = " + hier + ".CreateRouter()";
                    break;
                case "DeleteRouter":
                    code = "Call " + hier + ".DeleteRouter(" + (parameter[0] as Router).HierarchieToScriptCode() + ")";
                    break;
            }

            return code;
        }
	}
}
