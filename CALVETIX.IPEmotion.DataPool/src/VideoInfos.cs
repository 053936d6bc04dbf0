using System;
using System.IO;
using System.Drawing;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Kapselt die Videoinformationen.
    /// </summary>
    public class VideoInfoCommon
    {
        /// <summary>
        /// Die Länge des Videos.
        /// </summary>
        public TimeSpan VideoLength { get; set; }

        /// <summary>
        /// Die Codec-ID, welche zur Komprimierung verwendet wurde.
        /// </summary>
        public MotionCodecId CodecId { get; set; }

        /// <summary>
        /// Der Name des Video-Datenstroms.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Die Breite des Videos.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Die Höhe das Videos.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Die Anzahl der Frames im Video.
        /// </summary>
        public int Frames { get; set; }

        /// <summary>
        /// Die Framerate.
        /// </summary>
        public double FrameRate { get; set; }
    }

    /// <summary>
    /// Kapselt die Videoinformationen.
    /// </summary>
    public class VideoInfoEncoder : VideoInfoCommon
    {
        #region faster file encoding or less size

        /// <summary>
        /// A small GOP and no B-frames favour fast encoding and seeking over file size.
        /// </summary>
        private const int GOP_SIZE = 10;
        private const int MAX_B_FRAMES = 0;

        private const CodecType codecType = CodecType.Video;

        /// <summary>
        /// Das verwendete Pixelformat. Das verwendete Format richtet sich nach dem Codec.
        /// </summary>
        public MotionPixelFormat PixelFormat
        {
            get
            {
                // Raw video uses BGR24; MPEG-4 and all other codecs use YUV420P.
                switch (CodecId)
                {
                    case MotionCodecId.MPEG4:
                        return MotionPixelFormat.YUV420P;
                    case MotionCodecId.RAWVIDEO:
                        return MotionPixelFormat.BGR24;
                    default:
                        return MotionPixelFormat.YUV420P;
                }
            }
        }

        /// <summary>
        /// Gibt die maximale Bitrate an.
        /// </summary>
        public int Bitrate
        {
            get
            {
                switch (CodecId)
                {
                    case MotionCodecId.MPEG4:
                        // 0 leaves the bitrate to the codec; raw video gets 4 Mbit/s.
                        return 0;
                    case MotionCodecId.RAWVIDEO:
                        return 4000000;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Gibt den Codec-Typ an (Video, Audio).
        /// </summary>
        public CodecType CodecType
        {
            get
            {
                return codecType;
            }
        }

        public int GopSize
        {
            get
            {
                return GOP_SIZE;
            }
        }
                        
        public int MaxBFrames
        {
            get
            {
                return MAX_B_FRAMES;
            }
        }
        #endregion
        /// <summary>
        /// Konstruktor der Klasse.
        /// </summary>
        /// <param name="bitmap">Erstes Bild, des Bilder Arrays, welches codiert werden soll</param>
        public VideoInfoEncoder(Bitmap bitmap)
        {
            // Only the size comes from the first bitmap; later frames are rescaled to it in
            // EncodeFrame.
            Width = bitmap.Width;
            Height = bitmap.Height;
        }
    }


    /// <summary>
    /// Klasse, welche Infos zum BlocKSignal beherbergt.
    /// </summary>
    public class VideoChannelInfo
    {
        private readonly IBlockSignal blockSignal;

        /// <summary>
        /// Gibt an, ab welchem Index im BlockSignal codiert werden soll.
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gibt an, bis zu welchem Index im BlockSignal codiert werden soll.
        /// </summary>
        public int EndIndex { get; set; }

        /// <summary>
        /// Gibt an, wie viele Bilder im BlockSignal codiert werden sollen.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Legt den Namen (inklusive Pfad) der zu erstellenden Datei fest.
        /// </summary>
        private string fileName = string.Empty;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="blockSignal">Das Blocksignal zur Codierung.</param>
        public VideoChannelInfo(IBlockSignal blockSignal)
        {
            this.blockSignal = blockSignal;
        }

        /// <summary>
        /// Das BlockSignal, welches encoded werden soll.
        /// </summary>
        public IBlockSignal BlockSignal
        {
            get
            {
                return blockSignal;
            }
        }

        /// <summary>
        /// Gibt die VideoEncoder-Infos an (Bildgröße, Kompression).
        /// </summary>
        public VideoInfoEncoder VideoInfos { get; set; }

        /// <summary>
        /// Legt den Namen (inklusive Pfad) der zu erstellenden Datei fest.
        /// </summary>
        public string Filename
        {
            get
            {
                // An empty file name falls back to the block signal's name.
                if (string.IsNullOrEmpty(fileName))
                    return blockSignal.Name;
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Gibt an, ob der Global-Header für die Videodatei verwendet wird.
        /// Ist der Wert false, wird von Ffmpeg eine AVI-Datei erzeugt.
        /// </summary>
        public bool UseGlobalHeader
        {
            get
            {
                // The whole lower-cased file name is checked, not just its extension.
                var extension = Filename.ToLowerInvariant();

                if (string.IsNullOrEmpty(extension))
                    return false;

                if (!Path.HasExtension(extension))
                    return false;

                // AVI output gets no global header; any other extension does.
                if (extension.EndsWith(".avi"))
                    return false;

                return true;
            }
        }
    }
}
