/*
 * Checks that a raw file channel built from a double channel takes that channel's ID as its Id
 * and, once added to a header whose data-file root is "Run1", names its data file as root,
 * underscore, channel ID and ".CHA".
 */
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.Acquisition
{
    public class RawFileChannelTests
    {
        [Fact]
        public void RawFileChannelOfAConfiguredChannelNamesItsDataFileByTheChannelId()
        {
            IDServer ids = new IDServer();
            ids.SetStartId(40);
            ChannelVariableDouble channel = new ChannelVariableDouble(ids) { Name = "Speed" };
            AcquisitionRawFileHeader header = new AcquisitionRawFileHeader { DataFilesNameRoot = "Run1" };
            AcquisitionRawFileChannel rawChannel = new AcquisitionRawFileChannel(channel);
            header.AddChild(rawChannel);

            Assert.Equal((uint)channel.ID, rawChannel.Id);
            Assert.Equal("Run1_" + channel.ID + ".CHA", rawChannel.DataFileName);
        }
    }
}
