/*
 * Builds a block signal of grey PNG pictures in a new data pool group and encodes each one through
 * VideoEncoder into a temporary file. It then reopens that file with AvFormatContext, counts the
 * packets of its single stream and returns that count next to the frame count stored in the
 * header. The encoder is driven in a fixed order: frames by index, then WriteBufferedFrames, then
 * Close, and only after that is the file read. Two facts check raw video in AVI and MPEG-4 in MP4.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.VideoWrapper;
using Xunit;
using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

namespace CALVETIX.Tests.VideoWrapper
{
    public class VideoCodecAndContainerTests
    {
        /// <summary>
        /// Encodes a block signal of grey pictures through the data pool's video encoder, and
        /// returns how many packets the file holds and how many frames its header counts.
        /// </summary>
        private static int[] EncodeAndCount(MotionCodecId codecId, string extension, int frames)
        {
            var pictures = new Pool().CreateGroup("Video").AddBlockSignal("camera", frames, 0.0, 0.04, DataType.BLOCK);
            for (int i = 0; i < frames; i++)
            {
                using (var bitmap = new Bitmap(32, 24, PixelFormat.Format24bppRgb))
                using (var png = new MemoryStream())
                {
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        // The grey level rises by 40 per frame, so frame 3 is (120, 120, 120).
                        // Color.FromArgb accepts only 0 to 255, so a frame index of 7 or more (40
                        // × 7 = 280) would throw.
                        graphics.Clear(Color.FromArgb(40 * i, 40 * i, 40 * i));
                    }
                    bitmap.Save(png, ImageFormat.Png);
                    pictures[i] = png.ToArray();
                }
            }
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            // This blank bitmap has the same 32x24 size as the encoded pictures, and
            // VideoInfoEncoder takes it together with the codec and a frame rate of 25.
            using (var first = new Bitmap(32, 24))
            {
                var channel = new VideoChannelInfo(pictures) { Filename = file };
                channel.VideoInfos = new VideoInfoEncoder(first) { CodecId = codecId, FrameRate = 25 };
                var encoder = new VideoEncoder(channel);
                for (int i = 0; i < frames; i++)
                {
                    bool written = false;
                    encoder.EncodeFrame(i, ref written);
                    Assert.True(written);
                }
                // Writes out any frames the encoder still holds before Close finishes the file.
                encoder.WriteBufferedFrames(10);
                encoder.Close();
            }

            var context = AvFormatContext.Open(file);
            var stream = context.GetStreams().Single();
            Assert.Equal(codecId, stream.CodecContext.Id);
            int packets = 0;
            AvPacket packet;
            while ((packet = context.ReadPacket(stream.Index)) != null)
            {
                packets++;
                packet.Dispose();
            }
            // Both counts are read here, before the context is closed and the file deleted.
            int[] counts = { packets, stream.Frames };
            context.Close();
            File.Delete(file);
            return counts;
        }

        [Fact]
        public void RawVideoIsEncoded()
        {
            // For raw video each of the 3 frames becomes one packet, so the packet count and the
            // header count are both 3.
            Assert.Equal(new[] { 3, 3 }, EncodeAndCount(MotionCodecId.RAWVIDEO, ".avi", 3));
        }

        [Fact]
        public void Mp4FileHoldsEveryFrameItsHeaderCounts()
        {
            Assert.Equal(new[] { 4, 4 }, EncodeAndCount(MotionCodecId.MPEG4, ".mp4", 4));
        }
    }
}
