/*
 * Declares the native FFmpeg functions the wrapper calls, and the structs and enums it passes to
 * them. Every import resolves in one library. Many use an EntryPoint so that a managed name
 * reaches a differently named native symbol, and some managed names share one symbol. The structs
 * either stay opaque and are used only through pointers, or mirror the leading fields of the
 * native ones, so their field order and sizes must match the loaded library.
 */
using System.Runtime.InteropServices;

/// <summary>
/// The FFmpeg entry points of the wrapper, all bound to ffmpeg.dll. Under Mono that is the
/// stand-in stubs/ffmpeg (libffmpeg.so): its vw_ functions answer to the older FFmpeg calls this
/// wrapper was written for, and the calls that today's FFmpeg still has with the same meaning are
/// served by Debian's libraries, on which the stand-in depends.
/// </summary>
internal unsafe class ffmpeg
{
	/// <summary>
	/// Changing this name moves every import at once.
	/// </summary>
	private const string Library = "ffmpeg.dll";

	[DllImport(Library, EntryPoint = "vw_av_register_all")]
	internal static extern void av_register_all();

	/// <summary>
	/// Bound to the same symbol as av_register_all, so calling either runs one native registration.
	/// </summary>
	[DllImport(Library, EntryPoint = "vw_av_register_all")]
	internal static extern void avcodec_register_all();

	/// <summary>
	/// Without an EntryPoint the method name itself is the native symbol; a null result means there
	/// is no codec for the id.
	/// </summary>
	[DllImport(Library)]
	internal static extern AVCodec* avcodec_find_decoder(AVCodecID id);

	[DllImport(Library)]
	internal static extern AVCodec* avcodec_find_encoder(AVCodecID id);

	[DllImport(Library, EntryPoint = "vw_avcodec_alloc_context3")]
	internal static extern AVCodecContext* avcodec_alloc_context3(AVCodec* codec);

	[DllImport(Library, EntryPoint = "vw_avcodec_get_context_defaults3")]
	internal static extern int avcodec_get_context_defaults3(AVCodecContext* context, AVCodec* codec);

	/// <summary>
	/// A negative result means failure; both Open methods throw on it.
	/// </summary>
	[DllImport(Library, EntryPoint = "vw_avcodec_open2")]
	internal static extern int avcodec_open2(AVCodecContext* context, AVCodec* codec, void* options);

	[DllImport(Library, EntryPoint = "vw_avcodec_is_open")]
	internal static extern int avcodec_is_open(AVCodecContext* context);

	[DllImport(Library, EntryPoint = "vw_avcodec_close")]
	internal static extern int avcodec_close(AVCodecContext* context);

	[DllImport(Library, EntryPoint = "vw_avcodec_encode_video2")]
	internal static extern int avcodec_encode_video2(AVCodecContext* context, AVPacket* packet, AVFrame* frame, int* gotPacket);

	/// <summary>
	/// Returns a negative code on error, and sets gotPicture nonzero only when frame received a
	/// picture; DecodeFrame checks both.
	/// </summary>
	[DllImport(Library, EntryPoint = "vw_avcodec_decode_video2")]
	internal static extern int avcodec_decode_video2(AVCodecContext* context, AVFrame* frame, int* gotPicture, AVPacket* packet);

	/// <summary>
	/// The managed name differs from the native one; the frame comes back empty, with no picture
	/// buffers.
	/// </summary>
	[DllImport(Library, EntryPoint = "av_frame_alloc")]
	internal static extern AVFrame* avcodec_alloc_frame();

	[DllImport(Library)]
	internal static extern void av_frame_free(AVFrame** frame);

	[DllImport(Library, EntryPoint = "vw_avpicture_get_size")]
	internal static extern int avpicture_get_size(AVPixelFormat format, int width, int height);

	[DllImport(Library, EntryPoint = "vw_avpicture_fill")]
	internal static extern int avpicture_fill(AVPicture* picture, byte* ptr, AVPixelFormat format, int width, int height);

	[DllImport(Library, EntryPoint = "vw_avpicture_alloc")]
	internal static extern int avpicture_alloc(AVPicture* picture, AVPixelFormat format, int width, int height);

	[DllImport(Library, EntryPoint = "vw_avpicture_free")]
	internal static extern void avpicture_free(AVPicture* picture);

	/// <summary>
	/// The filters and the parameter array are passed as 0, no pointer, so they are 64-bit values.
	/// </summary>
	[DllImport(Library)]
	internal static extern SwsContext* sws_getContext(int srcW, int srcH, AVPixelFormat srcFormat, int dstW, int dstH, AVPixelFormat dstFormat, int flags, long srcFilter, long dstFilter, long param);

	/// <summary>
	/// Returns the given context when all settings match it, and otherwise frees it and builds a
	/// new one. Because of this, callers can keep one context field and call this before every
	/// conversion.
	/// </summary>
	[DllImport(Library)]
	internal static extern SwsContext* sws_getCachedContext(SwsContext* context, int srcW, int srcH, AVPixelFormat srcFormat, int dstW, int dstH, AVPixelFormat dstFormat, int flags, long srcFilter, long dstFilter, long param);

	/// <summary>
	/// Converts source rows srcSliceY up to srcSliceY plus srcSliceH; callers pass 0 and the full
	/// height, so each call converts a whole picture.
	/// </summary>
	[DllImport(Library)]
	internal static extern int sws_scale(SwsContext* context, byte** srcSlice, int* srcStride, int srcSliceY, int srcSliceH, byte** dst, int* dstStride);

	[DllImport(Library)]
	internal static extern void sws_freeContext(SwsContext* context);

	/// <summary>
	/// Zero-filled allocation, which the extradata copy relies on for its 64 padding bytes.
	/// </summary>
	[DllImport(Library)]
	internal static extern void* av_mallocz(System.UIntPtr size);

	[DllImport(Library)]
	internal static extern void av_free(void* ptr);

	[DllImport(Library)]
	internal static extern void av_freep(void* ptr);

	/// <summary>
	/// A second managed name for av_free.
	/// </summary>
	[DllImport(Library, EntryPoint = "av_free")]
	internal static extern void delete(void* ptr);

	[DllImport(Library)]
	internal static extern AVPacket* av_packet_alloc();

	/// <summary>
	/// Maps to av_packet_unref, which releases the packet's data and resets its fields but leaves
	/// the packet struct itself allocated.
	/// </summary>
	[DllImport(Library, EntryPoint = "av_packet_unref")]
	internal static extern void av_free_packet(AVPacket* packet);

	[DllImport(Library, EntryPoint = "vw_av_guess_format")]
	internal static extern AVOutputFormat* av_guess_format(sbyte* shortName, sbyte* filename, sbyte* mimeType);

	[DllImport(Library, EntryPoint = "vw_avformat_alloc_context")]
	internal static extern AVFormatContext* avformat_alloc_context();

	[DllImport(Library, EntryPoint = "vw_avformat_free_context")]
	internal static extern void avformat_free_context(AVFormatContext* context);

	[DllImport(Library, EntryPoint = "vw_avformat_new_stream")]
	internal static extern AVStream* avformat_new_stream(AVFormatContext* context, AVCodec* codec);

	[DllImport(Library, EntryPoint = "vw_avformat_write_header")]
	internal static extern int avformat_write_header(AVFormatContext* context, void* options);

	[DllImport(Library, EntryPoint = "vw_av_write_frame")]
	internal static extern int av_write_frame(AVFormatContext* context, AVPacket* packet);

	[DllImport(Library, EntryPoint = "vw_av_write_trailer")]
	internal static extern int av_write_trailer(AVFormatContext* context);

	[DllImport(Library, EntryPoint = "vw_avformat_open_input")]
	internal static extern int avformat_open_input(AVFormatContext** context, sbyte* url, AVInputFormat* format, void* options);

	[DllImport(Library, EntryPoint = "vw_avformat_find_stream_info")]
	internal static extern int avformat_find_stream_info(AVFormatContext* context, void* options);

	[DllImport(Library, EntryPoint = "vw_avformat_close_input")]
	internal static extern void avformat_close_input(AVFormatContext** context);

	[DllImport(Library, EntryPoint = "vw_av_read_frame")]
	internal static extern int av_read_frame(AVFormatContext* context, AVPacket* packet);

	[DllImport(Library, EntryPoint = "vw_av_seek_frame")]
	internal static extern int av_seek_frame(AVFormatContext* context, int streamIndex, long timestamp, int flags);

	[DllImport(Library, EntryPoint = "vw_av_dump_format")]
	internal static extern void av_dump_format(AVFormatContext* context, int index, sbyte* url, int isOutput);
}

/// <summary>
/// Library objects that the wrapper only passes on or reads through byte offsets.
/// </summary>
public struct AVCodec { }

/// <summary>
/// Read through byte offsets like the rest, except the width the picture setup widens.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct AVCodecContext
{
	/// <summary>
	/// Explicit byte offset of width in the native context; the other context fields are reached by
	/// raw offsets in the decoder, so all of them depend on the same library layout.
	/// </summary>
	[FieldOffset(120)]
	public int width;
}

/// <summary>
/// Opaque: only pointers to these are passed, so they need no fields.
/// </summary>
public struct AVFormatContext { }
public struct AVStream { }
public struct AVInputFormat { }
public struct SwsContext { }

/// <summary>
/// A fraction num over den; for example, 1 and 25 stand for one twenty-fifth.
/// </summary>
public struct AVRational
{
	public int num;
	public int den;
}

public unsafe struct AVPicture
{
	/// <summary>
	/// Plane pointers are kept as eight-byte values, so each entry spans one pointer slot of a
	/// 64-bit process.
	/// </summary>
	public fixed ulong data[8];
	public fixed int linesize[8];
}

/// <summary>
/// The leading fields of the library frame. Today's libraries call pkt_pts simply pts.
/// </summary>
public unsafe struct AVFrame
{
	/// <summary>
	/// DecodeFrame casts this to byte** and hands it, with linesize, to sws_scale as the source
	/// planes.
	/// </summary>
	public fixed ulong data[8];
	public fixed int linesize[8];
	public byte** extended_data;
	public int width;
	public int height;
	public int nb_samples;
	/// <summary>
	/// Holds an AVPixelFormat value as an int; it is cast back before conversion.
	/// </summary>
	public int format;
	public int key_frame;
	public int pict_type;
	public AVRational sample_aspect_ratio;
	public long pkt_pts;
}

public unsafe struct AVPacket
{
	public void* buf;
	public long pts;
	public long dts;
	/// <summary>
	/// DecodeFrame(byte[]) points this at a pinned managed array and sets size to the array's
	/// length, so the packet is valid only inside that fixed block.
	/// </summary>
	public byte* data;
	public int size;
	public int stream_index;
	public int flags;
	public void* side_data;
	public int side_data_elems;
	public long duration;
}

public unsafe struct AVOutputFormat
{
	public sbyte* name;
	public sbyte* long_name;
	public sbyte* mime_type;
	public sbyte* extensions;
	public AVCodecID audio_codec;
	public AVCodecID video_codec;
}

/// <summary>
/// Lists only the ids the wrapper uses; each number must equal the library's value, because it is
/// passed through unchanged.
/// </summary>
public enum AVCodecID
{
	AV_CODEC_ID_NONE = 0,
	AV_CODEC_ID_MJPEG = 7,
	AV_CODEC_ID_MPEG4 = 12,
	AV_CODEC_ID_RAWVIDEO = 13,
	AV_CODEC_ID_H264 = 27
}

public enum AVPixelFormat
{
	AV_PIX_FMT_NONE = -1,
	AV_PIX_FMT_YUV420P = 0,
	AV_PIX_FMT_RGB24 = 2,
	/// <summary>
	/// The target of every decoded picture, and the source format for 24 bpp bitmaps in
	/// SetPictureData.
	/// </summary>
	AV_PIX_FMT_BGR24 = 3,
	AV_PIX_FMT_YUV422P = 4,
	AV_PIX_FMT_YUV444P = 5,
	AV_PIX_FMT_YUVJ420P = 12,
	AV_PIX_FMT_YUVJ422P = 13,
	AV_PIX_FMT_YUVJ444P = 14,
	AV_PIX_FMT_BGRA = 28
}

/// <summary>
/// Passed to the scaler as an int flags value; fast bilinear serves decoding, and bicubic serves
/// encoding from bitmaps.
/// </summary>
public enum SwsFlags
{
	SWS_FAST_BILINEAR = 1,
	SWS_BICUBIC = 4
}
