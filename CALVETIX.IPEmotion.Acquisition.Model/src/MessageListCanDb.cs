/*
 * Groups CAN messages under a protocol node. It records no script path or commands and has no
 * known properties, so its messages build their script paths from its parent instead.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections.Generic;
  using CALVETIX.Acquisition.Model;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.Shared.Model;

  public class MessageListCanDb : MalNode, ICanMessageList, IMalMessageListCanDb
  {
    public MessageListCanDb() : base() { }

    public MessageListCanDb(IDServer idServer)
      : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_MAL_MESSAGE_LIST; }
    }

    /// <summary>
    /// When the parent is a ProtocolFreerunning or ProtocolLin and at most one message is left, the
    /// protocol is asked to delete this list instead. Under any other parent, or with more
    /// messages, the child is deleted normally.
    /// </summary>
    public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
    {
      var freeRunning = this.parent as ProtocolFreerunning;
      if ((freeRunning == null && !(this.parent is ProtocolLin)) || this.childList.Count > 1)
      {
        base.DeleteChildNode(node, checkCanDelete);
        return;
      }

      if (freeRunning != null)
      {
        freeRunning.DeleteChildNode(this, checkCanDelete: true);
      }
      else
      {
        ((ProtocolLin)this.parent).DeleteChildNode(this, checkCanDelete: true);
      }
    }

    public override int ShownInSetupTree()
    {
      return -1;
    }

    /// <summary>
    /// The message must be a MessageCanDb. It gets its parent and is initialised before it joins
    /// the child list, and the Created change is raised only after that.
    /// </summary>
    public void AddCanMsg(ICanMessage canMsgToAdd)
    {
      canMsgToAdd.Parent = this;
      ((MessageCanDb)canMsgToAdd).InitAfterCreation();
      this.AddChild(canMsgToAdd);

      ((MessageCanDb)canMsgToAdd).FireNodeChange(ConfigurationActions.Created);
    }

    public void RemoveCanMsg(ICanMessage canMsgToRemove)
    {
      ((MessageCanDb)canMsgToRemove).PrepareRemove();

      this.RemoveChild(canMsgToRemove);
    }

    public List<IMalMessageCanDb> MessageCanDbList
    {
      get
      {
        var messageList = new List<IMalMessageCanDb>();
        foreach (AcquisitionNode node in this.childList)
        {
          if (node is MessageCanDb)
          {
            messageList.Add(node as MessageCanDb);
          }
        }

        return messageList;
      }
    }

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        return null;
      }
    }

    public override string HierarchieToScriptCode()
    {
      return string.Empty;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }
  }
}
