/*
 * Holds a server's IP, name and tooltip, set by the constructor and read-only from outside;
 * ToString returns only the IP.
 */
namespace CALVETIX.Visual.Controls
{
	public class IPEServerDef
	{
		public IPEServerDef(string ip, string name, string tip)
		{
			ServerName = name;
			ServerIP = ip;
			ToolTip = tip;
		}

		public string ServerName { get; private set; }
		public string ServerIP { get; private set; }

		public string ToolTip { get; private set; }
		public override string ToString()
		{
			return ServerIP;
		}
	}
}
