/*
 * Twelve alignments ordered row by row, so a value is the row times four plus the column. For
 * example, MiddleRight is 1*4+2 = 6.
 */
namespace CALVETIX.Visual.Types
{
	public enum TextAlignment
	{
		TopLeft = 0,
		TopCenter = 1,
		TopRight = 2,
		TopJustify = 3,
		MiddleLeft = 4,
		MiddleCenter = 5,
		MiddleRight = 6,
		MiddleJustify = 7,
		BottomLeft = 8,
		BottomCenter = 9,
		BottomRight = 10,
		BottomJustify = 11
	}
}
