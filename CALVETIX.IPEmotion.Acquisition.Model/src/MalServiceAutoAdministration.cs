using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// This class is used when there are MalServices directly related to a MalMessage.
    /// </summary>
    /// <remarks>
    /// A message has a runtime administration, since it is possible to send the message periodically (automatically by IPEmotion)
    /// or to send the message only on demand (programmatically by a sequence generator or by a script.
    /// A service is on demand. Hence administrating the message runtime is not sufficient.
    /// Therefore a service can register itself as MalServiceAutoAdministration.
    /// Probably other MAL Services (except requests) can also be added to this class.
    /// </remarks>
    public class MalServiceAutoAdministration
    {
        List<CALVETIX.IPEmotion.Acquisition.Model.MalService> serviceArray;

        /// <summary>
        /// This constructor starts with an empty list; DoAutoAdministration does nothing until AddService
        /// has run once.
        /// </summary>
        public MalServiceAutoAdministration()
        {
            this.serviceArray = new List<MalService>();
        }

        public MalServiceAutoAdministration(MalService service)
        {
            this.serviceArray = new List<MalService>();
            this.serviceArray.Add(service);
        }

        /// <summary>
        /// Adds the service (if it is not already there).
        /// </summary>
        /// <param name="newService">The new service.</param>
        public void AddService(MalService newService)
        {
            // Duplicates are detected by reference, and a service already in the list is not
            // added again.
            foreach (MalService service in this.serviceArray)
            {
                if (service == newService)
                {
                    return;
                }
            }
            this.serviceArray.Add(newService);
        }

        /// <summary>
        /// This method is called by the MalMessage containing the administration. 
        /// Each service can implement this interface, 
        /// if it wants to cause message adminsitration tasks, when the message is downloaded to the runtime.
        /// </summary>
        public void DoAutoAdministration()
        {
            foreach (MalService service in this.serviceArray)
            {
                service.DoAutoAdministration();
            }
        }
    }
}
