/*
 * Records a node's link by integer ID plus extra data; ResolvedNode stays null until a caller
 * assigns it.
 */
namespace CALVETIX.IPEmotion.Model
{
	public class BrokenNodeLink
	{
		public BrokenNodeLink(IpeMotionNode parentNode, int linkId, object extraInfo)
		{
			ParentNode = parentNode;
			LinkId = linkId;
			ExtraInfo = extraInfo;
		}

		public IpeMotionNode ParentNode { get; set; }
		public int LinkId { get; set; }
		public object ExtraInfo { get; set; }
		public IpeMotionNode ResolvedNode { get; set; }
	}
}
