using System;
using System.Drawing;
using System.Drawing.Imaging;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Klasse, welche für das Lesen von Videopackets verwendet wird (NAS Video-Signal).
    /// </summary>
    public class MotionHandler : IDisposable
    {
        #region attributes

        /// <summary>
        /// Instanz zum Dekodieren
        /// </summary>
        private AvCodecDecode decoder;

        /// <summary>
        /// Id des Codecs zum encodieren und encodieren
        /// </summary>
        private MotionCodecId codecId;

        /// <summary>
        /// Pixelformat: Sollte immer YUVJ420P sein
        /// </summary>
        private MotionPixelFormat pixelFormat;

        /// <summary>
        /// Breite des Bildes in Pixel
        /// </summary>
        private int width;

        /// <summary>
        /// Höhe des Bildes in Pixel
        /// </summary>
        private int height;

        /// <summary>
        /// Extra-Daten, die individuell an Codecs anpassbar sind
        /// </summary>
        private byte[] extradata;

        /// <summary>
        /// Ausgabebild
        /// </summary>
        private System.Drawing.Bitmap image;
        #endregion

        #region properties

        /// <summary>
        /// Gets the codec id that is used by this instance
        /// </summary>
        public MotionCodecId CodecId
        {
            get { return this.codecId; }
        }

        /// <summary>
        /// Gets the image's width in pixels that is used by this instance
        /// </summary>
        public int Width
        {
            get { return this.width; }
        }

        /// <summary>
        /// Gets the image's height in pixels that is used by this instance
        /// </summary>
        public int Height
        {
            get { return this.height; }
        }

        /// <summary>
        /// Gets the pixel format that is used by this instance
        /// </summary>
        public MotionPixelFormat PixelFormat
        {
            get { return this.pixelFormat; }
        }

        /// <summary>
        /// Gets the extra data that is used by this instance and individual to the codec used
        /// </summary>
        public byte[] ExtraData
        {
            get { return this.extradata; }
        }

        #endregion

        /// <summary>
        /// Generic Constructor
        /// </summary>
        /// <param name="codecId">MotionCodec-ID</param>
        /// <param name="pixelFormat">Pixelformat</param>
        /// <param name="width">Breite der Frames in Pixel</param>
        /// <param name="height">Höhe der Frames in Pixel</param>
        /// <param name="extradata">extra-daten für codec</param>
        public MotionHandler(MotionCodecId codecId, MotionPixelFormat pixelFormat, int width, int height, byte[] extradata)
        {
            this.codecId = codecId;
            this.pixelFormat = pixelFormat;
            this.width = width;
            this.height = height;
            this.extradata = extradata;

            Initialize(codecId, pixelFormat, width, height, extradata);
        }

        /// <summary>
        /// Holt die notwendigen Resourcen.
        /// </summary>
        private void Initialize(MotionCodecId codecId, MotionPixelFormat pixelFormat, int width, int height, byte[] extradata)
        {
            try
            {
                // Formats and codecs must be registered before a decoder can be found.
                AvFormatContext.RegisterAll();
                this.decoder = AvCodecDecode.FindDecoder(codecId);

                this.decoder.InitializePictureData(width, height, pixelFormat, extradata);
                this.decoder.Open();

                // The bitmap shares the decoder's buffer, so the same image instance is returned
                // after every decode. The decoder widens the rows by width * 3 % 4 pixels, so that a
                // row fills a multiple of four bytes; the stride follows.
                this.image = new Bitmap(width, height, (width + width * 3 % 4) * 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb, this.decoder.PictureData);
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoHandler",
                    "VideoHandler::Initialize()", "Fehler {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Die folgenden Zeitstempel sind zu beachten:
        /// "-0x8000000000000000" gibt "AV_NOPTS_VALUE" an - Keinen Wert / Gültigkeit des Timestamps
        /// "decoded_frame->pkt_pts" Gibt den Presentation Zeitstempel in einer Zeitbasis an
        /// "decoded_frame->pkt_dts" Gibt den Dekodieren Zeitstempel in einer Zeitbasis an
        /// "decoded_frame->best_effort_timestamp" Gibt den Besten verfügbaren Zeitstempel aus anderen verfügbaren Timestamps an
        /// "decoded_frame->pkt_duration" Gibt die Dauer des Packetes in einer Zeitbasis an
        /// Die Zeitbasis ist nicht konstant und auch nicht an die Zeitbasis angepasst
        /// 
        /// Liest ein Packet aus und gibt es als Image zurück (Decode)
        /// </summary>
        /// <param name="imageBytes">Byte-Array mit codierten Bilddaten</param>
        /// <param name="display">Indiziert den Indikator zur Berechnung von Pixeldaten in den Bilddaten</param>
        public System.Drawing.Image GetImage(byte[] imageBytes, bool display)
        {
            if (imageBytes == null || imageBytes.Length == 0)
                return null;

            // Die Pixel-Berechnung kann in 2 Phasen gesplittet werden: Display = false / Display = true

            // Die erste Pixel-Berechnung ist für das diskrete Berechnen im Hintergrund. Das heißt, Bildinformationen
            // sollen nicht angezeigt, sondern lediglich als Zustandsstatus im Decoder behandelt werden.

            // Die zweite Pixel-Berechnung ist für das Anzeigen von konkreten Bildinformationen, dh. das Bitmap
            // wird dargestellt.

            // HACK: Ist das ein NULL-Paket (Nach MGCplus2)
            if (imageBytes.Length == 4 && BitConverter.ToUInt32(imageBytes, 0) == 0x00000000u)
            {
                // A 4-byte all-zero packet is treated as a null packet and returns the last
                // decoded image without decoding.
                return this.image;
            }


            if (this.decoder == null)
                return null;

            // Videoinformationen in einem Stream können auch leer sein, bei den Bildern tritt anscheinend auch ein solcher Fall auf.
            // In der Codec-Routine selbst kann auf einen solchen Fall auch nicht geprüft werden, da leere Bilder bestandteil eines Videos sein können

            try
            {
                // With display false the frame only updates decoder state, so it normally returns
                // null.
                if (decoder.DecodeFrame(imageBytes, display))
                {
                    return this.image;
                }
                else
                {
                    // Gibt es sonst etwas anzuzeigen?
                    return null;
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "MotionHandler",
                    "GetImage(): Fehler beim Auslesen des Bilds: {0}", ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Implementation der Dispose
        /// </summary>
        public void Dispose()
        {
            if (this.decoder != null)
            {
                this.decoder.Dispose();
            }
            if (this.image != null)
            {
                this.image.Dispose();
            }

            // No finalizer is declared in this class, so this call has no effect here.
            GC.SuppressFinalize(this);
        }
    }
}
