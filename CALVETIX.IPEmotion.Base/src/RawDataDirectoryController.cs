/*
 * Keeps a raw-data backup folder within size, age, count and free-space limits by deleting the
 * oldest IRD file groups on a background thread. Init stores the limits in static fields and
 * starts one worker thread. Add queues file names and wakes that thread. The worker first
 * registers every existing *.IRD file, then on each wake-up turns queued names into IrdFileEntry
 * objects kept in a set sorted by key-file write time. It runs ControlCapacity, which prunes from
 * the oldest end, at most once per check interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Groups one IRD key file with every file in the same folder that starts with its base name
  /// (except the files of another key file whose name begins with it, e.g. AB.IRD for A.IRD), so
  /// they are measured and deleted together.
  /// </summary>
  internal class IrdFileEntry
  {
    /// <summary>
    /// Null after a failed Init; KeyFile and Date then fall back to an empty string and
    /// DateTime.MinValue through their catch blocks.
    /// </summary>
    private FileInfo keyFileInfo;
    /// <summary>
    /// The pattern "name*.*" also matches the key file itself, so Size and Delete include the IRD
    /// file along with its companions.
    /// </summary>
    private FileInfo[] dependantFileInfos;

    internal IrdFileEntry(string irdFile)
    {
      Init(irdFile);
    }

    private void Init(string irdFile)
    {
      try
      {
        DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(irdFile));
        keyFileInfo = new FileInfo(irdFile);
        // The pattern "name*.*" also matches other key files whose names begin with this name,
        // e.g. "A.IRD" also catches "AB.IRD" and its files; those are left out below.
        string baseName = System.IO.Path.GetFileNameWithoutExtension(irdFile);
        // Example: for A.IRD with AB.IRD in the folder, this yields {"AB"}; the length filter
        // drops "A" itself, so the key file's own name is never excluded.
        string[] otherBaseNames = dirInfo.GetFiles(baseName + "*.IRD")
                                         .Select(k => System.IO.Path.GetFileNameWithoutExtension(k.Name))
                                         .Where(n => n.Length > baseName.Length)
                                         .ToArray();
        // Example: with A.IRD, A.dat, AB.IRD and AB.dat present, the entry for A.IRD keeps A.IRD
        // and A.dat, because both AB files start with "AB" (compared ignoring case).
        dependantFileInfos = dirInfo.GetFiles(baseName + "*.*")
                                    .Where(f => !otherBaseNames.Any(n => f.Name.StartsWith(n, StringComparison.OrdinalIgnoreCase)))
                                    .ToArray();
      }
      catch(Exception ex)
      {
        keyFileInfo = null;
        // An empty array makes Delete a no-op and Size return 0 for a broken entry.
        dependantFileInfos = new FileInfo[0];
        IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "IrdFileEntry.Init(): File:{0} Exception: {1}", irdFile, ex.ToString());
      }
    }

    /// <summary>
    /// Deletes each file captured in Init separately, so one failing file does not stop the others.
    /// Files created later with the same prefix are not touched.
    /// </summary>
    internal void Delete()
    {
      try
      {
        foreach(FileInfo fi in dependantFileInfos)
        {
          try
          {
            fi.Delete();
          }
          catch(Exception ex)
          {
            IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "IrdFileEntry.Delete(): File:{0} Exception: {1}", fi.Name, ex.ToString());
          }
        }
      }
      catch(Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "IrdFileEntry.Delete(): Exception: {0}", ex.ToString());
      }
    }

    internal string KeyFile
    {
      get
      {
        try
        {
          return keyFileInfo.Name;
        }
        catch
        {
          return string.Empty;
        }
      }
    }

    internal DateTime Date
    {
      get
      {
        try
        {
          return keyFileInfo.LastWriteTime;
        }
        catch
        {
          return DateTime.MinValue;
        }
      }
    }

    internal long Size
    {
      get
      {
        try
        {
          // Any exception while summing makes the whole entry count as 0 bytes.
          return dependantFileInfos.Sum(x => x.Length);
        }
        catch
        {
          return 0;
        }
      }
    }
  }

  /// <summary>
  /// All state is static, so there is one controller per process, watching one directory at a time.
  /// </summary>
  public class RawDataBackupDirectoryController
  {

    #region Public members

    public static void Init(string directory)
    {
      // The long literals keep the products from overflowing int: 10L * 1024 * 1024 * 1024 =
      // 10,737,418,240 bytes.
      Init(directory, new Nullable<long>(10L * 1024 * 1024 * 1024),//dir max. 10 GB
                      new Nullable<long>(20L * 1024 * 1024 * 1024),//free min 20 GB
                      new Nullable<TimeSpan>(TimeSpan.FromDays(42)),//max 42 Tage
                      new Nullable<int>(1000),//max 1000 Dateien
                      1,//min 1 Datei
                      TimeSpan.FromMinutes(10)//alle 10 Minuten
                     );
    }

    public static void Init(string directory, Nullable<long> maxDirectorySize, Nullable<long> minFreeDriveSize, Nullable<TimeSpan> maxTimeRange, Nullable<int> maxCount,
                            int minCount, TimeSpan checkTimeInterval)
    {
      // Without an explicit priority, the worker runs at ThreadPriority.Lowest.
      Init(directory, maxDirectorySize, minFreeDriveSize, maxTimeRange, maxCount, minCount, checkTimeInterval, ThreadPriority.Lowest);
    }

    public static void Init(string directory, Nullable<long> maxDirectorySize, Nullable<long> minFreeDriveSize, Nullable<TimeSpan> maxTimeRange, Nullable<int> maxCount,
                            int minCount, TimeSpan checkTimeInterval, ThreadPriority threadPriority)
    {
      lock(syncObject)
      {
        //ggf. Kapazität neu bestimmen
        if((RawDataBackupDirectoryController.directory != directory) && (workingThread != null))
        {
          // When the directory changes, the old worker gets 100 ms to stop before it is aborted.
          // Its queue and entries are dropped, so the new worker rescans the new folder in
          // InitCapacity.
          threadStop.Set();
          if(workingThread.Join(100) == false)
          {
            workingThread.Abort();
          }
          workingThread = null;
          pendingAddedFiles.Clear();
          fileEntries.Clear();
        }
        // Resetting this lets the next worker pass run ControlCapacity at once, ignoring the
        // interval, so new limits apply immediately.
        lastCapacityCheck = DateTime.MinValue;

        //Prüfung der Parameter
        if(string.IsNullOrEmpty(directory))
          return;
        // For an empty or missing directory, the method returns inside the lock. The old
        // parameters stay in place and the worker is not signalled.
        if(System.IO.Directory.Exists(directory) == false)
          return;

        //Parameter übernehmen
        priority = threadPriority;
        // Clamping to at least 1 means the newest entry (the set's Max) is never deleted.
        RawDataBackupDirectoryController.minCount = Math.Max(1, minCount);
        RawDataBackupDirectoryController.directory = directory;
        RawDataBackupDirectoryController.maxDirectorySize = maxDirectorySize;
        RawDataBackupDirectoryController.minFreeDriveSize = minFreeDriveSize;
        RawDataBackupDirectoryController.maxTimeRange = maxTimeRange;
        RawDataBackupDirectoryController.maxCount = maxCount;
        RawDataBackupDirectoryController.checkTimeInterval = checkTimeInterval;

        //ggf. Thread erzeugen
        if(workingThread == null)
        {
          // A background thread does not keep the process alive when the application exits.
          workingThread = new Thread(BackgroundWorkingThread) {Name = "DirectoryController.WorkingThread", IsBackground = true};
          workingThread.Start();
        }
      }

      // Wakes the worker so it re-checks capacity with the new parameters.
      doBackgroundWork.Set();
    }

    #endregion

    #region Private Members

    #region static parameter

    private static string keyFileSearchPattern = "*.IRD";

    #endregion

    #region static var
    /// <summary>
    /// A null limit disables that criterion in ControlCapacity.
    /// </summary>
    private static long? maxDirectorySize = null;
    private static long? minFreeDriveSize = null;
    private static TimeSpan? maxTimeRange = null;
    private static int? maxCount = null;
    private static int minCount = 1;
    private static string directory = null;
    private static TimeSpan checkTimeInterval = TimeSpan.FromMinutes(10);

    private static Thread workingThread = null;
    private static DateTime lastCapacityCheck = DateTime.MinValue;

    private static object syncObject = new object();
    /// <summary>
    /// Ordered oldest first, so Min is the next entry to delete. The comparer treats equal key-file
    /// names as equal, so adding an IRD file that is already known is ignored.
    /// </summary>
    private static SortedSet<IrdFileEntry> fileEntries = new SortedSet<IrdFileEntry>(new FileEntryComparerByTime());
    private static Queue<string> pendingAddedFiles = new Queue<string>();
    private static ThreadPriority priority = ThreadPriority.Lowest;

    /// <summary>
    /// Both events are manual-reset; the worker resets both itself after each wake-up.
    /// </summary>
    private static EventWaitHandle doBackgroundWork = new EventWaitHandle(false, EventResetMode.ManualReset);
    private static EventWaitHandle threadStop = new EventWaitHandle(false, EventResetMode.ManualReset);
    #endregion

    #region static methods
    /// <summary>
    /// Runs once when the worker starts. It only registers the existing IRD files and traces
    /// totals; deleting is left to ControlCapacity.
    /// </summary>
    private static void InitCapacity()
    {
      try
      {
        //Initialisiere Liste der Schlüsseldateien mit den vorhanden IRD-Dateien
        IEnumerable<string> keyFiles = Directory.EnumerateFiles(directory, keyFileSearchPattern);
        foreach(string irdFile in keyFiles)
        {
          try
          {
            fileEntries.Add(new IrdFileEntry(irdFile));
          }
          catch(Exception ex)
          {
            IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.InitCapacity(): File:{0} Exception: {1}", irdFile, ex.ToString());
          }
        }
        long sumFilesSize = fileEntries.Sum(x => x.Size);
        DriveInfo drvInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(directory)));
        long freeSize = drvInfo.TotalFreeSpace;
        IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.InitCapacity(): IrdCount:{0}  DirSize:{1}  FreeSize:{2}", 
                       fileEntries.Count.ToString(), sumFilesSize, freeSize);
      }
      catch(Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.InitCapacity(): Exception: {0}", ex.ToString());
      }
    }

    /// <summary>
    /// Only the file name part is used later; the worker rebuilds the path inside the monitored
    /// directory.
    /// </summary>
    public static void Add(string file)
    {
      try
      {
        lock(syncObject)
        {
          pendingAddedFiles.Enqueue(file);
        }
        doBackgroundWork.Set();
      }
      catch(Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.Add():  Exception: {0}", ex.ToString());
      }
    }

    private static void ControlCapacity()
    {
      try
      {
        // Example: with a 10-minute interval and a last check at 10:00, a wake-up at 10:04 returns
        // here. Queued files are still registered, but pruning waits for the first wake-up after
        // 10:10, since no timer triggers it.
        TimeSpan elapsedTime = DateTime.Now - lastCapacityCheck;
        if(elapsedTime < checkTimeInterval)
        {
          return;
        }
        lastCapacityCheck = DateTime.Now;

        //Bestimmen der zu prüfenden Eigenschaften
        long sumFilesSize = fileEntries.Sum(x => x.Size);
        DriveInfo drvInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(directory)));
        long freeSize = drvInfo.TotalFreeSpace;

        DateTime? timeLimit = null;
        if(maxTimeRange != null)
        {
          // Entries whose key file was last written before this point count as too old.
          timeLimit = (DateTime.Now - maxTimeRange);
        }

        //Dateien löschen
        int deletedFilesCnt = 0;
        // Example: minCount 1, maxCount 1000 and 1003 entries, with the other limits met, deletes
        // the 3 oldest entries. Size and free space are updated from each entry's Size, not
        // re-read from disk.
        while((fileEntries.Count > minCount) && (fileEntries.Count > 0) && ((maxCount != null && fileEntries.Count > maxCount) || 
                                                (maxTimeRange != null && fileEntries.Count > 0 && fileEntries.Min.Date < timeLimit) ||
                                                (minFreeDriveSize != null && freeSize < minFreeDriveSize) ||
                                                (maxDirectorySize != null && sumFilesSize > maxDirectorySize)))
        {
          IrdFileEntry fe = fileEntries.Min;
          try
          {
            fe.Delete();
            sumFilesSize -= fe.Size;
            freeSize += fe.Size;
            ++deletedFilesCnt;
          }
          finally
          {
            // The entry is removed even if deleting fails, so the loop cannot retry the same
            // entry. The exception then ends the pass through the outer catch.
            fileEntries.Remove(fe);
          }
        }

        IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.ControlCapacity(): IrdCount:{0}  DirSize:{1}  FreeSize:{2} DeletedFiles:{3}",
                       fileEntries.Count.ToString(), sumFilesSize, freeSize, deletedFilesCnt);
      }
      catch(Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.ControlCapacity(): Exception: {0}", ex.ToString());
      }
    }

    private static void BackgroundWorkingThread()
    {
      Thread.CurrentThread.Priority = priority;
      WaitHandle[] waitHandles = new WaitHandle[] { doBackgroundWork, threadStop };
      InitCapacity(); //einmalige Initialisierung
      while(true)
      {
        // Index 0 is doBackgroundWork and index 1 is threadStop. When both are set, WaitAny
        // reports the lower index.
        int firedHandle = WaitHandle.WaitAny(waitHandles); //Warten bis doBackgroundWork.Set() oder threadStop.Set()
        try
        {
          doBackgroundWork.Reset();
          threadStop.Reset();
          if(firedHandle == 1) //Abbruch beim threadStop
            break;
          while(pendingAddedFiles.Count > 0)
          {
            string irdFile;
            lock(syncObject)
            {
              irdFile = pendingAddedFiles.Dequeue();
              try
              {
                //Dateiname wird auf das überwachte Verzeichnis bezogen.
                irdFile = Path.GetFileName(irdFile);
                irdFile = directory + Path.DirectorySeparatorChar + irdFile;
                // Names of files that do not exist in the monitored directory are ignored.
                if(File.Exists(irdFile))
                {
                  fileEntries.Add(new IrdFileEntry(irdFile));
                }
              }
              catch(Exception) {}
            }
          }
          ControlCapacity();
        }
        catch(Exception ex)
        {
          IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Base, "IO", "RawDataBackupDirectoryController.BackgroundWorkingThread(): Exception: {0}", ex.ToString());
        }
      }
    }

    #endregion
    #endregion
  }

  #region Private classes
  internal class FileEntryComparerByTime : IComparer<IrdFileEntry>
  {
    System.Collections.CaseInsensitiveComparer caseiComp = new System.Collections.CaseInsensitiveComparer();
    public int Compare(IrdFileEntry x, IrdFileEntry y)
    {
      if(x.KeyFile.Equals(y.KeyFile, StringComparison.InvariantCultureIgnoreCase))
        return 0; //Dateien mit gleichem Namen werden als gleich angesehen, auch wenn sich Zeit oder Größe ändern
      // An older write time sorts first; equal times are ordered by name ignoring case, so
      // distinct files with the same time still both fit in the set.
      if(x.Date < y.Date)
        return -1;
      if(x.Date > y.Date)
        return 1;
      return caseiComp.Compare(x.KeyFile, y.KeyFile);
    }
  }
  #endregion
}
