/*
 * Declares plain value sets used across the wrapper. AvSeekFlag values are distinct bits meant to
 * be OR-ed into a seek flags argument. CodecType's Video (0) and Audio (1) are the integers that
 * stream creation stores.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using msclr;

namespace CALVETIX.Shared.VideoWrapper
{
	public enum AudioFormat
	{
		None = -1,
		Unsigned8,
		Signed16,
		Signed24,
		Signed32,
		Float
	}

	public enum AvSeekFlag
	{
		BACKWARD = 1,
		BYTE,
		ANY = 4,
		FRAME = 8
	}

	public enum CodecType
	{
		Unknown = -1,
		Video,
		Audio,
		Data,
		Subtitle,
		NB
	}

	public enum MotionEstimation
	{
		Zero = 1,
		FULL,
		LOG,
		PHODS,
		EPZS,
		X1,
		HEX,
		UMH,
		ITER,
		TESA
	}
}
