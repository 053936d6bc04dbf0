/*
 * Wraps native rationals and codec contexts so managed code can read and set encoding parameters
 * directly in native memory. TimeBase reads and writes the two ints of a rational in place.
 * AvCodecContext exposes fixed-offset fields of a codec context, configures an encoder through
 * SetTimeInformation and SetAdditionalProperties, and finds decoders or encoders for its stored
 * codec id. A codec context either belongs to a stream, through the internal constructor, and is
 * not freed here, or is allocated for a codec, through the public constructor, and is freed on
 * cleanup. In both cases Close shuts an open codec at most once.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using CALVETIX.Shared.Types;
using msclr;

namespace CALVETIX.Shared.VideoWrapper
{
	public class TimeBase : RationalHandle
	{
		/// <summary>
		/// Numerator is the int at offset 0 and Denominator the int at offset 4 of the rational.
		/// </summary>
		public unsafe int Numerator
		{
			get
			{
				return *(int*)this.Handle;
			}

			set
			{
				*(int*)this.Handle = value;
			}
		}

		public unsafe int Denominator
		{
			get
			{
				return *(int*)((byte*)this.Handle + 4);
			}

			set
			{
				*(int*)((byte*)this.Handle + 4) = value;
			}
		}

		public unsafe double FrameRate
		{
			get
			{
				double result;
				// Returns denominator over numerator, so a 1/25 time base gives 25.0; a numerator
				// of zero or below gives 1.0 instead of dividing.
				if (*(int*)this.Handle > 0)
				{
					result = *(int*)((byte*)this.Handle + 4) / (double)(*(int*)this.Handle);
				}
				else
				{
					result = 1.0;
				}
				return result;
			}
		}

		/// <summary>
		/// Copies both ints into the caller's rational s and returns s; the wrapped rational is not
		/// changed.
		/// </summary>
		[SpecialName]
		public unsafe AVRational* op_Explicit(AVRational* s)
		{
			*(int*)s = *(int*)this.Handle;
			*(int*)((byte*)s + 4) = *(int*)((byte*)this.Handle + 4);
			return s;
		}

		/// <summary>
		/// The wrapper does not copy the rational; all reads and writes go to ptr.
		/// </summary>
		public unsafe TimeBase(AVRational* ptr) : base(ptr)
		{
		}
	}

	/// <summary>
	/// Holds the raw codec context pointer; AvCodecContext overrides Cleanup to close and free it,
	/// and sets Cleaned itself.
	/// </summary>
	public class CodecContextHandle : IDisposable
	{
		void OnFinalize()
		{
			this.Cleanup(false);
		}

		void OnDestroy()
		{
			this.Cleanup(true);
			GC.SuppressFinalize(this);
		}

		[SpecialName]
		internal unsafe AVCodecContext* op_Explicit()
		{
			return this.handle;
		}

		internal unsafe AVCodecContext* Handle
		{
			get
			{
				return this.handle;
			}
		}

		protected virtual void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.Cleaned = true;
		}

		/// <summary>
		/// Both branches run Cleanup; only the disposing branch lets AvCodecContext close the codec
		/// before freeing it.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Cleanup(true);
				GC.SuppressFinalize(this);
			}
			else
			{
				this.Cleanup(false);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe CodecContextHandle(AVCodecContext* ptr)
		{
			this.handle = ptr;
		}

		/// <summary>
		/// Guards AvCodecContext.Close and Cleanup so neither acts after cleanup.
		/// </summary>
		protected bool Cleaned;

		private unsafe AVCodecContext* handle;
	}

	public class AvCodecContext : CodecContextHandle
	{
		/// <summary>
		/// Each property below reads or writes a 32-bit value at a fixed byte offset of the native
		/// codec context; properties without a setter are read-only here.
		/// </summary>
		public unsafe int Bitrate
		{
			get
			{
				return *(int*)((byte*)this.Handle + 72);
			}

			set
			{
				*(int*)((byte*)this.Handle + 72) = value;
			}
		}

		public unsafe int Channels
		{
			get
			{
				return *(int*)((byte*)this.Handle + 416);
			}
			set
			{
				*(int*)((byte*)this.Handle + 416) = value;
			}
		}

		public unsafe int SampleRate
		{
			get
			{
				return *(int*)((byte*)this.Handle + 412);
			}
			set
			{
				*(int*)((byte*)this.Handle + 412) = value;
			}
		}

		public unsafe int BitrateTolerance
		{
			get
			{
				return *(int*)((byte*)this.Handle + 76);
			}
		}

		public unsafe int FrameSize
		{
			get
			{
				return *(int*)((byte*)this.Handle + 424);
			}
		}

		public unsafe int Flags
		{
			get
			{
				return *(int*)((byte*)this.Handle + 88);
			}
		}

		public unsafe CodecType Type
		{
			get
			{
				// Offset 8 holds the media kind; AddVideoStream and AddAudioStream write 0 and 1
				// to it directly.
				return (CodecType)(*(int*)((byte*)this.Handle + 8));
			}

			set
			{
				*(int*)((byte*)this.Handle + 8) = (int)value;
			}
		}

		public unsafe MotionEstimation MotionEstimationMethod
		{
			get
			{
				return (MotionEstimation)(*(int*)((byte*)this.Handle + 144));
			}
		}

		/// <summary>
		/// Only MJPEG, MPEG4, H264 and RAWVIDEO are mapped; None and any other value are stored as
		/// AV_CODEC_ID_NONE, and other library ids read back as None.
		/// </summary>
		public unsafe MotionCodecId Id
		{
			get
			{
				return AvUtility.AVToMotionCodecId((AVCodecID)(*(int*)((byte*)this.Handle + 48)));
			}
			set
			{
				AVCodecID avcodecID = AvUtility.MotionToAVCodecId(value);
				*(int*)((byte*)this.Handle + 48) = (int)avcodecID;
			}
		}

		public unsafe int Width
		{
			get
			{
				return *(int*)((byte*)this.Handle + 120);
			}
			set
			{
				*(int*)((byte*)this.Handle + 120) = value;
			}
		}

		public unsafe int Height
		{
			get
			{
				return *(int*)((byte*)this.Handle + 124);
			}
			set
			{
				*(int*)((byte*)this.Handle + 124) = value;
			}
		}

		public unsafe int PixelFmt
		{
			get
			{
				return *(int*)((byte*)this.Handle + 140);
			}
		}

		public unsafe int Delay
		{
			get
			{
				return *(int*)((byte*)this.Handle + 116);
			}
		}

		public unsafe int GroupOfPicture
		{
			get
			{
				return *(int*)((byte*)this.Handle + 136);
			}
		}

		public unsafe TimeBase TimeInformation
		{
			get
			{
				// Points into the codec context, so changes through the returned TimeBase modify
				// it; SetTimeInformation writes the same two ints.
				return new TimeBase((AVRational*)((byte*)this.Handle + 104));
			}
		}

		/// <summary>
		/// Writes numerator and denominator at offsets 104 and 108, the rational TimeInformation
		/// wraps; for (1, 25), TimeInformation.FrameRate gives 25.0.
		/// </summary>
		public unsafe void SetTimeInformation(int numerator, int denominator)
		{
			*(int*)((byte*)this.Handle + 104) = numerator;
			*(int*)((byte*)this.Handle + 108) = denominator;
		}

		public unsafe void SetAdditionalProperties(int gopSize, int maxFramesB, MotionPixelFormat pixelFormat, [MarshalAs(UnmanagedType.U1)] bool globalHeader)
		{
			*(int*)((byte*)this.Handle + 136) = gopSize;
			*(int*)((byte*)this.Handle + 156) = maxFramesB;
			// The managed pixel format is shifted by one before the switch, so value -1 maps to
			// case 0 (NONE), 0 to BGR24, 1 to RGB24, and so on up to 7 for YUVJ444P; any other
			// value becomes NONE.
			int num = (int)(pixelFormat + 1);
			AVPixelFormat avpixelFormat;
			switch (num)
			{
			case 0:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_NONE;
				break;
			case 1:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_BGR24;
				break;
			case 2:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_RGB24;
				break;
			case 3:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUV420P;
				break;
			case 4:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUV422P;
				break;
			case 5:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUV444P;
				break;
			case 6:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUVJ420P;
				break;
			case 7:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUVJ422P;
				break;
			case 8:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_YUVJ444P;
				break;
			default:
				avpixelFormat = AVPixelFormat.AV_PIX_FMT_NONE;
				break;
			}
			*(int*)((byte*)this.Handle + 140) = (int)avpixelFormat;
			*(int*)((byte*)this.Handle + 528) = 0;
			*(int*)((byte*)this.Handle + 316) = 0;
			*(int*)((byte*)this.Handle + 324) = 0;
			// When globalHeader is true, bit 22 (4194304) is OR-ed into the flags int at offset 88
			// that Flags reads, keeping any bits already set.
			if (globalHeader)
			{
				int* ptr = (int*)((byte*)this.Handle + 88);
				*ptr |= 4194304;
			}
			// Extra fields are set only when the stored codec id is H264, the value that the Id
			// setter writes for it.
			if (*(int*)((byte*)this.Handle + 48) == (int)AVCodecID.AV_CODEC_ID_H264)
			{
				*(int*)((byte*)this.Handle + 504) = 51;
				*(int*)((byte*)this.Handle + 500) = 2;
				*(float*)((byte*)this.Handle + 492) = 1f;
				*(float*)((byte*)this.Handle + 496) = 1f;
			}
		}

		public unsafe AvFrame CodedFrame
		{
			get
			{
				// Wraps the frame pointer at offset 804 in a new AvFrame on every read.
				return new AvFrame(*(AVFrame**)((byte*)this.Handle + 804));
			}
		}

		/// <summary>
		/// For contexts owned by a stream: needFree stays false, so Cleanup never frees this native
		/// memory.
		/// </summary>
		internal unsafe AvCodecContext(AVCodecContext* context) : base(context)
		{
			bool flag = false;
			try
			{
				this.needFree = false;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Allocates a new context for codec; needFree makes Cleanup free it with av_freep.
		/// </summary>
		public unsafe AvCodecContext(AVCodec* codec) : base(Module1.avcodec_alloc_context3(codec))
		{
			bool flag = false;
			try
			{
				this.needFree = true;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Unlike GetEncoder, this leaves the context's fields as they are.
		/// </summary>
		public unsafe AvCodecDecode GetDecoder()
		{
			return new AvCodecDecode(Module1.avcodec_find_decoder((AVCodecID)(*(int*)((byte*)this.Handle + 48))), this);
		}

		public unsafe AvCodecEncode GetEncoder()
		{
			AVCodec* ptr = Module1.avcodec_find_encoder((AVCodecID)(*(int*)((byte*)this.Handle + 48)));
			// Resets the context's fields to the found codec's defaults, so values set earlier on
			// this context are overwritten; set width, height, time base and the like after this
			// call.
			if (Module1.avcodec_get_context_defaults3(this.Handle, ptr) < 0)
			{
				throw new InvalidOperationException("Cannot get default codec context.");
			}
			return new AvCodecEncode(ptr, this);
		}

		public unsafe void Close()
		{
			// Acts at most once and only before cleanup; avcodec_close runs only when the library
			// reports the codec open, so a context that was never opened is just marked closed.
			if (!this.Cleaned && !this.isClosed)
			{
				this.isClosed = true;
				if (Module1.avcodec_is_open(this.op_Explicit()) != 0)
				{
					Module1.avcodec_close(this.op_Explicit());
				}
			}
		}

		protected override unsafe void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!this.Cleaned)
			{
				// Close runs only on the disposing path; a finalizer-driven cleanup frees memory
				// without closing the codec.
				if (disposing)
				{
					this.Close();
				}
				if (this.needFree && this.Handle != null)
				{
					AVCodecContext* ptr = this.Handle;
					// av_freep frees the context and nulls the local copy; the Handle field keeps
					// the old address, so Cleaned is what blocks reuse.
					Module1.av_freep(&ptr);
				}
				this.Cleaned = true;
			}
		}

		/// <summary>
		/// True only for contexts from the public constructor.
		/// </summary>
		private bool needFree;

		/// <summary>
		/// Set by the first Close so a second call does nothing.
		/// </summary>
		private bool isClosed;
	}
}
