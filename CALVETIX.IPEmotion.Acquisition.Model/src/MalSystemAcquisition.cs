namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using CALVETIX.Shared.Model;

  /// <summary>
  /// Class to hold a measure plan.
  /// </summary>
  public class MalSystemAcquisition : MalSystem
  {
    #region Constructor(s)
    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystemAcquisition"/> class for serialization purpose only.
    /// </summary>
    public MalSystemAcquisition()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MalSystemAcquisition"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public MalSystemAcquisition(IDServer idServer)
      : base(idServer)
    {
    }
    #endregion
    #region Public Properties
    /// <summary>
    /// Gets the node type.
    /// </summary>
    /// <value>The type of the node.</value>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_SYSTEM_ACQUISITION;
      }
    }
    #endregion
  }
}
