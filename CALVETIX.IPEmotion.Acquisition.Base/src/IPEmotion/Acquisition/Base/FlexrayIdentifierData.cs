/*
 * Aggregates successive FlexRay frames that share one key into a single row, in the same way as
 * the CAN identifier row. AddFrame counts each frame, records the time since the previous one and
 * marks changed payload bytes, all before replacing the stored frame. Payload length is the DLC
 * itself rather than a value looked up from it, and the change arrays hold 254 entries to match
 * the FlexRay buffer. Cycle reads and writes the current frame's cycle, and ChildDataList returns
 * the signal list whatever the frame type.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Base.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class FlexrayIdentifierData : IIDentifierData, ITrafficAnalyzerDrawDataChanged, ICanData
    {
        #region Static Fields.
        
        /// <summary>
        /// Reset value for the change counters; half of it, 25, separates cyclic changes from
        /// one-off ones. It is static, so all instances share it.
        /// </summary>
        private static int dataChangedOffset = 50;
        
        #endregion

        #region Private Fields.

        /// <summary>
        /// Latest frame for this row; AddFrame replaces the reference.
        /// </summary>
        private FlexrayTrafficData frameData;

        private readonly List<ICanData> signalDataList;
        private string name;
        private string description;
        #endregion

        #region Constructor.

        /// <summary>
        /// MessageCount stays 0 and TimeDiff NaN until AddFrame runs; the first frame is only
        /// stored.
        /// </summary>
        public FlexrayIdentifierData(FlexrayTrafficData firstFrameData)
        {
            this.MessageCount = 0;
            this.TimeDiff = double.NaN;
            DataChanged = new int[254];
            CyclicChanged = new bool[254];

            this.frameData = firstFrameData;
            this.signalDataList = new List<ICanData>();
        }

        #endregion

        #region Public Methods.

        /// <summary>
        /// Adds the frame.
        /// </summary>
        /// <param name="nextFrameData">The next frame data.</param>
        public void AddFrame(FlexrayTrafficData nextFrameData)
        {
            // True only if the counter was still at least 25 when this frame arrived. This class
            // sets the counter to 50 and never lowers it itself. Example: 40 gives true, 24 gives
            // false.
            this.MessageReceivedCyclic = (MessageReceived >= (dataChangedOffset / 2)) ? true : false;
            this.MessageReceived = dataChangedOffset;
            this.MessageCount++;
            // Computed before frameData is replaced at the end.
            this.TimeDiff = (nextFrameData.Timestamp - this.frameData.Timestamp);

            // The DLC is the byte length here, so a change from 10 to 12 counts as growth.
            byte currentFrameLength = this.frameData.Dlc;
            byte nextFrameLength = nextFrameData.Dlc;

            // DLC can be different while identifier is the same, therefore compare length of those messages too
            for (int index = 0; index < this.frameData.DataBytes.Length; index++)
            {
                // Runs over all 254 buffer positions, including those past the DLC. A position
                // counts as changed when its byte differs or when the DLC grew, so a longer frame
                // flags every position and a shorter one flags only the bytes that differ.
                if ((nextFrameData.DataBytes[index] != this.frameData.DataBytes[index]) || 
                     nextFrameData.DataBytes[index] == this.frameData.DataBytes[index] && currentFrameLength < nextFrameLength)
                {
                    // A change that arrives while the old counter is at least 25 is marked cyclic.
                    this.CyclicChanged[index] = (DataChanged[index] >= (dataChangedOffset / 2)) ? true : false;
                    this.DataChanged[index] = dataChangedOffset;
                }

                else if (this.DataChanged[index] == 0)
                {
                    // The cyclic mark of an unchanged byte stays until its counter has reached 0.
                    this.CyclicChanged[index] = false;
                }
            }

            // Stored last so that the next call compares against this frame.
            this.frameData = nextFrameData;
        }

        #endregion

        #region Public Properties.

        /// <summary>
        /// The cycle lives on the frame, so a value set here is replaced when AddFrame swaps in the
        /// next frame with its own Cycle.
        /// </summary>
        public byte Cycle
        {
            get
            {
                return this.frameData.Cycle;
            }
            set
            {
                this.frameData.Cycle = value;
            }
        }

        public double Timestamp
        {
            get
            {
                return this.frameData.Timestamp;
            }
        }

        public DateTime TimestampAbsolute
        {
            get
            {
                return this.frameData.TimestampAbsolute;
            }
        }

        public double TimeDiff { get; private set; }

        public int[] DataChanged { get; private set; }

        public int MessageReceived { get; set; }

        public bool MessageReceivedCyclic { get; set; }

        public bool[] CyclicChanged { get; private set; }

        public string TypeName
        {
            get
            {
                return this.frameData.TypeName;
            }
        }

        public string Name
        {
            get
            {
                // An unnamed row shows the identifier in uppercase hex without padding.
                if (string.IsNullOrEmpty(this.name))
                {
                    return this.frameData.Identifier.ToString("X");      // hex
                }

                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description ?? string.Empty;
            }

            set
            {
                this.description = value;
            }
        }

        public byte Dlc
        {
            get
            {
                return this.frameData.Dlc;
            }
        }

        /// <summary>
        /// FlexRay payload length equals the DLC byte.
        /// </summary>
        public byte DataLength { get { return Dlc; } }

        public DataType DataType
        {
            get
            {
                return this.frameData.DataType;
            }
        }

        public string DataTypeName
        {
            get
            {
                return this.frameData.DataTypeName;
            }
        }

        public string Data
        {
            get
            {
                return this.frameData.Data;
            }
        }

        public uint MessageCount { get; set; }

        public uint Identifier
        {
            get
            {
                return this.frameData.Identifier;
            }
        }

        public string IdentifierDisplayText
        {
            get
            {
                return this.frameData.IdentifierDisplayText;
            }
        }

        public byte[] MessageBytes
        {
            get
            {
                return frameData.MessageBytes;
            }
        }
        

        public ulong Key
        {
            get
            {
                return this.frameData.Key;
            }
        }

        /// <summary>
        /// Adds FlexRay Fibex signal to signal list
        /// </summary>
        /// <param name="signal">FlexRay signal to add</param>
        public void AddSignal(ImporterFlexRaySignal signal, ushort bitPositionOffset = 0)
        {
            // The offset is passed unchanged to the new FlexRaySignalData, which keeps this row as
            // its parent.
            FlexRaySignalData signalData = new FlexRaySignalData(this, signal, bitPositionOffset);
            this.signalDataList.Add(signalData);
        }

        public void ClearSignal()
        {
            // Name and Description are cleared as well, so Name falls back to the hex identifier.
            if (this.signalDataList != null)
            {
                this.signalDataList.Clear();
            }

            this.Name = string.Empty;
            this.Description = string.Empty;
        }

        public IList<ICanData> ChildDataList
        {
            get
            {
                // Always the signal list and never null, even for frames whose type is not Rx or
                // Tx.
                return this.signalDataList;
            }
        }

        /// <summary>
        /// Writes the static format of FlexrayTrafficData, so the change applies to every FlexRay
        /// record.
        /// </summary>
        public string DataFormat
        {
            get
            {
                return this.frameData.DataFormat;
            }

            set
            {
                this.frameData.DataFormat = value;
            }
        }

        public byte FrameType
        {
            get
            {
                return this.frameData.FrameType;
            }
        }

        /// <summary>
        /// Reaches the current frame only; the next frame brings its own value.
        /// </summary>
        public int InterfaceNo
        {
            get
            {
                return this.frameData.InterfaceNo;
            }

            set
            {
                this.frameData.InterfaceNo = value;
            }
        }

        /// <summary>
        /// Builds the copy around a cloned frame and rebuilds each signal from its Fibex definition
        /// with a bit position offset of 0, so the signals point at the copy. Change counters,
        /// TimeDiff and the received flags start fresh.
        /// </summary>
        public object Clone()
        {
            if (this.frameData != null)
            {
                FlexrayIdentifierData cloneObject = new FlexrayIdentifierData(this.frameData.Clone() as FlexrayTrafficData);
                if (((ICanData)this).ChildDataList != null)
                {
                    for (int index = 0; index < ((ICanData)this).ChildDataList.Count; index++)
                    {
                        if (((ICanData)this).ChildDataList[index] is FlexRaySignalData)
                        {
                            cloneObject.AddSignal((((ICanData)this).ChildDataList[index] as FlexRaySignalData).FibexSignal , 0);
                        }
                    }
                }

                cloneObject.MessageCount = this.MessageCount;

                // Name is copied only when set explicitly and different from the hex fallback.
                if(this.frameData != null && !string.IsNullOrEmpty(this.Name))
                {
                    if(this.Name != this.frameData.Identifier.ToString("X"))
                    {
                        cloneObject.Name = this.Name;
                    }
                }

                cloneObject.Description = this.Description;
                return cloneObject;
            }
            
            // Returns null when no frame is held.
            return null;
        }

        public byte[] DataBytes 
        {
            get 
            { 
                return frameData.DataBytes; 
            }
        }

        #endregion
    }
}
