using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Project.Model
{
  /// <summary>
  /// Project document node baseclass
  /// </summary>
  public abstract class ProjectNode : IpeMotionNode, CALVETIX.Shared.IMacroRecording
  {
    /// <summary>
    /// Set only by the IDServer constructor and by Initialize; the default constructor leaves it
    /// null until Initialize runs.
    /// </summary>
    protected IDServer documentIdServer;

    #region Construction

    public ProjectNode()
    {
      // Init is virtual and runs from the base constructor, so overrides execute before the
      // derived class's constructor body and before derived field initializers have been replaced.
      Init();
    }

    public ProjectNode(IDServer idServer)
      : base(idServer)
    {
      documentIdServer = idServer;
      Init();
    }

    /// <summary>
    /// Initializes the tree
    /// </summary>
    public virtual void Init()
    {}

    /// <summary>
    /// disposes the tree
    /// </summary>
    public virtual void Dispose()
    {
      // Only ProjectNode children are disposed; other child types in childList are skipped.
      foreach (var child in childList)
      {
        if (child is ProjectNode)
          ((ProjectNode) child).Dispose();
      }
    }

    #endregion

    #region Tree seeking

    /// <summary>
    /// Returns the configuration base in that this project 
    /// node remains.
    /// </summary>
    /// <value>The configuration.</value>
    public ProjectConfiguration Configuration
    {
      // Walks up from this node itself, so a ProjectConfiguration returns itself. The cast throws
      // InvalidCastException if any ancestor is not a ProjectNode.
      get
      {
        var node = this;
        while (node != null)
        {
          if (node is ProjectConfiguration)
            return (ProjectConfiguration) node;
          node = (ProjectNode) node.Parent;
        }
        // Null when the node is detached; the forwarding methods below then do nothing.
        return null;
      }
    }

    /// <summary>
    /// Returns the node that is a parent of this one and a instance of the
    /// requested type. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetParent<T>() where T : ProjectNode
    {
      // Starts the search at this node, so a node of type T returns itself rather than its nearest
      // ancestor.
      var node = this;
      while (node != null)
      {
        if (node is T)
          return (T) node;
        node = (ProjectNode) node.Parent;
      }
      return null;
    }

    #endregion

    #region Model management

    /// <summary>
    /// Call this to initialize the IDs of this node and its children.
    /// </summary>	
    public virtual void Initialize(IDServer idServer)
    {
      documentIdServer = idServer;

      // With a null server the stored server is cleared and neither this node nor its children get
      // ids.
      if (idServer != null)
      {
        // get an id if uninitialized
        if (id <= idServer.InvalidId)
          id = idServer.GetNextId();

        // traverse complete tree
        foreach (var child in childList)
        {
          // Recursion stops at children that are not ProjectNode, so their subtrees keep their
          // ids.
          var node = child as ProjectNode;
          if (node != null)
            node.Initialize(idServer);
        }
      }
    }

    /// <summary>
    /// Forwards to the owning configuration, which holds the modified flag and the single
    /// ConfigurationChanged event for the whole tree.
    /// </summary>
    public virtual void FireConfigurationChange(bool markAsModified)
    {
      if (Configuration != null)
        Configuration.FireConfigurationChange(markAsModified);
    }


    public virtual void SuspendConfigurationChange()
    {
      if (Configuration != null)
        Configuration.SuspendConfigurationChange();
    }

    public virtual void ResumeConfigurationChange()
    {
      if (Configuration != null)
        Configuration.ResumeConfigurationChange();
    }

    #endregion

    #region Events

    public event NodeChangedEventHandler NodeChanged;

    private bool nodeChangedEventsSuspended;
    private int suspendedStackCounterNodeChange;
    private bool blockReentryNodeChange;
    private NodeChangedEventArgs nodeChangedEventArgs = new NodeChangedEventArgs();

    /// <summary>
    /// While suspended the change is dropped, not queued; ResumeNodeChange raises one event once
    /// the last suspend level ends.
    /// </summary>
    public virtual void FireNodeChange()
    {
      if (nodeChangedEventsSuspended)
        return;

      // The flag stops a handler that changes this node from raising NodeChanged again
      // recursively; such nested changes are not raised at all.
      if (NodeChanged != null && !blockReentryNodeChange)
      {
        blockReentryNodeChange = true;
        try
        {
          // One shared args instance is reused for every raise, so handlers must not keep or
          // depend on its identity.
          NodeChanged(this, nodeChangedEventArgs);
        }
        finally
        {
          blockReentryNodeChange = false;
        }
      }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Sets the known configuration status informations  described by statusInfo. 
    /// </summary>
    /// <param name="statusInfo">The status info.</param>
    public override void SetConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
    {
      // Writes configurationStatus directly rather than calling the base, then notifies without
      // marking the configuration modified, since status info is not user data.
      configurationStatus.SetStatus(statusInfo);
      FireConfigurationChange(false);
    }

    /// <summary>
    /// Adds the configuration status info. 
    /// </summary>
    /// <param name="statusInfo">The status info.</param>
    public override void AddConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
    {
      base.AddConfigurationStatusInfo(statusInfo);
      FireConfigurationChange(false);
    }

    public override bool RemoveConfigurationStatusInfo(int statusId)
    {
      // Notifies only when a status was actually removed, so removing an unknown id raises no
      // event.
      if (configurationStatus.RemoveStatus(statusId))
      {
        FireConfigurationChange(false);
        return true;
      }

      return false;
    }

    #endregion


    #region script recording

    /// <summary>
    /// Suspends the node change. If suspended the events will be delayed  and 
    /// exectuted when the NodeChanged events are resumed in ResumeNodeChange.
    /// </summary>
    public virtual void SuspendNodeChange()
    {
      nodeChangedEventsSuspended = true;
      // Counts nesting so paired Suspend/Resume calls can nest; only the outermost Resume raises
      // the event.
      ++suspendedStackCounterNodeChange;
    }

    /// <summary>
    /// Resumes the node change. If there are delayed modification events  
    /// they will be executed now.
    /// </summary>
    public virtual void ResumeNodeChange()
    {
      // An unpaired Resume drives the counter below zero, after which later suspends need extra
      // resumes before events flow again.
      --suspendedStackCounterNodeChange;

      // Returns without an event when nothing was suspended or an outer suspend is still open.
      if (!nodeChangedEventsSuspended || suspendedStackCounterNodeChange > 0)
        return;

      nodeChangedEventsSuspended = false;

      if (NodeChanged != null && !blockReentryNodeChange)
      {
        blockReentryNodeChange = true;
        try
        {
          NodeChanged(this, nodeChangedEventArgs);
        }
        finally
        {
          blockReentryNodeChange = false;
        }
      }
    }

    /// <summary>
    /// conversion of a parameter / value pair into script code
    /// </summary>
    /// <param name="key">key of the parameter</param>
    /// <param name="obj">value of the parameter as object</param>
    /// <returns>script code as string</returns>
    public string RecordSetParameter(string key, object obj)
    {
      // An empty conversion or an empty hierarchy path yields no script code instead of a partial
      // statement.
      string scriptCode = ConvertParameterToScriptCode(key, obj);
      if (scriptCode.Length < 1)
        return string.Empty;

      string hierarchie = HierarchieToScriptCode();
      if (hierarchie.Length < 1)
        return string.Empty;

      // assume VBScript command syntax
      ScriptLanguage lang = ScriptRecorder.Language;
      // A call of the form SetParameterValue("...") needs the VBScript Call keyword because it is
      // a call with parenthesised arguments used as a statement. Any other language yields
      // nothing.
      if (lang == ScriptLanguage.VBScript)
        scriptCode = scriptCode.StartsWith("SetParameterValue(\"") ? "Call " + hierarchie + "." + scriptCode : hierarchie + "." + scriptCode;
      else
        scriptCode = string.Empty;

      return scriptCode;
    }

    /// <summary>
    /// Records a command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="parameter">The parameter.</param>
    public void RecordCommand(string command, object[] parameter)
    {
      // Inactive recorder, no hierarchy path, or a non-VBScript language all record nothing.
      if (!ScriptRecorder.RecorderActive)
        return;

      string hierarchy = HierarchieToScriptCode();
      if (hierarchy.Length < 1)
        return;

      string scriptCode = string.Empty;

      ScriptLanguage lang = ScriptRecorder.Language;
      if (lang != ScriptLanguage.VBScript)
        return;

      scriptCode = CommandToVBScriptCode(command, parameter, hierarchy);

      if (scriptCode.Length < 1)
        return;

      ScriptRecorder.AddScriptCode(scriptCode);

      return;
    }

    public abstract Dictionary<string, string> KnownProperties { get; }
    /// <summary>
    /// Always false, so callers must not use a generic property setter on these nodes.
    /// </summary>
    public bool SupportsSetPropertyValue { get { return false; } }


    public abstract string HierarchieToScriptCode();

    protected abstract string CommandToVBScriptCode(string command, object[] parameter, string hierarchie);
    #endregion
  }


}
