using System;
using System.Drawing;
using System.Drawing.Imaging;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;
using CALVETIX.Shared.CompactFramework;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Klasse, welche für das Lesen der Videodatei verwendet wird (NAS-Signal).
    /// </summary>
    public class VideoHandler : IDisposable
    {
        private AvFormatContext VideoContext
        {
            get
            {
                // Initializes lazily when the context is missing, e.g. when the first attempt
                // failed.
                if (videoContext == null)
                {
                    Initialize();
                }
                return videoContext;
            }
        }
        private AvStream VideoStream 
        { 
            get 
            { 
                return this.videoStream; 
            } 
        }
        private AvCodecDecode VideoCodec
        {
            get
            {
                // The codec counts only once a video stream was found.
                if (this.VideoStream == null)
                {
                    return null;
                }

                return videoCodec;
            }
        }

        #region Attribute
        private AvFormatContext videoContext;
        private AvStream videoStream;
        private AvCodecDecode videoCodec;
        private Bitmap image;

        #region Für Legacy Video

        private VideoInfoCommon videoInfos;

        private string filename;

        private int delay;
        private int gop;

        private bool disposed;
        #endregion

        #endregion

        /// <summary>
        /// Gibt die VideoEncoder-Infos eines Videos an (Bildgröße, Kompression).
        /// </summary>
        public VideoInfoCommon VideoInfos
        {
            get
            {
                // Computed once and cached; later calls return the same object.
                return videoInfos ?? (videoInfos = this.GetVideoInfos());
            }
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="videoFilename">Der Name der Video-Datei.</param>
        public static VideoHandler CreateVideoHandler(string videoFilename)
        {
            return new VideoHandler(videoFilename);
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="videoFilename">Der Name der Video-Datei.</param>
        private VideoHandler(string videoFilename)
        {
            filename = videoFilename;
            Initialize();
        }

        /// <summary>
        /// Für Legacy Video
        /// Holt die notwendigen Resourcen für das Videos.
        /// </summary>
        private void Initialize()
        {
            try
            {
                // An empty file name leaves the handler uninitialized without an error.
                if (string.IsNullOrEmpty(filename))
                    return;

                videoContext = AvFormatContext.Open(filename);

                // Hole die Audio und Video Streams aus dem Container
                var streams = videoContext.GetStreams();

                foreach (var stream in streams)
                {
                    #region Der Datenstrom hat kein Interesse für Audio / Text / EDV / OSD

                    // Streamtyp ist nicht Video
                    var type = stream.CodecContext.Type;
                    if (type != CodecType.Video)
                    {
                        continue;
                    }
                    #endregion

                    #region Dieser stream wird weiter geführt

                    // With several video streams, the last one wins.
                    videoStream = stream;
                    #endregion
                }

                /* Get the decoder for the video stream */
                this.videoCodec = this.VideoStream.CodecContext.GetDecoder();
                this.videoCodec.Open();

                delay = videoStream.CodecContext.Delay;
                gop = videoStream.CodecContext.GroupOfPicture;

                // The bitmap wraps the decoder's picture buffer directly (24 bpp, stride width ×
                // 3), so each decode updates this image without a copy.
                this.image = new Bitmap(VideoInfos.Width, VideoInfos.Height, VideoInfos.Width * 3, PixelFormat.Format24bppRgb, VideoCodec.PictureData);
            }
            catch (Exception ex)
            {
                // Errors are only traced; the handler stays usable but returns null images.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoHandler",
                    "VideoHandler::Initialize()", "Fehler {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Liest alle im Video enthaltenen Informationen aus.
        /// </summary>
        private VideoInfoCommon GetVideoInfos()
        {
            if (string.IsNullOrEmpty(filename))
                return null;

            // Assigned before reading, so a failure partway through leaves a partly filled object
            // that is still cached.
            this.videoInfos = new VideoInfoCommon();

            try
            {
                // Hole die Audio und Video Streams aus dem Container
                if (VideoContext != null)
                {
                    var duration = VideoContext.Duration;

                    if (this.VideoStream != null)
                    {
                        this.videoInfos.Frames = this.VideoStream.Frames;

                        if (duration > 0)
                        {
                            // Frames divided by the container duration; e.g. 250 frames over 10
                            // gives 25.
                            this.videoInfos.FrameRate = this.videoInfos.Frames / duration;
                        }
                        else
                        {
                            this.videoInfos.FrameRate = this.VideoStream.TimeInformation.FrameRate;
                        }

                        this.videoInfos.CodecId = this.VideoStream.CodecContext.Id;
                        this.videoInfos.Height = this.VideoStream.CodecContext.Height;
                        this.videoInfos.Width = this.VideoStream.CodecContext.Width;

                        // A zero frame rate here gives an infinite or NaN length, which
                        // TimeSpan.FromSeconds rejects; the catch traces that case.
                        this.videoInfos.VideoLength = TimeSpan.FromSeconds(this.videoInfos.Frames / this.videoInfos.FrameRate);
                        this.videoInfos.Name = filename;
                    }
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoHandler",
                                        "GetVideoInfos: Fehler beim Auslesen der Videoinformationen: {0}", ex.ToString());
            }

            return this.videoInfos;
        }

        /// <summary>
        /// Überspringen der ersten Packetes.
        /// Für Legacy Video
        /// </summary>
        private bool SkipPackets()
        {
            if (this.delay <= 0)
                return false;

            // Reads up to three times the codec delay in packets, returning as soon as one of them
            // yields a displayable frame.
            for (var i = 0; i < this.delay * 3; i++)
            {
                if (ReadNextVideoPacket(true))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Liest das Packet mit dem entsprechendem Index aus und erzeugt das Bitmap.
        /// </summary>
        /// <param name="index">Gibt den Index des gewünschten Bildes innerhalb des Videos.</param>
        /// <param name="maxFrameCount">Gibt die Anzahl an Frames(Bilder) im Video.</param>
        /// <param name="lastPos">Gibt den Index des zuletzt gelesenen Bildes wieder.</param>
        public Image GetByteArray(int index, int maxFrameCount, int lastPos)
        {
            Image returnValue = null;

            if (this.VideoStream == null)
            {
                return null;
            }
            try
            {
                if (this.VideoCodec != null && this.VideoContext != null)
                {
                    // Flags zum Suchen innerhalb des Videos
                    var flags = 4; // to seek to frame rather than time

                    if (index - lastPos < 0)
                    {
                        // Search Backward
                        flags = flags | 1;
                    }

                    // Stepping backwards, staying on the same frame or jumping ahead more than 10
                    // frames seeks; short forward steps decode through.
                    if (index - lastPos <= 0 || index > lastPos + 10)
                    {
                        // custom seek routine
                        var seekBack = 0;
                        var hasBack = false;

                        // Stepping back by exactly one frame with a codec delay seeks back a whole
                        // GOP, clamped at 0, and decodes forward again.
                        if ((index - lastPos) == -1 && delay > 0)
                        {
                            seekBack = this.gop;
                            if (seekBack > index)
                                seekBack = index;

                            hasBack = true;
                        }

                        // Frame index is turned into seconds, e.g. frame 50 at 25 fps gives 2.0.
                        var pos = (index - seekBack)/this.VideoInfos.FrameRate;

                        this.VideoContext.SeekPosition(pos, this.VideoStream.Index, flags);

                        // Flush packets
                        if (hasBack)
                        {
                            for (var i = 0; i < delay + seekBack; i++)
                            {
                                if (ReadNextVideoPacket(i == delay + seekBack - 1))
                                {
                                    // Cached Image wird zurück gegeben
                                    return image;
                                }
                            }
                        }
                        else
                        {
                            if (this.SkipPackets())
                            {
                                return image;
                            }
                        }

                        // After the seek, exactly one packet is decoded to reach the index.
                        lastPos = index - 1;
                    }

                    var nof = index - lastPos;
                    for (var i = 0; i < nof; i++)
                    {
                        // Only the last packet of the run is decoded for display; the earlier ones
                        // just advance the decoder state.
                        if (ReadNextVideoPacket(i == nof - 1))
                        {
                            returnValue = image;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue = null;

                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoHandler",
                                        "GetByteArray(): Fehler beim Auslesen des ByteArrays: {0}", ex.ToString());
            }

            return returnValue;
        }

        /// <summary>
        /// Die folgenden Zeitstempel sind zu beachten:
        /// "-0x8000000000000000" gibt "AV_NOPTS_VALUE" an - Keinen Wert / Gültigkeit des Timestamps
        /// "decoded_frame->pkt_pts" Gibt den Presentation Zeitstempel in einer Zeitbasis an
        /// "decoded_frame->pkt_dts" Gibt den Dekodieren Zeitstempel in einer Zeitbasis an
        /// "decoded_frame->best_effort_timestamp" Gibt den Besten verfügbaren Zeitstempel aus anderen verfügbaren Timestamps an
        /// "decoded_frame->pkt_duration" Gibt die Dauer des Packetes in einer Zeitbasis an
        /// Die Zeitbasis ist nicht konstant und auch nicht an die Zeitbasis angepasst
        /// </summary>
        private bool ReadNextVideoPacket(bool displayImage)
        {
            var returnValue = false;
            var queueRead = false;
            while (!queueRead)
            {
                // Packets from other streams are skipped. A null packet at end of stream still
                // goes to the decoder, which can drain buffered frames.
                var packet = VideoContext.ReadPacket(VideoStream.Index);
                if (packet != null)
                {
                    queueRead = (packet.StreamIndex == VideoStream.Index);
                    if (!queueRead)
                        continue;
                }

                if (VideoCodec.DecodeFrame(packet, VideoStream.Index, displayImage))
                {
                    if (displayImage)
                    {
                        returnValue = true;
                    }
                }

                queueRead = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Implementation der Dispose
        /// </summary>
        public void Dispose()
        {
            // The disposed flag makes repeated calls do nothing.
            if (this.disposed)
                return;

            if (this.image != null)
            {
                this.image.Dispose();
            }

            if (this.VideoCodec != null)
            {
                this.VideoCodec.Close();
            }

            if (this.VideoStream != null)
            {
                this.VideoStream.Dispose();
            }

            // The getter calls Initialize when the context is null, so disposing an uninitialized
            // handler can open the file.
            if (this.VideoContext != null)
            {
                this.VideoContext.Close();
            }

            this.disposed = true;
        }
    }
}
