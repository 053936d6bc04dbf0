/*
 * Holds the read permissions for IXcpCalibrationPage.ReadAccess; reordering members changes their
 * numeric values.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum MemorySegmentReadAccessType
	{
		READ_ACCESS_NOT_ALLOWED,
		READ_ACCESS_WITHOUT_ECU_ONLY,
		READ_ACCESS_WITH_ECU_ONLY,
		READ_ACCESS_DONT_CARE
	}
}
