namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System;
  using System.Collections.Generic;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.Shared.Base.ErrorHandling;

  /// <summary>
  /// Class to hold a measure point plan import.
  /// </summary>
  public class MeasurePointImport
  {
    /// <summary>
    /// The source setup to get the signals from.
    /// </summary>
    private readonly MalSetup malSetup;

    /// <summary>
    /// The target measure point configuration where the import is to be done.
    /// </summary>
    private readonly MeasurePointConfiguration targetConfiguration;

    /// <summary>
    /// The MeasurePoinPlan file to be imported.
    /// </summary>
    private MeasurePointPlan measurePointPlan;

    /// <summary>
    /// List of signals to be imported.
    /// </summary>
    private List<MeasurePointImportSignal> availableSignalList = new List<MeasurePointImportSignal>();

    /// <summary>
    /// The selected signal list.
    /// </summary>
    private readonly List<MeasurePointImportSignal> selectedSignalList = new List<MeasurePointImportSignal>();

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurePointImport"/> class.
    /// </summary>
    /// <param name="sourceSetup">Source device.</param>
    /// <param name="configuration">Destination configuration.</param>
    public MeasurePointImport(MalSetup sourceSetup, MeasurePointConfiguration configuration)
    {
      malSetup = sourceSetup;
      targetConfiguration = configuration;
    }

    /// <summary>
    /// Gets or sets the measure point plan.
    /// </summary>
    /// <value>The measure point plan.</value>
    public MeasurePointPlan MeasurePointPlan
    {
      get { return measurePointPlan; }
      set
      {
        measurePointPlan = value;
        // A new plan replaces all previous lists, and null leaves both lists empty.
        availableSignalList.Clear();
        selectedSignalList.Clear();
        if (measurePointPlan == null)
        {
          return;
        }
        foreach (MeasurePointPlanSignal sig in measurePointPlan.SignalList)
        {
          availableSignalList.Add(new MeasurePointImportSignal(sig));
        }
        // Targets are found for every signal before the split, so signals already configured get
        // them too.
        AssignMalChannels(availableSignalList);
        // split in configured and not configured
        if (targetConfiguration == null)
        {
          return;
        }
        List<MeasurePointImportSignal> saveList = new List<MeasurePointImportSignal>();
        foreach (MeasurePointImportSignal signal in availableSignalList)
        {
          if (targetConfiguration.HasSignal(signal.SourceSignal) == true)
          {
            selectedSignalList.Add(signal);
            signal.IsInConfiguration = true;
          }
          else
          {
            saveList.Add(signal);
          }
        }
        // Without a target configuration every signal stays available and none is selected.
        availableSignalList = saveList;
      }
    }

    /// <summary>
    /// Gets the available signal list.
    /// </summary>
    /// <value>The available signal list.</value>
    public List<MeasurePointImportSignal> AvailableSignalList
    {
      get { return availableSignalList; }
    }

    /// <summary>
    /// Gets the selected signal list.
    /// </summary>
    /// <value>The selected signal list.</value>
    public List<MeasurePointImportSignal> SelectedSignalList
    {
      get { return selectedSignalList; }
    }

    /// <summary>
    /// Selects the signal.
    /// </summary>
    /// <param name="signal">The signal.</param>
    public void SelectSignal(MeasurePointImportSignal signal)
    {
      // Moving signals only between the two lists means a signal is never in both.
      if (availableSignalList.Remove(signal) == false)
      {
        return;
      }
      selectedSignalList.Add(signal);
    }

    /// <summary>
    /// Unselects the signal.
    /// </summary>
    /// <param name="signal">The signal.</param>
    public void UnselectSignal(MeasurePointImportSignal signal)
    {
      if (selectedSignalList.Remove(signal) == false)
      {
        return;
      }
      availableSignalList.Add(signal);
    }

    /// <summary>
    /// Assigns the mal channels.
    /// </summary>
    /// <param name="signalList">The signal list.</param>
    private void AssignMalChannels(IEnumerable<MeasurePointImportSignal> signalList)
    {
      foreach (MalConnection connection in malSetup.ConnectionList)
      {
        // Inactive connections and descriptions without import templates add no targets.
        if (connection.Active == false)
        {
          continue;
        }
        MalDescription description = connection.MalDescription;
        List<MalTemplate> templateList = description.GetChannelTemplatesForImport();
        if (templateList.Count <= 0)
        {
          continue;
        }
        foreach (MeasurePointImportSignal signal in signalList)
        {
          try
          {
            SensorMode wantedMode = (SensorMode)signal.SensorMode;
            double wantedMin = signal.SensorMin;
            double wantedMax = signal.SensorMax;
            string wantedUnit = signal.SensorUnit;

            foreach (MalTemplate template in templateList)
            {
              SensorMode realMode;
              double realMin;
              double realMax;
              // A template counts only if it can cover the wanted mode, range and unit; realMin
              // and realMax hold the range it actually gives.
              if (template.FindBestSensorRange(wantedMode, wantedMin, wantedMax, wantedUnit, out realMode, out realMin, out realMax) == false)
              {
                continue;
              }
              // make a list of templates which can save the sample rate of the signal
              List<MalTemplateList> templateListList = new List<MalTemplateList>();
              MalTemplateList templateTailList= new MalTemplateList();
              templateTailList.AddTemplate(template);
              templateListList.Add(templateTailList);
              // Grows the single-template list into every chain from this template up to its
              // parents.
              BuildTemplateList(description, templateListList);

              // treat the template list now
              foreach (MalTemplateList ml in templateListList)
              {
                // A rate of zero or less means this chain cannot give the signal's rate, so no
                // target is made.
                double realRate = ml.GetFittingSampleRate(signal.SampleRate);
                if (realRate <= 0.0d)
                {
                  continue;
                }
                MeasurePointSignalTarget target = new MeasurePointSignalTarget(realMode, realMin, realMax, realRate, ml.TemplateList);
                if (target.Usable == true)
                {
                  signal.AddTarget(target);
                }
                else
                {
                  IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Not useable: {0}", target.Caption);
                }
              }
            }
          }
          catch (Exception ex)
          {
            // A failure for one signal is traced and the other signals keep going.
            IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Assignment: {0}", ex.ToString());
          }
        }
      }
    }

    /// <summary>
    /// Builds the template list.
    /// </summary>
    /// <param name="description">The description.</param>
    /// <param name="templateListList">The template list list.</param>
    private void BuildTemplateList(MalDescription description, IList<MalTemplateList> templateListList)
    {
      bool oneRun = true;

      // Each list that has parents is swapped for one copy per parent with that parent appended;
      // for example, one list with two parents becomes two lists.
      for (int i = 0; i < templateListList.Count; i++)
      {
        MalTemplateList tailList = templateListList[i];
        MalTemplate lastTemplate = tailList.GetLastTemplate();
        // get all parent templates for import
        List<MalTemplate> parentList = description.GetParentTemplatesForImport(lastTemplate);
        if (parentList.Count > 0)
        {
          oneRun = false;
          templateListList.RemoveAt(i);
          i--; // remove doesn't include an increment
          foreach (MalTemplate parentTemplate in parentList)
          {
            MalTemplateList tempList = new MalTemplateList();
            foreach (MalTemplate temp in tailList.TemplateList)
            {
              tempList.AddTemplate(temp);
            }
            tempList.AddTemplate(parentTemplate);
            templateListList.Add(tempList);
            // Raising i skips the new copies in this pass; they are expanded in the next call.
            i++; // add doesn't include an increment
          }
        }
      }
      if (oneRun == false)
      {
        // Calls itself again until a whole pass finds no parents; parent templates that loop back
        // to each other would never end.
        BuildTemplateList(description, templateListList);
      }
    }
  }
}
