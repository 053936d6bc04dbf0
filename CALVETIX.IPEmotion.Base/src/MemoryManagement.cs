using System;
using System.Runtime;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Stellt Settings der Garbage-Handling für IPEmotion bereit.
  /// </summary>
  public class MemoryManagement
  {
    /// <summary>
    /// Abschaltung des Garbage-Collector-Handling im IPEmotion.
    /// </summary>
    public static void EnterLowLatencyMode()
    {
      // SustainedLowLatency avoids blocking full collections but lets memory grow; call
      // LeaveLowLatencyMode when the critical phase is over.
      System.Runtime.GCSettings.LatencyMode = GCLatencyMode.SustainedLowLatency;
    }

    /// <summary>
    /// Einschaltung des Garbage-Collector-Handling im IPEmotion.
    /// </summary>
    public static void LeaveLowLatencyMode()
    {
      System.Runtime.GCSettings.LatencyMode = GCLatencyMode.Interactive;
    }

    /// <summary>
    /// Aktiviert die Large-Object-Heap Verdichtung.
    /// </summary>
    public static void DoLargeObjectCleanup()
    {
      // CompactOnce is reset by the runtime after the next full blocking collection, which the
      // forced call below starts at once.
      System.Runtime.GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
      // Blocking forced collection of all generations; it stops the process for its duration.
      GC.Collect( GC.MaxGeneration, GCCollectionMode.Forced, true );
    }
  }
}
