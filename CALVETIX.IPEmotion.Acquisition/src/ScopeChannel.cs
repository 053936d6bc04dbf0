/*
 * Copies one channel's block out of a shared memory-mapped file and turns it into plot series or
 * bus-traffic records. InitAcquisition must run first. It takes this block's position from a
 * running offset and advances that offset, copies the scaling and no-value settings, and creates
 * the buffer. Without it, ReadData and ReadDataTraffic return at once because dataBuffer stays
 * null. Both readers copy the block, read the header's end marker and stamp, then walk fixed-width
 * samples or hand the bytes to a traffic helper chosen by data type. Exceptions during a read are
 * traced rather than thrown.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    using CALVETIX.IPEmotion.Acquisition.Base;
    using CALVETIX.IPEmotion.Acquisition.Model;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Reads one channel's slice of the scope's shared memory into x and y series in milliseconds,
    /// or into bus-traffic records.
    /// </summary>
    public class ScopeChannel : IpeMotionNode, IScopeChannel
    {
        /// <summary>
        /// Holds the channel as the concrete Channel type; every read and the InitAcquisition size
        /// calculation use its Cyclic, DataType, DataSize and SampleRateValue values.
        /// </summary>
        private Channel channel;


        /// <summary>
        /// Length in bytes of this channel's block; it sets both the buffer length and the count
        /// passed to each Read, so the two always match.
        /// </summary>
        private int dataMmfSize;
        /// <summary>
        /// Start of this channel's block inside the shared mapping, taken from the running offset
        /// during InitAcquisition.
        /// </summary>
        private int dataMmfPosition;
        /// <summary>
        /// Stays null until InitAcquisition runs for an active channel that has an actual value;
        /// while null, both readers return without adding anything.
        /// </summary>
        private byte[] dataBuffer;
        private MemoryMappedFile dataMmf;
        /// <summary>
        /// The scaling and no-value settings are copied from the channel once, in InitAcquisition,
        /// so later changes to the channel are not seen until it runs again.
        /// </summary>
        private double scalingFactor;
        private double scalingOffset;
        /// <summary>
        /// Byte pattern that marks a missing sample; its length, not the data type width, decides
        /// how many bytes IsNoValueValue compares, and it is also passed to the traffic helpers.
        /// </summary>
        private byte[] noValueValue;

        public IChannel Channel
        {
            get { return this.channel; }

            // The cast uses 'as', so an IChannel that is not a Channel is stored as null, and
            // InitAcquisition then reserves nothing for it.
            set { this.channel = value as Channel; }
        }
        
        /// <summary>
        /// Appends to the caller's lists without clearing them, adding one x value for each y
        /// value; x is in milliseconds.
        /// </summary>
        public void ReadData(IList<double> xdata, IList<double> ydata)
        {
            // The buffer is created only for channels that have an actual value and that were
            // initialised while active; other channels return no samples.
            if (this.dataBuffer == null)
            {
                return;
            }

            // Any exception from the copy or the decoding is caught below, and samples already
            // appended before it stay in the lists.
            try
            {
                // The whole slice is copied once, so all offsets below refer to dataBuffer and not
                // to the mapping.
                this.dataMmf.Read(this.dataBuffer, this.dataMmfPosition, this.dataMmfSize);
                // The same Cyclic flag chose the block size in InitAcquisition, so the layout read
                // here matches the space reserved there.
                if (this.channel.Cyclic)
                {
                    this.ReadDataCyclic(xdata, ydata);
                }
                else
                {
                    this.ReadDataEvent(xdata, ydata);
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, so the caller cannot tell a failed read from a block
                // with no samples except by the list counts.
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "ACQUISITION", "Scope channel read: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// X values here are rebuilt from one start stamp plus a fixed interval, so samples carry
        /// no stamps of their own and the 8 bytes at offset 4 are not read.
        /// </summary>
        private void ReadDataCyclic(IList<double> xdata, IList<double> ydata)
        {
            // The Int32 at offset 0 is the byte position where valid data ends. Samples are read
            // while pos is smaller than this value.
            int lastPos = BitConverter.ToInt32(this.dataBuffer, 0);
            // Cyclic layout: the first sample time stamp is at offset 12, and the data starts at
            // offset 20.
            int pos = 12;

            // The first sample's Stopwatch tick count sits at offset 12, just before the sample
            // data.
            long stamp = BitConverter.ToInt64(this.dataBuffer, pos);
            pos += 8;

            // Converts Stopwatch ticks to milliseconds; for example, 5,000,000 ticks at a
            // frequency of 10 MHz gives 500 ms.
            double time = ((double)stamp / Stopwatch.Frequency) * 1000;

            // The spacing between samples in milliseconds comes from the sample rate; 100 samples
            // per second gives 10 ms.
            double tInterval = 1000 / channel.SampleRateValue;

            // Each case steps pos by its type's byte width, so a wrong DataType for the data would
            // shift every later sample.
            switch (this.channel.DataType)
            {
                case DataType.BIT:
                    // Only a sample's start offset is compared with lastPos, so a sample starting
                    // just before the marker is still read in full.
                    while (pos < lastPos)
                    {
                        // X is appended before Y in every iteration, which keeps both lists the
                        // same length after each completed step.
                        xdata.Add(time);
                        // Time grows by repeated addition; with a 500 ms start and 10 ms spacing,
                        // the third sample is plotted at 520 ms.
                        time += tInterval;
                        // For Bool, any byte above 1 means "no value" and is plotted as NaN.
                        if (this.dataBuffer[pos] > 1)
                        {
                            ydata.Add(double.NaN);
                        }
                        else if (this.dataBuffer[pos] == 1)
                        {
                            ydata.Add(1);
                        }
                        else
                        {
                            ydata.Add(0);
                        }

                        // Bool samples take one byte each.
                        pos++;
                    }

                    break;

                // The sbyte cast makes byte 0xFF read as -1 instead of 255 before scaling.
                case DataType.INT8:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        // IsNoValueValue compares the sample at pos with the no-value pattern.
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            // Applies linear scaling: value * factor + offset. With factor 0.5 and
                            // offset 10, a raw value of -4 gives 8.
                            ydata.Add((((sbyte)this.dataBuffer[pos] * this.scalingFactor) + this.scalingOffset));
                        }

                        pos++;
                    }

                    break;

                // Bytes are used unsigned here, so raw values range from 0 to 255.
                case DataType.U_INT8:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((this.dataBuffer[pos] * this.scalingFactor) + this.scalingOffset);
                        }

                        pos++;
                    }

                    break;

                // BitConverter reads in the platform's byte order; each Int16 takes the two bytes
                // at pos and pos + 1.
                case DataType.INT16:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt16(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        // Stepping by the type width keeps pos on the start of the next sample.
                        pos += 2;
                    }

                    break;

                case DataType.U_INT16:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt16(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 2;
                    }

                    break;

                // Signed 32-bit samples take four bytes and are scaled after being widened to
                // double.
                case DataType.INT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt32(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                // Unsigned 32-bit values all fit exactly in a double, so only the scaling can
                // introduce rounding.
                case DataType.U_INT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt32(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                // Multiplying by the double factor converts the Int64 to double, so magnitudes
                // above 2^53 lose their lowest digits.
                case DataType.INT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt64(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;

                // Same as the signed case, but the eight bytes are read as UInt64, so large values
                // stay positive.
                case DataType.U_INT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt64(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;

                // The float is widened to double before scaling, so the result keeps single
                // precision from the source.
                case DataType.FLOAT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToSingle(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                // Double samples take eight bytes and are scaled like the integer types.
                case DataType.FLOAT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(time);
                        time += tInterval;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToDouble(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;
                // Types without a case, such as the bus traffic types, add nothing to either list.
                default:
                    break;
            }
        }

        /// <summary>
        /// Event layout: the reference stamp is at offset 4, offset 12 is skipped, and then records
        /// of an 8-byte stamp followed by the value start at offset 20.
        /// </summary>
        private void ReadDataEvent(IList<double> xdata, IList<double> ydata)
        {
            // End marker as in the cyclic layout; records are read while their start is below it.
            int lastPos = BitConverter.ToInt32(this.dataBuffer, 0);
            int pos = 4;
            // Reference stamp against which every record's own stamp is measured.
            long referenceStamp = BitConverter.ToInt64(this.dataBuffer, pos);
            pos += 8;
            // The second 8-byte header field is skipped unread, bringing pos to offset 20 where
            // the first record begins.
            pos += 8;

            switch (this.channel.DataType)
            {
                // Each Bool record is 9 bytes: an 8-byte stamp then one value byte; for example, a
                // stamp 2,000,000 ticks after the reference at 10 MHz is plotted at 200 ms.
                case DataType.BIT:
                    while (pos < lastPos)
                    {
                        // Each X value is the record's time relative to the reference stamp,
                        // converted to milliseconds, so it can be negative.
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        // The stamp is consumed here, so pos now points at the value byte that the
                        // check below reads.
                        pos += 8;
                        if (this.dataBuffer[pos] > 1)
                        {
                            ydata.Add(double.NaN);
                        }
                        else if (this.dataBuffer[pos] == 1)
                        {
                            ydata.Add(1);
                        }
                        else
                        {
                            ydata.Add(0);
                        }

                        pos++;
                    }

                    break;

                // INT8 records are 9 bytes, and the value is read as sbyte so that negative values
                // keep their sign.
                case DataType.INT8:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((((sbyte)this.dataBuffer[pos] * this.scalingFactor) + this.scalingOffset));
                        }

                        pos++;
                    }

                    break;

                // U_INT8 records are 9 bytes, with the value byte read unsigned.
                case DataType.U_INT8:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((this.dataBuffer[pos] * this.scalingFactor) + this.scalingOffset);
                        }

                        pos++;
                    }

                    break;

                // INT16 records are 10 bytes: the stamp, then two value bytes at the new pos.
                case DataType.INT16:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt16(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 2;
                    }

                    break;

                // U_INT16 records are 10 bytes.
                case DataType.U_INT16:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt16(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 2;
                    }

                    break;

                // Four-byte types make 12-byte records, the DataSize + 8 stride that
                // InitAcquisition reserves space for.
                case DataType.INT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt32(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                case DataType.U_INT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt32(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                // Both ToInt64 calls read from the same buffer: the first at the record start for
                // the stamp, the second eight bytes later for the value.
                case DataType.INT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToInt64(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;

                // U_INT64 records are 16 bytes, with the value read unsigned after the stamp.
                case DataType.U_INT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToUInt64(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;

                // FLOAT32 records are 12 bytes: the stamp followed by a single-precision value.
                case DataType.FLOAT32:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToSingle(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 4;
                    }

                    break;

                // FLOAT64 records are 16 bytes.
                case DataType.FLOAT64:
                    while (pos < lastPos)
                    {
                        xdata.Add(((double)(BitConverter.ToInt64(this.dataBuffer, pos) - referenceStamp) / Stopwatch.Frequency) * 1000);
                        pos += 8;
                        if (this.IsNoValueValue(this.dataBuffer, pos))
                        {
                            ydata.Add(double.NaN);
                        }
                        else
                        {
                            ydata.Add((BitConverter.ToDouble(this.dataBuffer, pos) * this.scalingFactor) + this.scalingOffset);
                        }

                        pos += 8;
                    }

                    break;
                // Unlisted types append nothing, even though the header was read.
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends decoded records to trafficDataList; the filter arguments are only forwarded for
        /// the CAN data types.
        /// </summary>
        public void ReadDataTraffic(
            IList<ICanData> trafficDataList
            , bool enableFiltering
            , Dictionary<int, IList<Shared.Base.ICanIdFilter>> filters)
        {
            if (this.dataBuffer == null)
            {
                return;
            }

            try
            {
                this.dataMmf.Read(this.dataBuffer, this.dataMmfPosition, this.dataMmfSize);
                // Header decoding mirrors ReadDataEvent: end marker at offset 0, then the start
                // stamp at offset 4.
                int lastPos = BitConverter.ToInt32(this.dataBuffer, 0);
                int pos = 4;
                // Passed on to the helpers as startTime, playing the role of the reference stamp
                // in the event layout.
                long startTime = BitConverter.ToInt64(this.dataBuffer, pos);
                pos += 8;
                // Skips to offset 20, the same header length as in the event layout.
                pos += 8; // endtime (if event) dummy

                // The end marker read from the header is passed as the size argument, so the
                // handlers receive a start offset and an end position.
                this.HandleTraffic(trafficDataList, enableFiltering, filters, pos, lastPos, startTime);
            }
            catch (Exception ex)
            {
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "ACQUISITION", "Scope channel read traffic: {0}", ex.ToString());
            }
        }
        /// <summary>
        /// Despite its name, the size parameter holds the end position read from the header, not a
        /// byte count.
        /// </summary>
        private void HandleTraffic(
            IList<ICanData> trafficDataList
            , bool enableFiltering
            , Dictionary<int, IList<Shared.Base.ICanIdFilter>> filters
            , int offset
            , int size
            , long startTime)
        {
            // The data type picks one helper per bus family.
            switch (this.channel.DataType)
            {
                // Data types that are not bus types produce no traffic records.
                default:
                    return;
                case DataType.CAN_TRAFFIC:
                case DataType.CanMux:
                case DataType.CanExt:
                case DataType.CAN_ExtMux_File:
                    // All four CAN variants share one helper; the data type is passed along with
                    // the filtering arguments, which no other branch receives.
                    TrafficAnalzerHelper.HandleCan(this.dataBuffer, this.noValueValue, this.channel.DataType, trafficDataList, enableFiltering, filters, offset, size, startTime);
                    break;
                case DataType.FLEXRAY_TRAFFIC:
                case DataType.FlexRayMux:
                    // The FlexRay helper receives no filtering arguments, so enableFiltering and
                    // filters have no effect for FlexRay channels.
                    TrafficAnalzerHelper.HandleFlexRay(this.dataBuffer, this.noValueValue, trafficDataList, offset, size, startTime);
                    break;
                // These bus types are accepted, but no records are produced for them.
                case DataType.J1939:
                case DataType.Obdii:
                case DataType.ISOTP:
                case DataType.LIN_TRAFFIC:
                    break;
            }
        }

        /// <summary>
        /// Reserves this channel's block in the shared mapping by moving the running offset
        /// forward. Channels that are inactive or unset reserve nothing and never read.
        /// </summary>
        public void InitAcquisition(MemoryMappedFile scopeDataMmf, ref int scopeDataMmfOffset, TimeSpan scopeTimeBase)
        {
            // Returning here leaves the running offset untouched, so the next channel takes this
            // position.
            if (this.channel == null || !channel.Active)
            {
                return;
            }

            // The int cast truncates after the 2 extra samples are added; 100 Hz over 1005 ms
            // gives 100.5 + 2 = 102.5, so space for 102 samples is reserved.
            if (this.channel.Cyclic)
            {
                // Allocates space for time base × rate samples plus 2 extra, and adds a 20-byte
                // header. For example, a 4-byte type at 100 Hz over 1000 ms gives 4 × 102 + 20 =
                // 428 bytes.
                this.dataMmfSize = (this.channel.DataSize * (int)((channel.SampleRateValue * scopeTimeBase.TotalMilliseconds / 1000) + 2)) + 4 + 8 + 8;
            }
            else
            {
                // Event records also carry an 8-byte stamp; with the same 4-byte example this
                // gives 12 × 102 + 20 = 1244 bytes.
                this.dataMmfSize = ((this.channel.DataSize + 8) * (int)((channel.SampleRateValue * scopeTimeBase.TotalMilliseconds / 1000) + 2)) + 4 + 8 + 8;
            }

            // The position is taken before the offset is moved forward, so channels lie one after
            // another in list order.
            this.dataMmfPosition = scopeDataMmfOffset;
            // The caller's offset now points just past this block; after the last channel it
            // equals the total bytes all channels need.
            scopeDataMmfOffset += this.dataMmfSize;
            // Only the reference is stored here; data is copied out of the mapping on each read.
            this.dataMmf = scopeDataMmf;

            // Scaling is applied as raw × factor + offset in both layouts.
            this.scalingFactor = this.channel.ScalingFactor;
            this.scalingOffset = this.channel.ScalingOffset;
            this.noValueValue = this.channel.NoValueValue;

            // The region is reserved even when no buffer is created, so the offsets of later
            // channels are the same either way.
            if (this.channel.HasActualValue)
            {
                // The buffer is exactly one block long, so each Read fills it from dataMmfPosition
                // without resizing.
                this.dataBuffer = new byte[this.dataMmfSize];
            }
        }

        /// <summary>
        /// Compares the noValueValue.Length bytes of the buffer starting at pos.
        /// </summary>
        private bool IsNoValueValue(byte[] buffer, int pos)
        {
            // Compares byte by byte from pos for the full pattern length; if pos + i runs past the
            // buffer, the index exception is caught and traced by the caller. An empty pattern
            // matches every sample, and a null pattern throws.
            for (int i = 0; i < this.noValueValue.Length; i++)
            {
                if (buffer[pos + i] != this.noValueValue[i])
                {
                    // The first differing byte ends the comparison, so most valid samples are
                    // rejected after one byte.
                    return false;
                }
            }

            // Reached only when every pattern byte matched, which turns the sample into NaN.
            return true;
        }

    }

}
