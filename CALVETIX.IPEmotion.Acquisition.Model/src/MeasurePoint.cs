namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections;
  using System.Collections.Generic;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;

  /// <summary>
  /// Class to hold a measure point.
  /// </summary>
  public class MeasurePoint : MalNode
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
    /// Gets the channels.
    /// </summary>
    /// <param name="template">The template.</param>
    /// <returns></returns>
    public List<Channel> GetChannels(MalTemplate template)
    {
      // Empty when the node is not part of a configuration.
      List<Channel> channels = new List<Channel>();
      AcquisitionConfiguration config = Configuration;
      if (config == null)
      {
        return channels;
      }
      HardwareConfiguration conf = config.HardwareConfiguration;
      
      // A channel belongs to this point only when the group name, the point name and the template
      // all match; names are compared with case.
      string groupName = parent.Name;

      IParamObjectList configuredChannels = conf.GetChildListWithType(typeof(Channel), true);
      foreach (Channel channel in configuredChannels)
      {
        if (channel.MeasurePointGroup != groupName)
        {
          continue;
        }
        if (channel.MeasurePoint != Name)
        {
          continue;
        }
        if (channel.MalTemplate != template)
        {
          continue;
        }
        channels.Add(channel);
      }
      return channels;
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

      string groupName = parent.Name;

      // Same matching as GetChannels, but for every template.
      IParamObjectList configuredChannels = conf.GetChildListWithType(typeof(Channel), true);
      foreach (Channel channel in configuredChannels)
      {
        if (channel.MeasurePointGroup != groupName)
        {
          continue;
        }
        if (channel.MeasurePoint != Name)
        {
          continue;
        }
        channelList.Add(channel);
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
