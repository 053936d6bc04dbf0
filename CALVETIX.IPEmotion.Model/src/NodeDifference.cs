/*
 * Holds one difference for an object: its ID, its name, the kind of difference, and the original
 * and compared values as strings.
 */
namespace CALVETIX.IPEmotion.Model
{
	public class NodeDifference
	{
		public string ObjectId { get; set; }
		public string Name { get; set; }
		public DifferenceType Difference { get; set; }
		public string DifferenceName { get; set; }
		public string OriginalValue { get; set; }
		public string ComparisonValue { get; set; }
	}
}
