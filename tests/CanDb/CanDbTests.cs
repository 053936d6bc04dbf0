using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.CanDb
{
    /// <summary>
    /// CAN database files (.dbc): read by the importer (044) as the import engine (033), the import
    /// dialog (032) and the traffic conversion (011, 007) drive it, and written by the CAN database
    /// writer (045) from a CAN connector of the acquisition model (004).
    /// </summary>
    public class CanDbTests
    {
        private static string DataFile(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        private static IEnumerable<ICanMessage> Messages(IEcu ecu)
        {
            return ((IFreeRunningProtocol)ecu.Protocols[0]).CanMessageList.Cast<ICanMessage>();
        }

        private static ICanDBSignal Signal(IEnumerable<IEcu> ecus, string name)
        {
            return ecus.SelectMany(Messages).SelectMany(m => m.GetSignalList().Cast<ICanDBSignal>()).Single(s => s.Name == name);
        }

        [Fact]
        public void ImportWithoutUiCreatesTheFilesEcuWithTheMessagesOfEachSenderAndTheirSignals()
        {
            TestWorkspace.Open();
            CanDbConnector connector = new CanDbConnector();

            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(DataFile("Vehicle.dbc"), ProtocolTypes.FreeRunning, connector, connector.Factory, false);

            List<IEcu> ecus = connector.EcuList.Cast<IEcu>().ToList();
            Assert.Equal("Vehicle", ecus.Single().Name);
            Assert.Equal(new[] { "EngineData/Engine", "EngineTorque/Engine", "BrakeStatus/Brake" }, Messages(ecus[0]).Select(m => m.Name + "/" + m.Sender));
            Assert.Equal(0x98FF0001u, Messages(ecus[0]).ElementAt(1).CanID);
            Assert.Equal(250000u, ((IFreeRunningProtocol)ecus[0].Protocols[0]).Baudrate);
            ICanDBSignal torque = Signal(ecus, "Torque");
            Assert.Equal(ByteOrder.MOTOROLA, torque.ByteOrder);
            Assert.Equal(0.1, ((IFactorOffsetScaling)torque.OptScaling).Factor);
            Assert.Equal(-500, ((IFactorOffsetScaling)torque.OptScaling).Offset);
            Assert.Equal(DataType.FLOAT32, Signal(ecus, "Efficiency").DataType);
            Assert.Equal("Drive", ((IVTabScaling)Signal(ecus, "Gear").OptScaling).GetEntry(3).DisplayText);
            ICanDBSignal wheelSpeed = Signal(ecus, "WheelSpeed");
            Assert.Equal(MultiplexerType.MultiplexedSignal, wheelSpeed.MultiplexerType);
            Assert.Equal(new uint[] { 1 }, wheelSpeed.MultiplexerValues);
            IDataFilter filter = wheelSpeed.DataFilters.Cast<IDataFilter>().Single();
            Assert.Equal(new byte[] { 0, 0x0F, 1 }, new[] { filter.FilterIndex, filter.FilterMask, filter.FilterValue });
            Assert.Equal("Engine speed", Signal(ecus, "Rpm").Comment);
        }

        [Fact]
        public void ASyntaxErrorIsReportedWithTheFileAndItsLine()
        {
            TestWorkspace.Open();
            string file = Path.Combine(TestWorkspace.Open(), "Broken.dbc");
            File.WriteAllText(file, "VERSION \"\"\n\nBU_: Engine\n\nBO_ 256 EngineData: 8 Engine\n SG_ Rpm : 0|16@1+ (0.25,0) [0|16383.75 \"rpm\" Dash\n");
            CanDbConnector connector = new CanDbConnector();
            ImportHandlerNoUi handler = new ImportHandlerNoUi();
            List<string> errors = new List<string>();
            handler.ErrorMessageHandler += (sender, e) => { if (e.Message.Type == MessageType.Error) errors.Add(e.Message.Text); };

            Assert.Throws<ApplicationException>(() => handler.ImportCompleteProtocolsFromFile(file, ProtocolTypes.FreeRunning, connector, connector.Factory, true));

            Assert.Contains(errors, text => text.StartsWith(file + "(6):"));
        }
    }
}
