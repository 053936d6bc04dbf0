/*
 * Round-trips four solid-colour 64x48 frames through the AvFormatContext, AvStream and codec
 * wrappers. WriteVideo builds an AVI output by hand, opens the encoder, writes the header and one
 * frame per entry of Colours, then drains buffered frames and writes the trailer. The reading
 * tests sample the centre pixel of each decoded picture, and AssertColours compares those samples
 * with Colours in order, allowing 12 either way per channel. One test decodes MPEG-4 with B-frames
 * through the stream's own decoder, including the drain and a seek back to the start. Another
 * decodes MJPEG packets one at a time with a decoder found by codec id, and a third checks that
 * opening a missing file throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;
using Xunit;

namespace CALVETIX.Tests.VideoWrapper
{
    public class VideoWrapperTests
    {
        private const int Width = 64;
        private const int Height = 48;

        // BGR colours, one frame each
        private static readonly byte[][] Colours = { new byte[] { 255, 0, 0 }, new byte[] { 0, 255, 0 }, new byte[] { 0, 0, 255 }, new byte[] { 255, 255, 255 } };

        /// <summary>
        /// Writes one frame of each colour, as the data pool's video encoder does.
        /// </summary>
        private static string WriteVideo(MotionCodecId codecId, MotionPixelFormat pixelFormat, int maxBFrames)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".avi");
            using (var formatContext = new AvFormatContext())
            {
                // The container is chosen from the file name, here ".avi", and the other two
                // arguments are left empty.
                var outputFormat = AvOutputFormat.GuessOutputFormat(string.Empty, file, string.Empty);
                outputFormat.AudioCodec = MotionCodecId.NONE;
                outputFormat.VideoCodec = codecId;
                formatContext.OutputFormat = outputFormat;
                formatContext.Filename = file;
                var stream = new AvStream(formatContext, 0);
                var codecContext = stream.CodecContext;
                codecContext.Id = codecId;
                var codec = codecContext.GetEncoder();
                codecContext.Width = Width;
                codecContext.Height = Height;
                codecContext.Bitrate = 800000;
                // 25000 over 1000 gives the 25.0 frame rate that the reading test asserts.
                codecContext.SetTimeInformation(1000, 25000);
                // maxBFrames is passed through here. With 2 B-frames the encoder can hold pictures
                // back, which is why the buffered frames are drained later.
                codecContext.SetAdditionalProperties(12, maxBFrames, pixelFormat, false);
                // The codec is opened with the finished context before the frame buffer is made
                // and the header is written.
                codec.Open2(codecContext);
                var frame = new AvFrameWrite(pixelFormat, Width, Height);
                formatContext.WriteHeader();

                foreach (byte[] colour in Colours)
                {
                    // The buffer is 64 × 48 × 3 = 9216 bytes. Byte i takes colour[i % 3], so every
                    // pixel repeats the same three BGR bytes, and the row stride passed below is
                    // 64 × 3 = 192.
                    byte[] picture = new byte[Width * Height * 3];
                    for (int i = 0; i < picture.Length; i++)
                    {
                        picture[i] = colour[i % 3];
                    }
                    frame.SetPictureData(picture, Width * 3, (int)PixelFormat.Format24bppRgb);
                    Assert.True(stream.WriteVideoFrame(formatContext, frame));
                }
                // Flushes frames the encoder kept back, which happens with B-frames, so all four
                // reach the file before the trailer.
                stream.WriteBufferedVideoFrames(formatContext, 10);
                formatContext.WriteTrailer();
                codec.Dispose();
                frame.Dispose();
                stream.Dispose();
            }
            return file;
        }

        private static byte[] CentrePixel(IntPtr pictureData)
        {
            byte[] pixel = new byte[3];
            // Reads the three bytes at row 24, column 32. The offset is (24 × 64 + 32) × 3 = 4896
            // bytes from the start of the picture.
            Marshal.Copy(pictureData + ((Height / 2) * Width + Width / 2) * 3, pixel, 0, 3);
            return pixel;
        }

        private static void AssertColours(List<byte[]> pixels)
        {
            Assert.Equal(Colours.Length, pixels.Count);
            for (int i = 0; i < Colours.Length; i++)
            {
                for (int c = 0; c < 3; c++)
                {
                    // The ±12 margin absorbs lossy coding and colour conversion. For an expected
                    // 255 it accepts 243 to 267, and the byte itself can't exceed 255.
                    Assert.InRange(pixels[i][c], Colours[i][c] - 12, Colours[i][c] + 12);
                }
            }
        }

        [Fact]
        public void FramesWrittenToAVideoFileAreReadBackInOrder()
        {
            // B-frames make the encoder and the decoder hold frames back until they are drained.
            string file = WriteVideo(MotionCodecId.MPEG4, MotionPixelFormat.YUV420P, 2);
            var pixels = new List<byte[]>();

            var context = AvFormatContext.Open(file);
            // Picks the one video stream, so any other stream in the file is ignored.
            var stream = context.GetStreams().Single(s => s.CodecContext.Type == CodecType.Video);
            Assert.Equal(MotionCodecId.MPEG4, stream.CodecContext.Id);
            Assert.Equal(Colours.Length, stream.Frames);
            Assert.Equal(25.0, stream.TimeInformation.FrameRate);
            var decoder = stream.CodecContext.GetDecoder();
            decoder.Open();
            AvPacket packet;
            while ((packet = context.ReadPacket(stream.Index)) != null)
            {
                // A pixel is recorded only when DecodeFrame reports a finished picture. With
                // B-frames, some packets yield none until later ones arrive.
                if (decoder.DecodeFrame(packet, stream.Index, true))
                {
                    pixels.Add(CentrePixel(decoder.PictureData));
                }
                packet.Dispose();
            }
            // Passing null instead of a packet drains the pictures the decoder still holds, until
            // it reports none left.
            while (decoder.DecodeFrame(null, stream.Index, true))
            {
                pixels.Add(CentrePixel(decoder.PictureData));
            }
            // Getting all four colours in their written order shows that no frame was lost or
            // reordered across the encoder and decoder buffering.
            AssertColours(pixels);

            // Back to the start after the decoder was drained, as the data pool steps back.
            context.SeekPosition(0, stream.Index, (int)AvSeekFlag.BACKWARD);
            // Reads at most Colours.Length packets and stops at the first one that yields a
            // picture.
            bool decoded = false;
            for (int i = 0; i < Colours.Length && !decoded; i++)
            {
                decoded = decoder.DecodeFrame(context.ReadPacket(stream.Index), stream.Index, true);
            }
            Assert.True(decoded);
            // The first picture after seeking to 0 must match the first one decoded earlier, which
            // is blue in BGR.
            Assert.Equal(pixels[0], CentrePixel(decoder.PictureData));
            decoder.Close();
            context.Close();
        }

        [Fact]
        public void PacketsOfAStreamAreDecodedOneByOne()
        {
            // MJPEG with 0 B-frames, so no picture is held back and each packet decodes on its
            // own.
            string file = WriteVideo(MotionCodecId.MJPEG, MotionPixelFormat.YUVJ420P, 0);
            var pixels = new List<byte[]>();
            var context = AvFormatContext.Open(file);
            // RegisterAll is called before the decoder is looked up by id.
            AvFormatContext.RegisterAll();
            var decoder = AvCodecDecode.FindDecoder(MotionCodecId.MJPEG);
            // This decoder isn't tied to a stream, so it is given the picture size and pixel
            // format directly.
            decoder.InitializePictureData(Width, Height, MotionPixelFormat.YUVJ420P, null);
            decoder.Open();

            AvPacket packet;
            while ((packet = context.ReadPacket(0)) != null)
            {
                // Every MJPEG packet has to produce a picture at once, so one sample is taken per
                // packet.
                Assert.True(decoder.DecodeFrame(packet.Data, true));
                pixels.Add(CentrePixel(decoder.PictureData));
                packet.Dispose();
            }
            decoder.Dispose();
            context.Close();

            AssertColours(pixels);
        }

        [Fact]
        public void OpeningAMissingVideoFileFails()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".avi");

            // ThrowsAny accepts any exception type that Open throws for the absent file.
            Assert.ThrowsAny<Exception>(() => AvFormatContext.Open(file));
        }
    }
}
