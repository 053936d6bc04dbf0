/*
 * Builds the list of source/target configuration pairs for one hardware mapping and runs the
 * mapping steps over the pairs in list order. A target configuration yields a pair only if it has
 * a connection and the source hardware configuration finds a configuration for that connection, so
 * the list can be shorter than the target array. The target's selected configuration is carried
 * over as an index into this shorter list.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition
{
    public class MappingList
    {
        #region Fields
        private List<Mapping> mappingList;
        #endregion Fields

        #region Constructor
        public MappingList(Model.HardwareConfiguration sourceConfiguration, Model.HardwareConfiguration targetConfiguration)
        {
            // The capacity is the target count, which is the most pairs there can be.
            mappingList = new List<Mapping>(targetConfiguration.MalConfigurationArray.Count);

            Model.MalConfiguration sourceMalConfiguration;
            int selectedTargetIndex = targetConfiguration.GetIndexSelectedMalConfiguration();
            int targetIndex = 0;
            SelectedIndex = 0;
            foreach (Model.MalConfiguration targetMalConfiguration in targetConfiguration.MalConfigurationArray)
            {
                // check if physical available
                if (targetMalConfiguration.MalConnection != null)
                {
                    sourceMalConfiguration = sourceConfiguration.FindMalConfiguration(targetMalConfiguration.MalConnection);
                }
                else
                {
                    sourceMalConfiguration = null;
                }

                if (sourceMalConfiguration != null)
                {
                    // SelectedIndex is set to the count before the add, which is the new pair's
                    // position. Example: at target indexes 0, 1 and 2, only 1 and 2 find a source
                    // and 2 is selected. Index 1 is added at position 0, then SelectedIndex
                    // becomes 1 and index 2 is added there.
                    if (targetIndex == selectedTargetIndex)
                    {
                        SelectedIndex = mappingList.Count;
                    }
                    // add mapping pair
                    mappingList.Add(new Mapping(sourceMalConfiguration, targetMalConfiguration));
                }
                // targetIndex counts every target, paired or not, so it stays aligned with the
                // selected index that the target configuration reports.
                targetIndex++;
            }

            // Selected index
            // The selected index refers to the target's configuration list and is translated to
            // the filtered mapping list; a target without a mapping falls back to 0.
            if (SelectedIndex >= mappingList.Count)
            {
                SelectedIndex = 0;
            }
        }
        #endregion Constructor

        #region Properties
        public int SelectedIndex { get; set; }

        public int GetMappingCount()
        {
            return mappingList.Count;
        }

        public Mapping GetMapping(int index)
        {
            return mappingList[index];
        }

        /// <summary>
        /// With no pairs the list is empty, and this indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public Mapping GetSelectedMapping()
        {
            return mappingList[SelectedIndex];
        }
        #endregion Properties

        #region Methods
        public void InitMapping()
        {
            foreach (Mapping mapping in mappingList)
            {
                mapping.InitMapping();
            }
        }

        public void ExecuteMapping()
        {
            foreach (Mapping mapping in mappingList)
            {
                mapping.ExecuteMapping();
            }
        }
        #endregion Methods
    }
}
