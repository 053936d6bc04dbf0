/*
 * Wraps a native media stream inside a format context, for reading its timing and codec details or
 * for encoding and writing video frames into it. Streams come either from GetStreams on an opened
 * input, through the internal constructor, or from AddVideoStream and AddAudioStream, which create
 * a new stream with the public constructor. Writing a frame runs EncodeAndWrite, which encodes
 * through the stream's codec context and hands any resulting packet to the format context's
 * WritePacket. WriteBufferedVideoFrames repeats this with no frame to drain the encoder.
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
using msclr;

namespace CALVETIX.Shared.VideoWrapper
{
	public class StreamHandle : IDisposable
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

		internal unsafe AVStream* Handle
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

		internal unsafe StreamHandle(AVStream* ptr)
		{
			this.handle = ptr;
		}

		protected bool Cleaned;

		private unsafe AVStream* handle;
	}

	public class AvStream : StreamHandle
	{
		public unsafe AvCodecContext CodecContext
		{
			get
			{
				// The constructor already wraps the codec pointer at offset 8, so this lazy branch
				// runs only if that wrapper is null.
				if (this.context == null && *(AVCodecContext**)((byte*)this.Handle + 8) != null)
				{
					this.context = new AvCodecContext(*(AVCodecContext**)((byte*)this.Handle + 8));
				}
				return this.context;
			}
		}

		public unsafe int Index
		{
			get
			{
				// Index is the int at offset 0; EncodeAndWrite stamps it on each packet.
				return *(int*)this.Handle;
			}
		}

		public unsafe int Id
		{
			get
			{
				// Id is the int at offset 4, the same int the writing constructor sets.
				return *(int*)((byte*)this.Handle + 4);
			}
		}

		public unsafe long StartTime
		{
			get
			{
				return *(long*)((byte*)this.Handle + 48);
			}
		}

		public unsafe long Duration
		{
			get
			{
				return *(long*)((byte*)this.Handle + 56);
			}
		}

		public unsafe int Frames
		{
			get
			{
				// The 64-bit count is truncated to int.
				return (int)(*(long*)((byte*)this.Handle + 64));
			}
		}

		public unsafe TimeBase TimeInformation
		{
			get
			{
				// The TimeBase points into the stream itself, so setting its Numerator or
				// Denominator changes the stream.
				return new TimeBase((AVRational*)((byte*)this.Handle + 40));
			}
		}

		internal unsafe AvStream(AVStream* stream) : base(stream)
		{
			bool flag = false;
			try
			{
				// Keeps a 480-byte copy of the native stream as it was at construction; later
				// changes to the stream do not show up in it.
				this.rawData = new byte[480];
				IntPtr ptr = new IntPtr(stream);
				Marshal.Copy(ptr, this.rawData, 0, 480);
				// The codec context is wrapped with its internal constructor, so the wrapper never
				// frees the native context.
				this.context = new AvCodecContext(*(AVCodecContext**)((byte*)stream + 8));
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
		/// Adds a new stream with the given id to the format context, for writing.
		/// </summary>
		public unsafe AvStream(AvFormatContext formatContext, int id) : this(Module1.avformat_new_stream(formatContext.op_Explicit(), null))
		{
			*(int*)((byte*)this.Handle + 4) = id;
		}

		/// <summary>
		/// Encodes the frame and writes the packet, if the encoder gave one, to this stream.
		/// Returns false when the encoder fails.
		/// </summary>
		public unsafe bool WriteVideoFrame(AvFormatContext formatContext, AvFrameWrite frame)
		{
			return this.EncodeAndWrite(formatContext, frame.Handle);
		}

		/// <summary>
		/// Writes up to count frames that the encoder still holds; it stops when none is left.
		/// </summary>
		public unsafe void WriteBufferedVideoFrames(AvFormatContext formatContext, int count)
		{
			// Example: with count 10 and three frames held by the encoder, three packets are
			// written; the fourth call gets no packet and ends the loop.
			for (int i = 0; i < count; i++)
			{
				if (!this.EncodeAndWrite(formatContext, null))
				{
					break;
				}
			}
		}

		private unsafe bool EncodeAndWrite(AvFormatContext formatContext, AVFrame* frame)
		{
			using (AvPacket avPacket = new AvPacket())
			{
				int gotPacket = 0;
				// A negative encoder result returns false before any packet is written; on every
				// path the using block disposes the packet.
				if (Module1.avcodec_encode_video2(this.CodecContext.op_Explicit(), avPacket.op_Explicit(), frame, &gotPacket) < 0)
				{
					return false;
				}
				if (gotPacket != 0)
				{
					avPacket.StreamIndex = this.Index;
					formatContext.WritePacket(avPacket, this);
				}
				// A frame the encoder keeps for later counts as written; without a frame, no packet
				// means that none is left.
				return gotPacket != 0 || frame != null;
			}
		}

		protected override unsafe void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (this.needFree)
			{
				Module1.av_freep(Handle);
			}
		}

		private bool needFree;

		private byte[] rawData;

		private AvCodecContext context;
	}
}
