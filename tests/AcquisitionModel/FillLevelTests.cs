/*
 * Tests the fill level calculation for XCP DAQ lists. DaqList fakes a list with the given signal
 * widths, 8 byte DTOs, a granularity of 1 and at most 7 ODT entries. The tests check the reported
 * fill level, validity, bytes over capacity and free signal counts. They also check how GetDtoList
 * packs signals into DTOs, which signals it rejects and how it splits a signal too wide for one
 * DTO.
 */
using System.Globalization;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    public class FillLevelTests
    {
        // XCP with 8 byte DTOs and a one byte PID: 7 data bytes per DTO.
        private static IXcpDaqList DaqList(bool dynamic, byte maxOdt, params int[] signalBits)
        {
            // Signals are added in the order given, and the expected packing in the tests below
            // follows that order.
            SignalArray signals = new SignalArray();
            foreach (int bits in signalBits)
                signals.Add(Fake.Of<ISignal>("BitCount", bits));
            // MaxDto 8 with a one byte granularity leaves the 7 data bytes a DTO that the class
            // comment counts on.
            IXcpProtocol protocol = Fake.Of<IXcpProtocol>("MaxDto", (ushort)8, "GranularityOdtEntrySizeDaq", (byte)1);
            // For a static list MaxOdt bounds the number of DTOs. The dynamic test shows that a
            // dynamic list is not held to it.
            return Fake.Of<IXcpDaqList>("Parent", protocol, "IsDynamic", dynamic, "MaxOdt", maxOdt, "MaxOdtEntries", (byte)7,
                "GetActiveSignalList", signals);
        }

        [Fact]
        public void FillLevelOfDaqList()
        {
            // 32 bit signals do not share a DTO with 3 free bytes: DTO 1 holds one, DTO 2 the other and the 16 bit signal.
            FillLevelInfo info = DaqListFillLevelInfo.FillLevelInfo(DaqList(false, 2, 32, 32, 16));

            // Two DTOs give 14 data bytes. The expectation counts 13 of them as taken: the 3 bytes
            // left beside the first 32 bit signal are unusable. That leaves the one byte reported
            // as a single free 8 bit signal.
            Assert.Equal(string.Format(CultureInfo.CurrentCulture, "{0:F2}%", 100.0 * 13 / 14), info.FillLevel);
            Assert.True(info.IsValid);
            // A valid list reports -1 here rather than 0.
            Assert.Equal(-1, info.BytesToRemove);
            // The first entry agrees with Free8BitSignalCount and the last with
            // Free64BitSignalCount.
            Assert.Equal(new[] { 1, 0, 0, 0 }, info.FreeSignals);
            Assert.Equal("1", info.Free8BitSignalCount);
            Assert.Equal("0", info.Free64BitSignalCount);
        }

        [Fact]
        public void OverfilledDaqListRejectsSignals()
        {
            IXcpDaqList daqList = DaqList(false, 2, 32, 32, 32);
            FillLevelInfo info = DaqListFillLevelInfo.FillLevelInfo(daqList);

            Assert.False(info.IsValid);
            // Each 32 bit signal takes a DTO of its own, so the third has no room. Its 4 bytes are
            // what must go.
            Assert.Equal(4, info.BytesToRemove);
            // Negative entries give the shortfall counted in each signal size: 4 bytes are 4 of 8
            // bits, 2 of 16 bits, and one each of 32 and 64 bits.
            Assert.Equal(new[] { -4, -2, -1, -1 }, info.FreeSignals);
            System.Collections.Generic.IList<ISignal> rejected;
            // Only two DTOs come back, and the signal that did not fit is handed out separately.
            Assert.Equal(2, DaqListFillLevelInfo.GetDtoList(daqList, out rejected).Count);
            // The rejected signal is the same instance as the third active signal, not a copy.
            Assert.Same(daqList.GetActiveSignalList()[2], Assert.Single(rejected));
        }

        [Fact]
        public void DynamicDaqListCountsCanGrow()
        {
            // A dynamic list may use 252 DTOs whatever MaxOdt says; its counts get the dynamic format.
            FillLevelInfo info = DaqListFillLevelInfo.FillLevelInfo(DaqList(true, 1, 32));

            Assert.True(info.IsValid);
            // One 32 bit signal leaves 3 bytes in the first DTO, and 251 more DTOs add 7 bytes
            // each: 3 + 1757 = 1760 eight bit signals, marked with "+".
            Assert.Equal(3 + 251 * 7 + "+", info.Free8BitSignalCount);
            // The 3 spare bytes cannot hold a 32 bit signal, so only the 251 empty DTOs count.
            Assert.Equal(251 + "+", info.Free32BitSignalCount);
        }

        [Fact]
        public void SignalLargerThanDtoIsSplit()
        {
            System.Collections.Generic.IList<ISignal> rejected;
            // The 96 bit signal is 12 bytes, more than one 7 byte DTO can hold.
            var dtos = DaqListFillLevelInfo.GetDtoList(DaqList(false, 3, 8, 96), out rejected);

            Assert.Empty(rejected);
            Assert.Equal(2, dtos.Count);
            // The 8 bit signal takes 1 byte, and the first 6 bytes of the wide signal fill the
            // rest of the first DTO.
            Assert.Equal(new[] { 1, 6 }, new[] { dtos[0][0].BytesUsed, dtos[0][1].BytesUsed });
            Assert.True(dtos[0][1].IsSplit && !dtos[0][1].IsSplitLastPart);
            // The remaining 6 of the 12 bytes form the last part in the second DTO, so two DTOs
            // suffice although MaxOdt allows three.
            Assert.True(dtos[1][0].IsSplitLastPart);
            Assert.Equal(6, dtos[1][0].BytesUsed);
        }
    }
}
