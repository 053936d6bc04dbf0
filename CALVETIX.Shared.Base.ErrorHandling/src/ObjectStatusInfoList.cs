/*
 * Keeps a list of status entries, with helpers that add, remove and query them by status id,
 * status type or entry class. Entries stay newest-first only if every insert goes through
 * AddStatusMessageByTime. Bulk removals walk backward so the indices still to be visited stay
 * valid.
 */
using System.Collections.Generic;
using System.Linq;

// ReSharper disable CheckNamespace
namespace CALVETIX.Shared.Base.ErrorHandling
// ReSharper restore CheckNamespace
{
   /// <summary>
   /// A specialized list of status information objects.
   /// </summary>
   public class ObjectStatusInfoList : List<ObjectStatusInfo>
   {
      public void AddStatus(ObjectStatusInfo newStatus)
      {
         Add(newStatus);
      }

      /// <summary>
      /// Inserts before the first entry with an older timestamp, so an equal timestamp goes after
      /// existing ones: times [9,5,2] plus 5 gives [9,5,5,2].
      /// </summary>
      public void AddStatusMessageByTime(ObjectStatusInfo newStatus)
      {
         for (int i = 0; i < Count; i++)
         {
            if (this[i].TimeStamp < newStatus.TimeStamp)
            {
               Insert(i, newStatus);
               return;
            }
         }
         Add(newStatus);
      }

      /// <summary>
      /// Removes only the first entry with this id, so any duplicates remain.
      /// </summary>
      public bool RemoveStatus(int statusId)
      {
         for (int i = 0; i < Count; i++)
         {
            if (this[i].StatusId == statusId)
            {
               RemoveAt(i);
               return true;
            }
         }
         return false;
      }

      public bool ContainsStatus(int statusId)
      {
         for (int i = 0; i < Count; i++)
         {
            if (this[i].StatusId == statusId)
            {
               return true;
            }
         }
         return false;
      }

      public bool ContainsInformation()
      {
         return this.Any(status => status.StatusType == CALVETIX.Shared.Types.StatusType.STATUS_INFORMATION);
      }

      public void RemoveInformations()
      {
         for (int i = Count - 1; i >= 0; i--)
         {
            if (this[i].StatusType == CALVETIX.Shared.Types.StatusType.STATUS_INFORMATION)
            {
               RemoveAt(i);
            }
         }
      }

      public bool RemoveConfigurationStatus()
      {
         // The count is saved before removal so the result reports whether anything was removed.
         int tempCount = Count;

         for (int i = tempCount - 1; i >= 0; i--)
         {
            if (this[i] is ConfigurationStatusInfo)
            {
               RemoveAt(i);
            }
         }
         return tempCount != Count;
      }
   }
}
