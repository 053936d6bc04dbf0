using System.Drawing.Imaging;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvFrameWrite
	{
		/// <summary>
		/// Allocates the frame's picture in its own format and size.
		/// </summary>
		unsafe void InitializePictureData()
		{
			if (ffmpeg.avpicture_alloc(op_Explicit(), AvUtility.MotionToAVPixelFormat(Format), Width, Height) < 0)
			{
				throw new System.OutOfMemoryException();
			}
		}

		/// <summary>
		/// Converts the bitmap rows (stride bytes each; 24 bpp is BGR in memory, 32 bpp BGRA) into
		/// the frame's picture.
		/// </summary>
		public unsafe void SetPictureData(byte[] pictureData, int stride, int pixelFormat)
		{
			AVPixelFormat srcFormat = pixelFormat == (int)PixelFormat.Format24bppRgb ? AVPixelFormat.AV_PIX_FMT_BGR24 : AVPixelFormat.AV_PIX_FMT_BGRA;
			swsContext = ffmpeg.sws_getCachedContext(swsContext, Width, Height, srcFormat, Width, Height, AvUtility.MotionToAVPixelFormat(Format), (int)SwsFlags.SWS_BICUBIC, 0, 0, 0);
			fixed (byte* src = pictureData)
			{
				byte** srcSlice = stackalloc byte*[4];
				int* srcStride = stackalloc int[4];
				srcSlice[0] = src;
				srcStride[0] = stride;
				ffmpeg.sws_scale(swsContext, srcSlice, srcStride, 0, Height, (byte**)Handle->data, Handle->linesize);
			}
		}
	}
}
