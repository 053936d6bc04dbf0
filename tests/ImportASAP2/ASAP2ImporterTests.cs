using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.ImportASAP2
{
    public class ASAP2ImporterTests
    {
        internal static string DataFile(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        internal sealed class EcuList : ImportedParamObjectList, IEcuList
        {
            public void AddEcu(IEcu ecuToAdd) => Add(ecuToAdd);
            public void RemoveEcu(IEcu ecuToRemove) => Remove(ecuToRemove);
            public ISignalArray GetSignalList() => null;
            public ISignalArray GetActiveSignalList() => null;
        }

        internal static IBusConnectorImporter Connector(ProtocolTypes protocols)
        {
            TestWorkspace.Open();
            // A connector that supports every data type, curves and maps included.
            return Fake.Of<IBusConnectorImporter>("SupportedProtocols", protocols, "EcuList", new EcuList(),
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(), "GetDefaultSampleRate", 100.0,
                "GetSupportedSampleRates", (IList<DoubleValueRange>)new List<DoubleValueRange> { new DoubleValueRange(0.001, 100000) });
        }

        private static IEnumerable<IXcpSignal> Signals(ISignalList list) => list.GetSignalList().Cast<IXcpSignal>();

        [Fact]
        public void AnA2lFileImportsThroughTheEngineWithoutUi()
        {
            IBusConnectorImporter connector = Connector(ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonUDP);

            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(DataFile("Engine.a2l"), ProtocolTypes.XCPonCAN, connector, new ImportedSignalList(connector, false), false);

            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            Assert.Equal("EMS", ecu.Name);
            Assert.Equal("Engine.a2l", ecu.A2LFile);
            IXcpProtocol xcp = (IXcpProtocol)ecu.Protocols.Cast<IProtocol>().Single();
            var can = (IXcpProtocolCan)xcp.TransportLayer;
            Assert.Equal(new object[] { 0x7E0u, 0x7E1u, 500000u, "Powertrain CAN" }, new object[] { can.CanIDMaster, can.CanIDSlave, can.Baudrate, can.TransportLayerName });
            Assert.Equal(new object[] { (ushort)0x0104, (byte)8, "SeedKey.dll", (ushort)2 }, new object[] { xcp.Version, xcp.MaxCto, xcp.SeedAndKeyFilename, xcp.MaxEventChannel });

            var lists = xcp.DaqListList.Cast<IXcpDaqList>().Select(l => l).ToList();
            Assert.Equal(new[] { "DAQ 0 (10 ms)", "DAQ 1 (100 ms)" }, lists.Select(l => l.Name));
            Assert.Equal(new[] { 10.0, 100.0 }, lists.Select(l => l.SampleInterval));
            Assert.Equal(0x310u, ((IXcpDaqCan)lists[1]).CanID);
            // The predefined list 1 takes the signal its ODT holds; the others go to the list of their rate or the next faster one.
            Assert.Equal(new[] { "EngineSpeed", "Gear", "Lambda", "Pressure" }, Signals(lists[0]).Select(s => s.SignalKey).OrderBy(n => n));
            Assert.Equal(new[] { "CoolantTemp" }, Signals(lists[1]).Select(s => s.SignalKey));

            var signals = lists.SelectMany(Signals).ToDictionary(s => s.SignalKey);
            Assert.Equal(0.5, ((IFactorOffsetScaling)signals["EngineSpeed"].OptScaling).Factor);
            var temp = (IFactorOffsetScaling)signals["CoolantTemp"].OptScaling;
            Assert.Equal(new[] { 0.1, -40.0 }, new[] { Math.Round(temp.Factor, 9), Math.Round(temp.Offset, 9) });
            Assert.Equal(ByteOrder.MOTOROLA_FORW, signals["CoolantTemp"].ByteOrder);
            Assert.Equal(new object[] { DataType.FLOAT32, 4.0 }, new object[] { signals["Lambda"].DataType, ((ICompuTabScaling)signals["Lambda"].OptScaling)[4.0] });
            Assert.Equal(new[] { "Neutral", "First", "Second" }, Enumerable.Range(0, 3).Select(i => ((IVTabScaling)signals["Gear"].OptScaling).GetEntry(i).DisplayText));
            Assert.Equal(0x0Ful, signals["Gear"].BitMask);
            Assert.Equal(2000.0, ((ICompuTabScaling)signals["Pressure"].OptScaling)[1000.0]);

            var characteristics = xcp.CalibrationPages.Cast<IXcpCalibrationPage>().SelectMany(Signals).ToDictionary(s => s.SignalKey);
            Assert.Equal(new[] { "IdleCurve", "MaxSpeed", "ModeMap" }, characteristics.Keys.OrderBy(n => n));
            Assert.Equal(0x00D00000u, characteristics["IdleCurve"].Address);
        }
    }
}
