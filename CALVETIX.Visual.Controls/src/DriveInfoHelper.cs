/*
 * Builds the display text for a drive from a DriveInfo. The text is the volume label, the remote
 * path for a labelled network drive, or a localized device-type name, followed by the letter in
 * parentheses. For a CD-ROM drive with no readable label, GetDeviceType opens the volume and asks
 * it for its media types to tell CD from DVD. GetNetDriveName asks for the remote name behind a
 * mapped letter. Each method catches every exception and returns a fallback instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using CALVETIX.Visual.Controls.Properties;
using Microsoft.Win32.SafeHandles;

namespace CALVETIX.Visual.Controls
{
    class DriveInfoHelper
    {
        public static String GetDriveName(DriveInfo driveInfo)
        {
            try
            {
                // Name looks like D:\ and trimming the separator gives D:, the form that both the
                // device path and the network lookup are built from.
                string driveLetter = driveInfo.Name.TrimEnd('\\');
                string deviceName = null;
                // A drive that is not ready, or whose label is empty, falls to the type-based
                // names below, so a ready fixed disk without a label still gets a descriptive
                // name.
                if (driveInfo.IsReady && !string.IsNullOrEmpty(driveInfo.VolumeLabel))
                {
                    if (driveInfo.DriveType == DriveType.Network)
                    {
                        // The label of a network drive is not shown; if the remote lookup fails it
                        // returns empty, and the return statement then falls back to the bare
                        // letter.
                        deviceName = GetNetDriveName(driveLetter);
                    }
                    else
                        deviceName = driveInfo.VolumeLabel;
                }
                else
                {
                    switch (driveInfo.DriveType)
                    {
                        case DriveType.Network:
                            deviceName = Resources.DEVICE_TYPE_NETWORK_VOLUME;
                            break;
                        case DriveType.CDRom:
                            // Unknown, which GetDeviceType returns on any failure, lands in the
                            // default branch and gives the generic CD-or-DVD name.
                            Kernel32.EFileDevice cdOrDvd = GetDeviceType(driveLetter);
                            switch (cdOrDvd)
                            {
                                case Kernel32.EFileDevice.CDRom:
                                case Kernel32.EFileDevice.CDRomFileSytem:
                                    deviceName = Resources.DEVICE_TYPE_CD;
                                    break;
                                case Kernel32.EFileDevice.Dvd:
                                    deviceName = Resources.DEVICE_TYPE_DVD;
                                    break;
                                default:
                                    deviceName = Resources.DEVICE_TYPE_CD_OR_DVD;
                                    break;
                            }
                            break;
                        case DriveType.Fixed:
                            deviceName = Resources.DEVICE_TYPE_LOCAL_DRIVE;
                            break;
                        case DriveType.Ram:
                            deviceName = Resources.DEVICE_TYPE_RAM_DRIVE;
                            break;
                        case DriveType.Removable:
                            deviceName = Resources.DEVICE_TYPE_REMOVABLE_DEVICE;
                            break;
                        default:
                            break;
                    }
                }
                // Example: D:\ with label Data gives Data (D:), while a null or empty name, as
                // left by the default case, gives just D:.
                return String.IsNullOrEmpty(deviceName) ? driveLetter : deviceName + " (" + driveLetter + ")";
            }
            catch
            {
                // Any exception, including one thrown while reading DriveInfo properties, yields
                // an empty string rather than the letter.
                return String.Empty;
            }
        }
        
        static Kernel32.EFileDevice GetDeviceType(string driveLetter)
        {
            try
            {
                // \\.\E: : Win32 device namespace
                string devicePath = @"\\.\" + driveLetter;
                IntPtr templateFile = new IntPtr();
                // Opens the volume itself, for example \\.\D:, for reading with read sharing; an
                // invalid handle makes the method report Unknown.
                SafeFileHandle driveHandle = Kernel32.CreateFile(
                    devicePath,
                    FileAccess.Read, 
                    FileShare.Read,   // IOCTL_STORAGE_CHECK_VERIFY will return false for either FileShare.Write or FileShare.Delete
                    templateFile,
                    FileMode.Open,
                    0,
                    new IntPtr());
                                 
                if (driveHandle.IsInvalid)
                {
                    return Kernel32.EFileDevice.Unknown;
                }

                byte[] buffer = new byte[2048];            
                System.Threading.NativeOverlapped NO = new System.Threading.NativeOverlapped();
                uint BytesReturned = 0;
                bool success = Kernel32.DeviceIoControl(driveHandle, Kernel32.EIOControlCode.StorageGetMediaTypesEx, null, 0, buffer, 2048, ref BytesReturned, ref NO);
                
                if (success == false)
                {
                    return Kernel32.EFileDevice.Unknown;
                }

                // The reply begins with a 32-bit device-type field, read here in native byte order
                // and cast to EFileDevice, so a value of 0x33 becomes Dvd.
                return (Kernel32.EFileDevice)(UInt32)Marshal.ReadInt32(buffer, 0);
            }
            catch
            {
                return Kernel32.EFileDevice.Unknown;
            }
        }

       
        static string GetNetDriveName( string driveLetter)
        {
            try
            {
                // The 260-character capacity is passed by reference; any result other than
                // success, such as a too-small buffer or an unmapped letter, yields an empty
                // string.
                int bufLength = 260;
                driveLetter = driveLetter.TrimEnd('\\');

                StringBuilder lpRemoteName = new StringBuilder(bufLength);
                //InteropServices, provide the function WNetGetConnection
                //with help from Win32 API
                if (MPR.WNetGetConnection(driveLetter, lpRemoteName, ref bufLength) != MPR.NO_ERROR)
                {
                    return String.Empty;
                }
                return lpRemoteName.ToString();
            }
            catch
            {
                return String.Empty;
            }
        }
       
    }
}
