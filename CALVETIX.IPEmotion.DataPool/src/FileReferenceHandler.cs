/*
 * Shares one memory-mapped stream per file name among callers in the process and sizes each
 * stream's mapped view window so that the windows together stay near one overall budget.
 * CreateFileMapping either hands out the stream already held for that name and counts one more
 * reference, or opens a new one for an existing non-empty file and then rebalances every window.
 * CloseFileMapping drops a reference, and RemoveUnused purges entries whose count reached zero or
 * whose stream was collected. A purged StreamInfo closes its stream and deletes its file if the
 * file was marked temporary. The handler's methods that touch the map take one static lock, and
 * the private helpers run under it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using CALVETIX.Shared.Base.IO;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.DataPool
{
    public class FileReferenceHandler : IDisposable
    {
        /// <summary>
        /// Volatile so that the unlocked first check in Instance cannot see a reference to an
        /// object whose construction is not yet visible.
        /// </summary>
        private static volatile FileReferenceHandler instance = null;
        /// <summary>
        /// One lock guards both creation of the singleton and every read and write of streamMap, so
        /// map operations from different threads never interleave.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Keyed by the file name exactly as passed. The default comparer makes lookups in
        /// CreateFileMapping case-sensitive, while MarkFileAsTemporary matches names ignoring case.
        /// </summary>
        private Dictionary<string, StreamInfo> streamMap = new Dictionary<string, StreamInfo>();

        /// <summary>
        /// Budget for the sum of all view windows: 536870912 bytes, which is 512 MiB.
        /// </summary>
        private static uint maxOverallMmfViewSize = 536870912; // 2^29 
        /// <summary>
        /// Floor for any single window, 10240 bytes. Each new stream is opened with this size
        /// before the rebalance.
        /// </summary>
        private static uint minMmfViewSizePerFile = 10240;
        /// <summary>
        /// A single file may use the whole budget on its own.
        /// </summary>
        private static uint maxMmfViewSizePerFile = maxOverallMmfViewSize; // 2^29 

        private FileReferenceHandler()
        {
        }

        /// <summary>
        /// Double-checked locking: the lock is paid only while instance is still null, and the
        /// second check stops two racing threads from each creating an instance.
        /// </summary>
        public static FileReferenceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        if (instance == null)
                        {
                            instance = new FileReferenceHandler();
                        }
                    }
                }

                return instance;
            }
        }

        public MemoryMappedFileStream CreateFileMapping(string fileName)
        {
            return CreateFileMapping(fileName, false);
        }

        /// <summary>
        /// Returns null when the file does not exist or has length 0. RemoveUnused runs first so
        /// that a dead entry under the same key is removed before the lookup. Otherwise the Stream
        /// getter would yield null for it, and streamMap.Add below would then fail with a duplicate
        /// key.
        /// </summary>
        public MemoryMappedFileStream CreateFileMapping(string fileName, bool isTemporary)
        {
            lock (lockObject)
            {
                MemoryMappedFileStream stream = null;
                RemoveUnused();

                // A live entry is reused: every caller for one name gets the same stream object,
                // and the count grows by one per call.
                if (streamMap.ContainsKey(fileName))
                {
                    stream = streamMap[fileName].Stream;
                    streamMap[fileName].AddReference();
                }

                // The length check keeps empty files out, so a file of 0 bytes gets no mapping and
                // no map entry.
                if ((stream == null) && File.Exists(fileName) && ((new FileInfo(fileName)).Length > 0))
                {
                    // Opened with the minimal window. SetOptimalMmfViewSize then resizes this
                    // window and all the others now that one more file shares the budget.
                    stream = new MemoryMappedFileStream(fileName, minMmfViewSizePerFile);
                    StreamInfo streamInfo = new StreamInfo(stream, isTemporary, fileName);
                    streamMap.Add(fileName, streamInfo);

                    // Optimalen MMF-View renegotiien
                    SetOptimalMmfViewSize();
                }

                return stream;
            }
        }

        /// <summary>
        /// Matches entries by object identity, not by file name, and drops one reference from each
        /// entry holding this stream. At zero the entry disposes itself inside CloseReference, and
        /// RemoveUnused then takes it out of the map and rebalances the remaining windows.
        /// </summary>
        public void CloseFileMapping(MemoryMappedFileStream stream)
        {
            lock (lockObject)
            {
                foreach (StreamInfo streamInfo in streamMap.Values)
                {
                    MemoryMappedFileStream refStream = streamInfo.Stream;

                    if (refStream != null)
                    {
                        if (stream == refStream)
                        {
                            streamInfo.CloseReference();
                        }
                    }
                }

                RemoveUnused();
            }
        }

        /// <summary>
        /// A mapped file (name matched ignoring case) is only flagged, so that its file is deleted
        /// when its StreamInfo is disposed. An unmapped file is deleted at once, but only if it can
        /// be opened exclusively.
        /// </summary>
        public void MarkFileAsTemporary(string filename)
        {
            // Wenn der Filereference nicht gefunden wird, wird versucht diese zu schliessen
            lock (lockObject)
            {
                bool fileReferenceFound = false;

                foreach (KeyValuePair<string, StreamInfo> pair in streamMap)
                {
                    string referenceName = pair.Key;
                    if (referenceName.Equals(filename, StringComparison.InvariantCultureIgnoreCase))
                    {
                        pair.Value.IsTemporaryFile = true;
                        fileReferenceFound = true;
                        break;
                    }
                }

                if (!fileReferenceFound)
                {
                    Stream stream = null;
                    try
                    {
                        // FileShare.None makes the open fail while any other handle to the file is
                        // open. The delete is tried only after a successful open, and a failed
                        // open leaves the file in place with only an error trace.
                        stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None);
                    }
                    catch (Exception e)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "IO", "StreamInfo::Dispose(): {0}: Die Datei {1} wird noch verwendet", e.ToString(), filename);
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            stream.Close();
                            if (File.Exists(filename))
                            {
                                File.Delete(filename);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Windows are set in proportion to file length. Each length is capped at
        /// maxMmfViewSizePerFile and summed. If the sum exceeds the budget, every capped length is
        /// scaled by budget/sum, rounded and clamped to [10240, 2^29]. Example: files of 400 MiB,
        /// 200 MiB and 1 MiB sum to 601 MiB, giving a factor of 512/601 ≈ 0.852 and windows of
        /// about 340.8 MiB, 170.4 MiB and 0.85 MiB. The 10240-byte floor can push the total
        /// slightly over the budget.
        /// </summary>
        private void SetOptimalMmfViewSize()
        {
            long maxOverallViewSize = 0;
            long overallViewSize = 0;
            int countOfReferences = 0;

            double sizeFactor = 1.0;

            // This and RemoveUnused call each other. The recursion ends because a RemoveUnused
            // pass that finds nothing dead does not call back.
            RemoveUnused();

            // Calculate stream references
            foreach (StreamInfo streamInfo in streamMap.Values)
            {
                MemoryMappedFileStream refStream = streamInfo.Stream;
                if (refStream != null)
                {
                    long sizeForOnePmfView = refStream.Length;

                    // Maximale View-Grösse
                    maxOverallViewSize += sizeForOnePmfView;

                    // MMF-View-Grösse bei Bedarf herunterrechnen
                    if (sizeForOnePmfView > maxMmfViewSizePerFile)
                    {
                        // Only the capped size counts toward the budget, so one huge file is
                        // weighed as at most 2^29 bytes.
                        overallViewSize += maxMmfViewSizePerFile;
                    }
                    else
                    {
                        overallViewSize += sizeForOnePmfView;
                    }

                    countOfReferences++;
                }
            }

            // SizeFactor falls Defaultgrösse überschritten
            if (overallViewSize > maxOverallMmfViewSize)
            {
                // Reached only when the sum exceeds the budget, so the factor lies between 0 and 1
                // and every window shrinks by the same proportion.
                sizeFactor = maxOverallMmfViewSize / (double)overallViewSize;

                if (sizeFactor > 1)
                {
                    sizeFactor = 1.0;
                }
            }

            IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Error, "IO", "FileReferenceHandler.SetOptimalMmfViewSize(): Count of references: {0}", countOfReferences);

            if (countOfReferences > 0)
            {
                // Je nach Anzahl die diversen Dumps häufig bzw. imer ausgeben.
                IpeTrace.Filter severity = IpeTrace.Filter.Error;
                if (countOfReferences > 10)
                {
                    severity = IpeTrace.Filter.DEBUG;
                }

                // Optimale MMF-View-Grösse setzen
                foreach (StreamInfo streamInfo in streamMap.Values)
                {
                    MemoryMappedFileStream refStream = streamInfo.Stream;
                    if (refStream != null)
                    {
                        long sizeForOnePmfView = refStream.Length;
                        if (sizeForOnePmfView > maxMmfViewSizePerFile)
                        {
                            sizeForOnePmfView = maxMmfViewSizePerFile;
                        }

                        // Adding .5 before truncating rounds half up for these non-negative sizes.
                        // The value is at most 2^29 before clamping, so the int cast cannot
                        // overflow.
                        int mapSize = (int)((double)sizeForOnePmfView * sizeFactor + .5);

                        if (mapSize < minMmfViewSizePerFile)
                        {
                            mapSize = (int) minMmfViewSizePerFile;
                        }
                        else if (mapSize > maxMmfViewSizePerFile)
                        {
                            mapSize = (int) maxMmfViewSizePerFile;
                        }

                        // The trace below reads the property back, so it logs both the requested
                        // size and the size the stream actually kept.
                        refStream.MappedViewWindowSize = mapSize;

                        IpeTrace.Trace(IpeTrace.Severity.Debug, severity, "IO", "FileReferenceHandler.SetOptimalMmfViewSize(): File: {0} MapSet: {1}  MapReal: {2}  Size: {3}",
                                       refStream.FileName, mapSize, refStream.MappedViewWindowSize, refStream.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Dead keys are collected first and removed afterwards because a Dictionary cannot be
        /// changed while its keys are enumerated. CheckAlive disposes each dead StreamInfo as a
        /// side effect, closing its stream and deleting a temporary file, before the entry leaves
        /// the map.
        /// </summary>
        private void RemoveUnused()
        {
            List<string> toRemove = new List<string>();

            foreach (string filename in streamMap.Keys)
            {
                StreamInfo streamInfo = streamMap[filename];
                if (streamInfo == null)
                {
                    toRemove.Add(filename);
                }
                else if (!streamInfo.CheckAlive())
                {
                    toRemove.Add(filename);
                }
            }

            foreach (string toRemoveFilename in toRemove)
            {
                streamMap.Remove(toRemoveFilename);
            }

            // Windows are rebalanced only when something was removed, which is also what stops the
            // mutual recursion with SetOptimalMmfViewSize.
            if (toRemove.Count > 0)
            {
                SetOptimalMmfViewSize();
            }
        }

        #region Destruktoren

        private bool disposed = false;

        /// <summary>
        /// Disposes every StreamInfo, which closes its stream and deletes its file if it is
        /// temporary, then empties the map. The disposed flag only prevents a second run. The
        /// singleton is not reset, so Instance keeps returning this same object afterwards.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    foreach (StreamInfo streamInfo in streamMap.Values)
                    {
                        if (streamInfo != null)
                        {
                            streamInfo.Dispose();
                        }
                    }

                    streamMap.Clear();
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Takes the shared lock so that disposal cannot run while another thread is creating or
        /// closing a mapping.
        /// </summary>
        public void Dispose()
        {
            lock (lockObject)
            {
                Dispose(true);

                GC.SuppressFinalize(this);
            }
        }
        #endregion
    }

    /// <summary>
    /// Bookkeeping for one mapped file: a weak handle to its stream, a count of outstanding
    /// CreateFileMapping references, the file name and whether the file should be deleted on
    /// disposal.
    /// </summary>
    class StreamInfo : IDisposable
    {
        private bool disposed;
        /// <summary>
        /// Weak, so the map alone does not keep a stream alive. If every caller drops the stream
        /// without closing it, the garbage collector may reclaim it, and CheckAlive then treats the
        /// entry as dead.
        /// </summary>
        private readonly WeakReference streamReference;
        /// <summary>
        /// Starts at 1 for the caller that created the entry. AddReference and CloseReference move
        /// it by one each.
        /// </summary>
        private int referenceCount;

        // Wir brauchen diese Info, damit wir das TempFile evtl. Löschen können wenn der Manager gerade nicht existiert
        private string fileName = string.Empty;

        public StreamInfo(MemoryMappedFileStream stream, bool isTemporaryFile, string fileName)
        {
            // trackResurrection true keeps the target reachable through this reference even after
            // the stream's finalizer has run, until the object is actually collected.
            streamReference = new WeakReference(stream, true);
            IsTemporaryFile = isTemporaryFile;

            referenceCount = 1;

            this.fileName = fileName;  // Brauchen wir um das TempFile zu löschen, falls der Manager nicht existiert. Ansonsten liesst man es beim dispose aus dem Manager aus.
        }

        /// <summary>
        /// The finalizer path passes false, so it only sets disposed. It neither closes the stream
        /// nor deletes a temporary file.
        /// </summary>
        ~StreamInfo()
        {
            Dispose(false);
        }

        public int AddReference()
        {
            referenceCount++;
            return referenceCount;
        }

        /// <summary>
        /// Decrements first, so a count that reaches 0 makes CheckAlive dispose the entry within
        /// this same call.
        /// </summary>
        public int CloseReference()
        {
            referenceCount--;
            CheckAlive();
            return referenceCount;
        }

        /// <summary>
        /// If the weak target has been collected and the given stream belongs to the same file
        /// name, the stream is reattached before the liveness check. The non-short-circuit &amp;
        /// evaluates stream.FileName in every case, so the argument must not be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int CloseReference(MemoryMappedFileStream stream)
        {
            referenceCount--;

            MemoryMappedFileStream target = streamReference.Target as MemoryMappedFileStream;
            if ((target == null) & (stream.FileName == FileName))
            {
                streamReference.Target = stream;
            }

            CheckAlive();

            return referenceCount;
        }

        /// <summary>
        /// An entry is alive only while its stream is still reachable and at least one reference is
        /// open. Any other state disposes the entry, and repeated calls are harmless because
        /// Dispose(bool) runs its body only once.
        /// </summary>
        public bool CheckAlive()
        {
            bool isAlive = false;
            MemoryMappedFileStream stream = streamReference.Target as MemoryMappedFileStream;

            if ((stream != null) && (referenceCount > 0))
            {
                isAlive = true;
            }
            else
            {
                Dispose();
            }

            return isAlive;
        }

        #region Eigenschaften

        /// <summary>
        /// CheckAlive runs first, so an entry whose count reached 0 is disposed here and its target
        /// cleared. The getter then returns null, and callers treat that as "no stream".
        /// </summary>
        public MemoryMappedFileStream Stream
        {
            get
            {
                MemoryMappedFileStream result = null;
                CheckAlive();

                result = streamReference.Target as MemoryMappedFileStream;

                return result;
            }
        }

        public bool IsTemporaryFile { get; set; }
        
        public string FileName
        {
            get { return fileName; }
        }
        #endregion

        #region Destruktoren

        /// <summary>
        /// The stream is closed before the temporary file is deleted so that the mapping no longer
        /// holds the file open. Clearing fileName and the temporary flag after a successful delete
        /// keeps a later call from trying again. A failed delete is only traced.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // dispose managed resources
                if (disposing)
                {
                    MemoryMappedFileStream memStream = streamReference.Target as MemoryMappedFileStream;
                    if (memStream != null)
                    {
                        memStream.Close();
                        memStream.Dispose();

                        streamReference.Target = null;
                        referenceCount = 0;
                    }

                    if (IsTemporaryFile)
                    {
                        if (File.Exists(FileName))
                        {
                            try
                            {
                                File.Delete(FileName);

                                fileName = string.Empty;
                                IsTemporaryFile = false;
                            }
                            catch (Exception e)
                            {
                                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "IO", "StreamInfo::Dispose(): {0}: Die Datei {1} konnte nicht gelöscht werden", e.ToString(), FileName);
                            }
                        }
                    }
                }
            }

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
