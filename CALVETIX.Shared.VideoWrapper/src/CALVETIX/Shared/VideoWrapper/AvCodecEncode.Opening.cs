using System;

namespace CALVETIX.Shared.VideoWrapper
{
	public partial class AvCodecEncode
	{
		internal unsafe AvCodecEncode(AVCodec* codec)
			: base(codec)
		{
		}

		internal unsafe AvCodecEncode(AVCodec* codec, AvCodecContext codecContext)
			: this(codec)
		{
			context = codecContext;
		}

		/// <summary>
		/// Opens the encoder with the settings of the given context, which it then uses.
		/// </summary>
		public unsafe void Open2(AvCodecContext codecContext)
		{
			context = codecContext;
			if (ffmpeg.avcodec_open2(codecContext.op_Explicit(), Handle, null) < 0)
			{
				throw new InvalidOperationException("Cannot open codec.");
			}
		}
	}
}
