/*
 * Holds a raw library output format pointer and provides the dispose pattern. The base Cleanup
 * releases nothing and only marks the object cleaned, and AvOutputFormat does not override it, so
 * disposing never frees the format.
 */
using System;

namespace CALVETIX.Shared.VideoWrapper
{
	public class OutputFormatHandleBase : IDisposable
	{
		protected bool Cleaned;
		private unsafe AVOutputFormat* handle;

		internal unsafe OutputFormatHandleBase(AVOutputFormat* ptr)
		{
			handle = ptr;
		}

		internal unsafe AVOutputFormat* Handle
		{
			get
			{
				return handle;
			}
		}

		internal unsafe AVOutputFormat* op_Explicit()
		{
			return handle;
		}

		protected virtual void Cleanup(bool disposing)
		{
			Cleaned = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Cleanup(true);
				GC.SuppressFinalize(this);
			}
			else
			{
				Cleanup(false);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
