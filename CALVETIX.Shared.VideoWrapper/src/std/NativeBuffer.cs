/*
 * Mirrors a 24-byte native structure so managed code can pass it by pointer; CopyAssign and
 * ReleaseBuffer forward copying and releasing to native module functions, which do all the work.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using msclr;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[UnsafeValueType]
	[NativeCppClass]
	internal struct NativeBuffer
	{
		[SpecialName]
		public unsafe static void CopyAssign(NativeBuffer* target, NativeBuffer* source)
		{
			Module1.CopyNativeBuffer(target, source);
		}

		[SpecialName]
		public unsafe static void ReleaseBuffer(NativeBuffer* target)
		{
			Module1.ReleaseNativeBuffer(target, true, 0u);
		}
	}
}
