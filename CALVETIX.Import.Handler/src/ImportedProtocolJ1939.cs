using System.Collections;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// Represents the CAN.J1939 protocol used by import. 
  /// </summary>
  public class ImportedProtocolJ1939 : ImportedProtocolCanBased, IJ1939Protocol, IImportedProtocolJ1939
  {
    #region ctor

    /// <summary>
    /// Constructor.
    /// </summary>
    public ImportedProtocolJ1939() : base()
    {
       // The type is fixed to J1939 at construction.
       ProtocolType = CALVETIX.Shared.Types.ProtocolTypes.J1939;
    }
    #endregion

    #region IJ1939Protocol Member

    /// <summary>
    ///  Returns the J1939 message list.
    /// </summary>
    public IEnumerable J1939MessageList
    {
      get
      {
        // This is the live child list. It holds every child added here, not only J1939 messages.
        return GetChildList();
      }
    }

    /// <summary>
    /// Adds a J1939 message to the current IJ1939Protocol.
    /// </summary>
    /// <param name="messageToAdd">J1939 message to be added</param>
    public void AddJ1939Message(IJ1939Message messageToAdd)
    {
      messageToAdd.Parent = this;
      // The parent is set before the message is added, the same as for the other containers.
      AddChild(messageToAdd);
    }

    /// <summary>
    /// Removes a J1939 message.
    /// </summary>
    /// <param name="messageToRemove">J1939 message to remove.</param>
    public void RemoveJ1939Message(IJ1939Message messageToRemove)
    {
      // This does not reset messageToRemove.Parent.
      RemoveChild(messageToRemove);
    }

    #endregion
  }
}
