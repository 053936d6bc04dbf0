/*
 * Aggregates successive CAN frames that share one key into a single display row. It keeps the
 * latest CanTrafficData, counts frames, measures the time between the last two and marks which
 * payload bytes changed. AddFrame is the only method that advances this state, and it compares the
 * incoming frame with the stored one before replacing it. Most read-only properties delegate to
 * the frame currently held, so their values move on with each AddFrame. Signals added through
 * AddSignal become children that read their values back through this object's current bytes.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Base.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class CanIdentifierData : IIDentifierData, ITrafficAnalyzerDrawDataChanged, ICanData
    {
        #region Static Fields.

        /// <summary>
        /// Value each change counter is reset to on a hit; half of it, 25 by integer division, is
        /// the threshold for calling a repeated change cyclic. It is static and not readonly, so
        /// every instance shares it.
        /// </summary>
        private static int dataChangedOffset = 50;

        #endregion

        #region Private Fields.

        /// <summary>
        /// Latest frame received for this row; AddFrame replaces the reference rather than copying
        /// the frame.
        /// </summary>
        private CanTrafficData frameData;

        /// <summary>
        /// Child signal rows built by AddSignal; ChildDataList returns this list for every frame
        /// type except 0x00 and 0x20.
        /// </summary>
        private readonly List<ICanData> signalDataList;
        private string name;
        private string description;

        #endregion

        #region Constructor.

        /// <summary>
        /// The first frame is stored but not counted, so MessageCount stays 0 and TimeDiff stays
        /// NaN until AddFrame runs. The 64-entry change arrays match the 64-byte CanTrafficData
        /// buffer, which the AddFrame loop indexes in step.
        /// </summary>
        public CanIdentifierData(CanTrafficData firstFrameData)
        {
            this.MessageCount = 0;
            this.TimeDiff = double.NaN;
            DataChanged = new int[64];
            CyclicChanged = new bool[64];

            this.frameData = firstFrameData;
            this.signalDataList = new List<ICanData>();
        }

        #endregion

        #region Public Methods.

        /// <summary>
        /// Adds the frame.
        /// </summary>
        /// <param name="nextFrameData">The next frame data.</param>
        public void AddFrame(CanTrafficData nextFrameData)
        {
            // MessageReceivedCyclic becomes true only if the counter had not fallen below 25 since
            // the previous frame. This class only ever sets the counter to 50, so any decrease
            // comes through the public setter. Example: a counter lowered to 30 gives true, one
            // lowered to 10 gives false.
            this.MessageReceivedCyclic = (MessageReceived >= (dataChangedOffset / 2)) ? true : false;
            this.MessageReceived = dataChangedOffset;
            this.MessageCount++;
            // Time since the previous frame in Timestamp units; it has to be taken before
            // frameData is replaced at the end.
            this.TimeDiff = (nextFrameData.Timestamp - this.frameData.Timestamp);

            // DLC can be different while identifier is the same, therefore compare length of those messages too
            byte currentFrameLength = CALVETIX.Shared.Base.CanMessageHelper.GetCanFdLengthFromDlc(this.frameData.Dlc);
            byte nextFrameLength = CALVETIX.Shared.Base.CanMessageHelper.GetCanFdLengthFromDlc(nextFrameData.Dlc);

            // Runs over the stored frame's whole 64-byte buffer, so bytes past the actual DLC
            // length are compared too.
            for (int index = 0; index < this.frameData.DataBytes.Length; index++)
            {
                // A byte counts as changed when it differs, or when it is equal but the length
                // derived from the DLC grew. A longer frame therefore flags all 64 positions,
                // while a shorter one flags only the bytes that differ.
                if ((nextFrameData.DataBytes[index] != this.frameData.DataBytes[index]) || 
                     nextFrameData.DataBytes[index] == this.frameData.DataBytes[index] && currentFrameLength < nextFrameLength)
                {
                    // Uses the same 25 threshold as the message flag: a change that arrives while
                    // the old counter is still at least 25 is marked cyclic.
                    this.CyclicChanged[index] = (DataChanged[index] >= (dataChangedOffset / 2)) ? true : false;
                    this.DataChanged[index] = dataChangedOffset;
                }

                else if (this.DataChanged[index] == 0)
                {
                    // The cyclic mark of an unchanged byte is dropped only once its counter has
                    // reached exactly 0; while the counter is above 0 the previous mark stays.
                    this.CyclicChanged[index] = false;
                }
            }

            // Stored last so that the next call compares against this frame.
            this.frameData = nextFrameData;
        }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Held on this row itself and not forwarded to the frame, unlike the FlexRay row.
        /// </summary>
        public byte Cycle { get; set; }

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

        /// <summary>
        /// NaN until the first AddFrame.
        /// </summary>
        public double TimeDiff { get; private set; }

        /// <summary>
        /// Per-byte counters, set to 50 on a change and read together with CyclicChanged at the
        /// same index.
        /// </summary>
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
                // Any row without a name, or with an empty one, shows the identifier in uppercase
                // hex without padding, e.g. 0x1A3 gives "1A3".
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

        public byte DataLength
        {
            get { return CALVETIX.Shared.Base.CanMessageHelper.GetCanFdLengthFromDlc(Dlc); }
        }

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
        /// Adds CAN database signal ro signal list
        /// </summary>
        /// <param name="signal">Can db signal to add</param>
        public void AddSignal(CanDbSignal signal)
        {
            // Each signal keeps this object as its parent, so its value is decoded from whichever
            // frame this row holds when it is read.
            CanSignalData signalData = new CanSignalData(this, signal);
            this.signalDataList.Add(signalData);
        }

        /// <summary>
        /// Clears signal data
        /// </summary>
        public void ClearSignal()
        {
            // Name and Description are reset as well, so Name falls back to the hex identifier.
            if (this.signalDataList != null)
            {
                this.signalDataList.Clear();
            }

            this.Name = string.Empty;
            this.Description = string.Empty;
        }

        /// <summary>
        /// Children are chosen by frame type: status frames (0x00) have none, statistic frames
        /// (0x20) get the counter rows that the frame builds, and all other types get the signal
        /// list.
        /// </summary>
        public IList<ICanData> ChildDataList
        {
            get
            {
                if (this.FrameType == 0x00)
                {
                    return null;
                }
                else if(this.FrameType == 0x20)
                {
                    return this.frameData.ChildDataList;
                }
                else
                {
                    return this.signalDataList;
                }
            }
        }

        /// <summary>
        /// The setter writes the static format stored in CanTrafficData, so it changes payload and
        /// identifier formatting for every CAN record, not just this row.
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
        /// Reads and writes reach the frame currently held; after the next AddFrame, the new
        /// frame's own InterfaceNo applies.
        /// </summary>
        public int InterfaceNo
        {
            get
            {
                return frameData.InterfaceNo;
            }

            set
            {
                frameData.InterfaceNo = value;
            }
        }

        /// <summary>
        /// Builds the copy around a cloned frame and re-adds each signal from its database
        /// definition, so the new CanSignalData objects point at the copy. Only CanSignalData
        /// children qualify, so the counter rows of a 0x20 frame are not carried over. Change
        /// counters, TimeDiff and the received flags start fresh in the copy.
        /// </summary>
        public object Clone()
        {
            if (this.frameData != null)
            {
                CanIdentifierData cloneObject = new CanIdentifierData(this.frameData.Clone() as CanTrafficData);
                if (((ICanData)this).ChildDataList != null)
                {
                    for (int index = 0; index < ((ICanData)this).ChildDataList.Count; index++)
                    {
                        if (((ICanData)this).ChildDataList[index] is CanSignalData)
                        {
                            cloneObject.AddSignal((((ICanData)this).ChildDataList[index] as CanSignalData).CanDbSignal);
                        }
                    }
                }

                cloneObject.MessageCount = this.MessageCount;
                
                // Name is copied only when it was set explicitly and differs from the hex
                // fallback, so an unnamed row stays unnamed and keeps deriving its name from the
                // identifier.
                if (this.frameData != null && !string.IsNullOrEmpty(this.Name))
                {
                    if (this.Name != this.frameData.Identifier.ToString("X"))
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
