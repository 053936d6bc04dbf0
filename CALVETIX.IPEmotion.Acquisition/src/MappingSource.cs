/*
 * Holds the root of the source-side mapping tree, built in full from the given configuration when
 * this object is created.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    public class MappingSource
    {
        #region Constructor
        public MappingSource(Model.MalConfiguration sourceConfiguration)
        {
            RootNode = new MappingSourceNode(sourceConfiguration);
        }
        #endregion Constructor

        #region Properties
        public MappingSourceNode RootNode
        {
            get;
            set;
        }
        #endregion Properties
    }
}
