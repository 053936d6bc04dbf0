/*
 * Wraps a native format context for either reading or writing a media container. A context comes
 * either from Open, which opens and probes a file and is later released by Close, or from the
 * public constructor, which allocates an empty context that Cleanup frees. Writing runs in order:
 * construct, set OutputFormat and Filename, add streams and configure their codecs, WriteHeader,
 * write packets, WriteTrailer, then Dispose. The base handle class holds only the raw pointer and
 * a Cleaned flag. AvFormatContext's Cleanup checks that flag, so its native teardown runs at most
 * once.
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
	/// <summary>
	/// Holds the raw native pointer for derived wrappers; its own Cleanup only marks the object as
	/// cleaned, and AvFormatContext overrides Cleanup to release native memory before calling it.
	/// </summary>
	public class FormatContextHandle : IDisposable
	{
		/// <summary>
		/// Runs Cleanup with disposing set to false, the same path Dispose(false) takes.
		/// </summary>
		void OnFinalize()
		{
			this.Cleanup(false);
		}

		/// <summary>
		/// Runs Cleanup with disposing set to true and suppresses finalization, as Dispose() does.
		/// </summary>
		void OnDestroy()
		{
			this.Cleanup(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe AVFormatContext* Handle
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
		/// Both branches call Cleanup; only the disposing branch also suppresses finalization, so a
		/// disposed object is not cleaned again by the finalizer.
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

		/// <summary>
		/// Used by AvStream's writing constructor to hand this pointer to avformat_new_stream.
		/// </summary>
		[SpecialName]
		internal unsafe AVFormatContext* op_Explicit()
		{
			return this.handle;
		}

		internal unsafe FormatContextHandle(AVFormatContext* ptr)
		{
			this.handle = ptr;
		}

		/// <summary>
		/// Set by base Cleanup; AvFormatContext checks it so a second Dispose does not close or
		/// free the context again.
		/// </summary>
		protected bool Cleaned;

		private unsafe AVFormatContext* handle;
	}

	public class AvFormatContext : FormatContextHandle
	{
		public unsafe string Filename
		{
			get
			{
				// Reads the null-terminated ANSI string stored at byte offset 32 of the native
				// context; Dump passes the same buffer to the library.
				return new string((sbyte*)((byte*)this.Handle + 32));
			}

			set
			{
				// A null or empty value leaves the stored name unchanged.
				if (!string.IsNullOrEmpty(value))
				{
					// The string is converted to an unmanaged ANSI copy and copied into the
					// 1024-byte buffer at offset 32; the finally frees the temporary copy even if
					// copying fails.
					IntPtr buffer = Marshal.StringToHGlobalAnsi(value);
					try
					{
						sbyte* src = (sbyte*)(void*)buffer;
						Module1.strcpy_s((sbyte*)((byte*)this.Handle + 32), 1024u, src);
					}
					finally
					{
						Marshal.FreeHGlobal(buffer);
					}
				}
			}
		}

		public unsafe AvOutputFormat OutputFormat
		{
			set
			{
				*(AVOutputFormat**)((byte*)this.Handle + 8) = value.op_Explicit();
				this.outFormat = value;
			}
			get
			{
				// Wraps the native output format pointer at offset 8 the first time it is read and
				// caches the wrapper; returns null when no wrapper was set and the native pointer
				// is null.
				if (this.outFormat == null && *(AVOutputFormat**)((byte*)this.Handle + 8) != null)
				{
					this.outFormat = new AvOutputFormat(*(AVOutputFormat**)((byte*)this.Handle + 8));
				}
				return this.outFormat;
			}
		}

		/// <summary>
		/// Used only by Open: the context belongs to an opened input, so Close releases it with
		/// avformat_close_input and Cleanup does not free it again.
		/// </summary>
		private unsafe AvFormatContext(AVFormatContext* context) : base(context)
		{
			bool flag = false;
			// If the body throws, flag stays false and the finally disposes the half-built object
			// so its native context is released.
			try
			{
				this.opened = true;
				this.needExplicitFree = false;
				this.setHeader = false;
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
		/// Allocates an empty context for writing; needExplicitFree makes Cleanup free it with
		/// avformat_free_context.
		/// </summary>
		public unsafe AvFormatContext() : base(Module1.avformat_alloc_context())
		{
			bool flag = false;
			try
			{
				this.needExplicitFree = true;
				this.setHeader = false;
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

		public unsafe AvPacket ReadPacket(int streamIndex)
		{
			AvPacket avPacket = new AvPacket();
			// Returns null when av_read_frame reports a negative code, which covers end of input
			// as well as read errors; callers use null to stop reading.
			if (Module1.av_read_frame(this.Handle, avPacket.op_Explicit()) < 0)
			{
				return null;
			}
			return avPacket;
		}

		public unsafe AvStream AddVideoStream(MotionCodecId codec)
		{
			// Stream ids come from one counter shared by video and audio streams: the first stream
			// added gets 0, the next 1, whatever its kind.
			int num = this.streamId;
			int value = num;
			this.streamId = num + 1;
			AvStream result = new AvStream(this, value);
			// After the codec id is set, the next line writes 0 into the codec context's int at
			// offset 8, the int AvCodecContext.Type reads, so the stream is typed CodecType.Video.
			result.CodecContext.Id = codec;
			*(int*)((byte*)result.CodecContext.Handle + 8) = 0;
			return result;
		}

		public unsafe AvStream AddAudioStream(MotionCodecId codec)
		{
			int num = this.streamId;
			int value = num;
			this.streamId = num + 1;
			AvStream result = new AvStream(this, value);
			// As in AddVideoStream, but the int at offset 8 gets 1, which is CodecType.Audio.
			result.CodecContext.Id = codec;
			*(int*)((byte*)result.CodecContext.Handle + 8) = 1;
			return result;
		}

		public unsafe void WritePacket(AvPacket packet, AvStream destStream)
		{
			// Throws with the library's negative code in the message; a non-negative result means
			// the packet was accepted.
			int num = Module1.av_write_frame(this.Handle, packet.op_Explicit());
			if (num < 0)
			{
				throw new Exception(string.Format("Writing frame error {0}", num));
			}
		}

		public unsafe void Dump()
		{
			// Prints the container's details for index 0, using the stored filename and with the
			// output flag set to 1.
			Module1.av_dump_format(this.Handle, 0, (sbyte*)((byte*)this.Handle + 32), 1);
		}

		public unsafe double Duration
		{
			get
			{
				// Divides the 64-bit value at offset 1064 by 1,000,000 to get seconds, e.g.
				// 90,000,000 gives 90.0.
				return *(long*)((byte*)this.Handle + 1064) / 1000000.0;
			}
		}

		/// <summary>
		/// Opens a video file for reading and reads its stream information.
		/// </summary>
		public static unsafe AvFormatContext Open(string filename)
		{
			// Starts as null so avformat_open_input allocates the context itself.
			AVFormatContext* context = null;
			IntPtr name = Marshal.StringToHGlobalAnsi(filename);
			try
			{
				if (Module1.avformat_open_input(&context, (sbyte*)(void*)name, null, null) < 0)
				{
					throw new Exception(string.Format("Cannot open file {0}", filename));
				}
			}
			finally
			{
				// The ANSI copy of the name is freed whether or not opening succeeds.
				Marshal.FreeHGlobal(name);
			}
			if (Module1.avformat_find_stream_info(context, null) < 0)
			{
				// On a probe failure the opened input is closed before throwing, so no native
				// context is left behind.
				Module1.avformat_close_input(&context);
				throw new Exception(string.Format("Cannot read stream information of {0}", filename));
			}
			return new AvFormatContext(context);
		}

		public unsafe AvStream[] GetStreams()
		{
			// The stream count is the int at offset 24 and the stream pointer array is at offset
			// 1072; each call builds new wrappers, each copying the native stream as it is at that
			// moment.
			AvStream[] streams = new AvStream[*(int*)((byte*)this.Handle + 24)];
			for (int i = 0; i < streams.Length; i++)
			{
				streams[i] = new AvStream((*(AVStream***)((byte*)this.Handle + 1072))[i]);
			}
			return streams;
		}

		/// <summary>
		/// Seeks the stream to the position in seconds, counted in the stream's time base.
		/// </summary>
		public unsafe void SeekPosition(double position, int streamIndex, int flags)
		{
			// streamIndex is used directly as an index into the native stream array, so it must be
			// below the stream count.
			AVStream* stream = (*(AVStream***)((byte*)this.Handle + 1072))[streamIndex];
			// Seconds become stream ticks as position times denominator over numerator of the
			// stream time base; for a 1/90000 time base, 2.5 s gives 2.5 * 90000 / 1 = 225000, and
			// the numerator must be nonzero.
			long timestamp = (long)(position * *(int*)((byte*)stream + 44) / *(int*)((byte*)stream + 40));
			int num = Module1.av_seek_frame(this.Handle, streamIndex, timestamp, flags);
			if (num < 0)
			{
				throw new Exception(string.Format("Seeking error {0}", num));
			}
		}

		/// <summary>
		/// Opens the file and writes the header of the streams added so far.
		/// </summary>
		public unsafe void WriteHeader()
		{
			int num = Module1.avformat_write_header(this.Handle, null);
			if (num < 0)
			{
				throw new Exception(string.Format("Writing header error {0}", num));
			}
			// Marks that a header exists, so WriteTrailer writes exactly one trailer.
			this.setHeader = true;
		}

		/// <summary>
		/// Writes the trailer and closes the file; does nothing when no header was written.
		/// </summary>
		public unsafe void WriteTrailer()
		{
			// The flag is cleared before writing, so a second call does nothing.
			if (this.setHeader)
			{
				this.setHeader = false;
				Module1.av_write_trailer(this.Handle);
			}
		}

		/// <summary>
		/// Closes a file opened for reading.
		/// </summary>
		public unsafe void Close()
		{
			if (this.opened)
			{
				this.opened = false;
				// avformat_close_input receives a local copy of the pointer, so the stored Handle
				// keeps its old value; the opened flag is what stops a second close.
				AVFormatContext* handle = this.Handle;
				Module1.avformat_close_input(&handle);
			}
		}

		protected override unsafe void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!this.Cleaned)
			{
				// Closes an opened input first; for an allocated writing context opened is false,
				// so only avformat_free_context runs.
				this.Close();
				if (this.needExplicitFree)
				{
					Module1.avformat_free_context(this.Handle);
				}
			}
			// Base Cleanup sets Cleaned, so later calls skip the native release.
			base.Cleanup(disposing);
		}

		/// <summary>
		/// Registers the library's container formats and codecs globally; GuessInputFormat performs
		/// the format part of the same registration.
		/// </summary>
		public static void RegisterAll()
		{
			Module1.av_register_all();
			Module1.avcodec_register_all();
		}

		/// <summary>
		/// Cached wrapper returned by the OutputFormat getter.
		/// </summary>
		private AvOutputFormat outFormat;

		private int streamId;

		/// <summary>
		/// True only for contexts from Open; Close clears it.
		/// </summary>
		private bool opened;

		private bool needExplicitFree;

		/// <summary>
		/// True between a successful WriteHeader and the first WriteTrailer.
		/// </summary>
		private bool setHeader;
	}
}
