/*
 * Declares the Kernel32 calls and numeric enums needed to talk to a storage device directly.
 * DriveInfoHelper.GetDeviceType opens a volume through CreateFile and sends StorageGetMediaTypesEx
 * through DeviceIoControl. It then casts the first 32-bit field of the reply to EFileDevice. Every
 * composed member of EIOControlCode packs four fields into one 32-bit code: device type in bits 16
 * and up, required access in bits 14 to 15, function number in bits 2 to 13, and the EMethod
 * transfer method in bits 0 to 1. STORAGE_MEDIA_TYPE numbers its members by position, starting at
 * 32.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Holds only static extern methods, one constant and nested enums, so it carries no instance
    /// state.
    /// </summary>
    class Kernel32
    {
        /// <summary>
        /// Device-type code for the Fsctl members, equal to EFileDevice.FileSystem. Shifting it
        /// left 16 gives FsctlLockVolume = 0x90000 | (6 &lt;&lt; 2) = 0x90018.
        /// </summary>
        const uint FILE_DEVICE_FILE_SYSTEM = 0x00000009;

        /// <summary>
        /// SetLastError lets a caller read the failure reason with Marshal.GetLastWin32Error right
        /// after the call. Returning SafeFileHandle ties release of the native handle to disposing
        /// or finalizing that object, and a failed open shows as IsInvalid, which GetDeviceType
        /// checks. The three System.IO enum parameters are marshaled as plain 32-bit values, so
        /// their numbers reach the API unchanged. CharSet.Auto selects the wide-character entry
        /// point on NT-based Windows.
        /// </summary>
        [DllImport("Kernel32.dll", 
            CallingConvention = CallingConvention.StdCall, 
            CharSet = CharSet.Auto,
            SetLastError = true)]
        public static extern SafeFileHandle CreateFile(
                                                        string fileName,
                                                        [MarshalAs(UnmanagedType.U4)]FileAccess fileAccess,
                                                        [MarshalAs(UnmanagedType.U4)]FileShare fileShare,
                                                        IntPtr securityAttributes,
                                                        [MarshalAs(UnmanagedType.U4)]FileMode creationDisposition,
                                                        int flags,
                                                        IntPtr template
                                                        );

        /// <summary>
        /// AsAny lets a byte array or null stand for either buffer. The byte counts are passed
        /// separately and must not exceed the arrays' real lengths; GetDeviceType keeps both at
        /// 2048. pBytesReturned receives how many bytes the driver wrote, and a false result means
        /// the request failed. The NativeOverlapped goes by reference, and GetDeviceType supplies a
        /// zeroed one.
        /// </summary>
        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, EIOControlCode IoControlCode, 
            [In,MarshalAs(UnmanagedType.AsAny)] object InBuffer, uint nInBufferSize, 
            [Out, MarshalAs(UnmanagedType.AsAny)] object OutBuffer, 
            uint nOutBufferSize, ref uint pBytesReturned, [In] ref NativeOverlapped Overlapped);


       
        /// <summary>
        /// This gets called with Common device types as below.
        /// </summary>
        public enum EFileDevice : uint
        {
            /// <summary>
            /// Values run from 1 to 0x39 without gaps. With uint as the underlying type, a 32-bit
            /// value read from a device reply casts straight into this enum. A value outside the
            /// list, such as one in the vendor range named by the closing comment, still casts but
            /// matches no named member, so a switch over it reaches default.
            /// </summary>
            Beep = 0x00000001,
            //
            // Summary:
            //     CD storage device.
            CDRom = 0x00000002,
            /// <summary>
            /// GetDriveName treats this value the same as CDRom and names the drive a CD.
            /// </summary>
            CDRomFileSytem = 0x00000003,

            Controller = 0x00000004,
            Datalink = 0x00000005,
            Dfs = 0x00000006,
            /// <summary>
            /// Same number as DiskBase, the device-type field of the Disk control codes.
            /// </summary>
            Disk = 0x00000007,
            DiskFileSystem = 0x00000008,
            /// <summary>
            /// Same number as the FILE_DEVICE_FILE_SYSTEM constant used for the Fsctl codes.
            /// </summary>
            FileSystem = 0x00000009,
            InPortPort = 0x0000000a,
            Keyboard = 0x0000000b,
            Mailslot = 0x0000000c,
            MidiIn = 0x0000000d,
            MidiOut = 0x0000000e,
            Mouse = 0x0000000f,
            MultiUncProvider = 0x00000010,
            NamedPipe = 0x00000011,
            Network = 0x00000012,
            NetworkBrowser = 0x00000013,
            NetworkFileSystem = 0x00000014,
            Null = 0x00000015,
            ParellelPort = 0x00000016,
            PhysicalNetcard = 0x00000017,
            //
            // Summary:
            //     Printer device.
            Printer = 0x00000018,
            Scanner = 0x00000019,
            SerialMousePort = 0x0000001a,
            SerialPort = 0x0000001b,
            Screen = 0x0000001c,
            Sound = 0x0000001d,
            Streams = 0x0000001e,
            //
            // Summary:
            //     Tape storage device.
            Tape = 0x0000001f,
            TapeFileSystem = 0x00000020,
            Transport = 0x00000021,
            /// <summary>
            /// GetDeviceType also returns this on every failure path, so a device that truly
            /// reports 0x22 cannot be told apart from a failed query. GetDriveName sends both to
            /// its CD-or-DVD name.
            /// </summary>
            Unknown = 0x00000022,
            Video = 0x00000023,
            VirtualDisk = 0x00000024,
            WaveIn = 0x00000025,
            WaveOut = 0x00000026,
            Port8042 = 0x00000027,
            NetworkRedirector = 0x00000028,
            Battery = 0x00000029,
            BusExtender = 0x0000002a,
            Modem = 0x0000002b,
            Vdm = 0x0000002c,
            //
            // Summary:
            //     Mass storage device.
            MassStorage = 0x0000002d,
            Smb = 0x0000002e,
            Ks = 0x0000002f,
            /// <summary>
            /// Same number as ChangerBase.
            /// </summary>
            Changer = 0x00000030,
            Smartcard = 0x00000031,
            Acpi = 0x00000032,
            //
            // Summary:
            //     DVD storage device.
            Dvd = 0x00000033,
            FullscreenVideo = 0x00000034,
            DfsFileSystem = 0x00000035,
            DfsVolume = 0x00000036,
            Serenum = 0x00000037,
            Termsrv = 0x00000038,
            Ksec = 0x00000039,

            /////The type codes  32768 - 65535  are reserved for custom vendors.
        }

        /// <summary>
        /// A control code here is (device type &lt;&lt; 16) | (access &lt;&lt; 14) | (function
        /// &lt;&lt; 2) | method. Traced for the request GetDeviceType sends: StorageGetMediaTypesEx
        /// = (0x2d &lt;&lt; 16) | (0x301 &lt;&lt; 2) | 0 | 0 = 0x2D0000 | 0xC04 = 0x2D0C04.
        /// Function numbers must stay below 0x1000 so the shifted value cannot spill into the
        /// access bits, and every one listed does. StorageBase, DiskBase and ChangerBase are
        /// building blocks for the members after them, not requests themselves.
        /// </summary>
        public enum EIOControlCode : uint
        {
            /////C Header: \Include\winioctl.h
            /////C Constant Name: FILE_DEVICE_MASS_STORAGE
            StorageBase = 0x0000002d,
            /// <summary>
            /// Access 1 sets bit 14: (0x2d &lt;&lt; 16) | (0x200 &lt;&lt; 2) | (1 &lt;&lt; 14) =
            /// 0x2D4800. The next member differs only in that field and comes to 0x2D0800, so the
            /// two are distinct codes for the same function.
            /// </summary>
            StorageCheckVerify = ((StorageBase) << 16) | ((0x0200) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageCheckVerify2 = ((StorageBase) << 16) | ((0x0200) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            StorageMediaRemoval = ((StorageBase) << 16) | ((0x0201) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageEjectMedia = ((StorageBase) << 16) | ((0x0202) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            /// <summary>
            /// Same pairing as the check-verify codes: 0x2D480C here, and 0x2D080C for
            /// StorageLoadMedia2.
            /// </summary>
            StorageLoadMedia = ((StorageBase) << 16) | ((0x0203) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageLoadMedia2 = ((StorageBase) << 16) | ((0x0203) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            StorageReserve = ((StorageBase) << 16) | ((0x0204) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageRelease = ((StorageBase) << 16) | ((0x0205) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageFindNewDevices = ((StorageBase) << 16) | ((0x0206) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageEjectionControl = ((StorageBase) << 16) | ((0x0250) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            StorageMcnControl = ((StorageBase) << 16) | ((0x0251) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// Function 0x300 gives 0x2D0C00; the Ex form on the next line, 0x2D0C04, is the one
            /// whose reply GetDeviceType parses.
            /// </summary>
            StorageGetMediaTypes = ((StorageBase) << 16) | ((0x0300) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            StorageGetMediaTypesEx = ((StorageBase) << 16) | ((0x0301) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            StorageResetBus = ((StorageBase) << 16) | ((0x0400) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            StorageResetDevice = ((StorageBase) << 16) | ((0x0401) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            /// <summary>
            /// (0x420 &lt;&lt; 2) = 0x1080, so the code is 0x2D1080.
            /// </summary>
            StorageGetDeviceNumber = ((StorageBase) << 16) | ((0x0420) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// 0x440 is the largest storage function number here, and shifted it is 0x1100, still
            /// clear of the access bits; the code is 0x2D1100.
            /// </summary>
            StoragePredictFailure = ((StorageBase) << 16) | ((0x0440) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),

            /// <summary>
            /// Reuses the function number of StorageResetBus but puts access 3 in bits 14 to 15.
            /// That gives 0x2D0000 | 0x1000 | 0xC000 = 0x2DD000, against 0x2D5000 for
            /// StorageResetBus, so the two values differ.
            /// </summary>
            StorageObsoleteResetBus = ((StorageBase) << 16) | ((0x0400) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            StorageObsoleteResetDevice = ((StorageBase) << 16) | ((0x0401) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),

            /////C Header: \Include\winioctl.h
            /////C Constant Name: FILE_DEVICE_DISK
            /////C Value: 0x00000007
            DiskBase = 0x00000007,
            /// <summary>
            /// Function, method and access are all 0, leaving only the device type: 7 &lt;&lt; 16 =
            /// 0x70000.
            /// </summary>
            DiskGetDriveGeometry = ((DiskBase) << 16) | ((0x0000) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskGetPartitionInfo = ((DiskBase) << 16) | ((0x0001) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            /// <summary>
            /// Access 3 fills both access bits: 0x70000 | 0xC000 | (2 &lt;&lt; 2) = 0x7C008.
            /// </summary>
            DiskSetPartitionInfo = ((DiskBase) << 16) | ((0x0002) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskGetDriveLayout = ((DiskBase) << 16) | ((0x0003) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskSetDriveLayout = ((DiskBase) << 16) | ((0x0004) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskVerify = ((DiskBase) << 16) | ((0x0005) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskFormatTracks = ((DiskBase) << 16) | ((0x0006) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskReassignBlocks = ((DiskBase) << 16) | ((0x0007) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskPerformance = ((DiskBase) << 16) | ((0x0008) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskIsWritable = ((DiskBase) << 16) | ((0x0009) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskLogging = ((DiskBase) << 16) | ((0x000a) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskFormatTracksEx = ((DiskBase) << 16) | ((0x000b) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskHistogramStructure = ((DiskBase) << 16) | ((0x000c) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskHistogramData = ((DiskBase) << 16) | ((0x000d) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskHistogramReset = ((DiskBase) << 16) | ((0x000e) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskRequestStructure = ((DiskBase) << 16) | ((0x000f) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskRequestData = ((DiskBase) << 16) | ((0x0010) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            DiskControllerNumber = ((DiskBase) << 16) | ((0x0011) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// (0x20 &lt;&lt; 2) = 0x80, and with access 1 the code is 0x74080.
            /// </summary>
            DiskSmartGetVersion = ((DiskBase) << 16) | ((0x0020) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskSmartSendDriveCommand = ((DiskBase) << 16) | ((0x0021) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskSmartRcvDriveData = ((DiskBase) << 16) | ((0x0022) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskUpdateDriveSize = ((DiskBase) << 16) | ((0x0032) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskGrowPartition = ((DiskBase) << 16) | ((0x0034) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskGetCacheInformation = ((DiskBase) << 16) | ((0x0035) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskSetCacheInformation = ((DiskBase) << 16) | ((0x0036) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskDeleteDriveLayout = ((DiskBase) << 16) | ((0x0040) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            /// <summary>
            /// With a larger function number: 0xf3 &lt;&lt; 2 = 0x3CC, so the code is 0x70000 |
            /// 0xC000 | 0x3CC = 0x7C3CC.
            /// </summary>
            DiskFormatDrive = ((DiskBase) << 16) | ((0x00f3) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            DiskSenseDevice = ((DiskBase) << 16) | ((0x00f8) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// Shares function 0x200 and access 1 with StorageCheckVerify, and only the device type
            /// differs, giving 0x74800 against 0x2D4800.
            /// </summary>
            DiskCheckVerify = ((DiskBase) << 16) | ((0x0200) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskMediaRemoval = ((DiskBase) << 16) | ((0x0201) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskEjectMedia = ((DiskBase) << 16) | ((0x0202) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskLoadMedia = ((DiskBase) << 16) | ((0x0203) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskReserve = ((DiskBase) << 16) | ((0x0204) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskRelease = ((DiskBase) << 16) | ((0x0205) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskFindNewDevices = ((DiskBase) << 16) | ((0x0206) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            DiskGetMediaTypes = ((DiskBase) << 16) | ((0x0300) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),

            /////C Header: \Include\winioctl.h
            /////C Constant Name: FILE_DEVICE_CHANGER
            /////C Value: 0x00000030 
            ChangerBase = 0x00000030,
            /// <summary>
            /// ChangerBase 0x30 shifted gives 0x300000, and with access 1 this code is 0x304000.
            /// </summary>
            ChangerGetParameters = ((ChangerBase) << 16) | ((0x0000) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerGetStatus = ((ChangerBase) << 16) | ((0x0001) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerGetProductData = ((ChangerBase) << 16) | ((0x0002) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerSetAccess = ((ChangerBase) << 16) | ((0x0004) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            ChangerGetElementStatus = ((ChangerBase) << 16) | ((0x0005) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            ChangerInitializeElementStatus = ((ChangerBase) << 16) | ((0x0006) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerSetPosition = ((ChangerBase) << 16) | ((0x0007) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerExchangeMedium = ((ChangerBase) << 16) | ((0x0008) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerMoveMedium = ((ChangerBase) << 16) | ((0x0009) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            ChangerReinitializeTarget = ((ChangerBase) << 16) | ((0x000a) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),
            /// <summary>
            /// (0xb &lt;&lt; 2) = 0x2C, and with access 3 the code is 0x30C02C.
            /// </summary>
            ChangerQueryVolumeTags = ((ChangerBase) << 16) | ((0x000b) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),

            /////C Header: \Include\winioctl.h
            /////C Constant Name: FILE_DEVICE_FILE_SYSTEM
            /////C Value: 0x00000009 
            FsctlRequestOplockLevel1 = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0000) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// The Fsctl codes take the class constant, not an enum member, as their device type:
            /// here 0x90000 | (1 &lt;&lt; 2) = 0x90004.
            /// </summary>
            FsctlRequestOplockLevel2 = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0001) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlRequestBatchOplock = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0002) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlOplockBreakAcknowledge = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0003) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlOpBatchAckClosePending = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0004) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlOplockBreakNotify = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0005) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlLockVolume = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0006) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlUnlockVolume = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0007) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlDismountVolume = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0008) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlIsVolumeMounted = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x000a) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlIsPathnameValid = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x000b) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlMarkVolumeDirty = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x000c) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// Uses the Neither method, which sets both low bits: 0x90000 | (0xe &lt;&lt; 2) | 3 =
            /// 0x9003B.
            /// </summary>
            FsctlQueryRetrievalPointers = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x000e) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlGetCompression = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x000f) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlSetCompression = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0010) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            FsctlMarkAsSystemHive = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0013) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlOplockBreakAckNo2 = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0014) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlInvalidateVolumes = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0015) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlQueryFatBpb = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0016) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlRequestFilterOplock = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0017) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlFileSystemGetStatistics = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0018) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetNtfsVolumeData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0019) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetNtfsFileRecord = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001a) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetVolumeBitmap = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001b) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlGetRetrievalPointers = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001c) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlMoveFile = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001d) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlIsVolumeDirty = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001e) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetHfsInformation = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x001f) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlAllowExtendedDasdIo = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0020) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlReadPropertyData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0021) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlWritePropertyData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0022) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlFindFilesBySid = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0023) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlDumpPropertyData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0025) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlSetObjectId = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0026) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetObjectId = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0027) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlDeleteObjectId = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0028) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlSetReparsePoint = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0029) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlGetReparsePoint = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002a) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlDeleteReparsePoint = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002b) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlEnumUsnData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002c) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            /// <summary>
            /// Combines method Neither with access 1: 0x90000 | 0x4000 | 0xB4 | 3 = 0x940B7.
            /// </summary>
            FsctlSecurityIdCheck = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002d) << 2) | ((int)EMethod.Neither) | ((0x0001) << 14),
            FsctlReadUsnJournal = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002e) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlSetObjectIdExtended = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x002f) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlCreateOrGetObjectId = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0030) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlSetSparse = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0031) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            /// <summary>
            /// Access 2 sets only bit 15: 0x90000 | 0x8000 | (0x32 &lt;&lt; 2) = 0x980C8.
            /// </summary>
            FsctlSetZeroData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0032) << 2) | ((int)EMethod.Buffered) | ((0x0002) << 14),
            FsctlQueryAllocatedRanges = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0033) << 2) | ((int)EMethod.Neither) | ((0x0001) << 14),
            FsctlEnableUpgrade = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0034) << 2) | ((int)EMethod.Buffered) | ((0x0002) << 14),
            FsctlSetEncryption = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0035) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlEncryptionFsctlIo = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0036) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlWriteRawEncrypted = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0037) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlReadRawEncrypted = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0038) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlCreateUsnJournal = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0039) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlReadFileUsnData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003a) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlWriteUsnCloseRecord = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003b) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            FsctlExtendVolume = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003c) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlQueryUsnJournal = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003d) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlDeleteUsnJournal = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003e) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlMarkHandle = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x003f) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlSisCopyFile = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0040) << 2) | ((int)EMethod.Buffered) | ((0x0000) << 14),
            FsctlSisLinkFiles = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0041) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            FsctlHsmMsg = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0042) << 2) | ((int)EMethod.Buffered) | ((0x0003) << 14),
            FsctlNssControl = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0043) << 2) | ((int)EMethod.Buffered) | ((0x0002) << 14),
            FsctlHsmData = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0044) << 2) | ((int)EMethod.Neither) | ((0x0003) << 14),
            FsctlRecallFile = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0045) << 2) | ((int)EMethod.Neither) | ((0x0000) << 14),
            /// <summary>
            /// Last composed member: (0x46 &lt;&lt; 2) = 0x118, and with access 1 the code is
            /// 0x94118.
            /// </summary>
            FsctlNssRcontrol = ((FILE_DEVICE_FILE_SYSTEM) << 16) | ((0x0046) << 2) | ((int)EMethod.Buffered) | ((0x0001) << 14),

            /// <summary>
            /// These three are given as ready values rather than composed from a base, so editing
            /// the shift expressions above leaves them untouched.
            /// </summary>
            VideoQuerySupportedBrightness = 0x230494,
            VideoQueryDisplayBrightness = 0x230498,
            VideoSetDisplayBrightness = 0x23049c,
        }

        /////C Constant Name: METHOD_BUFFERED
        /////C Value: 0
        public enum EMethod : uint
        {
            /// <summary>
            /// Fills the two lowest bits of a control code, which hold exactly the values 0 to 3.
            /// Each composed code casts the member to int before OR-ing it in.
            /// </summary>
            Buffered = 0,
            InDirect = 1,
            OutDirect = 2,
            /// <summary>
            /// Value 3 sets both low bits, as in FsctlQueryRetrievalPointers at 0x9003B.
            /// </summary>
            Neither = 3,
        }

        /// <summary>
        /// return values or IOS_StorageGetMediaTypesex
        /// </summary>
        public enum STORAGE_MEDIA_TYPE : uint
        {
            /// <summary>
            /// Only this member has an explicit value. Every later member is one more than the one
            /// before, and the blank lines do not restart the count, so inserting or removing a
            /// member shifts every value after it. MiniQic is 33 and CLEANER_CARTRIDGE is 50.
            /// GetDeviceType reads only the device-type field of its reply, not a value from this
            /// list.
            /// </summary>
            DDS_4mm = 32,
            MiniQic,
            Travan,
            QIC,
            MP_8mm,
            AME_8mm,
            AIT1_8mm,
            DLT,
            NCTP,
            IBM_3480,
            IBM_3490E,
            IBM_Magstar_3590,
            IBM_Magstar_MP,
            STK_DATA_D3,
            SONY_DTF,
            DV_6mm,
            DMI,
            SONY_D2,
            CLEANER_CARTRIDGE,

            /// <summary>
            /// Counting on from 50 gives CD_ROM 51, CD_R 52 and CD_RW 53.
            /// </summary>
            CD_ROM,
            CD_R,
            CD_RW,
            /// <summary>
            /// DVD_ROM is 54, DVD_R 55 and DVD_RW 56.
            /// </summary>
            DVD_ROM,
            DVD_R,
            DVD_RW,

            /// <summary>
            /// The count continues here at 57.
            /// </summary>
            MO_3_RW,
            MO_5_WO,
            MO_5_RW,
            MO_5_LIMDOW,
            PC_5_WO,
            PC_5_RW,
            PD_5_RW,
            ABL_5_WO,
            PINNACLE_APEX_5_RW,
            SONY_12_WO,
            PHILIPS_12_WO,
            HITACHI_12_WO,
            CYGNET_12_WO,
            KODAK_14_WO,
            MO_NFR_525,
            NIKON_12_RW,
            IOMEGA_ZIP,
            IOMEGA_JAZ,
            SYQUEST_EZ135,
            SYQUEST_EZFLYER,
            SYQUEST_SYJET,
            AVATAR_F2,
            MP2_8mm,
            DST_S,
            DST_M,
            DST_L,
            VXATape_1,
            VXATape_2,
            STK_9840,
            LTO_Ultrium,
            LTO_Accelis,
            /// <summary>
            /// Counting each member on from 57 puts DVD_RAM at 88 and the final member at 94.
            /// </summary>
            DVD_RAM,
            AIT_8mm,
            ADR_1,
            ADR_2,
            STK_9940,
            SAIT,
            VXATape,
        }
    }
}
