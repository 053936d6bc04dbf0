using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace CALVETIX.IPEmotion.Acquisition
{
	/// <summary> Defines one net-resource. </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct structNetResource
	{
		/// <summary>
		/// Specifies the scope of the enumeration. 
		/// <para>Possible values:
		/// <br /><c>0 (RESOURCE_CONNECTED)</c> : All <c>currently connected</c> resources.
		/// <br /><c>1 (RESOURCE_GLOBALNET)</c> : All resources on the network.
		/// <br /><c>2 (RESOURCE_REMEMBERED)</c> : All <c>remembered</c> (persistent) connections. If this 
		/// flag is set, the <c>dwUsage</c> parameter must be zero.
		/// </para>
		/// </summary>
		public int iScope;

		/// <summary>
		/// Specifies the type of the resource. 
		/// <para>Possible values:
		/// <br /><c>
		/// 0 (RESOURCETYPE_ANY)</c> : All resources.
		/// <br /><c>1 (RESOURCETYPE_DISK)</c> : All disk resources.
		/// <br /><c>2 (RESOURCETYPE_PRINT)</c> : All print resources.
		/// <br /><c>3 (RESOURCETYPE_RESERVED)</c> : Reserved. This is not used with the <c>iScope</c> parameter.
		/// </para>
		/// </summary>
		public int iType;

		/// <summary>
		/// Specifies the display options for the network dialog box. 
		/// <para>Possible values:
		/// <br /><c>
		/// 0 (RESOURCEDISPLAYTYPE_GENERIC_NOGROUP)</c> : Display type is not specified.
		/// <br /><c>1 (RESOURCEDISPLAYTYPE_DOMAIN)</c> : Display all servers in a domain.
		/// <br /><c>2 (RESOURCEDISPLAYTYPE_SERVER)</c> : Display the server in the network.
		/// <br /><c>3 (RESOURCEDISPLAYTYPE_SHARE)</c> : Display a share.
		/// <br /><c>4 (RESOURCEDISPLAYTYPE_FILE)</c> : Display a file under a share.
		/// <br /><c>5 (RESOURCEDISPLAYTYPE_GROUP)</c> : Display a group of objects.
		/// <br /><c>6 (RESOURCEDISPLAYTYPE_NETWORK)</c> : Display the root of the network.
		/// </para>
		/// </summary>
		public int iDisplayType;

		/// <summary>
		/// Specifies a set of bitwise flags that describe how the resource can be used. 
		/// <para>Possible values:
		/// <br /><c>
		/// 0 (RESOURCEUSAGE_NONE)</c> : The resource cannot be connected to.
		/// <br /><c>1 (RESOURCEUSAGE_CONNECTABLE)</c> : The resource can be connected to by using the <c>WNetAddConnection3</c> function.
		/// <br /><c>2 (RESOURCEUSAGE_CONTAINER)</c> : The resource is a container for other resources that can be enumerated by using the <c>WNetOpenEnum</c> and <c>WNetEnumResource</c> functions. A bitwise operation on the value retrieved for this parameter produces this value.
		/// <br /><c>16 (RESOURCEUSAGE_NOLOCALDEVICE)</c> : The resource is not a local device.
		/// <br /><c>64 (RESOURCEUSAGE_SIBLING)</c> : The resource is a sibling of another resource rather than a child.
		/// <br /><c>256 (RESOURCEUSAGE_ATTACHED)</c> : This value is reserved.
		/// </para>
		/// </summary>
		public int iUsage;
		/// <summary>The local name of the resource. If <c>sLocalname</c> is a null pointer or an empty string, 
		/// the network resource is not connected.</summary>
		public string sLocalName;
		/// <summary>A pointer to a null-terminated string that specifies the remote network name.</summary>
		public string sRemoteName;
		/// <summary>A pointer to a null-terminated string that describes the resource.</summary>
		public string sComment;
		/// <summary>A pointer to a null-terminated string that specifies the name of the 
		/// network resource.</summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification="Strict 1:1 reflection of unmanaged structure")]
		public string sProvider;
	}
}
#pragma warning restore 1591
