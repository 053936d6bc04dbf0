using std;

/// <summary>
/// Module-level functions of the wrapper: the FFmpeg entry points, and the C runtime and string
/// helpers, which are written here.
/// </summary>
internal unsafe class Module1 : ffmpeg
{
	/// <summary>
	/// Copies the terminated string with its terminator. A string that does not fit leaves an
	/// empty string and returns ERANGE (34).
	/// </summary>
	internal static int strcpy_s(sbyte* dest, uint size, sbyte* src)
	{
		for (uint i = 0; i < size; i++)
		{
			dest[i] = src[i];
			if (src[i] == 0)
			{
				return 0;
			}
		}
		dest[0] = 0;
		return 34;
	}

	internal static void CopyNativeBuffer(NativeBuffer* target, NativeBuffer* source)
	{
		*target = *source;
	}

	internal static void ReleaseNativeBuffer(NativeBuffer* target, bool release, uint length)
	{
		*target = default(NativeBuffer);
	}
}
