/*
 * Keeps one SourceFileInfo for each source file name and uses the first entry of its values as the
 * default file. Callers add files through AddSourceFile, which returns the entry that satellites
 * are attached to. The default entry then drives DefaultFilename and the lock check in
 * IsDefaultFilenameUsed, which may rename a target file through TargetInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// Defines information about source files of a compound file containing possibly multiple source files (LVM, KWD4 etc.)
  /// </summary>
  /// <remarks>
  /// This object is read-only, you can modify properties only in the constructor.
  /// </remarks>
  public class SourceInfo
  {
    private Dictionary<string, SourceFileInfo> sourceFileInfos = new Dictionary<string, SourceFileInfo>();

    public SourceInfo()
    {
    }
    
    public SourceFileInfo AddSourceFile(string sourceFile, bool autoSplit = false)
    {
      // A repeated name returns the existing entry unchanged, so a different autoSplit on the
      // second call is ignored.
      if(sourceFileInfos.ContainsKey(sourceFile))
      {
        return sourceFileInfos[sourceFile];  // update existing info
      }
      SourceFileInfo result = new SourceFileInfo(sourceFile, autoSplit);
      this.sourceFileInfos.Add(sourceFile, result);
      return result;
    }

    public bool RemoveSourceFile(string sourceFile)
    {
      if(!sourceFileInfos.ContainsKey(sourceFile))
      {
        return false;  // member not found, could not delete
      }
      return sourceFileInfos.Remove(sourceFile);
    }

    public SourceFileInfo[] SourceFiles
    {
      get
      {
        return sourceFileInfos.Values.ToArray();
      }
    }
 
    public SourceFileInfo DefaultSourceFileInfo
    {
      get
      {
        // SourceFiles builds a new array on each read, so this getter builds it up to twice.
        if(SourceFiles.Length > 0)
        {
          return SourceFiles[0];
        }
        return null;
      }
    }

    public string DefaultFilename
    {
      get
      {
        if(null != DefaultSourceFileInfo)
        {
          return Path.GetFileName(DefaultSourceFileInfo.Name);
        }
        else
        {
          return Resources.DEFAULT_FILE_NAME;
        }
      }
    }
    
    /// <summary>
    /// Returns true only when filename equals the default source file name, that file or one of its
    /// satellites cannot be opened exclusively, and a file exists at filename; in that case
    /// filename is replaced by a free name, such as run_2.dat for run.dat.
    /// </summary>
    public bool IsDefaultFilenameUsed(ref string filename)
    {
      bool result = false;  // assume there is no conflict
      FileStream fileStream = null;
      try
      {
        SourceFileInfo sinfo = DefaultSourceFileInfo;
        if(sinfo != null && filename.Equals(sinfo.Name))
        {
          FileInfo fileInfo = new FileInfo(filename);
          // Opening with FileShare.None throws an IOException while another handle holds the file,
          // which is how a file in use is detected.
          fileStream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
          fileStream.Close();
          int l = sinfo.SatelliteFiles.Length;
          for(int i = 0; i < l; i++)
          {
            fileInfo = new FileInfo(sinfo.SatelliteFiles[i]);
            fileStream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            fileStream.Close();
          }
        }
      }
      catch(IOException e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DATA_POOL", "SourceInfo::IsSourceFileUsed(): {0}.", e.Message);
        result = TargetInfo.ExistsTargeFile(ref filename);  // check againt existing file if new filename exists
      }
      finally
      {
        // This closes a stream that Open returned before a later step threw; closing a stream that
        // is already closed does no harm.
        if(fileStream != null)
        {
          fileStream.Close();
        }
      }
      return result;
    }
  }
}
