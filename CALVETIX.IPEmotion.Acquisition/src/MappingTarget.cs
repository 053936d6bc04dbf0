/*
 * Holds the root of the target-side mapping tree and starts both mapping passes on the root's
 * children. The root itself is never matched. Its children start from the source root and parent
 * state Equal, as if the two roots were already paired.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    public class MappingTarget
    {
        #region Constructor
        public MappingTarget(Model.MalConfiguration sourceConfiguration)
        {
            RootNode = new MappingTargetNode(sourceConfiguration);
        }
        #endregion Constructor

        #region Properties
        public MappingTargetNode RootNode
        {
            get;
            set;
        }
        #endregion Properties

        #region Methods
        public void InitMapping(MappingSource source)
        {
            foreach (MappingTargetNode childNode in RootNode.ChildList)
            {
                // Passing Equal lets the root's children search the source root's children for a
                // match.
                childNode.InitMapping(source.RootNode, MappingState.Equal);
            }
        }

        public void ExecuteMapping()
        {
            foreach (MappingTargetNode childNode in RootNode.ChildList)
            {
                childNode.ExecuteMapping();
            }
        }
        #endregion Methods
    }
}
