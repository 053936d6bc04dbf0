/*
 * Holds a pointer to a native rational, a numerator and denominator pair, that TimeBase reads and
 * writes through. The handle does not own that memory, because Cleanup only sets Cleaned. The
 * value pointed to must therefore outlive the wrapper, such as the stream or codec context it
 * points into.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using msclr;

[assembly:AssemblyVersion("0.0.0.0")]
[assembly:CLSCompliant(true)]
namespace CALVETIX.Shared.VideoWrapper {
	public class RationalHandle : IDisposable
	{
		void OnFinalize()
		{
			this.Cleanup(false);
		}

		void OnDestroy()
		{
			this.Cleanup(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe AVRational* Handle
		{
			get
			{
				return this.handle;
			}
		}

		protected virtual void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.Cleaned = true;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Cleanup(true);
				GC.SuppressFinalize(this);
			}
			else
			{
				this.Cleanup(false);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe RationalHandle(AVRational* ptr)
		{
			this.handle = ptr;
		}

		protected bool Cleaned;

		private unsafe AVRational* handle;
	}
}
