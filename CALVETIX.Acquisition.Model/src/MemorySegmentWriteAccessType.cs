/*
 * Holds the write permissions for IXcpCalibrationPage.WriteAccess, matching the read-access enum
 * member for member.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum MemorySegmentWriteAccessType
	{
		WRITE_ACCESS_NOT_ALLOWED,
		WRITE_ACCESS_WITHOUT_ECU_ONLY,
		WRITE_ACCESS_WITH_ECU_ONLY ,
		WRITE_ACCESS_DONT_CARE 
	}
}
