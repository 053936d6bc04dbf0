/*
 * Wraps a library video frame together with a pixel format and size kept on the managed side. The
 * public and size constructors allocate a frame and own it, while the pointer constructor wraps an
 * existing frame without owning it. Cleanup therefore frees the frame only when it is owned, and
 * only once.
 */
using System.Drawing;
using MotionPixelFormat = CALVETIX.Shared.Types.MotionPixelFormat;

namespace CALVETIX.Shared.VideoWrapper
{
	public class AvFrame : FrameHandleBase
	{
		private bool needFree;
		private MotionPixelFormat format;
		private Size size;

		public unsafe AvFrame(MotionPixelFormat format, int width, int height)
			: base(ffmpeg.avcodec_alloc_frame())
		{
			try
			{
				this.format = format;
				Size newSize = new Size(width, height);
				size = newSize;
				needFree = true;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		unsafe internal AvFrame(AVFrame* frame)
			: base(frame)
		{
			try
			{
				// Borrowed frames are never freed here, and their format and size stay at their
				// defaults.
				needFree = false;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		internal unsafe AvFrame(MotionPixelFormat format, Size size)
			: base(ffmpeg.avcodec_alloc_frame())
		{
			try
			{
				this.format = format;
				this.size = size;
				needFree = true;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		public MotionPixelFormat Format { get { return format; } }
		public Size Size { get { return size; } }
		public int Width { get { return size.Width; } }
		public int Height { get { return size.Height; } }

		public unsafe int PresentationTimeStamp
		{
			get
			{
				// The cast to int drops the high bits of timestamps outside the int range.
				return (int)Handle->pkt_pts;
			}
			set
			{
				Handle->pkt_pts = value;
			}
		}

		public unsafe bool IsKeyframe
		{
			get
			{
				return Handle->key_frame != 0;
			}
		}

		public unsafe AVPicture* op_Explicit()
		{
			return (AVPicture*)Handle;
		}

		protected unsafe override void Cleanup(bool disposing)
		{
			if (needFree && !Cleaned)
			{
				ffmpeg.av_free(Handle);
			}

			Cleaned = true;
		}
	}
}
