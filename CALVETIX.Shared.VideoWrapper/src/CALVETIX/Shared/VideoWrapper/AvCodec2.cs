using System;

namespace CALVETIX.Shared.VideoWrapper
{
	/// <summary>
	/// Holds a library codec pointer without allocating it. Cleanup disposes the codec context and
	/// marks the wrapper, so disposing never frees the codec.
	/// </summary>
	public class AvCodec : IDisposable
	{
		protected bool Cleaned;
		private unsafe AVCodec* handle;
		internal AvCodecContext context;

		internal unsafe AvCodec(AVCodec* ptr)
		{
			handle = ptr;
		}

		internal unsafe AVCodec* op_Explicit()
		{
			return handle;
		}

		internal unsafe AVCodec* Handle
		{
			get
			{
				return handle;
			}
		}

		protected virtual void Cleanup(bool disposing)
		{
			if (disposing && context != null)
			{
				context.Dispose();
			}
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
