/*
 * Describes one candidate placement for an imported signal: a chain of MAL templates plus the
 * sensor mode, range and sample rate chosen for it. MeasurePointPlanImport builds each chain by
 * starting from a channel template and appending parent templates, so index 0 is the channel and
 * the last entry is the top of the chain. MeasurePointSignalTargetList orders candidates by
 * SensorDiff, PriorityMean and Caption, and MeasurePointImportSignal selects one by Caption.
 */
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class MeasurePointSignalTarget
    {
        #region Fields

        private readonly SensorMode sensorMode;
        private readonly double sensorMin;
        private readonly double sensorMax;
        private readonly double sampleRate;
        private readonly List<MalTemplate> templateList;

        #endregion Fields

        #region Constructor

        public MeasurePointSignalTarget(SensorMode mode, double min, double max, double rate, List<MalTemplate> templateList)
        {
            sensorMode = mode;
            sensorMin = min;
            sensorMax = max;
            sampleRate = rate;
            // Keeps the given list reference rather than a copy, so later changes to that list
            // show through every property here.
            this.templateList = templateList;
        }

        #endregion Constructor

        #region Properties

        public bool Usable
        {
            get
            {
                // nothing assigned
                if (templateList== null)
                {
                    return false;
                }

                // no recorder phantoms, sorry...dees the trick!
                if (templateList.Count < 1)
                {
                    return false;
                }

                // A non-empty chain counts as usable only when its last, topmost template reports
                // IsSystem.
                return templateList[templateList.Count - 1].IsSystem();
            }
        }

        public SensorMode SensorMode
        {
            get { return sensorMode; }
        }

        public double SensorMin
        {
            get { return sensorMin; }
        }

        public double SensorMax
        {
            get { return sensorMax; }
        }

        public double SensorDiff
        {
            get { return sensorMax - sensorMin; }
        }

        public double SampleRate
        {
            get { return sampleRate; }
        }
     
        public double PriorityMean
        {
            get
            {
                // Computes the arithmetic mean of the templates' priorities taken as integers; for
                // example, priorities 1 and 2 give 1.5. An empty list gives 0.0/0.0, which is NaN.
                var org = 0.0;
                var count = 0.0;

                foreach (MalTemplate template in templateList)
                {
                    org += (int)template.Priority;
                    count += 1;
                }

                return org / count;
            }
        }

        #region ChannelTemplate

        public MalTemplate ChannelTemplate
        {
            get { return templateList[0]; }
        } 
        #endregion


        #region Templatelist

        public List<MalTemplate> TemplateList
        {
            get { return templateList; }
        } 

        #endregion

        public string Caption
        {
            get
            {
                // Joins each template's CreationCaption with "/" in chain order, so "A" then "B"
                // gives "A/B"; this is the string that SelectedTargetType matches on.
                var caption = string.Empty;
                foreach (MalTemplate template in templateList)
                {
                    if (caption != string.Empty)
                    {
                        caption += "/";
                    }
                    caption += template.CreationCaption;
                }
                return caption;
            }
        }

        #endregion Properties

        #region Methodes

        public MalTemplate GetChildTemplate(MalTemplate parentTemplate)
        {
            // list of size one 
            if (templateList.Count < 2)
            {
                return null;
            }

            // list of multiple templates
            //   - start at the end of the template list
            //   - search for the given parent template
            //   - return the element before 
            for (var childIndex = templateList.Count - 1; childIndex >= 1; childIndex--)
            {
                // Walks from the end down to index 1 and returns the entry just before the match;
                // for [C, P1, P2], a parent of P2 gives P1, while C itself gives null because
                // index 0 has no predecessor.
                var checkTemplate = templateList[childIndex];
                if (checkTemplate == parentTemplate)
                {
                    return templateList[childIndex - 1];
                }
            }

            // if everything fails
            return null;
        }

        #endregion Methodes
    }
}
