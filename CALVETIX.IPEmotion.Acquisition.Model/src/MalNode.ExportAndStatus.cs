using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.IO;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.MalTestApi;

using CALVETIX.IPEmotion.Acquisition.MalApiEx;

namespace CALVETIX.IPEmotion.Acquisition.Model
{   
   public partial class MalNode : AcquisitionNode
      , IMalNodeIPEmotion
      , IMalNodeUiCondition
      , IMalNodeEx
      , IMalNode
      , IMalTestNode
   {
       #region Methods implemented MalApiEx: IMalNodeEx

      #region Export (select, do)
      /// <summary>
      /// Start a selection dialog for export.
      /// </summary> 
      /// <param name="exportFormat">Name of selected export format.</param>
      /// <param name="fileName">Name of file.</param>
      /// <param name="malSelection">MalSelection to fill.</param>      
      public string SelectExport(MalExternalFormat exportFormat, string fileName, ref MalSelection malSelection)
      {
         if (malNodeExtension == null)
            return null; 
         
         if (string.IsNullOrEmpty(exportFormat.ExportSelection))
            return null;

         string errorInformation = string.Empty;
         try
         {
            //create new Mal Selection
            malSelection = new MalSelection();
            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "BeginSelectExport-{0}: {1} -> {2}", Name, exportFormat.TypeName, fileName);
            // The method name comes from the export format and is resolved by reflection at run
            // time, so a renamed or missing method on the extension only surfaces as a caught
            // exception and a trace entry.
            errorInformation = (string)malNodeExtension.GetType().InvokeMember(exportFormat.ExportSelection,
                  System.Reflection.BindingFlags.InvokeMethod, null, malNodeExtension, new Object[] { fileName, malSelection });
            if (string.IsNullOrEmpty(errorInformation))
            {
               IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "EndSelectExport");
            }
            else
            {
               IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "EndSelectExport: {0}", errorInformation);
            }
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: SelectExport {1}: {2}", Name, exportFormat.Name, ex.Message);
         }
         // Null when there is no extension or no selection method, empty on success, otherwise the
         // hook's error text; an exception leaves it empty and is only traced.
         return errorInformation;
      }
      

      /// <summary>
      /// Starts the export with dynamic call of the method ExportExecution 
      /// defined in the IPEmotion.MalXXApi.
      /// </summary>      
      /// <param name="exportFormat">Name of selected export format.</param>      
      /// <param name="fileName">Name of file.</param>
      /// <returns>Error text if export fails.</returns>
      public string DoExport(MalExternalFormat exportFormat, string fileName)
      {
         if (malNodeExtension == null)
            return null;

         if (operationPreExport != null)
         {
            bool error;
            string errorInformation;
            // Pre-export check hook; on error the message goes to the node's configuration status
            // and an empty string is returned, so callers see no error text although nothing was
            // exported.
            operationPreExport(out error, out errorInformation);
            if (error)
            {
               AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM", errorInformation, this));
               return string.Empty;
            }
         }

         // Captured before recording is switched off, so the user's own recorder setting is what
         // gets put back afterwards, not the temporarily forced false.
         bool recorderActive = ScriptRecorder.RecorderActive;

         try
         {
            //  In case of exporting calling commands should not be recorded
            ScriptRecorder.RecorderActive = false;

            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "BeginExport-{0}: {1}", Name, exportFormat.TypeName);
            string errorInformation = (string)malNodeExtension.GetType().InvokeMember(exportFormat.ExportExecution,
                  System.Reflection.BindingFlags.InvokeMethod, null, malNodeExtension, new Object[] { fileName });
            if (string.IsNullOrEmpty(errorInformation))
            {
               IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "EndExport");

               //  Restore recording state
               ScriptRecorder.RecorderActive = recorderActive;

               // Finally record the export
               object[] param = new object[] { exportFormat.TypeName, fileName };
               RecordCommand("DoExport", param);
            }
            else
            {
               IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "EndExport: {0}", errorInformation);
            }

            // Post-export hook runs whether the export hook reported an error or not, but is
            // skipped if the hook throws.
            if (operationPostExport != null)
            {
               operationPostExport();
            }

            return errorInformation;
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: DoExport {1} -> {2}: {3}", Name, exportFormat.Name, fileName, ex.Message);
            // Null here means the hook threw; an empty string means success and non-empty text is
            // the hook's error.
            return null;
         }
         finally
         {
            // Restores the recorder even when the hook throws or returns an error; on success it
            // was already restored so the export itself could be recorded.
            ScriptRecorder.RecorderActive = recorderActive;
         }
      }
      #endregion // Export (select. do)

      /// <summary>
      /// Validate command with dynamic call of the method Validation 
      /// defined in the IPEmotion.MalXXApi.
      /// </summary>      
      /// <param name="command">Command to validate.</param>      
      /// <param name="data">Data for validation.</param>      
      /// <returns>Returns empty string if the command can be accepted or a string containing a error description.</returns>      
      public string ValidateCommand(MalCommand command, byte[] data)
      {
         if (malNodeExtension == null)
            return null;

         // Validation mechanism is opt-in.
         if (string.IsNullOrEmpty(command.Validation))
            return null;

         string errorInformation = string.Empty;
         try
         {
            // Returns empty text when the hook throws, so a failing validation method lets the
            // command be accepted.
            errorInformation = (string)malNodeExtension.GetType().InvokeMember(command.Validation,
                  System.Reflection.BindingFlags.InvokeMethod, null, malNodeExtension, new Object[] { data });
            if (!string.IsNullOrEmpty(errorInformation))
            {
               IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG, "MAL", "ValidateCommand: {0}", errorInformation);
            }
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: ValidateCommand {1}: {2}", Name, command.Name, ex.Message);
         }
         return errorInformation;
      }
      /// <summary>
      /// Notified command with dynamic call of the method Notification 
      /// defined in the IPEmotion.MalXXApi.
      /// </summary>      
      /// <param name="command">Command that is notified.</param>            
      /// <param name="data">Command data.</param>            
      public void NotifyCommand(MalCommand command, byte[] data)
      {
         if (malNodeExtension == null)
            return;

         // Notification mechanism is opt-in.
         if (string.IsNullOrEmpty(command.Notification))
            return;

         try
         {
            // The hook's return value, if any, is discarded; notification cannot veto the command.
            malNodeExtension.GetType().InvokeMember(command.Notification,
                  System.Reflection.BindingFlags.InvokeMethod, null, malNodeExtension, new Object[] { data });
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: NotifyCommand {1}: {2}", Name, command.Name, ex.Message);
         }
      }

      #region Methods implemented MalApi: IMalNode
      /// <summary>
      /// Called for node of MalSystemLogger after drag and drop of hardware frames. 
      /// </summary>      
      public void MakeLoggerChannelsLocal() 
      {
         try
         {
            // Only nodes below a system logger are affected; elsewhere this does nothing.
            MalSystemLogger systemLogger = GetParentSystem() as MalSystemLogger;
            if (systemLogger != null)
            {
               // must be set to local handle
               IList children = LocalChannelArray;
               foreach (Channel child in children)
               {
                  // Dropping the global handle turns each channel of this node into a local
                  // channel of the logger.
                  child.DecGlobalHandles(false, null); // channel on a logger becomes local channel, this must be cleared
               }
            }
         }
         catch(Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: InitAfterCreationSystem: {1}", Name, ex.Message);
         }
      }

      /// <summary>
      /// Called after create of channel, math channel etc.
      /// If it is necessary to access the application configuration from the 
      /// MalXXAPi during the creation of a node then use this interface function
      /// to perform the configuration as a post processing step.
      /// </summary>
      /// <remarks>
      /// If the device requires a post processing step for the creation of a node then
      /// - create a derived class for the device API
      /// - override this member
      /// - call it after creation that means adding the node to the model
      /// - let the user edit all properties of the new created node
      /// - sent Configure command for square brackets
      /// </remarks>
      public virtual void InitAfterCreation()
      {
         if (malNodeExtension == null)
            return;

         try
         {
            malNodeExtension.InitAfterUserCreate();
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: InitAfterCreation: {1}", Name, ex.Message);
         }
      }
      /// <summary>
      /// Called after read of the model.
      /// If it is necessary to access the application configuration from the 
      /// MalXXAPi during the read a node then use this interface function
      /// to perform the configuration as a post processing step.<br/>
      /// <b>Ensure that no value call a change its value otherwise the it has been
      /// saved as modification, even without user modification.</b>  
      /// <br/>
      /// Please notice that the node is  completely read calling this method.
      /// </summary>
      /// <remarks>
      /// To be sure that the model is completely read the post processing step
      /// is performed event before the creation of the old existing channels.
      /// Before this step the parameter communication must be set up completely.
      /// <br/>
      /// 
      /// If the device requires a post processing step for the creation of a node then
      /// - create a derived class for the device API
      /// - override this member
      /// - sent Configure command for square brackets
      /// </remarks>      
      public override void InitAfterLoad()
      {
         // Base initialization runs first so the node is fully read before the extension's
         // post-load step sees it.
         base.InitAfterLoad();
         
         if (malNodeExtension == null)
            return;

         try
         {
            malNodeExtension.InitAfterLoad();
         }
         catch (System.Exception ex)
         {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "MAL", "{0}: InitAfterLoad: {1}", Name, ex.Message);
         }
      }

      /// <summary>
      /// Sets the value of the parameter defined by the given key.
      /// </summary>
      /// <remarks>
      /// Use this method if you want to support undo for the value change. 
      /// </remarks>      
      /// <param name="key">Key for the parameter to change.</param>
      ///<param name="newValue">The new value.</param>
      public void SetParameterValue(object key, object newValue)
      {
         // Read before the change so the call is recorded only when recording was active at entry.
         bool rec = ScriptRecorder.RecorderActive;
         // True only when the stored value actually changed or was added; an unchanged value
         // neither records, notifies nor creates an undo step.
         if (MalNodeExtensionData.SetOrAddValue(key, newValue, UndoManager))
         {
            if (rec)
            {
               RecordSetParameterValue(key, newValue);
            }
            // Listeners are told only after the undo entry and script record exist.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
         }
      }

      /// <summary>
      /// Gets the value of the parameter defined by the given key.
      /// </summary>
      /// <param name="key">Key for the parameter to Get.</param>
      /// <param name="defaultValue">Value that should be returned if the parameter does not exist.</param>
      /// <returns>The value for the parameter of the IDefaultValue if parameter is not defined.</returns>
      public object GetParameterValue(object key, object defaultValue)
      {  
         return MalNodeExtensionData.GetValue(key, defaultValue);
      }       
      
      /// <summary>
      /// Gets a direct reference the parameter by its identifying name.
      /// </summary>
      /// <param name="parameterName">Name of the parameter.</param>
      /// <returns>Parameter data of the parameter.</returns>
      public object GetParameterData(string parameterName)
      {
         return GetParameter(parameterName);
      }
       #endregion // Methods implemented MalApi: IMalNode

      #region Methods implemented MalNodeUiCondition
      /// <summary>
      /// Add status information to configuration status if status information
      /// should be visible in configuration tree node.
      /// </summary>
      /// <param name="statusInformation">Status information to add.</param>
      public void AddStatusInformation(string statusInformation)
      {
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(this.Name, statusInformation, this));
      }
      /// <summary>
      /// Add status exclamation (yellow triangle) to configuration status if 
      /// status exclamation should be visible in configuration tree node.
      /// </summary>
      /// <param name="statusInformation">Status exclamation  to add.</param>
      public void AddStatusExclamation(string statusInformation)
      {
         // Id -1 marks an exclamation that cannot be removed by RemoveStatus, whose id is
         // unsigned.
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING
               , this.Name, statusInformation, -1, this));
      }
      /// <summary>
      /// Add warning status with identifier to configuration status.<br/>
      /// Add status information to configuration status if status information
      /// and the warning triangle ist visible in configuration tree node.
      /// </summary>
      /// <param name="statusId">Identifier for status information to add.</param>
      /// <param name="statusInformation">Status information to add.</param>
      /// <remarks>Only If status was not added before or is not present in the 
      /// configuration, add status.</remarks>
      public void AddStatusWarning(ushort statusId, string statusInformation)
      {
         // A status id already present is kept as is; the new text for the same id is dropped
         // rather than replacing the old entry.
         if(configurationStatus.ContainsStatus(statusId))
            return;
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, this.Name
               , statusInformation, statusId, this));
      }

      /// <summary>
      /// Add error status with identifier to configuration status.<br/>
      /// Add status information to configuration status if status information
      /// and the error circle ist visible in configuration tree node.
      /// </summary>
      /// <param name="statusId">Identifier for status information to add.</param>
      /// <param name="statusInformation">Status information to add.</param>
      public void AddStatusError(ushort statusId, string statusInformation)
      {
         if(configurationStatus.ContainsStatus(statusId))
            return;
         
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, this.Name
               , statusInformation, statusId, this));
      }
      /// <summary>
      /// Remove configuration status by identifier.
      /// </summary>
      /// <param name="statusId">Status identifier.</param>
      public void RemoveStatus(ushort statusId)
      {
         RemoveConfigurationStatusInfo(statusId);
      }
      
      /// <summary>
      /// Add warning status with identifier to configuration status.
      /// For internal use only.
      /// </summary>
      /// <param name="statusId">Identifier for status information to add.</param>
      /// <param name="statusInformation">Status information to add.</param>
      public void AddStatusWarningInternal(int statusId, string statusInformation)
      {        
         // Unlike AddStatusWarning this does not check for an existing id, so repeated calls can
         // add duplicate entries.
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, this.Name
               , statusInformation, statusId, this));
      }

      /// <summary>
      /// Add error status with identifier to configuration status.
      /// For internal use only.
      /// </summary>
      /// <param name="statusId">Identifier for status information to add.</param>
      /// <param name="statusInformation">Status information to add.</param>
      public void AddStatusErrorInternal(int statusId, string statusInformation)
      {        
         AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, this.Name
               , statusInformation, statusId, this));
      }

      /// <summary>
      /// Remove configuration status by identifier for internal use only.
      /// </summary>
      /// <param name="statusId">Status identifier.</param>
      public void RemoveStatusInternal(int statusId)
      {
         RemoveConfigurationStatusInfo(statusId);
      }               
      #endregion // Methods implemented

      #region Methods implemented IMalNodeEx

      /// <summary>
      /// Writes this node and all child nodes to one XML file.
      /// The structure and hierarchy will be saved.
      /// The nodes will be saved with all their attributes and parameters.
      /// </summary>
      /// <param name="fileName">Name of the target file.</param>
      public void WriteToFile(string fileName)
      {
         // Stamps the template's model version on the node before writing so the file carries it;
         // without a template the attribute is left as it was.
         if (malTemplate != null)
         {
            base.SetAttribute( CALVETIX.IPEmotion.Model.Const.XmlAttrVersionModel, malTemplate.MalDescription.VersionModel);
         }

         XmlModelWriter writer = new XmlModelWriter(fileName, DocumentType.MalNode, CALVETIX.IPEmotion.Model.Const.DocFormatVersionidInit);
         writer.Write(this);
         writer.Close();
      }

      /// <summary>
      /// Imports the node corresponding to the exported node in file with all it's
      /// child node to this root configurable node as a new node.<br/>
      /// The new channels are not initialized.          
      /// </summary>
      /// <param name="sourceFileName">Name of the source file.</param>
      /// <returns>Imported node corresponding to the exported node in file with all it's
      /// child node to this root configurable node as a new node.<br/>
      /// Return null if file does not exist.</returns>
      /// <remarks>
      /// The configuration trees are the same if the type of node in the file
      /// matches the type of this node. In this case all child nodes will be imported
      /// to this node.<br/>
      /// The configurations trees are not the same if the node in the file is
      /// is a partial subset of the configuration tree.
      /// In this case the tree will be expanded with the new tree.
      /// </remarks>
      public IMalNode ImportChild(string sourceFileName)
      {
         if (!File.Exists(sourceFileName))
            return null;
         
         // Files are read with this fixed format version regardless of the version written by
         // WriteToFile.
         XmlModelReader reader = new XmlModelReader(sourceFileName, AcquisitionConfiguration.ModelVersion);
         MalNode node = (MalNode) reader.Read(AcquisitionConfiguration.Factory);
         
         // Same type, compared case-insensitively, means the file holds a node like this one, so
         // only its children are moved over; the file's own root is discarded.
         if (string.Compare(TypeId, node.TypeId, true) == 0)
         {
            foreach(MalNode newNode in node.ChildList)
            {
               DoImportChild(newNode);
               // remove mandatory par000003=status to enable cascaded import
               newNode.RemoveStatusAttribute();
            }
         }
         else  // root node
         {
            DoImportChild(node);
            // remove mandatory par000003=status to enable cascaded import
            node.RemoveStatusAttribute();

            // malTemplate must be set here; a null template throws when a different-typed node is
            // imported.
            if (node is MalSystem && malTemplate.MalDescription.MalDefinition == MalDefinition.MalCanFD)
            {
               // we do an node import (from export)
               // and we have to change the mode from Single-Shot to Cyclic if necessary
               // but this may no happen during MalCanFD, otherwise we will get a failure
               MalSystem cast = (MalSystem)node;
               // Suppressing init keeps a CAN FD system from being switched from single-shot to
               // cyclic mode during import.
               cast.SuppressInit = true;
            }
         }
         // In the same-type case the returned node is the file's root, not attached to the tree;
         // its children now belong to this node.
         return node;
      }

      public void DoImportChild(MalNode newNode)
      {
         try
         {
            // Change notifications are held back until the whole subtree is added and initialized,
            // and the finally block resumes them even if a step throws.
            Configuration.SuspendConfigurationChange();
            // Make unique ids
            IParamObjectList channelLinks = newNode.GetChildListWithType(typeof(MalChannelLink), true);            
            // Ids from the file would collide with ids already in this document, so they are
            // reissued, including the references held by channel links.
            newNode.MakeUniqueIds(channelLinks, documentIdServer);
            newNode.UnselectInSetupTree();
            // The node must be in the tree before InitId and MakeLoggerChannelsLocal, which depend
            // on its parent.
            AddChild(newNode);
            // Set unique Ids
            newNode.InitId(documentIdServer);

            // in case of logger, branches may be available, within this node, all channels are treated as global
            // but they should become local channels. but only the channels of the node, not from other nodes
            // they are global and should stay global
            if (!(newNode is MalSystemLogger))
               newNode.MakeLoggerChannelsLocal();         

            // Template and post-load init run after the ids are final, since the extension may
            // read the configuration.
            newNode.TryAssignMalTemplate(malTemplate);
            newNode.InitAfterLoad();
            FireNodeChange(ConfigurationActions.Created);
            // Init Channels
            IParamObjectList childs = newNode.GetChildListWithType(typeof(Channel), true);
            foreach (Channel child in childs)
            {
               // Each channel, at any depth, announces its own creation so channel-specific
               // listeners initialize it.
               child.FireNodeChange(ConfigurationActions.Created);
            }
         }
         finally
         {
            Configuration.ResumeConfigurationChange();
         }
      }

      public void ExportChild(string targetFileName)
      {
         XmlModelWriter writer = new XmlModelWriter(targetFileName, DocumentType.MalNode, CALVETIX.IPEmotion.Model.Const.DocFormatVersionidInit);
         writer.Write(this);
         writer.Close();
      }
      /// <summary>
      /// Write information message to diagnostic output.
      /// </summary>
      /// <param name="message">Message to write.</param>
      public void TraceInformation(string message)
      {
         IpeTrace.Trace(IpeTrace.Severity.Info,
            IpeTrace.Filter.DEBUG, "MAL", message);
      }
      /// <summary>
      /// Call to announce the name of the current operation.
      /// The name is shown to the user in the GUI.
      /// </summary>
      /// <param name="message">Name of operation. </param>
      public void SetCurrentOperation(string message)
      {
         if (Configuration != null)
         {
            Configuration.SetCurrentOperation(message);
         }
      }
      /// <summary>
      /// Call to announce the name of the current operation.
      /// The name is shown to the user in the GUI.
      /// Allow to cancel.
      /// </summary>
      /// <param name="message">Name of operation.</param>
      /// <returns>Return True if operation should cancelled f.e. the operation is
      /// aborted due to user request.</returns>
      public bool SetCurrentOperationAskCancel(string message)
      {
          if (Configuration != null)
          {
              // Returns the configuration's cancel answer; without a configuration the operation
              // is never cancelled.
              return Configuration.SetCurrentOperation(message);
          }
          else
          {
              return false;
          }
      }
      #endregion // Methods implemented IMalNode

      #endregion // Methods implemented MalApiEx: IMalNodeEx

      #region Methods implemented IMalNodeIPEmotion: Image and Caption

      /// <summary>
      /// Gets the Index of the symbol stored.
      /// </summary>
      public override int SymbolIndex 
      {
         get 
         {
            // Index 0 is the fallback symbol when no template is assigned.
            if (malTemplate == null)
               return 0;

            // A template index of zero or more is a fixed symbol; a negative one lets the status
            // mark decide the symbol.
            if (malTemplate.SymbolIndex >= 0)
               return malTemplate.SymbolIndex;

            // Display information about status
            return ShownInSetupTree();
         }
      }

      /// <summary>
      /// <see cref="ISetupTreeNode.Caption"/> for interface description.
      /// </summary>
      public string Caption
      {
         get 
         {
            if (malTemplate == null)
               return string.Empty;

            return malTemplate.Caption;
         }
      }
      #endregion // Methods implemented IMalNodeIPEmotion: Image and Caption
      #region Methods implemented IMalTestNode
      /// <summary>
      /// Get an optional index for Hardware Support Check in export test tool.
      /// The child nodes with the highest level are used. 
      /// Return null if this node should not used for Hardware Support Check.
      /// </summary>
      public virtual string ConnectionIndex
      {
          get
          {
              // Empty, not null, so every node takes part in the hardware support check unless a
              // subclass overrides this.
              return string.Empty;
          }
      }
      #endregion // Methods implemented IMalTestNode
      #region Methods overridden

      /// <summary>
      /// Gets a value indicating whether this node is a Mal node.
      /// </summary>
      /// <returns>True because this Node is a Mal node.</returns>
      public override bool IsMalNode()
      {
         return true;
      }

      /// <summary>
      /// Returns a value indicating whether the property tab from the provided tab
      /// index should be shown in the property dialog of the node. 
      /// </summary>
      /// <param name="tabIndex">The index of the dialog tab. </param>
      /// <returns>True if the tab is shown.</returns>
      /// <see cref="SharedDefines.TabPageIndex"/>
      public virtual bool HasDialogTab(int tabIndex)
      {
         if (malTemplate == null)
            return false;
         
         // Tabs from 12 up are device-specific and decided by the template; below that only tab 0
         // is shown.
         if (tabIndex >= 12)
            return malTemplate.HasDialogTab(this, tabIndex);
         
         if (tabIndex == 0)
            return true; 

         return false;
      }
      #endregion // Methods overrriden

      #region Methods overrides GetParameter (IDataSource)
      /// <summary>
      /// Gets a value indicating whether this node is a read only member of his parent.
      /// </summary>
      /// <param name="fieldName">Field name to query.</param>
      /// <returns>Always false.</returns>
      public override bool IsReadOnlyMember(string fieldName)
      {
         return false;
      }
      #endregion //Methods overrrides GetParameter

      #region Methods static        
      // ATTENTION: Called by AcquisitionConfiguration ONLY!!

      /// <summary>
      /// Creates node instance form template.
      /// </summary>
      /// <param name="template">Template used for creation.</param>
      /// <param name="childIndex">Index of the child created from the template.</param>
      /// <param name="idServer">ID server.</param>
      /// <returns>New empty MalNode.</returns>
      public static MalNode CreateFromMalTemplate(MalTemplate template, int childIndex, IDServer idServer)
      {         
         MalNode node = CreateFromClassType(template.ClassType, idServer);
         // Null when the class type cannot be instantiated or template init fails; the caller must
         // handle both.
         if (node == null)
            return null;

         // The template must be assigned before InitFromTemplate, which reads from it.
         node.malTemplate = template;
         if (!node.InitFromTemplate(true, childIndex))
            return null;

         return node;
      }           
      #endregion //Methods static
   }
}
