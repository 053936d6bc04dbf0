/*
 * A scaling whose only own members are a settable factor and offset.
 */
namespace CALVETIX.Acquisition.Model
{
	public interface IFactorOffsetScaling : IScaling
	{
		double Factor { get; set; }
		double Offset { get; set; }
	}
}
