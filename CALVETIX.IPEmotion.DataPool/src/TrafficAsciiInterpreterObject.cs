/*
 * Writes timestamped bus messages to a binary target file and tracks whether that file ends up
 * holding any data. The constructor creates or truncates the file and sizes the message buffer by
 * data type. WriteMessageBytes then appends records and counts them. Flush pushes out buffered
 * bytes and, if the stream is still empty, marks the file for deletion, which DeleteTargetFiles
 * carries out. So Flush must run before DeleteTargetFiles, and because it reads the stream length,
 * before Close.
 */
using System;
using System.IO;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.DataPool
{
    internal class TrafficAsciiInterpreterObject
    {
        ////////////////
        // CONSTRUCTOR
        ////////////////

        public TrafficAsciiInterpreterObject(CALVETIX.Shared.Types.DataType dataType
                                           , string targetFilename
                                           , byte supportedTypes)
        {
            DataType = dataType;
            BinarySourceFileExist = true;
            ValueCount = 0;
            SupportedTypes = supportedTypes;
            FixedType = 0x02;
            if((dataType == CALVETIX.Shared.Types.DataType.CAN_FD_TRAFFIC) || (dataType == CALVETIX.Shared.Types.DataType.CanFdExt))
            {
                TypeMask = 0x40;
            }
            // FixedType starts at 0x02, and the two CAN FD types OR in TypeMask 0x40, giving 0x42.
            // For any other type TypeMask stays 0, so FixedType stays 0x02.
            FixedType |= TypeMask;

            this.targetFilename = targetFilename;
            // Create truncates any existing file, so no old content remains behind the new data.
            this.targetFileStream = new System.IO.FileStream(targetFilename, System.IO.FileMode.Create);
            this.targetBinaryWriter = new System.IO.BinaryWriter(this.targetFileStream);

            // The default is 8 data bytes. CAN FD raises it to 64 and FlexRay to 272, while
            // classic CAN and other types keep 8.
            MaxDataLength = 0x08;
            switch(dataType)
            {
                case CALVETIX.Shared.Types.DataType.CAN_FD_TRAFFIC:
                case CALVETIX.Shared.Types.DataType.CanFdExt:
                    MaxDataLength = 64;
                    break;
                case CALVETIX.Shared.Types.DataType.FLEXRAY_TRAFFIC:
                case CALVETIX.Shared.Types.DataType.FlexrayTrafficDataRingbuffer:
                    MaxDataLength = 272;
                    break;
                case CALVETIX.Shared.Types.DataType.CAN_TRAFFIC:
                case CALVETIX.Shared.Types.DataType.CanExt:
                    break;
                default:
                    break;
            }

            // For example, this gives 72 bytes for CAN FD, 280 for FlexRay and 16 otherwise.
            MessageData   = new byte[8 + MaxDataLength];

            LastValidTime = 0.0;
        }

       ////////////////
        // PROPERTIES
        ////////////////

        public double       LastValidTime       { get; set; }
        public UInt16       MaxDataLength       { get; private set; }
        public byte[]       MessageData         { get; private set; }  // 8 fixed + messagelength variable
        public Byte         SupportedTypes      { get; private set; }
        public Byte         FixedType           { get; private set; }
        public Byte         TypeMask            { get; private set; }

        ////////////////
        // METHODS
        ////////////////

        public void WriteMessageBytes(double time, byte[] messageData)
        {
            // Each record is the time as an 8-byte double followed by the raw message bytes with
            // no length prefix, so the record size depends only on the array passed in.
            this.targetBinaryWriter.Write(time);
            this.targetBinaryWriter.Write(messageData);
            ValueCount++;
        }

        public void Close()
        {
            this.targetFileStream.Close();
        }

        public void Flush()
        {
            this.targetBinaryWriter.Flush();
            // A length of zero means no record reached the file. Nothing in this class resets the
            // flags set here.
            if (this.targetBinaryWriter.BaseStream.Length == 0)
            {
                shouldDeleteTargetFile = true;
                BinarySourceFileExist = false;
            }
        }

        public void DeleteTargetFiles()
        {
            // Nothing happens unless Flush found the file empty. A failed delete is traced as an
            // error instead of being thrown.
            if (!shouldDeleteTargetFile) { return; }
            try
            {
                File.Delete(targetFilename);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base,
                                                        "TrafficAsciiInterpreter",
                                                        "Could not delete {0} | Exception: {1}",
                                                        targetFilename, e.Message);
            }
        }

        ////////////////
        // PROPERTIES
        ////////////////

        public bool BinarySourceFileExist
        {
            get;
            private set;
        }

        public int ValueCount
        {
            get;
            private set;
        }

        public CALVETIX.Shared.Types.DataType DataType
        {
            get;
            private set;
        }

        private System.IO.FileStream targetFileStream;
        private System.IO.BinaryWriter targetBinaryWriter;
        private bool shouldDeleteTargetFile;
        private readonly string targetFilename;
    }
}
