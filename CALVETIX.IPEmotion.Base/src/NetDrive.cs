using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Base.Properties;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// A network drive of the cloud settings: the share NetworkLink, mapped to the drive MappedDrive
  /// with the account UserId/Password. The mapping is made by the operating system (mpr).
  /// </summary>
  public class NetDrive
  {
    public enum ConnectionState { NotConnected, Ok, NoWriteAccess, Failed }

    private const int ERROR_ALREADY_ASSIGNED = 85;
    private const int RESOURCETYPE_DISK = 1;

    [StructLayout(LayoutKind.Sequential)]
    private class NETRESOURCE
    {
      public int dwScope;
      public int dwType = RESOURCETYPE_DISK;
      public int dwDisplayType;
      public int dwUsage;
      public string lpLocalName;
      public string lpRemoteName;
      public string lpComment;
      public string lpProvider;
    }

    [DllImport("mpr.dll")]
    private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string userName, int flags);

    [DllImport("mpr.dll")]
    private static extern int WNetCancelConnection2(string name, int flags, bool force);

    public NetDrive()
    {
      DisplayName = NetworkLink = UserId = Password = string.Empty;
    }

    public NetDrive(NetDrive source)
    {
      DisplayName = source.DisplayName;
      IsActive = source.IsActive;
      NetworkLink = source.NetworkLink;
      UserId = source.UserId;
      Password = source.Password;
      MappedDrive = source.MappedDrive;
    }

    public string DisplayName { get; set; }
    public bool IsActive { get; set; }
    public string NetworkLink { get; set; }
    public string UserId { get; set; }
    public string Password { get; set; }
    /// <summary>The drive the share is (or was last) mapped to, e.g. "F:".</summary>
    public string MappedDrive { get; set; }
    public ConnectionState State { get; private set; }

    /// <summary>Maps an active drive that is not connected yet, and tells the result in the message log.</summary>
    public void Connect()
    {
      lock (this)
      {
        if (!IsActive)
          return;
        if (State == ConnectionState.Ok)
        {
          AddMessage(MessageType.Info, Resources.NETDRIVE_ALREADY_CONNECTED);
          return;
        }
        NETRESOURCE resource = new NETRESOURCE { lpLocalName = string.IsNullOrEmpty(MappedDrive) ? null : MappedDrive, lpRemoteName = NetworkLink };
        int result = WNetAddConnection2(resource, Password, UserId, 0);
        State = result == 0 ? ConnectionState.Ok : ConnectionState.Failed;
        if (result == 0)
          AddMessage(MessageType.Info, Resources.NETDRIVE_CONNECTION_SUCCEEDED);
        else
          AddMessage(MessageType.Error, result == ERROR_ALREADY_ASSIGNED ? Resources.NETDRIVE_MAPPING_ALREADY_USED : Resources.NETDRIVE_CONNECTION_FAILED);
      }
    }

    public void Disconnect()
    {
      lock (this)
      {
        if (State != ConnectionState.Ok)
          return;
        WNetCancelConnection2(string.IsNullOrEmpty(MappedDrive) ? NetworkLink : MappedDrive, 0, true);
        State = ConnectionState.NotConnected;
      }
    }

    /// <summary>Connects in the background.</summary>
    public void RequestConnect()
    {
      ThreadPool.QueueUserWorkItem(delegate { Connect(); });
    }

    /// <summary>Disconnects in the background.</summary>
    public void RequestDisconnect()
    {
      ThreadPool.QueueUserWorkItem(delegate { Disconnect(); });
    }

    /// <summary>The password as it is kept in the settings file: protected for the current user.</summary>
    public static string Encrypt(string password)
    {
      return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
    }

    public static string Decrypt(string encryptedPassword)
    {
      return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.CurrentUser));
    }

    private void AddMessage(MessageType type, string text)
    {
      LogMessageHandler.AddMessage(DateTime.Now, type, DisplayName + ": " + text, Resources.MessageSourceIPEcloud);
    }
  }
}
