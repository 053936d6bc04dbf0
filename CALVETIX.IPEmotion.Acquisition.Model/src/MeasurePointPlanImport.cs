using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Builds one import signal per plan signal and fills each one's candidate targets from the
    /// active connections of the setup.
    /// </summary>
    public class MeasurePointPlanImport
    {
        #region Fields

        private readonly List<MeasurePointImportSignal> signalList;

        #endregion Fields

        #region Constructor

        public MeasurePointPlanImport(IEnumerable<MeasurePointPlanSignal> measurePointPlanSignals, MalSetup sourceSetup)
        {
            //*** Create MeasurePointISignalList ***
            signalList = new List<MeasurePointImportSignal>();

            foreach (var signal in measurePointPlanSignals)
            {
                signalList.Add(new MeasurePointImportSignal(signal));
            }

            // assign MAL channels/sensors
            AssignMalChannels(sourceSetup);
        }

        #endregion Constructor

        #region Properties

        public List<MeasurePointImportSignal> MeasurePointPlanImportSignalList
        {
            get { return signalList; }
        }

        #endregion Properties

        #region Methodes

        /// <summary>
        /// A null setup leaves every signal without targets. These best values are overwritten by
        /// FindBestSensorRange and reused for each target built after a match.
        /// </summary>
        private void AssignMalChannels(MalSetup sourceSetup)
        {
            if (sourceSetup == null)
            {
                return;
            }

            SensorMode bestSensorMode = default(SensorMode);
            double bestSensorMin = 0.0;
            double bestSensorMax = 0.0;

            // walk all active adapters
            foreach (MalConnection connection in sourceSetup.ConnectionList)
            {
                // Inactive connections contribute no targets.
                if (connection.Active)
                {
                    var malDescription = connection.MalDescription;

                    // read templates of setup adapter node
                    var recorderTemplates = malDescription.GetChannelTemplatesForImport();

                    //*** Recorder Assignment ***
                    if (recorderTemplates.Count > 0)
                    {
                        // assign measure signals to MAL sensors
                        foreach (var signal in signalList)
                        {
                            // assign sensor available
                            foreach (var template in recorderTemplates)
                            {
                                // check usability
                                if (template.FindBestSensorRange((SensorMode)signal.SensorMode, signal.SensorMin, signal.SensorMax, signal.SensorUnit, out bestSensorMode, out bestSensorMin, out bestSensorMax))
                                {
                                    // create the MalTemplate list
                                    var templateListList = new List<MalTemplateList>();

                                    // create a new MalTemplateList
                                    var templateList = new MalTemplateList();

                                    // add initial template to list
                                    templateList.AddTemplate(template);

                                    // add initial list to list of lists
                                    templateListList.Add(templateList);

                                    // build all template list
                                    BuildTemplateList(malDescription,
                                                      templateListList);

                                    // evaluate the list of template lists
                                    foreach (var tList in templateListList)
                                    {
                                        // Each chain from channel template up through its parents
                                        // gets its own target, and only when some template in it
                                        // can deliver the requested rate.
                                        var bestSampleRate = tList.GetFittingSampleRate(signal.SampleRate);

                                        if (bestSampleRate > 0)
                                        {
                                            signal.AddTarget(new MeasurePointSignalTarget(bestSensorMode, bestSensorMin, bestSensorMax,bestSampleRate, tList.TemplateList));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands each chain by every parent of its last template, one level per pass, until no
        /// chain's last template has parents. A template with several parents forks the chain, so
        /// the count grows with the number of paths.
        /// </summary>
        private void BuildTemplateList(MalDescription description, IList<MalTemplateList> templateListList)
        {
            // create the flag to indicate the striving for an end
            var gotEnd = true;

            // The removed entry is replaced by appended copies at the end. The flag-- then flag++
            // per parent skips those new entries in this pass, and they are expanded by the
            // recursive call instead.
            for (var flag = 0; flag < templateListList.Count; flag++)
            {
                // get template list
                var templateList = templateListList[flag];

                // get last template of list
                var path = templateList.GetLastTemplate();

                // get all parents
                var templParentList = description.GetParentTemplatesForImport(path);

                // check if there are any parents else the flag for an end has to be set
                if (templParentList.Count > 0)
                {
                    // end not achieved
                    gotEnd = false;
                    // remove the old list
                    templateListList.RemoveAt(flag);
                    // keep semantic
                    flag--;
                    // generate new entries to the list...
                    foreach (var item in templParentList)
                    {
                        // create new list for each entry
                        var newList = new MalTemplateList();

                        // add the key value pairs of the input list
                        foreach (var pair in templateList.TemplateList)
                        {
                            // Copies the prefix so forked chains do not share one list.
                            newList.AddTemplate(pair);
                        }

                        // attach the new item
                        newList.AddTemplate(item);

                        // add the new list to the list
                        templateListList.Add(newList);

                        // increment
                        flag++;
                    }
                }
            }

            // recursion if there are still entries that aren't an end
            if (!gotEnd)
            {
                // Recurses once per hierarchy level; a parent cycle would never end.
                BuildTemplateList(description, templateListList);
            }
        }

        #endregion Methodes
    }
}
