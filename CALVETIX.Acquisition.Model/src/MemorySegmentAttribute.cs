/*
 * Holds the two values of IXcpCalibrationPage.Attribute; INTERN, the first, is the default.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum MemorySegmentAttribute
	{
		INTERN,
		EXTERN
	}
}
