/*
 * Represents a video vector over a motion block value store. Codec, pixel format, size, extra data
 * and key frame checks all come from the store's MotionHandler. Each accessor first checks that
 * the store is a MotionBlockValueStore. If it is not, each gives a fallback: 0, NONE, null or
 * false. Frames are read as images through the store's GetImage.
 */
using System.Drawing;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public class MotionVideoVector : BlockVector, IVideoProperties
    {
        #region IVideoProperties Members

        /// <summary>
        /// Goes through CodecId, so a store that is not a motion store gives the name for
        /// MotionCodecId.NONE.
        /// </summary>
        public string CodecIdName
        {
            get { return CodecId.GetMotionCodecIdName(); }
        }

        public int Width
        {
            get 
            {
                // A store that is not a motion store has no handler, so the width falls back to 0.
                if (this.valueStore is MotionBlockValueStore)
                    return (this.valueStore as MotionBlockValueStore).MotionHandler.Width;

                return 0;
            }
        }

        public int Height
        {
            get 
            {
                if (this.valueStore is MotionBlockValueStore)
                    return (this.valueStore as MotionBlockValueStore).MotionHandler.Height;
                return 0;
            }
        }

        #endregion

        #region public members

        public MotionCodecId CodecId 
        {
            get 
            {
                if (this.valueStore is MotionBlockValueStore)
                    return (this.valueStore as MotionBlockValueStore).MotionHandler.CodecId;
                return MotionCodecId.NONE;
            }
        }

        public MotionPixelFormat PixelFormat 
        {
            get 
            {

                if (this.valueStore is MotionBlockValueStore)
                    return (this.valueStore as MotionBlockValueStore).MotionHandler.PixelFormat;
                return MotionPixelFormat.NONE;                   
            }
        }

        /// <summary>
        /// Returns null, not an empty array, when the store is not a motion store.
        /// </summary>
        public byte[] ExtraData
        {
            get
            {
                if (this.valueStore is MotionBlockValueStore)
                    return (this.valueStore as MotionBlockValueStore).MotionHandler.ExtraData;
                return null;
            }
        }


        #endregion

        #region constructor

        /// <summary>
        /// Sets the data format type to MOTION, so the vector reports itself as motion data.
        /// </summary>
        public MotionVideoVector(MotionBlockValueStore valueStoreY)
        {
            valueStore = valueStoreY;

            dataFormatType = DataType.MOTION;
        }

        #endregion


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

        /// <summary>
        /// The &amp;&amp; stops at the type test, so a store that is not a motion store gives false
        /// without being asked about key frames.
        /// </summary>
        public bool IsKeyFrame(int index)
        {
            return ((this.valueStore is MotionBlockValueStore) && (this.valueStore as MotionBlockValueStore).IsKeyFrame(index));
        }
    }
}
