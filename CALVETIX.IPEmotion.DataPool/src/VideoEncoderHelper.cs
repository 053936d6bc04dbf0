using System;
using System.Drawing;
using System.IO;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Hilfsfunktionen für die Videokodierung.
    /// </summary>
    public static class VideoEncoderHelper
    {
        /// <summary>
        /// Holt das Bild mit dem angegebenen Index aus dem BlockSignal.
        /// </summary>
        /// <param name="blockSignal">Das BlockSignal mit den Bilddaten.</param>
        /// <param name="index">Index des Bildes.</param>
        public static Bitmap ExtractBitmapFromBlockSignal(IBlockSignal blockSignal, int index)
        {
            // Invalid samples give null, which the caller replaces with the no-value bitmap.
            if (blockSignal.IsNoValue(index))
                return null;

            // Video vectors are checked first, then motion vectors, then indirect motion signals;
            // only other signals are decoded from raw bytes.
            var videoVector = blockSignal.Y as VideoVector;
            if (videoVector != null)
            {
                var videoImage = videoVector[index];
                if (videoImage == null)
                    return null;

                // A new Bitmap copies the pixels, so the result does not depend on the source
                // image.
                return new Bitmap(videoImage);
            }

            var motionVideoVector = blockSignal.Y as MotionVideoVector;
            if (motionVideoVector != null)
            {
                var motionImage = motionVideoVector[index];
                if (motionImage == null)
                    return null;

                return new Bitmap(motionImage);
            }

            var motionSignal = blockSignal as IndirectIndexedMotionSignal;
            if (motionSignal != null)
            {
                var signalImage = motionSignal[index];
                if (signalImage == null)
                    return null;

                return new Bitmap(signalImage);
            }

            MemoryStream stream = null;
            try
            {
                var imageBytes = blockSignal[index];
                if (imageBytes == null)
                    return null;

                stream = new MemoryStream(imageBytes);
                using (var image = Image.FromStream(stream))
                {
                    // The copy is needed because an image made with FromStream needs its stream kept
                    // open; once copied, the stream can be closed.
                    return new Bitmap(image);
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Berechnet die Framerate aus dem Abstand der ersten beiden gültigen Zeitstempel.
        /// </summary>
        /// <param name="blockSignal">Das BlockSignal mit den Bilddaten.</param>
        public static double CalculateFrameRate(IBlockSignal blockSignal)
        {
            var firstTime = DateTime.MinValue;
            var secondTime = DateTime.MinValue;

            for (var i = 0; i < blockSignal.Count - 1; i++)
            {
                // Skipped when either stamp is invalid, so only a pair of valid stamps gives the
                // interval.
                if (blockSignal.X.IsNoValue(i) || blockSignal.X.IsNoValue(i + 1))
                    continue;

                firstTime = blockSignal.X.GetValueAsDisplayDateTime(i);
                secondTime = blockSignal.X.GetValueAsDisplayDateTime(i + 1);
                break;
            }

            // 10 fps is the fallback when the signal has fewer than two samples or no usable pair.
            if (firstTime == DateTime.MinValue && secondTime == DateTime.MinValue)
                return 10d;

            var interval = secondTime - firstTime;
            // E.g. a 40 ms interval gives 1000/40 = 25 fps; equal stamps would divide by zero and
            // give infinity.
            return Math.Round(1000d / interval.TotalMilliseconds, 4);
        }

        /// <summary>
        /// Skaliert das Bild auf die angegebene Größe.
        /// </summary>
        internal static Bitmap Rescale(Bitmap bitmap, int width, int heigth)
        {
            if (bitmap == null)
                return null;

            // The same instance is returned when the size already fits; otherwise a scaled copy is
            // made and the input is disposed.
            if (bitmap.Height == heigth && bitmap.Width == width)
                return bitmap;

            var scaled = new Bitmap(bitmap, width, heigth);
            bitmap.Dispose();
            return scaled;
        }
    }
}
