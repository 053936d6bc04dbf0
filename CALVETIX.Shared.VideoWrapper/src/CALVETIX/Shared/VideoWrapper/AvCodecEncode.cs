/*
 * Looks up a library encoder for a codec id and returns it wrapped with a codec context set to
 * library defaults. It returns null when no encoder exists for the id, and throws if the defaults
 * cannot be applied.
 */
using System;
using MotionCodecId = CALVETIX.Shared.Types.MotionCodecId;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvCodecEncode : AvCodec
	{
		private unsafe AVFrame* destframe;
		private unsafe SwsContext* swsContext;

		unsafe public static AvCodecEncode FindEncoder(MotionCodecId id)
		{
			// Find encoder
			AVCodec* mpegaCodec;
			AVCodecID av_id;
			av_id = AvUtility.MotionToAVCodecId(id);
			mpegaCodec = ffmpeg.avcodec_find_encoder(av_id);
			if (mpegaCodec == null)
			{
				return null;
			}

			AvCodecContext clContext;
			AvCodecEncode clRet = new AvCodecEncode(mpegaCodec);

			clContext = new AvCodecContext(mpegaCodec);
			clRet.context = clContext;

			if (ffmpeg.avcodec_get_context_defaults3(clContext.op_Explicit(), mpegaCodec) < 0)
			{
				throw new InvalidOperationException("Cannot get default codec context.");
			}

			return clRet;
		}
	}
}
