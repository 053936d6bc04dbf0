/*
 * Adds addresses and sizes for the curve data and X-axis data.
 */
namespace CALVETIX.Acquisition.Model
{
	public interface ICharacteristicCurve : ICharacteristicBase
	{
		uint DataAddress { get; }
		uint DataSize { get; }

		uint XAxisDataAddress { get; }
		uint XAxisDataSize { get; }
	}
}
