/*
 * Declares COM interop views of Shell folders. Folder gives its title, and Folder2 adds Self,
 * which returns the folder's own FolderItem, whose name can be read or set. Each interface is
 * matched to its COM type by its Guid, and each member by its DispId.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Shell32
{
  #region class Folder2 : Folder
  [Guid("F0D2D8EF-3890-11D2-BF8B-00C04FB93661")]
  [DefaultMember("Title")]
  [TypeIdentifier]
  [ComImport]
  public interface Folder2 : Folder
  {
    FolderItem Self
    {
      [DispId(1610809344)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }
  }
  #endregion class Folder2 : Folder
  #region class Folder
  [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
  [DefaultMember("Title")]
  [TypeIdentifier]
  [ComImport]
  public interface Folder
  {
    string Title
    {
      [DispId(0)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
  #endregion class Folder
  #region class FolderItem
  [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
  [DefaultMember("Name")]
  [TypeIdentifier]
  [ComImport]
  public interface FolderItem
  {
    string Name
    {
      [DispId(0)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      // Getter and setter share DispId 0, so reads and writes both go through the default Name
      // member.
      [DispId(0)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }
  }
  #endregion class FolderItem
}
