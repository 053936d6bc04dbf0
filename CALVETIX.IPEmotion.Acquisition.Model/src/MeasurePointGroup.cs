namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections;
  using System.Collections.Generic;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.Types;

  /// <summary>
  /// Class to hold a measure point group.
  /// </summary>
  public class MeasurePointGroup : MalNode
  {
    /// <summary>
    /// Gets the node group.
    /// </summary>
    /// <value>The node group.</value>
    public override AcquisitionNodeGroups AcquisitionNodeGroup
    {
      get
      {
        return AcquisitionNodeGroups.MeasurePointNode;
      }
    }
    /// <summary>
    /// Gets the measure point array.
    /// </summary>
    /// <value>The measure point array.</value>
    public IList MeasurePointArray
    {
      get
      {
        return childList;
      }
    }
    /// <summary>
    /// Adds the point.
    /// </summary>
    /// <param name="point">The point.</param>
    public void AddPoint(MeasurePoint point)
    {
      base.AddChild(point);
      point.FireNodeChange(ConfigurationActions.Created);
    }
    /// <summary>
    /// Finds the point.
    /// </summary>
    /// <param name="pointName">Name of the point.</param>
    /// <returns>The point with the name <code>pointName</code> if this point was found; 
    /// <c>null</c> otherwise.</returns>
    public MeasurePoint FindPoint(string pointName)
    {
      foreach (MeasurePoint point in childList)
      {
        if (pointName == point.Name)
        {
          return point;
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the local node channels.
    /// </summary>
    /// <remarks>Warning: ID UpdateList not well defined when output variable null.</remarks>
    /// <param name="channelList">List with local channels.</param>
    public override void GetLocalChannels(IList channelList)
    {
      AcquisitionConfiguration config = Configuration;
      if (config == null)
      {
        return;
      }
      HardwareConfiguration conf = config.HardwareConfiguration;

      IParamObjectList configuredChannels = conf.GetChildListWithType(typeof(Channel), true);
      foreach (Channel channel in configuredChannels)
      {
        // Only the group name is compared, so groups with equal names share channels.
        if (channel.MeasurePointGroup == Name)
        {
          channelList.Add(channel);
        }
      }
    }

    /// <summary>
    /// Gets the known properties of the node.
    /// </summary>
    /// <value>List of known properties.</value>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Hierarchies to script code.
    /// </summary>
    /// <returns></returns>
    public override string HierarchieToScriptCode()
    {
      return string.Empty;  // no methods with script language
    }

    /// <summary>
    /// Converts a command call to a VBScript code string.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="hier">The hierarchie.</param>
    /// <returns>VBScript code string.</returns>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {      
      return string.Empty;
    }
  }
}
