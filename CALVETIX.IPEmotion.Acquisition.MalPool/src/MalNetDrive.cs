using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Implements the network drive.
	/// </summary>
	public class MalNetDrive : IMalNetDrive
	{
		/// <summary>
		/// All members read through this reference on every call, so values reflect the drive's
		/// current state rather than a snapshot taken at construction.
		/// </summary>
		private readonly NetDrive netDrive;

		/// <summary>
		/// Creates a new instance of <see cref="MalNetDrive"/>.
		/// </summary>
		/// <param name="drive">Reference to the network drive.</param>
		public MalNetDrive(NetDrive drive)
		{
			// The drive is not checked for null here; a null drive surfaces later as an exception
			// from any property getter.
			netDrive = drive;
		}

		#region Implements IMalNetDrive

		/// <summary>
		/// Gets the user name.
		/// </summary>
		public string UserId { get { return netDrive.UserId; } }

		/// <summary>
		/// Gets the password.
		/// </summary>
		public string Password	{ get { return netDrive.Password; }	}

		/// <summary>
		/// Gets if the drive is connected.
		/// </summary>
		public bool IsActive { get { return netDrive.IsActive; } }

		/// <summary>
		/// Gets the network link path e.g. "\\computerName\userName".
		/// </summary>
		public string NetworkLink { get { return netDrive.NetworkLink; } }

		/// <summary>
		/// Gets the mapped drive path e.g. "F:".
		/// </summary>
		public string MappedDrive { get { return netDrive.MappedDrive; } }

		/// <summary>
		/// Gets the "Available" status.
		/// </summary>
		public bool Available { get { return ((netDrive.State == NetDrive.ConnectionState.NoWriteAccess) || (netDrive.State == NetDrive.ConnectionState.Ok)); } }

		/// <summary>
		/// Gets the display name e.g. "@MyNet (F:)"
		/// </summary>
		public string DisplayName { get { return netDrive.DisplayName; } }

		#endregion
	}
}
