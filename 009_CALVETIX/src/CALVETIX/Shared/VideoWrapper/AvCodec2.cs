using System;

namespace CALVETIX.Shared.VideoWrapper
{
	/// <summary>
	/// Holds a library codec pointer without allocating it. Cleanup here only marks the wrapper, so
	/// disposing never frees the codec.
	/// </summary>
	public class AvCodec2 : IDisposable
	{
		protected bool Cleaned;
		private unsafe AVCodec* handle;

		internal unsafe AvCodec2(AVCodec* ptr)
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
