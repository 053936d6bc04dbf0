/*
 * Holds a raw library frame pointer for subclasses and provides the dispose pattern. The base
 * Cleanup frees nothing and only marks the object cleaned, leaving release of the frame to
 * overrides such as AvFrame.
 */
using System;

namespace CALVETIX.Shared.VideoWrapper
{
	public class FrameHandleBase : IDisposable
	{
		protected bool Cleaned;
		private unsafe AVFrame* handle;

		internal unsafe FrameHandleBase(AVFrame* ptr)
		{
			handle = ptr;
		}

		internal unsafe AVFrame* Handle
		{
			get
			{
				return handle;
			}
		}

		internal unsafe AVFrame* op_Explicit()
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
