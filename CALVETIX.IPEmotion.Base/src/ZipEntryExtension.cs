/*
 * Reads the non-public FileDataPosition property of a DotNetZip ZipEntry through reflection and
 * returns it as a long.
 */
using System;
using System.Reflection;
using Ionic.Zip;

namespace CALVETIX.IPEmotion.Base
{
  public static class ZipEntryExtension
  {
    public static long GetFileDataPosition(this ZipEntry zipEntry)
    {
      long value = -1;
      var type = typeof(ZipEntry);
      var property = type.GetProperty("FileDataPosition", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
      // If no such property is found, GetProperty returns null and this line throws.
      value = Convert.ToInt64(property.GetValue(zipEntry, null));
      return value;
    }
  }
}
