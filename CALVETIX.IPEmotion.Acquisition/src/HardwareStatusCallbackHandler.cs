using System.Runtime.InteropServices;

namespace CALVETIX.IPEmotion.Acquisition
{
	/// <summary>Represents a callback-method for hardware-status events, i.e., error text messages and warnings which occur during execution of the acquisition kernel, e.g., hardware detection, acqusition, ...</summary>
	/// <param name="id">The id of the originating hardware for which the callback was generated, as definined in TProduct of the file DEVICE.INI.
	/// <para>Possible values:
	/// <br /><c>-1</c> : unknown
	/// <br /><c>1001</c> : mappable
	/// <br /><c>1002</c> : mappable BD/DAU/CU/FC8
    /// <br /><c>1003</c> : mappable Remote Monitoring
    /// <br /><c>2001</c> : analog/digital (IPETHSTAACPuls)
    /// <br /><c>2002</c> : analog/digital (IPETHSTDCVio)
    /// <br /><c>2011</c> : analog/digital (IPEBL1830/Beethoven)
	/// <br /><c>2012</c> : analog/digital (IPEBL1831)
	/// <br /><c>2013</c> : analog/digital (IPEBL1832)
	/// <br /><c>2014</c> : analog/digital (IPEBL1833)
	/// <br /><c>2015</c> : analog/digital (IPEBL1834)
	/// <br /><c>2016</c> : analog/digital (IPEBL24xx)
	/// <br /><c>2017</c> : analog/digital (IPEBL1835)
	/// <br /><c>2019</c> : analog/digital (IPEBL1936)
	/// <br /><c>2020</c> : analog/digital (IPEBL53xx)
	/// <br /><c>2021</c> : analog/digital (IPEBL5950/CAMHuginRFC)
	/// <br /><c>2022</c> : analog/digital (IPEBL1860)
	/// <br /><c>2100</c> : remote (IPERT)
	/// <br /><c>3001</c> : video (LAM-U8)
	/// <br /><c>3002</c> : video (DVDU)
    /// <br /><c>3003</c> : video (DVDU4)
    /// <br /><c>3004</c> : video (DXGIDU)
    /// <br /><c>3011</c> : video (XCP02)
	/// <br /><c>4001</c> : CAN (UBI5100N)
	/// <br /><c>4002</c> : CAN (PNADCFD)
	/// <br /><c>4003</c> : CAN (CBUSII)
	/// <br /><c>4100</c> : CAN (vector)
	/// <br /><c>4200</c> : CAN (BBK)
	/// <br /><c>4300</c> : CAN (IPECAN)
    /// <br /><c>4350</c> : CAN (BFP)
    /// <br /><c>4360</c> : CAN (IPECAN-FD)
    /// <br /><c>4370</c> : CAN (UDP-CAN)
    /// <br /><c>4380</c> : CAN (IPCCAN-6)
    /// <br /><c>4390</c> : CAN (IPCCAN-200)
    /// <br /><c>5001</c> : PXI (PXI)
    /// <br /><c>5002</c> : PXIe 8115 (PXIe)
    /// <br /><c>5003</c> : PXIe 8135 (NRX)
    /// <br /><c>5004</c> : PXIe 8136 (KRE)
    /// <br /><c>5005</c> : PXIe 8381 (KWD)
    /// <br /><c>5101</c> : Generic Signal Frontend (GSFUSB)
    /// <br /><c>5102</c> : Generic Signal Frontend (GSFEthernet)
    /// <br /><c>5201</c> : FlexRay (FlexRay)
    /// <br /><c>5301</c> : LIN (LIN-RS232)
    /// <br /><c>5302</c> : LIN (LIN-Enhanced)
    /// <br /><c>5303</c> : LIN (LIN-LinUSB)
    /// <br /><c>5401</c> : Zynq-based Frontend (blZynq)
    /// <br /><c>6001</c> : I2C-Bus Transceiver (BT4X/BT8X)
    /// <br /><c>6002</c> : I2C-Bus Transceiver (BT280)
    /// <br /><c>6000</c> : communication (Sentra)
    /// <br /><c>6100</c> : communication (Universal RS232)
	/// <br /><c>6200</c> : communication (Serial RS232)
	/// <br /><c>7001</c> : digital IO (IO16)
	/// <br /><c>7002</c> : digital IO (IO32)
	/// <br /><c>7003</c> : digital IO (IO HSEA)
	/// <br /><c>7004</c> : digital IO (IO HSDC)
	/// <br /><c>7005</c> : digital IO (IO HSA)
	/// <br /><c>7006</c> : digital IO (IO HSD)
	/// <br /><c>7007</c> : digital IO (TM1636)
	/// <br /><c>7008</c> : digital IO (IO MI9)
	/// <br /><c>7010</c> : digital IO (IC)
	/// <br /><c>7012</c> : digital IO (MVCU FBLite)
	/// <br /><c>7300</c> : analog/digital IO (BCU)
	/// <br /><c>7400</c> : analog/digital IO (ADIO)
	/// </para></param>
	/// <param name="type">The type of the status message.
	/// <para>Possible values:
	/// <br /><c>0</c> : 'hwst_info'
	/// <br /><c>1</c> : 'hwst_infomap'
	/// <br /><c>2</c> : 'hwst_warning'
	/// <br /><c>3</c> : 'hwst_warnmap'
	/// <br /><c>4</c> : 'hwst_error'
	/// <br /><c>5</c> : 'hwst_errormap'
	/// <br /><c>6</c> : 'hwst_fatalerror'
	/// <br /><c>7</c> : 'hwst_status'
	/// </para></param>
	/// <param name="message">A unicode text string with information about the hardware status message.</param>
	/// <param name="source">A unicode text string with information about the hardware initiator e.g. the
	/// serial and type numbers of the hardware.</param>
	public delegate void HardwareStatusCallbackHandler(int id, ushort type, [MarshalAs(UnmanagedType.LPWStr)] string message, [MarshalAs(UnmanagedType.LPWStr)] string source);
}
