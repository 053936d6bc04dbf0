/*
 * Builds trouble-code messages from raw buffers. It returns null for other data types or when
 * fewer than three bytes follow offset. FromDynamicBuffer first cuts the buffer to its declared
 * size, because the message constructor reads records up to the end of the array.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base
{
	public static class UdsDiagnosticTroubleCodeMessageInterpreter
	{
		public static IUdsDiagnosticTroubleCodeMessage FromBuffer(byte[] buffer, int offset, DataType dataType, UdsDiagnosticTroubleCodeToTextDelegate dtcToText)
		{
			if (dataType == DataType.UDSDiagnosticTroubleCode)
				return buffer.Length < offset + 3 ? null : new UdsDiagnosticTroubleCodeMessage(buffer, offset, dtcToText);
			return null;
		}

		public static IUdsDiagnosticTroubleCodeMessage FromDynamicBuffer(byte[] buffer, int offset, int maxDataSize, DataType dataType,  UdsDiagnosticTroubleCodeToTextDelegate dtcToText)
		{
			// The size is a little-endian 32-bit count in bytes 9 to 12, clamped to maxDataSize
			// and to the bytes after offset. The copy keeps the leading offset bytes so that
			// offset stays valid. Example: size 16 at offset 20 gives a 36-byte buffer.
			long declaredSize = buffer[9] + 256L * buffer[10] + 65536L * buffer[11] + 16777216L * buffer[12];
			if (declaredSize > maxDataSize)
				declaredSize = maxDataSize;
			if (declaredSize > buffer.Length - offset)
				declaredSize = buffer.Length - offset;
			if (declaredSize < 0)
				declaredSize = 0;
			var size = (int)declaredSize;
			var fixedBuffer = new byte[offset + size];
			Array.Copy(buffer, 0, fixedBuffer, 0, offset + size);
			return FromBuffer(fixedBuffer, offset, dataType, dtcToText);
		}
	}
}
