/*
 * Finds a library decoder for a codec id and prepares to convert decoded pictures to packed BGR24.
 * FindDecoder builds the wrapper and its codec context with library defaults.
 * InitializePictureData then allocates an unmanaged picture buffer, binds it to the destination
 * frame, and creates a scaler from the source format to BGR24 at the same size. Cleanup releases
 * the context, the buffer, the frames and the scaler once.
 */
using System;
using System.Linq;
using MotionPixelFormat = CALVETIX.Shared.Types.MotionPixelFormat;
using MotionCodecId = CALVETIX.Shared.Types.MotionCodecId;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvCodecDecode : AvCodec
	{
		private unsafe AVFrame* destframe;
		private unsafe SwsContext* swsContext;

		private unsafe byte* ptrPictureBuffer;

		public AvSamples DecodeAudio(AvPacket packet)
		{
			return null;
		}

		unsafe public static AvCodecDecode FindDecoder(MotionCodecId id)
		{
			// Find decoder
			AVCodec* mpegaCodec;
			AVCodecID av_id;
			av_id = AvUtility.MotionToAVCodecId(id);
			mpegaCodec = ffmpeg.avcodec_find_decoder(av_id);
			if (mpegaCodec == null)
			{
				return null;
			}

			AvCodecContext clContext;
			AvCodecDecode clRet = new AvCodecDecode(mpegaCodec);

			clContext = new AvCodecContext(mpegaCodec);
			// The context is attached before the defaults are set, so the wrapper's cleanup
			// disposes it.
			clRet.context = clContext;

			if (ffmpeg.avcodec_get_context_defaults3(clContext.op_Explicit(), mpegaCodec) < 0)
			{
				throw new InvalidOperationException("Cannot get default codec context.");
			}

			return clRet;
		}

		unsafe public System.IntPtr PictureData
		{
			get
			{
				return new IntPtr(ptrPictureBuffer);
			}
		}

		unsafe void InitializePictureData(int srcWidth, int srcHeight, AVPixelFormat srcPixelFormat)
		{
			int bufferArraySize;

			// Check for the widths: they must be divisable by 4
			int mod4 = srcWidth * 3 % 4;
			if (mod4 != 0)
			{
				// Adding the remainder makes the BGR24 row size a multiple of 4: width 641 gives
				// 1923 % 4 = 3, so the width becomes 644 and rows are 1932 bytes. The new width is
				// also written into the codec context.
				srcWidth = (mod4) + srcWidth;
				context.Handle->width = srcWidth;
			}

			int buffersize = ffmpeg.avpicture_get_size(AVPixelFormat.AV_PIX_FMT_BGR24, srcWidth, srcHeight);
			// The buffer is never smaller than 172800 bytes, whatever the picture size.
			int buffersize_max = Math.Max(buffersize, 172800);

			bufferArraySize = buffersize_max;

			// Populating the AvPicture structure of destframe
			ptrPictureBuffer = (byte*)System.Runtime.InteropServices.Marshal.AllocHGlobal(bufferArraySize).ToPointer();
			ffmpeg.avpicture_fill((AVPicture*)destframe, ptrPictureBuffer, AVPixelFormat.AV_PIX_FMT_BGR24, srcWidth, srcHeight);

			swsContext = ffmpeg.sws_getContext(srcWidth, srcHeight, srcPixelFormat, srcWidth, srcHeight, AVPixelFormat.AV_PIX_FMT_BGR24, (int)SwsFlags.SWS_FAST_BILINEAR, 0, 0, 0);
		}

		unsafe protected override void Cleanup(bool disposing)
		{
			if (!Cleaned)
			{
				// The base cleanup disposes the codec context on an explicit dispose, and the null
				// checks below skip pointers that were never set.
				base.Cleanup(disposing);

				// Free BitmapBuffer
				byte* ptrPictureBufferHandle = ptrPictureBuffer;
				if (ptrPictureBufferHandle != null)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(ptrPictureBuffer));
				}

				// Free decoded frame
				AVFrame* srcFrame = frame;
				if (srcFrame != null)
				{
					ffmpeg.av_frame_free(&srcFrame);
				}

				// Free destFrame
				AVFrame* destFrame = destframe;
				if (destFrame != null)
				{
					ffmpeg.av_free(destFrame);
				}

				// Free scaling context
				SwsContext* sc = swsContext;
				if (sc != null)
				{
					ffmpeg.sws_freeContext(sc);
				}

				Cleaned = true;
			}
		}
	}
}
