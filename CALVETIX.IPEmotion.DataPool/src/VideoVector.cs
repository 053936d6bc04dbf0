/*
 * Represents a vector of video frames read through a VideoBlockValueStore built from a file name,
 * stream and video handler. Width, height and codec are copied once from the handler's VideoInfos
 * into readonly fields, so later changes to the handler do not show here. Frames are decoded by
 * the store's GetImage.
 */
using CALVETIX.Shared.Types;
using System.Drawing;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    public class VideoVector : BlockVector, IVideoProperties
    {
        private readonly int width;
        private readonly int height;
        private readonly MotionCodecId codecId;

        public VideoVector(int count, string filename, DataType dataType, Stream videoStream, VideoHandler videoHandler)
        {
            // The store is built before the handler is read, so a null videoHandler makes the next
            // line throw NullReferenceException.
            valueStore = new VideoBlockValueStore(count, filename, videoStream, videoHandler);
            // Takes the data type from the caller, so it is not fixed the way the picture and
            // motion vectors fix theirs.
            dataFormatType = dataType;
            width = videoHandler.VideoInfos.Width;
            height = videoHandler.VideoInfos.Height;
            codecId = videoHandler.VideoInfos.CodecId;
        }

        /// <summary>
        /// Decodes the frame at the index through the store's GetImage.
        /// </summary>
        public Image this[int index]
        {
            get
            {
                return valueStore.GetImage(index);
            }
            set
            {
            }
        }

        #region IVideoProperties Members

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public string CodecIdName 
        {
            get { return codecId.GetMotionCodecIdName(); }
        }


        #endregion
    }
}
