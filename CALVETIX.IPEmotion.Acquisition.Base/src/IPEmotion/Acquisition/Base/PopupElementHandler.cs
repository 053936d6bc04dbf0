namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System.Collections.Generic;
  using System.Threading;

  /// <summary>
  /// Creates and sends popup messages to error handler component.
  /// </summary>
  public class PopupElementHandler
  {
    /// <summary>
    /// The asynchronous message queue
    /// </summary>
    private static readonly Queue<IPopupElement> asyncMessageQueue = new Queue<IPopupElement>();

    /// <summary>
    /// The synchronize object
    /// </summary>
    private static readonly object syncObject = new object();

    /// <summary>
    /// The message thread
    /// </summary>
    private static readonly Thread messageManagementThread;

    /// <summary>
    /// The message queue dirty event
    /// </summary>
    private static readonly EventWaitHandle msgQueueDirty = new EventWaitHandle(false, EventResetMode.ManualReset);

    /// <summary>
    /// The message thread stop event
    /// </summary>
    private static readonly EventWaitHandle msgThreadStop = new EventWaitHandle(false, EventResetMode.ManualReset);

    /// <summary>
    /// The message thread wait event
    /// </summary>
    private static readonly EventWaitHandle msgThreadWait = new EventWaitHandle(false, EventResetMode.ManualReset);

    /// <summary>
    /// Occurs when a new element has arrived.
    /// </summary>
    public static event PopupElementEventHandler PopupElementEventHandler;

    /// <summary>
    /// Initializes static members of the <see cref="PopupElementHandler"/> class.
    /// </summary>
    static PopupElementHandler()
    {
      // The static constructor runs once per type, so the thread is created once and is never
      // started here; Start must be called first.
      if (messageManagementThread == null)
      {
        messageManagementThread = new Thread(MessageManagementThread);
        messageManagementThread.Name = "PopupElementHandler.MessageManagementThread";
        // Background so the process can exit even if Terminate is never called.
        messageManagementThread.IsBackground = true;
      }
      msgQueueDirty.Reset();
    }

    /// <summary>
    /// Starts the management.
    /// </summary>
    public static void Start()
    {
      // A Thread object cannot be restarted once it has run, so after Terminate a second Start
      // throws rather than returning.
      if (messageManagementThread.IsAlive)
      {
        return;
      }

      messageManagementThread.Start();
    }

    /// <summary>
    /// Adds the element to the message queue.
    /// </summary>
    /// <param name="element">An instance of an element to a popup message object.</param>
    public static void AddElement(IPopupElement element)
    {
      lock (syncObject)
      {
        // The enqueue is locked because the management thread dequeues concurrently.
        asyncMessageQueue.Enqueue(element);
      }
      // Signalled outside the lock; the worker drains everything on each wake-up, so a late Set
      // only causes an extra empty pass.
      msgQueueDirty.Set();
    }

    /// <summary>
    /// Terminate this message management thread.
    /// </summary>
    public static void Terminate()
    {
      // The stop event only ends the outer loop after the queue has drained and the current
      // handler has released the wait handle.
      msgThreadStop.Set();

      // Join the thread with a 1 seconds timeout. If the thread did not finished in 1 second then abort it.
      if (!messageManagementThread.Join(1000))
      {
        // Reached when the worker is still blocked, for example waiting on a popup that never
        // releases msgThreadWait.
        messageManagementThread.Abort();
      }
    }

    /// <summary>
    /// Message management thread method.
    /// </summary>
    private static void MessageManagementThread()
    {
      // The lowest priority keeps popup dispatch from competing with acquisition threads.
      Thread.CurrentThread.Priority = ThreadPriority.Lowest;

      var waitArray = new[] { msgQueueDirty, msgThreadStop };
      var waitArrayAfterRelease = new[] { msgThreadWait };
      int result;

      do
      {
        // WaitAny returns the index of the signalled handle, so 1 means msgThreadStop; the queue
        // is still drained once before the loop exits.
        result = WaitHandle.WaitAny(waitArray);

        while (true)
        {
          IPopupElement msg = null;

          lock (syncObject)
          {
            if (asyncMessageQueue.Count > 0)
            {
              // Beyond 2000 pending entries the backlog is cut to the newest 100, dropping the
              // oldest messages.
              if (asyncMessageQueue.Count > 2000)
              {
                // Clean queue
                while (asyncMessageQueue.Count > 100)
                {
                  asyncMessageQueue.Dequeue();
                }

                // This enqueues null, because msg has not been assigned yet at this point.
                asyncMessageQueue.Enqueue(msg);
              }

              // A dequeued null is skipped by the null check below.
              msg = asyncMessageQueue.Dequeue();
            }
            else
            {
              // Reset is done under the lock, so an AddElement that enqueues afterwards sets the
              // event again and is not missed.
              msgQueueDirty.Reset();
              break;
            }
          }

          if (msg != null)
          {
            if (PopupElementEventHandler != null)
            {
              // The receiver must Set this handle when it is done with the element; the worker
              // blocks until then.
              msg.WaitHandle = msgThreadWait;
              // Raised on the worker thread with a null sender; subscribers must marshal to the UI
              // thread themselves.
              PopupElementEventHandler(null, new PopupElementEventArgs(msg));
              // One message at a time: the next one is not dispatched until the current popup
              // releases the handle.
              WaitHandle.WaitAny(waitArrayAfterRelease);
              msgThreadWait.Reset();
            }
          }
        }
      }
      while (result != 1);
    }
  }
}
