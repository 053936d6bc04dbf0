/*
 * Exposes a library output container format: its names, MIME type, file extensions, and default
 * audio and video codecs translated to the program's codec ids. GuessOutputFormat finds a format
 * from a short name, a file name or a MIME type. CreateAudioEncoder and CreateVideoEncoder turn
 * the format's codecs into encoder wrappers.
 */
using System;
using MotionCodecId = CALVETIX.Shared.Types.MotionCodecId;

namespace CALVETIX.Shared.VideoWrapper
{
	public class AvOutputFormat : OutputFormatHandleBase
	{
		unsafe internal AvOutputFormat(AVOutputFormat* context)
			: base(context)
		{
		}

		public unsafe string Name
		{
			get
			{
				return new string(Handle->name);
			}
		}

		public unsafe MotionCodecId AudioCodec
		{
			get
			{
				return AvUtility.AVToMotionCodecId(Handle->audio_codec);
			}
			set
			{
				AVCodecID av_id;
				// Unlike VideoCodec, this mapping has no RAWVIDEO case, so RAWVIDEO and any other
				// unlisted id store AV_CODEC_ID_NONE.
				switch (value)
				{
					case MotionCodecId.NONE: av_id = AVCodecID.AV_CODEC_ID_NONE;
						break;
					case MotionCodecId.MJPEG: av_id = AVCodecID.AV_CODEC_ID_MJPEG;
						break;
					case MotionCodecId.MPEG4: av_id = AVCodecID.AV_CODEC_ID_MPEG4;
						break;
					case MotionCodecId.H264: av_id = AVCodecID.AV_CODEC_ID_H264;
						break;
					default: av_id = AVCodecID.AV_CODEC_ID_NONE;
						break;
				}
				this.Handle->audio_codec = av_id;
			}
		}

		public unsafe MotionCodecId VideoCodec
		{
			get
			{
				return AvUtility.AVToMotionCodecId(Handle->video_codec);
			}
			set
			{
				AVCodecID av_id;
				av_id = AvUtility.MotionToAVCodecId(value);
				this.Handle->video_codec = av_id;
			}
		}

		public unsafe string LongName
		{
			get
			{
				return new string(Handle->long_name);
			}			
		}

		public unsafe string MimeType
		{
			get
			{
				return new string(Handle->mime_type);
			}			
		}

		public unsafe string[] FileTypes
		{
			get
			{
				var types = new string(Handle->extensions);
				// Extensions are split on commas without trimming, so "mp4,m4v" gives two entries.
				return types.Split(new char[] {','});
			}
		}

		unsafe public static AvOutputFormat GuessOutputFormat(string name, string filename, string mime)
		{
			// All formats are registered first so the guess can see them.
			ffmpeg.av_register_all();

			sbyte* pName = null;
			sbyte* pFilename = null;
			sbyte* pMime = null;
			// Null or empty arguments are passed as null pointers. Each other argument is copied
			// to an unmanaged ANSI string and freed right after the guess.
			if (!String.IsNullOrEmpty(name))
			{
				pName = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(name).ToPointer();
			}
			if (!String.IsNullOrEmpty(filename))
			{
				pFilename = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(filename).ToPointer();
			}
			if (!String.IsNullOrEmpty(mime))
			{
				pMime = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(mime).ToPointer();
			}

			AVOutputFormat *pOutputFormat = ffmpeg.av_guess_format(pName, pFilename, pMime);

			if (pName != null)
			{
				IntPtr ip = new IntPtr(pName);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ip);
			}
			if (pFilename != null)
			{
				IntPtr ip = new IntPtr(pFilename);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ip);
			}
			if (pMime != null)
			{
				IntPtr ip = new IntPtr(pMime);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(ip);
			}

			return pOutputFormat != null ? new AvOutputFormat(pOutputFormat) : null;
		}

		public AvCodec CreateAudioEncoder()
		{
			// Returns null when the format has no audio codec; FindEncoder can also return null
			// when no encoder is found.
			if (this.AudioCodec == MotionCodecId.NONE)
			{
				return null;
			}

			return AvCodecEncode.FindEncoder(this.AudioCodec);
		}

		public AvCodec CreateVideoEncoder()
		{
			if (this.VideoCodec == MotionCodecId.NONE)
			{
				return null;
			}
			return AvCodecEncode.FindEncoder(this.VideoCodec);
		}
	}
}
