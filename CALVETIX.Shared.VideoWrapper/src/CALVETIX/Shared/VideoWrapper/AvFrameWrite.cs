using MotionPixelFormat = CALVETIX.Shared.Types.MotionPixelFormat;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvFrameWrite : AvFrame
	{
		protected unsafe SwsContext* swsContext;
		protected byte[] bufferArr;

		public AvFrameWrite(MotionPixelFormat format, int width, int height)
			: base(format, width, height)
		{
			try
			{
				InitializePictureData();
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// The picture is freed first, then the base cleanup frees an owned frame, and the scaling
		/// context is released afterwards. The managed buffer is dropped only on an explicit dispose.
		/// </summary>
		protected unsafe override void Cleanup(bool disposing)
		{
			if (!Cleaned)
			{
				ffmpeg.avpicture_free(op_Explicit());
			}
			base.Cleanup(disposing);

			if (disposing && bufferArr != null)
			{
				bufferArr = null;
			}

			// Free Scaling Context
			SwsContext* sc = swsContext;
			if (sc != null)
			{
				ffmpeg.sws_freeContext(sc);
			}

			Cleaned = true;
		}
	}
}
