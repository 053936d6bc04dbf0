/*
 * Checks the CAN identifier acceptance filters. It checks value and mask pairs computed from
 * accepted IDs and whether they let extra IDs through, and range filters where denied ranges cut
 * into accepted ones. It also checks that database messages keep their connector index through an
 * XML save and read, and that a filter file that cannot be written raises an error. Each check
 * traces concrete IDs through the results.
 */
using CALVETIX.Shared.Base;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class CanIdFilterTests
    {
        [Fact]
        public void AcceptanceFilterIsCalculated()
        {
            // Only the first filter's value and mask are checked in this test.
            var calculator = new CanIdFilterCalculator { FilterCount = 2, MaxStandardFilter = 1, MaxExtendedFilter = 1 };
            calculator.AddCanId(-1, 0x100, true);
            calculator.AddCanId(-1, 0x101, true);
            calculator.Update();
            Assert.Equal(0x100u, calculator.Filters[0].Value);
            // 0x100 and 0x101 differ only in bit 0, so the mask 0x7FE clears just that bit of the
            // 11-bit range and passes exactly those two IDs, hence no leaks.
            Assert.Equal(0x7FEu, calculator.Filters[0].Mask);
            Assert.True(calculator.FilterWithoutLeaks);

            // 0x102 widens the mask to 0x100..0x103, so 0x103 leaks through.
            calculator.AddCanId(-1, 0x102, true);
            // No Update call follows this add, yet the leak flag and the mask already reflect
            // 0x102.
            Assert.False(calculator.FilterWithoutLeaks);
            // 0x7FC clears bits 0 and 1, so 0x100 to 0x103 all pass, and 0x103 was never added.
            Assert.Equal(0x7FCu, calculator.Filters[0].Mask);

            // 0x100 and 0x200 alone share no bit: value 0 and mask 0x4FF pass both, and the mask
            // reads the same before and after the statistics are worked out.
            calculator.Clear();
            calculator.AddCanId(-1, 0x100, true);
            calculator.AddCanId(-1, 0x200, true);
            calculator.Update();
            ICanIdFilter filter = calculator.Filters[0];

            uint mask = filter.Mask;
            Assert.Equal(0u, filter.Value);
            Assert.Equal(0x4FFu, mask);
            // An ID passes when the ID masked with 0x4FF equals the value 0: neither bit 8 (0x100)
            // nor bit 9 (0x200) is set in 0x4FF, so both IDs pass.
            Assert.Equal(filter.Value, 0x100u & mask);
            Assert.Equal(filter.Value, 0x200u & mask);
            Assert.True(filter.Efficiency > 0.99);
            // Reading Efficiency must leave the mask unchanged.
            Assert.Equal(mask, filter.Mask);
        }

        [Fact]
        public void DeniedIdsAreCutFromTheAcceptedRanges()
        {
            // A deny that starts below the accept and ends inside it moves the accept's start.
            var filter = new CanIdFilter();
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x100, 0x1FF));
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x80, 0x10F) { Accept = false });
            Assert.Single(filter.OptimizedRanges);
            // 0x100..0x1FF minus 0x80..0x10F leaves 0x110..0x1FF, which is 0x1FF - 0x110 + 1 =
            // 0xF0 IDs.
            Assert.Equal(0x110u, filter.OptimizedRanges[0].StartCanId);
            Assert.Equal(0xF0, filter.RequestedCanIdsCount);

            // Accept and deny that begin at the same ID, zero included, leave only the IDs after the deny.
            filter = new CanIdFilter();
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x0, 0xFF));
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x0, 0xF) { Accept = false });
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x200, 0x2FF));
            filter.AddFilterEntry(new CanIdFilterEntry(-1, 0x200, 0x20F) { Accept = false });
            Assert.Equal(2, filter.OptimizedRanges.Count);
            Assert.Equal(0x10u, filter.OptimizedRanges[0].StartCanId);
            Assert.Equal(0xFFu, filter.OptimizedRanges[0].EndCanId);
            Assert.Equal(0x210u, filter.OptimizedRanges[1].StartCanId);
            Assert.Equal(0x2FFu, filter.OptimizedRanges[1].EndCanId);
            // Two ranges of 0xF0 IDs each give 0x1E0 in all.
            Assert.Equal(0x1E0, filter.RequestedCanIdsCount);
            Assert.Equal(0x500u, filter.Mask);
        }

        [Fact]
        public void DatabaseMessagesKeepTheirConnectorsWhenSavedAndRead()
        {
            var calculator = new CanIdFilterCalculator();
            calculator.AddCanIdMessage(0, 0x100, "EngineData", "engine.dbc", "", CALVETIX.Shared.Types.ProtocolTypes.FreeRunning);
            calculator.AddCanIdMessage(1, 0x200, "BrakeData", "engine.dbc", "", CALVETIX.Shared.Types.ProtocolTypes.FreeRunning);
            var read = new CanIdFilterCalculator();
            read.ReadFromXmlNode(calculator.SaveToXmlNode());
            Assert.Equal(2, read.CanIdRanges.Count);
            // Entries are matched back by name, so the order after reading does not matter.
            foreach (var entry in read.CanIdRanges)
            {
                Assert.Equal(entry.MessageName == "EngineData" ? 0 : 1, entry.ConnectorIndex);
            }
        }

        [Fact]
        public void SavingToAFileThatCannotBeWrittenIsReported()
        {
            var calculator = new CanIdFilterCalculator();
            calculator.AddCanId(-1, 0x100, true);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-folder-" + System.Guid.NewGuid(), "filter.xml");
            // The folder in the path does not exist, and ThrowsAny also accepts IOException
            // subtypes such as a missing-directory error.
            Assert.ThrowsAny<System.IO.IOException>(() => calculator.SaveToXmlFile(path));
        }
    }
}
