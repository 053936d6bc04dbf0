// A stand-in for the missing CAN database export library (CALVETIX.Export.CanDB), written from the
// acquisition model's (004) callers: only the classes and members they use. It holds the database
// the callers build, but writes no file: both writers refuse.
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.Export.CanDB
{
    public enum ByteOrder { INTEL, MOTOROLA }

    public enum DataType { INT8, UINT8, INT16, UINT16, INT32, UINT32, INT64, UINT64, IEEEFLOAT32, IEEEFLOAT64 }

    public class Range
    {
        public Range() { }
        public Range(double min, double max) { Min = min; Max = max; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public class DataFormat
    {
        public DataFormat(uint startBit, DataType dataType, uint bitCount, bool signed)
        {
            StartBit = startBit; DataType = dataType; BitCount = bitCount; Signed = signed;
        }
        public uint StartBit { get; private set; }
        public DataType DataType { get; private set; }
        public uint BitCount { get; private set; }
        public bool Signed { get; private set; }
    }

    public class Scaling { }

    public class FactorOffsetScaling : Scaling
    {
        public FactorOffsetScaling(double factor, double offset) { Factor = factor; Offset = offset; }
        public double Factor { get; private set; }
        public double Offset { get; private set; }
    }

    /// <summary>
    /// Verbal table: text for ranges of physical values over a raw-value scaling.
    /// </summary>
    public class VTabScaling : Scaling
    {
        public VTabScaling(DataType dataType, FactorOffsetScaling scaling) { DataType = dataType; RawScaling = scaling; }
        public DataType DataType { get; private set; }
        public FactorOffsetScaling RawScaling { get; private set; }
        public List<Tuple<double, double, string>> Ranges { get; } = new List<Tuple<double, double, string>>();
        public void AddRange(double min, double max, string text) { Ranges.Add(Tuple.Create(min, max, text)); }
    }

    public class CanDbAttribute
    {
        public CanDbAttribute(string name, string value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class CanDBSignal
    {
        public CanDBSignal(string name, string comment, string unit, uint canId, ByteOrder byteOrder, Range range, DataFormat format,
            FactorOffsetScaling scaling, double sampleRate, Scaling rawScaling, string multiplexerType, ulong? multiplexValue)
        {
            Name = name; Comment = comment; Unit = unit; CanID = canId; ByteOrder = byteOrder; Range = range; Format = format;
            Scaling = scaling; SampleRate = sampleRate; RawScaling = rawScaling; MultiplexerType = multiplexerType; MultiplexValue = multiplexValue;
        }
        public string Name { get; private set; }
        public string Comment { get; private set; }
        public string Unit { get; private set; }
        public uint CanID { get; private set; }
        public ByteOrder ByteOrder { get; private set; }
        public Range Range { get; private set; }
        public DataFormat Format { get; private set; }
        public FactorOffsetScaling Scaling { get; private set; }
        public double SampleRate { get; private set; }
        public Scaling RawScaling { get; private set; }
        public string MultiplexerType { get; private set; }
        public ulong? MultiplexValue { get; private set; }
        public List<CanDbAttribute> Attributes { get; } = new List<CanDbAttribute>();
        public void AddAttribute(CanDbAttribute attribute) { Attributes.Add(attribute); }
    }

    public class CanMessage
    {
        public CanMessage(uint canId, string name, byte dlc, double sampleRate) { CanID = canId; Name = name; Dlc = dlc; SampleRate = sampleRate; }
        public uint CanID { get; private set; }
        public string Name { get; private set; }
        public byte Dlc { get; private set; }
        public double SampleRate { get; private set; }
        public string Comment { get; set; }
        public List<CanDBSignal> Signals { get; } = new List<CanDBSignal>();
        public void AddSignal(CanDBSignal signal) { Signals.Add(signal); }
    }

    public class CanDB
    {
        public CanDB(string networkName, uint baudRate) { NetworkName = networkName; BaudRate = baudRate; }
        public string NetworkName { get; private set; }
        public uint BaudRate { get; private set; }
        public bool IsFd { get; set; }
        public Dictionary<string, List<CanMessage>> Nodes { get; } = new Dictionary<string, List<CanMessage>>();
        public void AddNode(string name, IEnumerable<CanMessage> messages) { Nodes[name] = new List<CanMessage>(messages); }
    }

    /// <summary>
    /// The XML CAN database writer is not available: writing refuses.
    /// </summary>
    public static class XMLCanDbWriter
    {
        public static void Write(Stream stream, CanDB canDb)
        {
            throw new NotSupportedException("The CAN database export is not available.");
        }
    }

    /// <summary>
    /// The text CAN database writer is not available: writing refuses.
    /// </summary>
    public class CanDBWriter
    {
        public CanDBWriter(Stream stream) { }

        public void Write(CanDB canDb, bool withAttributes)
        {
            throw new NotSupportedException("The CAN database export is not available.");
        }
    }
}
