namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections;
  using System.Collections.Generic;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.Shared.Model;

  /// <summary>
  /// Class to hold a measure plan.
  /// </summary>
  public class MalSystemLogger : MalSystem
  {
    #region Constructor(s)
    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystemLogger"/> class for serialization purpose only.
    /// </summary>
    public MalSystemLogger()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystemLogger"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public MalSystemLogger(IDServer idServer)
      : base(idServer)
    {
    }
    #endregion
    #region Public properties
    /// <summary>
    /// Gets the node type.
    /// </summary>
    /// <value>The type of the node.</value>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM_LOGGER;
      }
    }
    #endregion
    #region Class extensions  
    /// <summary>
    /// Inits the id.
    /// </summary>
    /// <param name="idServer"></param>
    public override void InitId(IDServer idServer)
    {
      // Handles are released before the base InitId so new ones get requested instead of old
      // counts being kept.
      IList recordedChannels = LocalChannelArray;
      foreach (Channel channel in recordedChannels)
      {
        channel.DecGlobalHandles(false, null);      // call this method before InitId!!! otherwise handles are counted and sustained not newly requested
      }
      base.InitId(idServer);
    }
    #endregion
  }
}
