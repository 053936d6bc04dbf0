/*
 * Represents a vector of pictures, each element a byte array holding one encoded image. Its
 * constructors choose the store: a stream store, a store passed in, or an in-memory array store of
 * a given count. Width and Height decode the first valid picture on first use and keep it in
 * firstValidImage. If no picture decodes, that field stays null and every later call scans again.
 * The codec name is always MJPEG.
 */
using System;
using System.IO;
using System.Drawing;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	public class PictureVector : BlockVector, IVideoProperties
	{
		/// <summary>
		/// Cache of the first decodable picture, shared by Width and Height.
		/// </summary>
		private Image firstValidImage = null;

		/// <summary>
		/// Passes count, element size, offset of the first element and the spacing between elements
		/// to the stream store, which gets the stream as its last argument.
		/// </summary>
		public PictureVector(int count, Stream dataStream, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement)
		{
			valueStore = new StreamBlockValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, dataStream);
			dataFormatType = DataType.PICTURE;
		}
		public PictureVector(BlockValueStore valueStore)
		{
			this.valueStore = valueStore;
			dataFormatType = DataType.PICTURE;
		}
		public PictureVector(int count)
		{
			valueStore = new ArrayBlockValueStore(count);	
			dataFormatType = DataType.PICTURE;
		}
        /// <summary>
        /// Scans no more than the first 100 elements. With Count 250 it tries indexes 0 to 99, and
        /// with Count 3 only 0 to 2. It skips elements marked as no value and null or empty
        /// elements.
        /// </summary>
        private void FindFirstValidPicture()
        {
            if (firstValidImage != null)
                return;

            for (int index = 0; index < Math.Min(100, Count); index++)
            {
                if (!IsNoValue(index))
                {
                    byte[] binaryElement = GetBinaryElement(index);
                    if ((binaryElement != null) && (binaryElement.Length > 0))
                    {
                        // On success the stream is left open, because a GDI+ Bitmap needs its
                        // source stream for as long as the bitmap lives.
                        MemoryStream pictureStream = new MemoryStream(binaryElement);
                        try
                        {
                            Bitmap bitmap = new Bitmap(pictureStream);
                            firstValidImage = bitmap;
                            return;
                        }
                        catch (ArgumentException)
                        {
                            pictureStream.Dispose();
                        }
                    }
                }
            }
        }
        #region IVideoProperties Members

        public int Width
        {
            get
            {
                // Runs the scan only when nothing is cached, and then returns 0 if no picture
                // decoded.
                if (firstValidImage == null)
                    FindFirstValidPicture(); 
                if (firstValidImage != null)
                    return firstValidImage.Width;
                return 0;
            }
        }

        public int Height
        {
            get
            {
                if (firstValidImage == null)
                    FindFirstValidPicture();
                if (firstValidImage != null)
                    return firstValidImage.Height;
                return 0;
            }
        }

        public string CodecIdName
        {
            // Fixed to MJPEG and does not depend on the stored data.
            get { return MotionCodecId.MJPEG.GetMotionCodecIdName(); }
        }

        #endregion
    }
}
