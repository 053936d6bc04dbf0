/*
 * Writes the images of a block signal into a video file and defines the exception raised when that
 * fails. The constructor builds the container context, picks the output format from the file name,
 * creates and opens one video stream with its encoder and a reusable frame, and then writes the
 * header. Each EncodeFrame call turns one block signal entry into a bitmap, copies its pixels into
 * the shared frame and writes it to the stream. WriteBufferedFrames passes a count to the stream's
 * buffered write. Close, also reached through Dispose, writes the trailer only after a written
 * header, then releases codec, frame, stream and context in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;
using System.Linq;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Ausnahme die von Videokodierung-Klasse geworfen werden kann.
    /// </summary>
    public class VideoEncoderException : ApplicationException
    {
        /// <summary>
        /// Konstruktor auf Basis einer Fehlermeldung.
        /// </summary>
        public VideoEncoderException(string message)
        {
            // The text is kept in an own field and read through TransferMessage; no message
            // reaches the base constructor, so Exception.Message keeps its default text.
            this.message = message;
        }

        /// <summary>
        /// Transferiert die spezifische Fehlermeldung, als String.
        /// </summary>
        public string TransferMessage
        {
            get
            {
                return message;
            }
        }

        #region Attributes
        private string message;
        #endregion
    }

    /// <summary>
    /// Klasse, welche die Bilder eines BlockSignals in eine Videodatei kodiert.
    /// </summary>
    public class VideoEncoder : IDisposable
    {
        #region Attributes
        private AvFormatContext formatContext;
        private readonly AvOutputFormat outputFormat;
        private AvCodecEncode codec;
        private AvFrameWrite avFrame;
        private AvStream videoStream;
        private readonly VideoChannelInfo videoChannelInfo;
        /// <summary>
        /// Set only after WriteHeader returns, so Close adds a trailer only to a file whose header
        /// exists.
        /// </summary>
        private bool headerWritten;
        #endregion

        /// <summary>
        /// Konstruktor. Legt die Videodatei an und schreibt den Header.
        /// </summary>
        /// <param name="videoChannelInfo">Die Infos zum zu kodierenden BlockSignal.</param>
        public VideoEncoder(VideoChannelInfo videoChannelInfo)
        {
            this.videoChannelInfo = videoChannelInfo;

            try
            {
                formatContext = new AvFormatContext();

                // The format is guessed from the file name, with the other two arguments empty;
                // audio is switched off, so the container gets a video stream only.
                outputFormat = AvOutputFormat.GuessOutputFormat(string.Empty, this.videoChannelInfo.Filename, string.Empty);
                outputFormat.AudioCodec = MotionCodecId.NONE;
                outputFormat.VideoCodec = this.videoChannelInfo.VideoInfos.CodecId;

                formatContext.OutputFormat = outputFormat;
                formatContext.Filename = this.videoChannelInfo.Filename;

                videoStream = CreateVideoStream();

                if (videoStream != null)
                {
                    OpenVideo(videoStream);

                    var videoInfos = this.videoChannelInfo.VideoInfos;
                    // Allocated once and reused by every EncodeFrame call; its pixel format
                    // follows the codec, BGR24 for raw video and YUV420P otherwise.
                    avFrame = new AvFrameWrite(videoInfos.PixelFormat, videoInfos.Width, videoInfos.Height);
                }

                formatContext.WriteHeader();
                headerWritten = true;
            }
            catch (Exception ex)
            {
                // Releases whatever was created before the failure; headerWritten is still false
                // here, so no trailer is written. The original exception is only traced, and the
                // caller gets a VideoEncoderException carrying a resource text.
                Close();

                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoEncoderHelper",
                    "VideoEncoderHelper::VideoEncoder(VideoChannelInfo)", "Fehler {0}", ex.Message);

                throw new VideoEncoderException(Resources.ERROR_VIDEO_ENCODER_CREATING_HEADER);
            }
        }

        /// <summary>
        /// Erzeugt den Video-Datenstrom im Container.
        /// </summary>
        private AvStream CreateVideoStream()
        {
            if (formatContext == null || videoChannelInfo == null)
                return null;

            var stream = new AvStream(formatContext, 0);
            var codecContext = stream.CodecContext;
            var videoInfos = videoChannelInfo.VideoInfos;

            codecContext.Id = videoInfos.CodecId;
            codecContext.Type = videoInfos.CodecType;
            codecContext.Width = videoInfos.Width;
            codecContext.Height = videoInfos.Height;
            codecContext.Bitrate = videoInfos.Bitrate;
            // The frame rate is rounded to three decimals and scaled by 1000, so 29.97 fps is
            // passed as 1000 and 29970.
            codecContext.SetTimeInformation(1000, (int)(1000d * Math.Round(videoInfos.FrameRate, 3)));
            codecContext.SetAdditionalProperties(videoInfos.GopSize, videoInfos.MaxBFrames, videoInfos.PixelFormat, videoChannelInfo.UseGlobalHeader);

            formatContext.Dump();

            return stream;
        }

        /// <summary>
        /// Sucht den Encoder für den Datenstrom und öffnet ihn.
        /// </summary>
        private void OpenVideo(AvStream stream)
        {
            var codecContext = stream.CodecContext;

            if (videoChannelInfo == null || codecContext == null)
                throw new VideoEncoderException(Resources.ERROR_CODEC_NOT_FOUND);

            var videoInfos = videoChannelInfo.VideoInfos;

            // Id, size, bitrate and timing repeat what CreateVideoStream set on the same context,
            // so both places must be changed together. A missing encoder raises an exception that
            // the constructor turns into the header error.
            codecContext.Id = videoInfos.CodecId;
            codec = codecContext.GetEncoder();

            if (codec == null)
                throw new VideoEncoderException(Resources.ERROR_CODEC_NOT_FOUND);

            codecContext.Width = videoInfos.Width;
            codecContext.Height = videoInfos.Height;
            codecContext.Bitrate = videoInfos.Bitrate;
            codecContext.SetTimeInformation(1000, (int)(1000d * Math.Round(videoInfos.FrameRate, 3)));
            codecContext.SetAdditionalProperties(videoInfos.GopSize, videoInfos.MaxBFrames, videoInfos.PixelFormat, videoChannelInfo.UseGlobalHeader);

            codec.Open2(codecContext);
        }

        /// <summary>
        /// Kodiert das Bild mit dem angegebenen Index des BlockSignals.
        /// </summary>
        /// <param name="valueIndex">Index des Bildes im BlockSignal.</param>
        /// <param name="useDummyData">Füllt fehlende Bilder mit dem Ersatzbild auf.</param>
        /// <param name="success">Gibt an, ob das Schreiben des Frames erfolgreich war.</param>
        public void EncodeFrame(int valueIndex, bool useDummyData, ref bool success)
        {
            try
            {
                var blockSignal = videoChannelInfo.BlockSignal;

                if (blockSignal == null)
                    return;

                // A missing block signal or an index past the end returns without touching
                // success, so the caller's value stays as it was.
                if (valueIndex >= blockSignal.Count)
                    return;

                var videoInfos = videoChannelInfo.VideoInfos;

                // Rescale returns the same bitmap when the size already fits, or a scaled copy
                // after disposing the input, so the using block owns exactly one bitmap. An entry
                // without an image is replaced by the placeholder stretched to the encoder size.
                using (var bitmap = VideoEncoderHelper.Rescale(VideoEncoderHelper.ExtractBitmapFromBlockSignal(blockSignal, valueIndex), videoInfos.Width, videoInfos.Height)
                                    ?? new Bitmap(CachedBitmapResources.VideoNoValue, videoInfos.Width, videoInfos.Height))
                {
                    BitmapData bitmapData = null;

                    try
                    {
                        bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);

                        // The buffer holds height times stride bytes, row padding included; for a
                        // 24-bit format 642 pixels wide a row uses 1926 bytes and the stride is
                        // 1928. Stride and pixel format go along so the frame can read rows
                        // correctly.
                        var pictureData = new byte[bitmapData.Height * bitmapData.Stride];
                        Marshal.Copy(bitmapData.Scan0, pictureData, 0, pictureData.Length);

                        avFrame.SetPictureData(pictureData, bitmapData.Stride, (int)bitmap.PixelFormat);

                        // Gap filling writes the placeholder once for each frame that fits between
                        // the neighbouring timestamps, less one: neighbours 0.5 s apart at 10 fps
                        // give (int)(0.5 * 10) - 1 = 4 frames. When the count is zero or negative
                        // nothing is written and success is left unchanged; otherwise success
                        // reflects only the last write.
                        if (useDummyData && blockSignal[valueIndex] == null)
                        {
                            var previousSeconds = blockSignal.X.GetValueAsRelativeSeconds(valueIndex - 1);
                            var nextSeconds = blockSignal.X.GetValueAsRelativeSeconds(valueIndex + 1);
                            var frameCount = (int)((nextSeconds - previousSeconds) * videoInfos.FrameRate) - 1;

                            for (var i = 0; i < frameCount; i++)
                            {
                                success = videoStream.WriteVideoFrame(formatContext, avFrame);
                            }
                        }
                        else
                        {
                            // Without gap filling an empty entry is written once, as the
                            // placeholder image.
                            success = videoStream.WriteVideoFrame(formatContext, avFrame);
                        }
                    }
                    finally
                    {
                        if (bitmapData != null)
                        {
                            bitmap.UnlockBits(bitmapData);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Rethrown as is so that a thread abort is not traced and wrapped; every other
                // exception becomes a VideoEncoderException.
                throw;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "VideoEncoderHelper",
                    "VideoEncoderHelper::EncodeFrame()", "Fehler {0}", ex.Message);

                throw new VideoEncoderException(Resources.ERROR_VIDEO_ENCODER_WRITE_FRAME);
            }
        }

        /// <summary>
        /// Kodiert das Bild mit dem angegebenen Index des BlockSignals.
        /// </summary>
        public void EncodeFrame(int valueIndex, ref bool success)
        {
            EncodeFrame(valueIndex, false, ref success);
        }

        /// <summary>
        /// Schreibt die im Encoder gepufferten Frames.
        /// </summary>
        public void WriteBufferedFrames(int bufferedValueCount)
        {
            if (videoStream != null)
            {
                videoStream.WriteBufferedVideoFrames(formatContext, bufferedValueCount);
            }
        }

        /// <summary>
        /// Schreibt den Trailer und gibt alle Resourcen frei.
        /// </summary>
        public void Close()
        {
            // Each resource is set to null after its release, so a second Close or Dispose does
            // nothing, and the trailer cannot be written twice because formatContext is then null.
            if (formatContext != null && headerWritten)
            {
                formatContext.WriteTrailer();
            }

            if (codec != null)
            {
                codec.Dispose();
                codec = null;
            }

            if (avFrame != null)
            {
                avFrame.Dispose();
                avFrame = null;
            }

            if (videoStream != null)
            {
                videoStream.Dispose();
                videoStream = null;
            }

            if (formatContext != null)
            {
                formatContext.Dispose();
                formatContext = null;
            }
        }

        /// <summary>
        /// Implementation der Dispose
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
