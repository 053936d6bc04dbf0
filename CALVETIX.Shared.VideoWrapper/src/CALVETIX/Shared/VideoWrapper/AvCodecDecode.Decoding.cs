using System;
using System.Runtime.InteropServices;
using MotionPixelFormat = CALVETIX.Shared.Types.MotionPixelFormat;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvCodecDecode
	{
		/// <summary>
		/// The frame the decoder writes; DecodeFrame converts it into destframe.
		/// </summary>
		private unsafe AVFrame* frame;

		internal unsafe AvCodecDecode(AVCodec* codec)
			: base(codec)
		{
			destframe = ffmpeg.avcodec_alloc_frame();
			frame = ffmpeg.avcodec_alloc_frame();
		}

		internal unsafe AvCodecDecode(AVCodec* codec, AvCodecContext codecContext)
			: this(codec)
		{
			context = codecContext;
		}

		/// <summary>
		/// Sets the picture size and format the packets carry, and the codec's extra data, before
		/// Open.
		/// </summary>
		public unsafe void InitializePictureData(int width, int height, MotionPixelFormat pixelFormat, byte[] extradata)
		{
			context.Width = width;
			context.Height = height;
			*(int*)((byte*)context.Handle + 140) = (int)AvUtility.MotionToAVPixelFormat(pixelFormat);
			if (extradata != null && extradata.Length > 0)
			{
				// The library reads up to 64 bytes past the end, so the copy is padded with zeros.
				byte* data = (byte*)ffmpeg.av_mallocz(new UIntPtr((uint)extradata.Length + 64u));
				Marshal.Copy(extradata, 0, new IntPtr(data), extradata.Length);
				*(byte**)((byte*)context.Handle + 1024) = data;
				*(int*)((byte*)context.Handle + 1032) = extradata.Length;
			}
			InitializePictureData(width, height, AvUtility.MotionToAVPixelFormat(pixelFormat));
		}

		/// <summary>
		/// Opens the decoder; the BGR24 picture is set up from the context unless that was done.
		/// </summary>
		public unsafe void Open()
		{
			if (ffmpeg.avcodec_open2(context.op_Explicit(), Handle, null) < 0)
			{
				throw new InvalidOperationException("Cannot open codec.");
			}
			if (ptrPictureBuffer == null)
			{
				InitializePictureData(context.Width, context.Height, (AVPixelFormat)context.PixelFmt);
			}
		}

		public void Close()
		{
			context.Close();
		}

		/// <summary>
		/// Decodes the packet (null drains the decoder) and, when a picture comes out and display
		/// is set, converts it into PictureData. Returns whether PictureData holds a new picture,
		/// so a packet the decoder rejects gives false.
		/// </summary>
		public unsafe bool DecodeFrame(AvPacket packet, int streamIndex, bool display)
		{
			int gotPicture = 0;
			if (ffmpeg.avcodec_decode_video2(context.op_Explicit(), frame, &gotPicture, packet != null ? packet.op_Explicit() : null) < 0
				|| gotPicture == 0 || !display)
			{
				return false;
			}

			// The conversion follows the format the decoder delivers, which can differ from the
			// one announced.
			swsContext = ffmpeg.sws_getCachedContext(swsContext, frame->width, frame->height, (AVPixelFormat)frame->format, context.Width, context.Height, AVPixelFormat.AV_PIX_FMT_BGR24, (int)SwsFlags.SWS_FAST_BILINEAR, 0, 0, 0);
			ffmpeg.sws_scale(swsContext, (byte**)frame->data, frame->linesize, 0, frame->height, (byte**)destframe->data, destframe->linesize);
			return true;
		}

		public unsafe bool DecodeFrame(byte[] data, bool display)
		{
			using (AvPacket packet = new AvPacket())
			{
				fixed (byte* ptr = data)
				{
					packet.op_Explicit()->data = ptr;
					packet.op_Explicit()->size = data.Length;
					try
					{
						return DecodeFrame(packet, 0, display);
					}
					finally
					{
						packet.ResetData();
					}
				}
			}
		}
	}
}
