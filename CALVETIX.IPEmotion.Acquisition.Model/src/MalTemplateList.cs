using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// An ordered chain of templates, from the channel template first up through its successive
    /// parent templates.
    /// </summary>
    public class MalTemplateList
    {
        #region Fields
   
        private readonly List<MalTemplate> templateList;

        #endregion Fields

        #region Constructor

        public MalTemplateList()
        {
            templateList = new List<MalTemplate>();
        }

        #endregion Constructor

        #region Methode

        public void AddTemplate(MalTemplate template)
        {
            templateList.Add(template);
        }

        #endregion Methode

        #region Properties

        public List<MalTemplate> TemplateList
        {
            get { return templateList; }
        }

        #endregion Properties

        #region Overrides

        public MalTemplate GetLastTemplate()
        {
            // Throws on an empty list; callers always add an initial template first.
            return templateList[templateList.Count - 1];
        }

        /// <summary>
        /// Returns a rate the chain can run at that is at least the requested one, or 0 when none
        /// fits. The first template with a "SampleRate" property decides when it has no value list.
        /// A value list with no fitting entry passes on to the next template.
        /// </summary>
        public double GetFittingSampleRate(double sampleRate)
        {
            double smallestFittingValue;
            MalProperty propertyValue;
            
            // walk all templates
            foreach (var template in templateList)
            {
                // the propertyMap has sampleRate to get data from it
                if ((template.PropertyMap != null) && template.PropertyMap.TryGetValue("SampleRate", out propertyValue))
                {

                    // no valueList available -> sampleRate may not be resolution limited
                    if (propertyValue.ValueList == null)
                    {
                        // sample rate fits sensor range
                        if (((MalPropertyDouble)propertyValue).MaxValue >= sampleRate)
                        {
                            // A continuous range keeps the requested rate as it is, e.g. max 1000
                            // with 500 requested gives 500.
                            return sampleRate;
                        }
                            // sample rate too high for sensor range
                        else
                        {
                            return 0f;
                        }
                    }
                    else
                    {
                        smallestFittingValue = double.MaxValue;

                        // valueList available -> values have to match the resolution
                        foreach (MalValue value in propertyValue.ValueList)
                        {
                            double testValue = (double)value.Value;
                            // value matches and is smaller than others matching
                            if (testValue >= sampleRate && testValue < smallestFittingValue)
                            {
                                // Picks the smallest discrete rate that is not below the request,
                                // e.g. {100, 1000, 10000} with 500 requested gives 1000.
                                smallestFittingValue = testValue;
                            }
                        }

                        // any of the available sample rates match given sampleRate  
                        if (smallestFittingValue != double.MaxValue)
                        {
                            return smallestFittingValue;
                        }
                    }
                }
            }

            // error
            return 0f;
        }

        #endregion Overrides
    }
}
