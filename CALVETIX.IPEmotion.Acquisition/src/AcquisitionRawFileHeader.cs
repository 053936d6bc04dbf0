/*
 * Reads and writes the XML header of acquisition raw data files, either by file name or through a
 * stream, and holds its values. AcquisitionRawFileInfo does the I/O through a shared, lazily built
 * factory and one fixed model version. AcquisitionRawFileHeader stores every value as a named
 * parameter of its ParamObject base: sync timestamp, ticks and factor, time zone, auto-split flag,
 * a no-value marker and user-defined key/values. Its time helpers map raw timestamps to internal
 * time ticks using the three sync values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition
{
    // -------------------------------------------------------------------------
    // AcquisitionRawFileInfo
    // -------------------------------------------------------------------------
    //
    public class AcquisitionRawFileInfo
    {
        /// <summary>
        /// The model version given to every reader and writer in this class.
        /// </summary>
        public const int ModelVersion = 393472;

        /// <summary>
        /// Built on first use of Factory and then shared by every read.
        /// </summary>
        static IPEmotionFactory factory;

        // ---------------------------------------------------------------------
        // Read
        // ---------------------------------------------------------------------
        //
        public static AcquisitionRawFileHeader Read(string fileName)
        {
            // The factory decides which header object is created; the result is cast, so a file
            // whose root is not a raw file header throws InvalidCastException.
            XmlModelReader modelReader = new XmlModelReader(fileName, ModelVersion);
            AcquisitionRawFileHeader rawFileHeader = (AcquisitionRawFileHeader)modelReader.Read(Factory);

            // Only the file-name overload sets the root name: "run1.hdr" gives "run1".
            rawFileHeader.DataFilesNameRoot = Path.GetFileNameWithoutExtension(fileName);

            return rawFileHeader;
        }

        // ---------------------------------------------------------------------
        // Read
        // ---------------------------------------------------------------------
        //
        public static AcquisitionRawFileHeader Read(Stream stream)
        {
            // Stream reads leave DataFilesNameRoot unset, since there is no file name to take it
            // from.
            XmlModelReader modelReader = new XmlModelReader(stream, ModelVersion);
            AcquisitionRawFileHeader rawFileHeader = (AcquisitionRawFileHeader)modelReader.Read(Factory);

            return rawFileHeader;
        }

        // ---------------------------------------------------------------------
        // Write
        // ---------------------------------------------------------------------
        //
        public static void Write(string fileName, AcquisitionRawFileHeader rawFileHeader)
        {
            // Writes the header to a file tagged as an acquisition data header.
            XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.AcquisitionDataHeader, ModelVersion);
            modelWriter.Write(rawFileHeader);
        }

        public static void Write(Stream targetStream, AcquisitionRawFileHeader rawFileHeader)
        {
            // Same document type and version as the file overload, but the target is a
            // caller-supplied stream.
            XmlModelWriter modelWriter = new XmlModelWriter(DocumentType.AcquisitionDataHeader, ModelVersion);
            modelWriter.WriteToStream(rawFileHeader, targetStream);
        }
        #region Properties

        // ---------------------------------------------------------------------
        // Factory (readonly)
        // ---------------------------------------------------------------------
        //
        public static IPEmotionFactory Factory
        {
            get
            {
                // Built once and cached in the static field; later calls return the same instance.
                if (factory == null)
                {
                    factory = new IPEmotionFactory();

                    System.Type aqcRawFileInfoType = new AcquisitionRawFileInfo().GetType();
                    // Registers the header's own assembly under an empty prefix and under its
                    // namespace, then the namespaces of DataType, UserDefinedKeyValues and
                    // VerbalTable, so the reader can resolve types from all of them.
                    factory.AddPrefix(string.Empty, aqcRawFileInfoType.Assembly);
                    factory.AddPrefix(aqcRawFileInfoType.Namespace, aqcRawFileInfoType.Assembly);

                    Type dataTypeType = typeof(DataType);
                    factory.AddPrefix(dataTypeType.Namespace, dataTypeType.Assembly);

                    Type udkvType = new UserDefinedKeyValues().GetType();
                    factory.AddPrefix(udkvType.Namespace, udkvType.Assembly);

                    // global verbal map
                    Type verbalMapType = new VerbalTable().GetType();
                    factory.AddPrefix(verbalMapType.Namespace, verbalMapType.Assembly);
                }
                return factory;
            }
        }
        #endregion
    };

    // -------------------------------------------------------------------------
    // AcquisitionRawFileHeader
    // -------------------------------------------------------------------------
    //
    public class AcquisitionRawFileHeader : ParamObject
    {
        // Hard-coded parameter of ACQ-Raw-File-Header
        public const string PARAMETER_TIME_STAMP				= "timeStamp";
        /// <summary>
        /// Keys under which the header's values are stored and looked up in the parameter set.
        /// </summary>
        public const string PARAMETER_TIME_TICKS				= "timeTicks";
        public const string PARAMETER_TIME_FACTOR				= "timeFactor";
        public const string PARAMETER_TIME_ZONE					= "timeZone";
        public const string PARAMETER_AUTO_SPLIT				= "autoSplit";
        public const string PARAMETER_TIME_NO_VALUE_VALUE		= "timeNoValueValue";

        #region Properties

        // ---------------------------------------------------------------------
        // SyncTimeStamp
        // ---------------------------------------------------------------------
        //
        public long SyncTimeStamp
        {
            // The stored value is unboxed as long, so it must have been stored as a long; another
            // boxed type throws InvalidCastException.
            get { return (long)GetValue(PARAMETER_TIME_STAMP); }
            set { SetOrAddValue(PARAMETER_TIME_STAMP, value); }
        }

        // ---------------------------------------------------------------------
        // SyncTimeTicks
        // ---------------------------------------------------------------------
        //
        public long SyncTimeTicks
        {
            get { return (long)GetValue(PARAMETER_TIME_TICKS); }
            set { SetOrAddValue(PARAMETER_TIME_TICKS, value); }
        }

        // ---------------------------------------------------------------------
        // SyncTimeFactor
        // ---------------------------------------------------------------------
        //
        public double SyncTimeFactor
        {
            // Divisor in GetTimeTicks; same unboxing rule, stored as a double.
            get { return (double)GetValue(PARAMETER_TIME_FACTOR); }
            set { SetOrAddValue(PARAMETER_TIME_FACTOR, value); }
        }

        // ---------------------------------------------------------------------
        // TimeZone
        // ---------------------------------------------------------------------
        //
        public int TimeZone
        {
            get
            {
                // get a local now for lt based timestamps value;
                DateTime now = DateTime.Now;
                try
                {
                    // Timestamps count ticks from 2000-01-01 UTC, so SyncTimeTicks is added to
                    // that date's ticks to get the UTC moment; any failure in this block leaves
                    // the current local time.
                    long ticks = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
                    now = new DateTime(SyncTimeTicks + ticks, DateTimeKind.Utc);
                }
                catch { }

                // default to current time zone
                int defValue = -Convert.ToInt32(System.TimeZoneInfo.Local.GetUtcOffset(now).TotalSeconds);
                // The fallback is the negated UTC offset in seconds at that moment: a local offset
                // of +1 hour gives -3600; a stored time zone takes precedence over it.
                return (int)GetValue(PARAMETER_TIME_ZONE, defValue);
            }
            set { SetOrAddValue(PARAMETER_TIME_ZONE, value); }
        }

        // ---------------------------------------------------------------------
        // AutoSplit
        // ---------------------------------------------------------------------
        //
        public bool AutoSplit
        {
            // Read-only here; false is the fallback passed when no value is stored.
            get { return (bool)GetValue(PARAMETER_AUTO_SPLIT, false); }
        }

        public byte [] TimeNoValueValue
        {
            // Stored as a string and turned back into bytes on each read through MalDataType.
            get { return MalPool.MalDataType.ByteArrayFromString((string)GetValue(PARAMETER_TIME_NO_VALUE_VALUE, null));}
            set
            {
                // A null assignment is ignored, so any stored value stays.
                if (value == null)
                {
                    return;
                }
                SetOrAddValue(PARAMETER_TIME_NO_VALUE_VALUE, MalPool.MalDataType.ByteArrayToString(value));
            }
            
        }
        #endregion

        public double GetTimeTicks(long timeStamp)
        {
            // The offset from the sync timestamp is divided by the factor, cut to a whole number
            // and added to the sync ticks: timestamp 1500, sync stamp 1000, factor 10 and sync
            // ticks 200 give 250.
            return (long)((timeStamp - SyncTimeStamp) / SyncTimeFactor) + SyncTimeTicks;
        }

        public double GetRawTimeToInternalTimeFactor()
        {
            // A factor of 10 gives 0.1; since this is double division, a factor of zero gives
            // infinity rather than an exception.
            return 1 / SyncTimeFactor;
        }

        public double GetRawSyncTimeStamp()
        {
            return SyncTimeStamp;
        }

        public IList AcquisitionRawFileChannelArray
        {
            get
            {
                // Returns the inherited child list itself, so callers see and change the header's
                // own children.
                return childList;
            }
        }

        #region IUserDefinedKeyValueContainer Members

        // ---------------------------------------------------------------------
        // DataFileNameRoot
        // ---------------------------------------------------------------------
        //
        public string DataFilesNameRoot
        {
            // Set only by the file-name Read; otherwise null unless a caller assigns it.
            get;
            set;
        }

        // ---------------------------------------------------------------------
        // IUserDefinedValue
        // ---------------------------------------------------------------------
        //
        private const string USER_DEFINED_VALUES = "userDefinedKeyValues";

        // ---------------------------------------------------------------------
        // UserDefinedKeyValues
        // ---------------------------------------------------------------------
        //
        public UserDefinedKeyValues UserDefinedKeyValues
        {
            get
            {
                // Created and stored on first access, so reading this property adds the entry to
                // the parameters when it is missing.
                if (!HasValue(USER_DEFINED_VALUES))
                {
                    UserDefinedKeyValues udkvs = new UserDefinedKeyValues();
                    SetOrAddValue(USER_DEFINED_VALUES, udkvs);
                    return udkvs;
                }
                return (UserDefinedKeyValues)GetValue(USER_DEFINED_VALUES);
            }
        }

        // ---------------------------------------------------------------------
        // GetUserDefinedKeyValueCount
        // ---------------------------------------------------------------------
        //
        public int GetUserDefinedKeyValueCount()
        {
            // These methods go through UserDefinedKeyValues, so any of them creates the container
            // if it does not exist yet.
            return UserDefinedKeyValues.GetUserDefinedKeyValueCount();
        }

        // ---------------------------------------------------------------------
        // GetUserDefinedKey
        // ---------------------------------------------------------------------
        //
        public string GetUserDefinedKey(int index)
        {
            return UserDefinedKeyValues.GetUserDefinedKey(index);
        }

        // ---------------------------------------------------------------------
        // GetUserDefinedValue
        // ---------------------------------------------------------------------
        //
        public object GetUserDefinedValue(string key)
        {
            return UserDefinedKeyValues.GetUserDefinedValue(key);
        }

        // ---------------------------------------------------------------------
        // SetUserDefindedValue
        // ---------------------------------------------------------------------
        //
        public void SetUserDefindedValue(string key, object value)
        {
            UserDefinedKeyValues.SetUserDefindedValue(key, value);
        }
        #endregion
    }
}
