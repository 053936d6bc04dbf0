/*
 * Translates pixel formats and codec ids between the program's own enums and the library's. Each
 * pair of methods covers the same listed values, so those round-trip unchanged. Any value outside
 * the list maps to NONE in either direction.
 */
using MotionPixelFormat = CALVETIX.Shared.Types.MotionPixelFormat;
using MotionCodecId = CALVETIX.Shared.Types.MotionCodecId;

namespace CALVETIX.Shared.VideoWrapper
{
	public class AvUtility
	{
		public static AVPixelFormat MotionToAVPixelFormat(MotionPixelFormat fmt)
		{
			// Covers nine formats: NONE, BGR24, RGB24, and the planar YUV 4:2:0, 4:2:2 and 4:4:4
			// formats with their full-range J variants.
			switch (fmt)
			{
				case MotionPixelFormat.NONE:
					return AVPixelFormat.AV_PIX_FMT_NONE;
				case MotionPixelFormat.BGR24:
					return AVPixelFormat.AV_PIX_FMT_BGR24;
				case MotionPixelFormat.RGB24:
					return AVPixelFormat.AV_PIX_FMT_RGB24;
				case MotionPixelFormat.YUV420P:
					return AVPixelFormat.AV_PIX_FMT_YUV420P;
				case MotionPixelFormat.YUV422P:
					return AVPixelFormat.AV_PIX_FMT_YUV422P;
				case MotionPixelFormat.YUV444P:
					return AVPixelFormat.AV_PIX_FMT_YUV444P;
				case MotionPixelFormat.YUVJ420P:
					return AVPixelFormat.AV_PIX_FMT_YUVJ420P;
				case MotionPixelFormat.YUVJ422P:
					return AVPixelFormat.AV_PIX_FMT_YUVJ422P;
				case MotionPixelFormat.YUVJ444P:
					return AVPixelFormat.AV_PIX_FMT_YUVJ444P;
			}
			// Any unlisted value becomes AV_PIX_FMT_NONE, which callers see as no format.
			return AVPixelFormat.AV_PIX_FMT_NONE;
		}

		public static MotionPixelFormat AVToMotionPixelFormat(AVPixelFormat fmt)
		{
			switch (fmt)
			{
				case AVPixelFormat.AV_PIX_FMT_NONE:
					return MotionPixelFormat.NONE;
				case AVPixelFormat.AV_PIX_FMT_RGB24:
					return MotionPixelFormat.RGB24;
				case AVPixelFormat.AV_PIX_FMT_YUV420P:
					return MotionPixelFormat.YUV420P;
				case AVPixelFormat.AV_PIX_FMT_BGR24:
					return MotionPixelFormat.BGR24;
				case AVPixelFormat.AV_PIX_FMT_YUV422P:
					return MotionPixelFormat.YUV422P;
				case AVPixelFormat.AV_PIX_FMT_YUV444P:
					return MotionPixelFormat.YUV444P;
				case AVPixelFormat.AV_PIX_FMT_YUVJ420P:
					return MotionPixelFormat.YUVJ420P;
				case AVPixelFormat.AV_PIX_FMT_YUVJ422P:
					return MotionPixelFormat.YUVJ422P;
				case AVPixelFormat.AV_PIX_FMT_YUVJ444P:
					return MotionPixelFormat.YUVJ444P;
			}

			// Library formats outside the nine listed, such as other packed RGB layouts, come back
			// as NONE, so the source format cannot be recovered.
			return MotionPixelFormat.NONE;
		}

		/// <summary>
		/// Only these five codec ids are known; any other id maps to AV_CODEC_ID_NONE, for which no
		/// codec will be found.
		/// </summary>
		public static AVCodecID MotionToAVCodecId(MotionCodecId id)
		{
			switch (id)
			{
				case MotionCodecId.NONE:
					return AVCodecID.AV_CODEC_ID_NONE;
				case MotionCodecId.MJPEG:
					return AVCodecID.AV_CODEC_ID_MJPEG;
				case MotionCodecId.MPEG4:
					return AVCodecID.AV_CODEC_ID_MPEG4;
				case MotionCodecId.H264:
					return AVCodecID.AV_CODEC_ID_H264;
				case MotionCodecId.RAWVIDEO:
					return AVCodecID.AV_CODEC_ID_RAWVIDEO;
			}
			return AVCodecID.AV_CODEC_ID_NONE;
		}

		public static MotionCodecId AVToMotionCodecId(AVCodecID id)
		{
			switch (id)
			{
				case AVCodecID.AV_CODEC_ID_NONE:
					return MotionCodecId.NONE;
				case AVCodecID.AV_CODEC_ID_MJPEG:
					return MotionCodecId.MJPEG;
				case AVCodecID.AV_CODEC_ID_MPEG4:
					return MotionCodecId.MPEG4;
				case AVCodecID.AV_CODEC_ID_H264:
					return MotionCodecId.H264;
				case AVCodecID.AV_CODEC_ID_RAWVIDEO:
					return MotionCodecId.RAWVIDEO;
			}
			// Any other library codec comes back as NONE. An output format whose default codec is
			// unlisted therefore looks codec-less, and CreateAudioEncoder or CreateVideoEncoder
			// return null for it.
			return MotionCodecId.NONE;
		}
	}
}
