namespace CALVETIX.IPEmotion.Acquisition
{
    using CALVETIX.CanServer;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Wraps one connected logger so that application files can be sent to it by its device index.
    /// </summary>
    public class AppExportSystem : IAppExportSystem
    {
        /// <summary>
        /// Gets or Sets the Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets the Ip-Address
        /// </summary>
        public uint IpAddress { get; set; }
        /// <summary>
        /// Gets or Sets the SerialNumner
        /// </summary>
        public uint SerialNumber { get; set; }
        /// <summary>
        /// Gets or Sets the DeviceIndex
        /// </summary>
        public uint DeviceIndex { get; set; }
        /// <summary>
        /// Exports an *IGM-File to a System
        /// </summary>
        /// <param name="fileName">Path of file to import</param>
        /// <returns>Error-Text or null = no fail</returns>
        public string ExportAppFileToSystem(string fileName)
        {
            try
            {
                CALVETIX.IPEhub2.PlugIn.IPEhub2.ExportAppFileToSystem(DeviceIndex, fileName);
                return null;
            }
            catch (CALVETIX.CanServer.CanServerException cse)
            {
                // Failures are returned as localized text instead of being thrown, and an
                // unreachable device gets its own message.
                if (cse.ErrorCode == canServerError.DEVICE_NOT_REACHABLE)
                {
                    return Properties.Resources.DEVICE_NOT_AVAILABLE;
                }
                else
                {
                    return Properties.Resources.ERROR_EXPORT;
                }
            }
            catch (Exception ex)
            {
                // Unexpected errors are logged and then reported as the generic export error.
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Warning, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "SYSTEM", "BuildAppExportSystemList: {0}", ex.ToString());
                return Properties.Resources.ERROR_EXPORT;
            }
        }
        /// <summary>
        /// Provides the System-Name and Serial-Number as String
        /// </summary>
        /// <returns>String with System-Name and Serial-Number as String</returns>
        public override string ToString()
        {
            return Name + "-" + SerialNumber.ToString();
        }
        /// <summary>
        /// Gets a List with all connected *.IGM-Systems
        /// </summary>
        public static List<IAppExportSystem> AppExportSystemList
        {
            get
            {
                List<IAppExportSystem> appExportSystemList = new List<IAppExportSystem>();
                BuildAppExportSystemList(appExportSystemList);
                return appExportSystemList;
            }
        }

        private static void BuildAppExportSystemList(List<IAppExportSystem> appExportSystemList)
        {
            try
            {
                var ipeHub2List = IPEhub2.PlugIn.IPEhub2.GetIPEhub2List();
                for (int i = 0; i < ipeHub2List.Count; i++)
                {
                    var item = new AppExportSystem();
                    item.Name = ipeHub2List[i].Name;
                    item.SerialNumber = ipeHub2List[i].SerialNumber;
                    item.IpAddress = ipeHub2List[i].IpAddress;
                    item.DeviceIndex = ipeHub2List[i].DeviceIndex;
                    appExportSystemList.Add(item);
                }
            }
            catch (Exception ex)
            {
                // If enumeration fails, the list keeps the entries added so far, which may be
                // none, and no exception reaches the caller.
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Warning, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "SYSTEM", "BuildAppExportSystemList: {0}", ex.ToString());
            }
        }
    }
}
