using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Stateless helpers for IPv4/IPv6 strings, subnet arithmetic and free-address search; the
    /// subnet methods expect both addresses of the same family.
    /// </summary>
    public static class NetworkHelper
    {
        /// <summary>
        ///     Prüft, ob der String eine IPv4-Adresse ist.
        ///     "^([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$"
        /// </summary>
        /// <param name="ip">IP-Adresse parsen, egal ob gültig 4. Quadrupel oder nicht </param>
        public static bool IsValidIpV4String(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            var formula =
                @"^([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            return Regex.Match(ip, formula).Success;
        }
        /// <summary>
        ///     Prüft, ob der String eine gültige IPv4-Adresse ist; das 1. Quadrupel muss größer als 0 sein.
        ///     "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$"
        /// </summary>
        /// <param name="ip">Die zu prüfende IP-Adresse.</param>
        public static bool IsValidIpV4(string ip)
        {
            if (string.IsNullOrEmpty(ip) || string.Equals(ip, "0.0.0.0"))
            {
                return false;
            }
            var formula =
"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            return Regex.Match(ip, formula).Success;
        }

        /// <summary>
        ///     Converts a number to an ip address with the following number format: 220 . 111 . 222 . 333
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string IPv4NumberToString(uint? value)
        {
            return !value.HasValue
                ? string.Empty
                : (value >> 24) + "." + ((value >> 16) & 0xFF) + "." + ((value >> 8) & 0xFF) + "." + (value & 0xFF);
        }

        /// <summary>
        ///     Tries to parses the string value to a computable uint.
        /// </summary>
        /// <param name="value">The value.</param>
        public static uint? StringToIPv4Number(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            // Validation uses the trimmed string but the split below does not, so surrounding
            // whitespace reaches Convert.ToUInt16, which accepts leading and trailing blanks.
            if (!IsValidIpV4String(value.Trim()))
                return null;
            var dummyBytes = new ushort[4];
            var sNumbers = value.Split(new[] { '.' }, 4);
            for (var i = 0; i < sNumbers.Length; i++)
                dummyBytes[i] = System.Convert.ToUInt16(sNumbers[i]);
            return (uint)(dummyBytes[0] << 24) + (uint)(dummyBytes[1] << 16) + (uint)(dummyBytes[2] << 8) + dummyBytes[3];
        }

        /// <summary>
        ///     Prüft, ob der String eine IPv6-Adresse ist.
        ///     "^([0-9a-fA-F]{1,4}[:]){7}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){1,7}[:]|([0-9a-fA-F]{1,4}[:]){1,6}[:][0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){5}[:]([0-9a-fA-F]{1,4}[:]){1}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){4}[:]([0-9a-fA-F]{1,4}[:]){1,2}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){3}[:]([0-9a-fA-F]{1,4}[:]){1,3}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){2}[:]([0-9a-fA-F]{1,4}[:]){1,4}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){1}[:]([0-9a-fA-F]{1,4}[:]){1,5}[0-9a-fA-F]{1,4}|[:]{2}([0-9a-fA-F]{1,4}[:]){0,6}[0-9a-fA-F]{1,4}$"
        /// </summary>
        public static bool IsValidIpV6String(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            // The alternatives are grouped, so ^ and $ bind to every form and the whole string
            // must match.
            var formula =
                @"^(?:([0-9a-fA-F]{1,4}[:]){7}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){1,7}[:]|([0-9a-fA-F]{1,4}[:]){1,6}[:][0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){5}[:]([0-9a-fA-F]{1,4}[:]){1}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){4}[:]([0-9a-fA-F]{1,4}[:]){1,2}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){3}[:]([0-9a-fA-F]{1,4}[:]){1,3}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){2}[:]([0-9a-fA-F]{1,4}[:]){1,4}[0-9a-fA-F]{1,4}|([0-9a-fA-F]{1,4}[:]){1}[:]([0-9a-fA-F]{1,4}[:]){1,5}[0-9a-fA-F]{1,4}|[:]{2}([0-9a-fA-F]{1,4}[:]){0,6}[0-9a-fA-F]{1,4})$";
            return Regex.Match(ip, formula).Success;
        }

        /// <summary>
        ///     Prüft, ob der String eine gültige IPv6-Adresse ist, die mindestens eine hexadezimale Zahl größer 0 enthält.
        /// </summary>
        public static bool IsValidIpV6(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            // Rejects strings made only of zeros and colons, such as "::" or "0:0:0:0:0:0:0:0", so
            // at least one group must be nonzero.
            var match = Regex.Match(ip, "^[0:]+$");
            if (match.Success)
            {
                return false;
            }
            return IsValidIpV6String(ip);
        }

        /// <summary>
        ///     Konvertiert eine 128 BIT (16 Byte) IP-Adresse in einen String
        /// </summary>
        /// <param name="value">The value.</param>
        public static string IPv6NumberToString(byte[] value)
        {
            // Output is always eight full four-digit groups with no "::" compression, e.g.
            // "FE80:0000:0000:0000:0000:0000:0000:0001".
            if ((value == null) || (value.Length != 16))
            {
                return string.Empty;
            }
            var fmtstr = string.Empty;
            for (var i = 0; i < 16; i += 2)
            {
                if (!string.IsNullOrEmpty(fmtstr))
                {
                    fmtstr += ":";
                }
                fmtstr += value[i].ToString("X2", CultureInfo.InvariantCulture);
                fmtstr += value[i + 1].ToString("X2", CultureInfo.InvariantCulture);
            }
            return fmtstr;
        }

        /// <summary>
        ///     Konvertiert einen IPv6-String in einen 128-Bit-Wert der IP-Adresse
        /// </summary>
        /// <param name="value">The value.</param>
        public static byte[] StringToIPv6Number(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            if (!IsValidIpV6String(value.Trim()))
                return null;
            var result = new byte[16];
            // Splitting on "::" yields one part when there is no compression and two parts when
            // there is one, with an empty first or last part when "::" is at the start or end.
            var dummyArray = value.Split(new[] { "::" }, System.StringSplitOptions.None);
            string[] splittedValues;
            const NumberStyles hexNumber = NumberStyles.HexNumber;
            const char splitSeparator = ':';
            var dummyBytes = new ushort[8];
            if (dummyArray.Length == 1)
                splittedValues = value.Split(new[] { splitSeparator }, 8);
            else
            {
                // Groups left out by "::" default to "0"; the groups before it fill from the front
                // and those after it fill from the back.
                splittedValues = new[] { "0", "0", "0", "0", "0", "0", "0", "0" };
                string[] splitBefore;
                string[] splitAfter;
                // A leading "::" leaves an empty first part; splitting it would produce one empty
                // group that TryParse then rejects.
                if (dummyArray[0].Length < 1)
                {
                    splitBefore = new string[] { };
                    splitAfter = dummyArray[1].Split(splitSeparator);
                }
                else if (dummyArray[1].Length < 1)
                {
                    splitBefore = dummyArray[0].Split(splitSeparator);
                    splitAfter = new string[] { };
                }
                else
                {
                    splitBefore = dummyArray[0].Split(splitSeparator);
                    splitAfter = dummyArray[1].Split(splitSeparator);
                }
                for (var j = 0; j < splitBefore.Length; j++)
                    splittedValues[j] = splitBefore[j];
                for (var j = 0; j < splitAfter.Length; j++)
                    splittedValues[8 - splitAfter.Length + j] = splitAfter[j];
            }
            // Hex parsing ignores culture-specific digits, so the culture passed here only matters
            // for NumberStyles handling.
            var cultureInfo = CultureInfo.InstalledUICulture;
            for (var i = 0; i < splittedValues.Length; i++)
            {
                if (ushort.TryParse(splittedValues[i], hexNumber, cultureInfo, out dummyBytes[i]) != true)
                    return null;
            }
            for (var i = 0; i < 16; i += 2)
            {
                // Each 16-bit group is stored big-endian, high byte first, as in network order.
                result[i] = (byte)(dummyBytes[i / 2] >> 8);
                result[i + 1] = (byte)(dummyBytes[i / 2] & 0xFF);
            }
            return result;
        }

        /// <summary>
        ///     Calculate the network ip address of an ip address regarding an existing subnet.
        /// </summary>
        /// <param name="ip">IP-Address of client.</param>
        /// <param name="subnet">Subnet mask of client.</param>
        /// <returns>
        ///     Returns the ip address of the network of the client or null, when the input parameter are not ip
        ///     addresses.
        /// </returns>
        /// <example>
        ///     <c>
        ///         192.168.4.5,255.255.255.0 leads to  192.168.4.0
        ///     </c>
        /// </example>
        public static IPAddress GetNetworkAddress(IPAddress ip, IPAddress subnet)
        {
            // IPv4 gives 4 bytes and IPv6 gives 16, so mixing families fails the length check
            // below.
            var ipBytes = ip.GetAddressBytes();
            var subnetBytes = subnet.GetAddressBytes();

            // Mixed address families return null instead of a partial result.
            if (ipBytes.Length != subnetBytes.Length)
                return null;

            var networkBytes = new byte[ipBytes.Length];
            for (var i = 0; i < networkBytes.Length; i++)
                networkBytes[i] = (byte)(ipBytes[i] & subnetBytes[i]);

            return new IPAddress(networkBytes);
        }

        /// <summary>
        ///     Calculate the broadcast ip address of an ip address regarding an existing subnet.
        /// </summary>
        /// <param name="ip">IP-Address of client.</param>
        /// <param name="subnet">Subnet mask of client.</param>
        /// <returns>
        ///     Returns the broadcast ip address of the network of the client or null, when the input parameter are not ip
        ///     addresses.
        /// </returns>
        /// <example>
        ///     <c>
        ///         192.168.4.5, 255.255.255.0 leads to 192.168.4.255
        ///     </c>
        /// </example>
        public static IPAddress GetBroadcastAddress(this IPAddress ip, IPAddress subnet)
        {
            var ipBytes = ip.GetAddressBytes();
            var subnetBytes = subnet.GetAddressBytes();

            if (ipBytes.Length != subnetBytes.Length)
                return null;

            var broadcastBytes = new byte[ipBytes.Length];
            for (var i = 0; i < broadcastBytes.Length; i++)
                broadcastBytes[i] = (byte)(ipBytes[i] | (subnetBytes[i] ^ 255));

            return new IPAddress(broadcastBytes);
        }

        /// <summary>
        ///     Calculate the wildcard mask of an ip address regarding an existing subnet.
        /// </summary>
        /// <param name="ip">IP-Address of client.</param>
        /// <param name="subnet">Subnet mask of client.</param>
        /// <returns>
        ///     Returns the wildcard mask for the network of the client or null, when the input parameter are not ip addresses.
        /// </returns>
        public static IPAddress GetWildCardMask(IPAddress ip, IPAddress subnet)
        {
            // A family mismatch makes both calls return null, so GetAddressBytes throws here and
            // the length check below never handles that case.
            var networkBytes = GetNetworkAddress(ip, subnet).GetAddressBytes();
            var broadcastBytes = GetBroadcastAddress(ip, subnet).GetAddressBytes();

            if (networkBytes.Length != broadcastBytes.Length)
                return null;

            var wildCardBytes = new byte[networkBytes.Length];
            for (var i = 0; i < networkBytes.Length; i++)
                wildCardBytes[i] = (byte)(networkBytes[i] ^ broadcastBytes[i]);

            return new IPAddress(wildCardBytes);
        }

        /// <summary>
        ///     Calculate if two ip address are in the same subnet.
        /// </summary>
        /// <param name="ip1">First ip address of client.</param>
        /// <param name="ip2">Second ip address.</param>
        /// <param name="subnet">Subnet mask of client.</param>
        /// <returns>Returns true if the both ip addresses are in the same subnet.</returns>
        public static bool IsInSameSubnet(IPAddress ip1, IPAddress ip2, IPAddress subnet)
        {
            var network1 = GetNetworkAddress(ip1, subnet);
            var network2 = GetNetworkAddress(ip2, subnet);

            // The static object.Equals treats two nulls as equal, so two addresses of a different
            // family than the mask also count as the same subnet.
            if (Equals(network1, network2))
                return true;
            return false;
        }

        /// <summary>
        ///     Calculates the maximal number of hosts for a network.
        /// </summary>
        /// <param name="ip">IP-Address of client.</param>
        /// <param name="subnet">Subnet mask of client.</param>
        /// <returns></returns>
        public static System.Numerics.BigInteger GetMaxHosts(IPAddress ip, IPAddress subnet)
        {
            var wildBytes = GetWildCardMask(ip, subnet).GetAddressBytes();
            var nBytes = wildBytes.Length;

            var i = nBytes - 1;
            // An IPv6 network counts past the int and long range (a /64 holds 2^64 addresses).
            var nAddr = System.Numerics.BigInteger.Zero;
            // The loop stops before index 0, so the first byte of the wildcard is never counted.
            while (i > 0)
            {
                nAddr = nAddr + (wildBytes[i] * System.Numerics.BigInteger.Pow(2, (nBytes - (i + 1)) * 8));
                i--;
            }

            // -2 for network and broadcast addresses -> minus one here
            nAddr = nAddr - 1;
            return nAddr;
        }

        /// <summary>
        ///     Calculates the first host ip inside of a network.
        /// </summary>
        /// <param name="ip">IP-Address of the host.</param>
        /// <param name="subnet">Subnet mask of the host.</param>
        /// <returns>IP-Address of the first host.</returns>
        public static IPAddress GetFirstHost(IPAddress ip, IPAddress subnet)
        {
            var hostBytes = ip.GetAddressBytes();
            var networkIp = GetNetworkAddress(ip, subnet);

            if (networkIp == null)
                return null;

            var length = hostBytes.Length;
            var firstHostBytes = new byte[length];
            for (var i = 0; i < length; i++)
            {
                firstHostBytes[i] = networkIp.GetAddressBytes()[i];
                if (i == hostBytes.Length - 1)
                    firstHostBytes[i]++;
            }

            return new IPAddress(firstHostBytes);
        }

        /// <summary>
        ///     Calculates the last host ip inside of a network.
        /// </summary>
        /// <param name="ip">IP-Address of the host.</param>
        /// <param name="subnet">Subnet mask of the host.</param>
        /// <returns>IP-Address of the last host.</returns>
        public static IPAddress GetLastHost(IPAddress ip, IPAddress subnet)
        {
            var broadCastIp = GetBroadcastAddress(ip, subnet);

            if (broadCastIp == null)
                return null;

            var lastHostBytes = broadCastIp.GetAddressBytes();
            // The decrement also has no borrow across bytes.
            lastHostBytes[lastHostBytes.Length - 1]--; // the last address is reserved for broadcast
            return new IPAddress(lastHostBytes);
        }

        /// <summary>
        ///     Calculate free/available ip hosts for a spacific subnet and max number of hosts.
        /// </summary>
        /// <param name="ip">The network ip address.</param>
        /// <param name="subnet">Subnet mask of the client.</param>
        /// <param name="maxHosts">The maximal number of hosts to be checked.</param>
        /// <returns>List of the possible free ip hosts.</returns>
        public static IEnumerable<IPAddress> GetFreeHosts(IPAddress ip, IPAddress subnet, int maxHosts)
        {
            var broadcastIp = GetBroadcastAddress(ip, subnet);
            var networkIp = GetNetworkAddress(ip, subnet);

            if (broadcastIp == null || networkIp == null)
                return null;

            // The search starts from ip itself, so the result depends on where ip lies in the
            // range rather than on pinging.
            return GetNFreeAddresses(GetFirstHost(ip, subnet), GetLastHost(ip, subnet), ip, maxHosts);
        }

        private static IEnumerable<IPAddress> GetNFreeAddresses(IPAddress ipStart, IPAddress ipEnd, IPAddress ipCurr,
            int nHosts)
        {
            List<IPAddress> freeAddresses = new List<IPAddress>();

            // IpBytesToLongBw returns 0 for anything but 4 bytes, so IPv6 input collapses to
            // zero-sized ranges.
            var currIp = IpBytesToLongBw(ipCurr.GetAddressBytes());
            var ipStartValue = IpBytesToLongBw(ipStart.GetAddressBytes());
            var ipEndValue = IpBytesToLongBw(ipEnd.GetAddressBytes());

            // These are long subtractions; if ip lies outside the first/last host range they go
            // negative instead of wrapping.
            var nAvailableStart = (long)currIp - ipStartValue;
            var nAvailableEnd = (long)ipEndValue - currIp;
            long refIp = nHosts;

            // The wider side of ipCurr is used: below it, addresses count up from ipStart; above
            // it, they count up from ipCurr + 1. ipCurr itself is never listed.
            if (nAvailableStart >= nAvailableEnd)
            {
                if (nAvailableStart < nHosts)
                    refIp = nAvailableStart;

                for (var i = 0; i < refIp; i++)
                {
                    freeAddresses.Add(IpFromLongBw(ipStartValue + i));
                }
            }
            else
            {
                if (nAvailableEnd < nHosts)
                    refIp = nAvailableEnd;

                for (var i = 1; i < (refIp + 1); i++)
                {
                    freeAddresses.Add(IpFromLongBw(currIp + i));
                }
            }

            return freeAddresses;
        }

        /// <summary>
        ///     Convert the ip address bytes into a unsigned integer for easy comparison between ip addresses.
        /// </summary>
        /// <param name="ipBytes"></param>
        /// <returns></returns>
        private static uint IpBytesToLongBw(byte[] ipBytes)
        {
            if (ipBytes.Length != 4)
                return 0;
            // Big-endian conversion: byte 0 goes to the top bits, so numeric order matches address
            // order.
            return (uint)(ipBytes[0] << 24) + (uint)(ipBytes[1] << 16) + (uint)(ipBytes[2] << 8) + ipBytes[3];
        }

        /// <summary>
        ///     Convert back the unsigned integer back to an ip address.
        /// </summary>
        /// <param name="longIpBw"></param>
        /// <returns></returns>
        private static IPAddress IpFromLongBw(long longIpBw)
        {
            // IPAddress(long) reads the value in host byte order on little-endian machines, so the
            // bytes come out reversed; they are flipped back below.
            var revArray = new IPAddress(longIpBw).GetAddressBytes();

            var length = revArray.Length;
            var nArray = new byte[length];
            for (var i = 0; i < length; i++)
            {
                nArray[i] = revArray[(length - 1) - i];
            }
            return new IPAddress(nArray);
        }

        /// <summary>
        ///     Simple ping method to find out if an IP-Address (v4 or v6 - string) is answering to pings.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static bool PingAddress(string address)
        {
            bool pingable = false;
            // Ping is IDisposable and is not disposed here; each call creates a new instance.
            var pingSender = new Ping();

            try
            {
                //Send the ping request
                var reply = pingSender.Send(address);

                // Result is computed exactly once.
                if (reply != null)
                {
                    // Check the reply
                    pingable = reply.Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                //Ommit exceptions, do bool return value which has false as result.
            }
            // False on a failed reply as well as on a PingException; other exceptions, such as
            // ArgumentNullException for a null address, still propagate.
            return pingable;
        }
    }
}
