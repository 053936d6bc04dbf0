/*
 * Checks host counts: a /24 IPv4 network has 256 addresses, less the network and broadcast ones,
 * which gives 254.
 */
using System.Net;
using CALVETIX.Shared.Base;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class NetworkHelperTests
    {
        [Fact]
        public void MaxHostsCountsIPv4AndIPv6Networks()
        {
            Assert.Equal(254, (int)NetworkHelper.GetMaxHosts(IPAddress.Parse("192.168.4.5"), IPAddress.Parse("255.255.255.0")));
            // A /64 holds 2^64 addresses, less the network and the last one.
            Assert.Equal(ulong.MaxValue - 1, (ulong)NetworkHelper.GetMaxHosts(IPAddress.Parse("fd00::1"), IPAddress.Parse("ffff:ffff:ffff:ffff::")));
        }
    }
}
