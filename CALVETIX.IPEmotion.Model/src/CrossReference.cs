/*
 * Describes a reference to a target node; Name reads TargetNode.Name, so TargetNode must be set
 * first.
 */
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Model
{
	public class CrossReference
	{
		public IpeMotionNode TargetNode { get; set; }
		public string Name { get { return TargetNode.Name; } }
		public string Type { get; set; }
		public string Task { get; set; }
		public string AdditionalInformation { get; set; }

	}
}
