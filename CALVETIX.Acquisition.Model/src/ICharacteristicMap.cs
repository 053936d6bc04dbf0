/*
 * Adds a Y-axis description, its size, address and data size.
 */
namespace CALVETIX.Acquisition.Model
{
	public interface ICharacteristicMap : ICharacteristicCurve
	{
		int ArraySizeY { get; }
		IAxisDescription AxisDescriptionY { get; }

		uint YAxisDataAddress { get; }
		uint YAxisDataSize { get; }
	}
}
