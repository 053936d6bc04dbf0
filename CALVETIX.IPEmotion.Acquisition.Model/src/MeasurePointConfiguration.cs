namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.Model.Properties;
  using CALVETIX.IPEmotion.Base;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.Types;

  /// <summary>
  /// Class to hold a measure point configuration.
  /// </summary>
  public class MeasurePointConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Name of the measure point plan file.
    /// </summary>
    private static string measurePointPlanFile;

    #region Public Properties
    /// <summary>
    /// Gets or sets the name of the measure point plan file.
    /// </summary>
    /// <value>The name of the measure point plan file.</value>
    public static string MeasurePointPlanFile
    {
      get
      {
        return measurePointPlanFile;
      }
      set
      {
        measurePointPlanFile = value;
      }
    }
    #endregion
    


    /// <summary>
    /// Loads a measure point plan from file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <returns>
    ///   The loaded measure point plan; <c>null</c> if the file could not be read.
    /// </returns>
    public static MeasurePointPlan LoadMeasurePointPlan(string fileName)
    {
      try
      {
        // The path of the Mpc.xsd schema in the template folder is worked out, but the reader
        // does not check the file against it.
        string schemaSource = ApplicationSettings.TemplatePath + "Mpc.xsd";
        XmlModelReader xmReader = new XmlModelReader(fileName, MeasurePointPlan.ModelVersion);
        return (MeasurePointPlan)xmReader.Read(AcquisitionConfiguration.Factory);
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "LoadMeasurePointPlan: {0}", ex.ToString());
        // Any read error gives null and is only traced.
        return null;
      }
    }

    /// <summary>
    /// Gets the node name in configuration tree display.
    /// </summary>
    /// <value>The name of this instance.</value>
    public override string Name
    {
      get
      {
        return Resources.MEASURE_POINT_CONFIGURATION;
      }
    }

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
    /// Gets the measure point group array.
    /// </summary>
    /// <value>The measure point group array.</value>
    public IList MeasurePointGroupArray
    {
      get
      {
        return childList;
      }
    }

    /// <summary>
    /// Adds the group.
    /// </summary>
    /// <param name="group">The group.</param>
    public void AddGroup(MeasurePointGroup group)
    {
      base.AddChild(group);
      group.FireNodeChange(ConfigurationActions.Created);
    }
    /// <summary>
    /// Finds the group.
    /// </summary>
    /// <param name="groupName">Name of the group.</param>
    /// <returns>The group with the name <code>groupName</code> if this group was found; 
    /// <c>null</c> otherwise.</returns>
    public MeasurePointGroup FindGroup(string groupName)
    {
      foreach (MeasurePointGroup group in childList)
      {
        // Ordinal, case sensitive comparison; the first group with the name wins.
        if (string.Compare(groupName, group.Name) == 0)
        {
          return group;
        }
      }
      return null;
    }
    /// <summary>
    /// Determines whether [contains] [the specified signal].
    /// </summary>
    /// <param name="signal">The signal.</param>
    /// <returns>
    ///   <c>true</c> if [the specified signal]; otherwise, <c>false</c>.
    /// </returns>
    public bool HasSignal(MeasurePointPlanSignal signal)
    {
      MeasurePointGroup group = FindGroup(signal.Group);
      if (group == null)
      {
        return false;
      }
      MeasurePoint point = group.FindPoint(signal.Point);
      if (point == null)
      {
        return false;
      }

      // Channel names are searched among the local channels of the found point only.
      foreach (Channel channel in point.LocalChannelArray)
      {
        if (string.Compare(channel.Name, signal.Name) == 0)
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Removes the unused groups and points.
    /// </summary>
    public void RemoveUnusedGroupsAndPoints()
    {
      // Walking backwards keeps the indexes of unvisited entries valid while removing.
      for (int i = MeasurePointGroupArray.Count - 1; i >= 0; i--)
      {
        MeasurePointGroup group = (MeasurePointGroup)MeasurePointGroupArray[i];
        for (int j = group.MeasurePointArray.Count - 1; j >= 0; j--)
        {
          MeasurePoint point = (MeasurePoint)group.MeasurePointArray[j];
          if (point.LocalChannelArray.Count <= 0)
          {
            group.MeasurePointArray.Remove(point);
          }
        }
        if (group.MeasurePointArray.Count <= 0)
        {
          // A group is removed once all of its points have been removed.
          MeasurePointGroupArray.Remove(group);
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
