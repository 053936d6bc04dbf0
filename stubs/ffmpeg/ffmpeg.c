/* A stand-in for the FFmpeg build that part 009 (CALVETIX.Shared.VideoWrapper) was written for,
   written from the wrapper's callers. Mono loads it as libffmpeg.so for DllImport("ffmpeg.dll").
   The work is done by Debian's FFmpeg (libavformat, libavcodec, libswscale, libavutil): the calls
   that today's FFmpeg still has with the same meaning are found in those libraries through this
   one's dependencies, and the vw_ functions here answer to the older calls the wrapper makes
   (av_register_all, avpicture_*, avcodec_encode_video2/decode_video2, ...). The wrapper reads the
   format, stream and codec contexts at fixed byte offsets, so those are blocks of this file laid
   out at the offsets it uses, each pointing to the library object it stands for. */
#include <string.h>
#include <libavformat/avformat.h>
#include <libavcodec/avcodec.h>
#include <libavutil/imgutils.h>
#include <libavutil/avstring.h>

#define AT(p, off, type) (*(type *)((char *)(p) + (off)))

/* codec context block: int fields where the wrapper reads them, pointers from 1024 on */
enum { CC_TYPE = 8, CC_ID = 48, CC_BITRATE = 72, CC_FLAGS = 88, CC_TIMEBASE = 104, CC_DELAY = 116,
       CC_WIDTH = 120, CC_HEIGHT = 124, CC_GOP = 136, CC_PIXFMT = 140, CC_MAXB = 156,
       CC_EXTRADATA = 1024, CC_EXTRASIZE = 1032, CC_REAL = 1040, CC_PAR = 1048, CC_NEXTPTS = 1056, CC_SIZE = 1064 };
/* stream block */
enum { ST_ID = 4, ST_CODEC = 8, ST_TIMEBASE = 40, ST_START = 48, ST_DURATION = 56, ST_FRAMES = 64, ST_SIZE = 480 };
/* format context block */
enum { FC_OFORMAT = 8, FC_REAL = 16, FC_NBSTREAMS = 24, FC_FILENAME = 32, FC_START = 1056, FC_DURATION = 1064,
       FC_STREAMS = 1072, FC_SIZE = 1080 };

#define REAL(cc) AT(cc, CC_REAL, AVCodecContext *)
#define STREAM(fc, i) AT(fc, FC_STREAMS, char **)[i]

typedef struct { uint8_t *data[8]; int linesize[8]; } Picture;

/* a writable copy of a library output format: the wrapper sets its codec ids */
typedef struct { AVOutputFormat fmt; const AVOutputFormat *real; } OutputFormat;

void vw_av_register_all(void)
{
    /* today's libraries register everything themselves */
}

static void get_fields(char *cc, const AVCodecContext *c)
{
    AT(cc, CC_TYPE, int) = c->codec_type;
    AT(cc, CC_ID, int) = c->codec_id;
    AT(cc, CC_BITRATE, int) = (int)c->bit_rate;
    AT(cc, CC_FLAGS, int) = c->flags;
    AT(cc, CC_TIMEBASE, AVRational) = c->time_base;
    AT(cc, CC_DELAY, int) = c->delay;
    AT(cc, CC_WIDTH, int) = c->width;
    AT(cc, CC_HEIGHT, int) = c->height;
    AT(cc, CC_GOP, int) = c->gop_size;
    AT(cc, CC_PIXFMT, int) = c->pix_fmt;
    AT(cc, CC_MAXB, int) = c->max_b_frames;
}

static void put_fields(AVCodecContext *c, const char *cc)
{
    c->bit_rate = AT(cc, CC_BITRATE, int);
    c->flags = AT(cc, CC_FLAGS, int);
    c->time_base = AT(cc, CC_TIMEBASE, AVRational);
    c->width = AT(cc, CC_WIDTH, int);
    c->height = AT(cc, CC_HEIGHT, int);
    c->gop_size = AT(cc, CC_GOP, int);
    c->pix_fmt = AT(cc, CC_PIXFMT, int);
    c->max_b_frames = AT(cc, CC_MAXB, int);
}

int vw_avcodec_get_context_defaults3(char *cc, const AVCodec *codec)
{
    AVCodecContext *c = avcodec_alloc_context3(codec);
    if (!c)
        return AVERROR(ENOMEM);
    memset(cc, 0, CC_EXTRADATA);
    get_fields(cc, c);
    avcodec_free_context(&c);
    return 0;
}

char *vw_avcodec_alloc_context3(const AVCodec *codec)
{
    char *cc = av_mallocz(CC_SIZE);
    if (cc && vw_avcodec_get_context_defaults3(cc, codec) < 0)
        av_freep(&cc);
    return cc;
}

int vw_avcodec_open2(char *cc, const AVCodec *codec, AVDictionary **options)
{
    AVCodecContext *c = avcodec_alloc_context3(codec);
    int r;
    if (!c)
        return AVERROR(ENOMEM);
    if (AT(cc, CC_PAR, AVCodecParameters *))
        avcodec_parameters_to_context(c, AT(cc, CC_PAR, AVCodecParameters *));
    put_fields(c, cc);
    if (AT(cc, CC_EXTRADATA, uint8_t *)) {
        c->extradata = AT(cc, CC_EXTRADATA, uint8_t *);
        c->extradata_size = AT(cc, CC_EXTRASIZE, int);
        AT(cc, CC_EXTRADATA, uint8_t *) = NULL;
    }
    if ((r = avcodec_open2(c, codec, options)) < 0) {
        avcodec_free_context(&c);
        return r;
    }
    get_fields(cc, c);
    REAL(cc) = c;
    return 0;
}

int vw_avcodec_is_open(char *cc)
{
    return REAL(cc) && avcodec_is_open(REAL(cc));
}

int vw_avcodec_close(char *cc)
{
    avcodec_free_context(&REAL(cc));
    return 0;
}

/* one frame in (none drains the encoder), at most one packet out */
int vw_avcodec_encode_video2(char *cc, AVPacket *pkt, AVFrame *frame, int *got_packet)
{
    AVCodecContext *c = REAL(cc);
    int r;
    *got_packet = 0;
    if (frame) {
        frame->format = c->pix_fmt;
        frame->width = c->width;
        frame->height = c->height;
        frame->pts = AT(cc, CC_NEXTPTS, int64_t)++;
    }
    if ((r = avcodec_send_frame(c, frame)) < 0 && r != AVERROR_EOF)
        return r;
    r = avcodec_receive_packet(c, pkt);
    if (r == AVERROR(EAGAIN) || r == AVERROR_EOF)
        return 0;
    *got_packet = r >= 0;
    return r < 0 ? r : 0;
}

/* one packet in (none drains the decoder), at most one picture out */
int vw_avcodec_decode_video2(char *cc, AVFrame *frame, int *got_picture, const AVPacket *pkt)
{
    AVCodecContext *c = REAL(cc);
    int r = avcodec_send_packet(c, pkt);
    *got_picture = 0;
    if (r < 0 && r != AVERROR_EOF && r != AVERROR(EAGAIN))
        return r;
    r = avcodec_receive_frame(c, frame);
    if (r == AVERROR(EAGAIN) || r == AVERROR_EOF)
        return 0;
    *got_picture = r >= 0;
    return r < 0 ? r : (pkt ? pkt->size : 0);
}

int vw_avpicture_get_size(enum AVPixelFormat fmt, int width, int height)
{
    return av_image_get_buffer_size(fmt, width, height, 1);
}

int vw_avpicture_fill(Picture *pic, const uint8_t *ptr, enum AVPixelFormat fmt, int width, int height)
{
    return av_image_fill_arrays(pic->data, pic->linesize, ptr, fmt, width, height, 1);
}

int vw_avpicture_alloc(Picture *pic, enum AVPixelFormat fmt, int width, int height)
{
    return av_image_alloc(pic->data, pic->linesize, width, height, fmt, 1);
}

void vw_avpicture_free(Picture *pic)
{
    av_freep(&pic->data[0]);
}

AVOutputFormat *vw_av_guess_format(const char *name, const char *filename, const char *mime)
{
    const AVOutputFormat *real = av_guess_format(name, filename, mime);
    OutputFormat *copy;
    if (!real || !(copy = av_mallocz(sizeof(*copy))))
        return NULL;
    copy->fmt = *real;
    copy->real = real;
    return &copy->fmt;
}

char *vw_avformat_alloc_context(void)
{
    return av_mallocz(FC_SIZE);
}

char *vw_avformat_new_stream(char *fc, const AVCodec *codec)
{
    int n = AT(fc, FC_NBSTREAMS, int);
    char **streams = av_realloc_array(AT(fc, FC_STREAMS, char **), n + 1, sizeof(char *));
    char *st = av_mallocz(ST_SIZE);
    if (!streams || !st || !(AT(st, ST_CODEC, char *) = vw_avcodec_alloc_context3(codec))) {
        av_free(st);
        return NULL;
    }
    AT(fc, FC_STREAMS, char **) = streams;
    AT(st, 0, int) = n;
    streams[n] = st;
    AT(fc, FC_NBSTREAMS, int) = n + 1;
    return st;
}

static void close_real(char *fc)
{
    AVFormatContext *s = AT(fc, FC_REAL, AVFormatContext *);
    if (s && s->iformat)
        avformat_close_input(&s);
    else if (s) {
        if (!(s->oformat->flags & AVFMT_NOFILE))
            avio_closep(&s->pb);
        avformat_free_context(s);
    }
    AT(fc, FC_REAL, AVFormatContext *) = NULL;
}

void vw_avformat_free_context(char *fc)
{
    int i;
    close_real(fc);
    for (i = 0; i < AT(fc, FC_NBSTREAMS, int); i++) {
        char *cc = AT(STREAM(fc, i), ST_CODEC, char *);
        vw_avcodec_close(cc);
        av_free(AT(cc, CC_EXTRADATA, uint8_t *));
        av_free(cc);
        av_free(STREAM(fc, i));
    }
    av_free(AT(fc, FC_STREAMS, char **));
    av_free(fc);
}

/* opens the file, with one library stream for each stream of the block, from its opened codec */
int vw_avformat_write_header(char *fc, AVDictionary **options)
{
    OutputFormat *of = AT(fc, FC_OFORMAT, OutputFormat *);
    AVFormatContext *s = NULL;
    int i, r = avformat_alloc_output_context2(&s, of ? of->real : NULL, NULL, fc + FC_FILENAME);
    if (r < 0)
        return r;
    AT(fc, FC_REAL, AVFormatContext *) = s;
    for (i = 0; i < AT(fc, FC_NBSTREAMS, int); i++) {
        AVCodecContext *c = REAL(AT(STREAM(fc, i), ST_CODEC, char *));
        AVStream *st = avformat_new_stream(s, NULL);
        if (!st)
            return AVERROR(ENOMEM);
        st->id = AT(STREAM(fc, i), ST_ID, int);
        if (c) {
            avcodec_parameters_from_context(st->codecpar, c);
            st->time_base = c->time_base;
        }
    }
    if (!(s->oformat->flags & AVFMT_NOFILE) && (r = avio_open(&s->pb, fc + FC_FILENAME, AVIO_FLAG_WRITE)) < 0)
        return r;
    if ((r = avformat_write_header(s, options)) < 0)
        return r;
    for (i = 0; i < AT(fc, FC_NBSTREAMS, int); i++)
        AT(STREAM(fc, i), ST_TIMEBASE, AVRational) = s->streams[i]->time_base;
    return r;
}

int vw_av_write_frame(char *fc, AVPacket *pkt)
{
    AVFormatContext *s = AT(fc, FC_REAL, AVFormatContext *);
    char *cc = AT(STREAM(fc, pkt->stream_index), ST_CODEC, char *);
    /* the encoder's pts step one frame per tick of the codec time base; a packet without a
       duration would leave the last frame out of an .mp4's sample table */
    if (!pkt->duration)
        pkt->duration = 1;
    av_packet_rescale_ts(pkt, AT(cc, CC_TIMEBASE, AVRational), s->streams[pkt->stream_index]->time_base);
    return av_write_frame(s, pkt);
}

int vw_av_write_trailer(char *fc)
{
    int r = av_write_trailer(AT(fc, FC_REAL, AVFormatContext *));
    close_real(fc);
    return r;
}

int vw_avformat_open_input(char **pfc, const char *url, const AVInputFormat *fmt, AVDictionary **options)
{
    AVFormatContext *s = NULL;
    int r = avformat_open_input(&s, url, fmt, options);
    if (r < 0)
        return r;
    if (!(*pfc = vw_avformat_alloc_context())) {
        avformat_close_input(&s);
        return AVERROR(ENOMEM);
    }
    AT(*pfc, FC_REAL, AVFormatContext *) = s;
    av_strlcpy(*pfc + FC_FILENAME, url, 1024);
    return 0;
}

/* reads the stream information into the blocks the wrapper reads */
int vw_avformat_find_stream_info(char *fc, AVDictionary **options)
{
    AVFormatContext *s = AT(fc, FC_REAL, AVFormatContext *);
    AVCodecContext *c = avcodec_alloc_context3(NULL);
    int i, r = c ? avformat_find_stream_info(s, options) : AVERROR(ENOMEM);
    AT(fc, FC_START, int64_t) = s->start_time;
    AT(fc, FC_DURATION, int64_t) = s->duration;
    for (i = 0; r >= 0 && i < s->nb_streams; i++) {
        AVStream *st = s->streams[i];
        char *block = vw_avformat_new_stream(fc, NULL);
        char *cc;
        if (!block || (r = avcodec_parameters_to_context(c, st->codecpar)) < 0)
            break;
        cc = AT(block, ST_CODEC, char *);
        AT(block, ST_ID, int) = st->id;
        AT(block, ST_TIMEBASE, AVRational) = st->time_base;
        AT(block, ST_START, int64_t) = st->start_time;
        AT(block, ST_DURATION, int64_t) = st->duration;
        AT(block, ST_FRAMES, int64_t) = st->nb_frames;
        get_fields(cc, c);
        AT(cc, CC_PAR, AVCodecParameters *) = st->codecpar;
    }
    avcodec_free_context(&c);
    return r;
}

void vw_avformat_close_input(char **pfc)
{
    vw_avformat_free_context(*pfc);
    *pfc = NULL;
}

int vw_av_read_frame(char *fc, AVPacket *pkt)
{
    return av_read_frame(AT(fc, FC_REAL, AVFormatContext *), pkt);
}

/* the old decoders went on after a seek; today's ones must be flushed first */
int vw_av_seek_frame(char *fc, int stream_index, int64_t timestamp, int flags)
{
    int i, r = av_seek_frame(AT(fc, FC_REAL, AVFormatContext *), stream_index, timestamp, flags);
    for (i = 0; r >= 0 && i < AT(fc, FC_NBSTREAMS, int); i++)
        if (REAL(AT(STREAM(fc, i), ST_CODEC, char *)))
            avcodec_flush_buffers(REAL(AT(STREAM(fc, i), ST_CODEC, char *)));
    return r;
}

void vw_av_dump_format(char *fc, int index, const char *url, int is_output)
{
    if (AT(fc, FC_REAL, AVFormatContext *))
        av_dump_format(AT(fc, FC_REAL, AVFormatContext *), index, url, is_output);
}
