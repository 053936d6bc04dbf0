/*
 * Source-side mapping node; each child it creates is again a source node, so the whole source tree
 * shares this type.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    public class MappingSourceNode : MappingNode
    {
        #region Constructor
        public MappingSourceNode(Model.MalNode modelNode) : base(modelNode)
        {
        }
        #endregion Constructor

        protected override MappingNode CreateChildNode(Model.MalNode modelNode)
        {
            return new MappingSourceNode(modelNode);
        }
    }
}
