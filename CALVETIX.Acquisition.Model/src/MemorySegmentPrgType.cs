namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Purpose of a memory segment. It determines how the segment is treated during flashing and
	/// checksum calculation.
	/// </summary>
	public enum MemorySegmentPrgType
	{
		CODE,
		DATA,
		OFFLINE_DATA,
		VARIABLES,
		SERAM,
		RESERVED,
		CALIBRATION_VARIABLES,			//	a lot of data and no constant checksum
		EXCLUDE_FROM_FLASH,				// memory nodes with code that cannot be flashed to ECU via FlashProgramming Descriptiion, e.g. generic edit signals or special memory
										// locations that cannot be accessed or be flashed. This memory segments do not occur in BootloaderData!
	}
}
