/*
 * How an image fits its area: normal, stretched, centered or zoomed.
 */
namespace CALVETIX.Visual.Types
{
	public enum ImageSizeMode
	{
		Normal = 0,
		StretchImage = 1,
		CenterImage = 2,
		ZoomImage = 3
	}
}
