namespace CALVETIX.IPEmotion.DataPool
{
  using System.IO;



  public static class TargetInfo
  {
    /// <summary>
    /// Returns false and leaves filename unchanged if nothing exists at that path. Otherwise it
    /// replaces filename with the first free "name_N.ext", N starting at 2, and returns true.
    /// </summary>
    public static bool ExistsTargeFile(ref string filename)
    {
      if(!File.Exists(filename))
      {
        return false;  // the target file does not exist
      }

      // Change filename, e.g. append a number until there is no file conflict...
      int index = 2;
      string directory = Path.GetDirectoryName(filename) ?? string.Empty;
      string fnameFormat;
      do
      {
        // Example: C:\d\a.dat exists, so C:\d\a_2.dat is tried, then a_3.dat, and so on. The name
        // is always built from the original filename, so suffixes do not pile up.
        fnameFormat = Path.Combine(directory, string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(filename), index, Path.GetExtension(filename)));
        index++;
      }while(File.Exists(fnameFormat));

      filename = fnameFormat;

      return true;
    }
  }
}
