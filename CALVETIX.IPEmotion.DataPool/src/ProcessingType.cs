/*
 * Lists how samples are processed: sample, maximum, minimum or mean.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public enum ProcessingType
	{
		Sample = 0,
		Maximum = 1,
		Minimum = 2,
		Mean = 3
	} ;
}
