using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Types
{
  /// <summary>
  /// Interface for shunt calibration and check
  /// </summary>
  public interface IShuntCheck
  {
    #region Interface methods
    /// <summary>
    /// Method to start the shunt check
    /// </summary>
    /// <param name="channelList">List of channels to be shunted</param>
    string StartShuntCheck(IList<IShuntCheckChannel> channelList);

    /// <summary>
    /// Method to store shunt layout in layout file
    /// </summary>
    void SaveShuntCheck();
    #endregion

    #region Properties

    /// <summary>
    /// EMode describes whether the shunt is a shunt calibration or a shunt check
    /// </summary>
    EMode Mode
    {
      get;
      set;
    }

    /// <summary>
    /// Name of layout file
    /// </summary>
    string LayoutFileName
    {
      get;
    }

    /// <summary>
    /// Path to layout file
    /// </summary>
    string PathToLayoutFile
    {
      get;
    }
    #endregion
  }

  /// <summary>
  /// One channel entry passed to StartShuntCheck; the setters let the caller choose bridge and
  /// connection settings before the check starts.
  /// </summary>
  public interface IShuntCheckChannel
  {
    #region Properties

    string PluginName
    {
      get;
    }

    string ChannelName
    {
      get;
    }

    BridgeType BridgeType
    {
      get;
      set;
    }

    string BridgeTypeDescription
    {
      get;
      set;
    }

    double BridgeResistance
    {
      get;
      set;
    }

    ConnectionType SensorConnectMode
    {
      get;
      set;
    }

    string ConnectionDescription
    {
      get;
      set;
    }

    /// <summary>
    /// The absolute tolerance is stored apart from Tolerance, so both values can be kept and set
    /// independently.
    /// </summary>
    double ToleranceAbs
    {
      get;
      set;
    }

    double Tolerance
    {
      get;
      set;
    }

    /// <summary>
    /// The four quadrant values are read-only here and are set by the implementation.
    /// </summary>
    double Quadrant1
    {
      get;
    }

    double Quadrant2
    {
      get;
    }

    double Quadrant3
    {
      get;
    }

    double Quadrant4
    {
      get;
    }

    /// <summary>
    /// Result is read-only for callers; EResult.NotDefined is the default value of the enumeration.
    /// </summary>
    EResult Result
    {
      get;
    }
    #endregion
  }
}
