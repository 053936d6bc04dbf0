/*
 * Declares a COM interop view of a Windows Script Host shortcut, with its icon location, its
 * target path as BSTR strings, and Save. Calls are bound by DispId, so each dispatch number must
 * match the COM type.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace IWshRuntimeLibrary
{
  #region class IWshShortcut
  [TypeIdentifier]
  [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
  [DefaultMember("FullName")]
  [ComImport]
  public interface IWshShortcut
  {
    string IconLocation
    {
      [DispId(1003)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [DispId(1003)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    string TargetPath
    {
      [DispId(1005)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [DispId(1005)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(2001)]
    void Save();
  }
  #endregion class IWshShortcut
}
