using System;
using System.Threading;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Synchronizes access to shared resources across processes by a named mutex.</summary>
    public static class SafeAccess
    {
        #region private

        /// <summary>
        /// The name is shared by every process that uses it, which makes the lock work across
        /// processes.
        /// </summary>
        private const string MutexName = "IPEmotion";
        private static Mutex mutex;

        #endregion private

        #region public static methods

        /// <summary>Static ctor.</summary>
        static SafeAccess()
        {
            Init();
        }

        /// <summary>
        /// Creates the named mutex, if it doesn't exist yet.
        /// </summary>
        public static void Init()
        {
            if (mutex != null)
            {
                return;
            }

            // Created unowned; ownership is taken only through Lock.
            mutex = new Mutex(false, MutexName);
        }

        /// <summary>
        /// Waits for the lock.
        /// </summary>
        /// <param name="timeout">The timeout in milliseconds.</param>
        /// <returns>True if the lock was acquired.</returns>
        public static bool Lock(int timeout)
        {
            try
            {
                return mutex.WaitOne(timeout, false);
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, IPEmotionTraceCategory.FileIo, "SafeAccess-Lock: {0}", e.ToString());
                // An abandoned mutex is acquired even though its previous owner ended without
                // releasing it.
                return e is AbandonedMutexException;
            }
        }

        /// <summary>
        /// Releases the lock.
        /// </summary>
        public static void Unlock()
        {
            try
            {
                mutex.ReleaseMutex();
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, IPEmotionTraceCategory.FileIo, "SafeAccess-Unlock: {0}", e.ToString());
            }
        }

        #endregion public static methods
    }
}
