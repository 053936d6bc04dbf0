/*
 * Reads and writes calibration values and axis points held in raw byte buffers, and converts sets
 * of them to and from PAR text. A reader or writer first works out a byte offset from the record
 * layout: the Position of the function values and of the X and Y axis points sets their order, and
 * GetAlignedAddress adds padding. It then copies one element, reverses its bytes for Motorola byte
 * order, converts it through RawBytesToDouble or DoubleToRawBytes, and applies any linear
 * factor/offset scaling. The size helpers feed the offset helpers, which feed every getter and
 * setter. The PAR reader consumes one shared line list in a fixed order: header, characteristic
 * header, values, then axis lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Extension methods for calibration data.
	/// </summary>
	public static class CharacteristicExtension
	{
		#region X-Axis point

		/// <summary>
		/// Fixed-axis points come from the description alone and ignore rawData. Standard-axis
		/// points are read from rawData at the X-axis block offset. COM-axis points use that same
		/// offset but are decoded with the COM axis's own record layout. Any other axis type gives
		/// NaN.
		/// </summary>
		public static double GetXAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index)
		{
			switch (description.AxisDescriptionX.AxisType)
			{
				case AxisType.FixAxis:
					return GetFixAxisPointValue(description.AxisDescriptionX, index);

				case AxisType.StdAxis:
					return GetStdXAxisPointValue(description, rawData, index);

				case AxisType.ComAxis:
					IAxisDescription axisDesc = description.AxisDescriptionX;
					// The uint offset is cast to int because the COM reader takes an int offset.
					// With no standard axes this offset lies just past the padded function values.
					int offsetInData = ((int)GetXAxisPointOffsetIntoSignalData(description));
					return GetComAxisPointValue(axisDesc, offsetInData, rawData, index);

				default:
					return double.NaN;
			}
		}

		/// <summary>
		/// Reads one point of a shared COM axis stored at offsetInData. The element type and index
		/// direction come from the COM axis record layout's AxisPtsX. Byte order and scaling come
		/// from the axis description. Returns NaN when the element would run past the end of the
		/// buffer.
		/// </summary>
		private static double GetComAxisPointValue(IAxisDescription axisDesc, int offsetInData, byte[] rawData, int index)
		{
			// For the index reversal below: with AxisPoints 5 and decreasing storage, logical
			// index 0 reads stored element 4, so callers see the points in ascending logical
			// order.
			IAxisPoints axisPtsX = axisDesc.ComAxisRecordLayout.AxisPtsX;

			// Reverse index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsX.IndexIncrement) ? index : axisDesc.AxisPoints - 1 - index;

			DataType dataType = axisPtsX.DataType;
			// Number of bytes per axis point for this data type. It is used both in the bounds
			// check and to step to the element.
			int dataSize = dataType.GetDataSize();

			// Check for buffer overflow
			if (offsetInData + (dataSize * (tempIndex + 1)) > rawData.Length)
			{
				// The bounds check covers the whole element. With offset 10, dataSize 2 and
				// tempIndex 3, it needs 10 + 2*4 = 18 bytes, so a 17-byte buffer yields NaN.
				return double.NaN;
			}

			// Get raw data
			byte[] tempData = new byte[dataSize];
			// The element is copied out so that the byte swap below does not change the caller's
			// buffer.
			Array.Copy(rawData, offsetInData + (dataSize * tempIndex), tempData, 0, dataSize);

			// Reverse byte order?
			if (tempData.Length > 1)
			{
				// Both Motorola orders get the same single reversal before BitConverter decodes
				// the bytes. Single-byte elements are never swapped.
				if (axisDesc.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || axisDesc.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(tempData);
				}
			}

			// Convert to value
			double value = RawBytesToDouble(tempData, dataType);

			// Apply optional scaling
			IFactorOffsetScaling fos = (IFactorOffsetScaling)axisDesc.OptScaling;
			// OptScaling is cast directly, so a non-null scaling of another type throws
			// InvalidCastException. A null scaling returns the decoded raw value unchanged.
			if (fos == null)
			{
				return value;
			}

			// Linear scaling example: raw 100 with factor 0.5 and offset -10 gives 100*0.5 - 10 =
			// 40.
			return value * fos.Factor + fos.Offset;
		}


		/// <summary>
		/// Only standard and COM axes are written. Fixed-axis points are not stored in rawData, so
		/// for them and for any other axis type the buffer is left unchanged.
		/// </summary>
		public static void SetXAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index, double newValue)
		{
			switch (description.AxisDescriptionX.AxisType)
			{
				case AxisType.StdAxis:
					SetStdXAxisPointValue(description, rawData, index, newValue);
					break;

				case AxisType.ComAxis:
					IAxisDescription axisDesc = description.AxisDescriptionX;
					int offsetInData = ((int)GetXAxisPointOffsetIntoSignalData(description));
					SetComAxisPointValue(axisDesc, offsetInData, rawData, index, newValue);
					break;
			}
		}

		/// <summary>
		/// Inverse of GetStdXAxisPointValue: unscale, convert to the axis data type, swap for
		/// Motorola order, then copy into place. An out-of-range target or a data type without a
		/// conversion leaves the buffer untouched, with no error.
		/// </summary>
		private static void SetStdXAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index, double newValue)
		{
			IAxisPoints axisPtsX = description.RecordLayout.AxisPtsX;

			// Reverse index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsX.IndexIncrement) ? index : description.AxisDescriptionX.AxisPoints - 1 - index;

			DataType dataType = axisPtsX.DataType;
			int dataSize = dataType.GetDataSize();
			// Start of the X-axis block, worked out from the Position order of the blocks in
			// GetXAxisPointOffsetIntoSignalData.
			int offsetInData = ((int)GetXAxisPointOffsetIntoSignalData(description));

			// Check for buffer overflow
			if (offsetInData + (dataSize * (tempIndex + 1)) > rawData.Length)
			{
				return;
			}

			// Unscale value
			IFactorOffsetScaling fos = (IFactorOffsetScaling)description.AxisDescriptionX.OptScaling;
			// Reverses the getter's scaling: scaled 40 with factor 0.5 and offset -10 gives (40 +
			// 10) / 0.5 = 100. A factor of 0 gives infinity or NaN, and the integer conversions
			// then throw OverflowException.
			double unscaled = (fos != null) ? (newValue - fos.Offset) / fos.Factor : newValue;

			// Convert new value
			byte[] tempData = DoubleToRawBytes(unscaled, dataType);
			// An empty array means DoubleToRawBytes has no conversion for this data type.
			if (tempData.Length < 1)
			{
				return;
			}

			// Reverse byte order?
			if (tempData.Length > 1)
			{
				if (description.AxisDescriptionX.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || description.AxisDescriptionX.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(tempData);
				}
			}

			// Copy new raw data
			Array.Copy(tempData, 0, rawData, offsetInData + (dataSize * tempIndex), dataSize);
		}

		/// <summary>
		/// Same write path as SetStdXAxisPointValue. Here the element type and index direction come
		/// from the COM axis record layout, and the caller passes in the offset, so X and Y COM
		/// axes share this code.
		/// </summary>
		private static void SetComAxisPointValue(IAxisDescription axisDesc, int offsetInData, byte[] rawData, int index, double newValue)
		{
			IAxisPoints axisPtsX = axisDesc.ComAxisRecordLayout.AxisPtsX;

			// Reverse index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsX.IndexIncrement) ? index : axisDesc.AxisPoints - 1 - index;

			DataType dataType = axisPtsX.DataType;
			int dataSize = dataType.GetDataSize();

			// Check for buffer overflow
			if (offsetInData + (dataSize * (tempIndex + 1)) > rawData.Length)
			{
				return;
			}

			// Unscale value
			IFactorOffsetScaling fos = (IFactorOffsetScaling)axisDesc.OptScaling;
			// For integer types the unscaled value is later rounded by Convert, to the nearest
			// even value at a midpoint: 100.5 is stored as 100 and 101.5 as 102.
			double unscaled = (fos != null) ? (newValue - fos.Offset) / fos.Factor : newValue;

			// Convert new value
			byte[] tempData = DoubleToRawBytes(unscaled, dataType);
			if (tempData.Length < 1)
			{
				return;
			}

			// Reverse byte order?
			if (tempData.Length > 1)
			{
				if (axisDesc.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || axisDesc.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(tempData);
				}
			}

			// Copy new raw data
			Array.Copy(tempData, 0, rawData, offsetInData + (dataSize * tempIndex), dataSize);
		}

		#endregion

		#region One dimensional characteristic

		/// <summary>
		/// Returns a copy of function value number index, in buffer byte order with no swap. The
		/// offset from GetDataPointOffsetIntoSignalData skips any axis blocks stored before the
		/// values. Returns an empty array when the element would pass the end of the buffer.
		/// </summary>
		public static byte[] GetRawValue(ICharacteristicDescription description, byte[] rawData, int index)
		{
			uint offsetInData = GetDataPointOffsetIntoSignalData(description);

			int dataSize = description.RecordLayout.FncValues.DataType.GetDataSize();

			// uint plus int is evaluated as long, so this sum cannot wrap. Example: offset 4,
			// dataSize 4 and index 2 need 4 + 4*3 = 16 bytes.
			if (offsetInData + dataSize * (index + 1) > rawData.Length)
			{
				return new byte[0];
			}

			byte[] retVal = new byte[dataSize];
			Array.Copy(rawData, offsetInData + dataSize * index, retVal, 0, dataSize);

			return retVal;
		}

		/// <summary>
		/// Copies value unchanged into slot index. The caller must supply bytes that are already in
		/// buffer byte order and exactly dataSize long. A size mismatch or an out-of-range slot
		/// writes nothing and reports nothing.
		/// </summary>
		public static void SetRawValue(ICharacteristicDescription description, byte[] rawData, int index, byte[] value)
		{
			uint offsetInData = GetDataPointOffsetIntoSignalData(description);

			int dataSize = description.RecordLayout.FncValues.DataType.GetDataSize();

			// Catch buffer overflow
			if (offsetInData + dataSize * (index + 1) > rawData.Length)
			{
				return;
			}

			// Check for wrong value size
			if (value.Length != dataSize)
			{
				return;
			}

			Array.Copy(value, 0, rawData, offsetInData + dataSize * index, dataSize);
		}


		/// <summary>
		/// A failed read gives NaN, and NaN stays NaN through the scaling.
		/// </summary>
		public static double GetScaledValue(IXcpSignal characteristic, byte[] rawData, int index)
		{
			double unscaled = GetUnscaledValue(characteristic, rawData, index);
			return ScaleValue(characteristic, unscaled);
		}

		/// <summary>
		/// Decodes with the signal's own ByteOrder and the FncValues data type, not with any axis
		/// settings. A missing description, record layout or FncValues gives NaN.
		/// </summary>
		private static double GetUnscaledValue(IXcpSignal characteristic, byte[] rawData, int index)
		{
			ICharacteristicDescription description = characteristic.CharacteristicDescription;

			// If any link in the null-conditional chain is null, the comparison is true and the
			// method bails out.
			if (description?.RecordLayout?.FncValues == null)
			{
				return double.NaN;
			}

			byte[] rawPointValue = GetRawValue(description, rawData, index);
			if (rawPointValue.Length < 1)
			{
				return double.NaN;
			}

			if (rawPointValue.Length > 1)
			{
				if (characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW ||
					characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(rawPointValue);
				}
			}

			return RawBytesToDouble(rawPointValue, description.RecordLayout.FncValues.DataType);
		}

		/// <summary>
		/// Uses the same direct cast as the axis readers, so a scaling of another type throws. Null
		/// means identity.
		/// </summary>
		private static double ScaleValue(IXcpSignal characteristic, double unscaled)
		{
			IFactorOffsetScaling fos = (IFactorOffsetScaling)characteristic.OptScaling;
			if (fos == null)
			{
				return unscaled;
			}

			return unscaled * fos.Factor + fos.Offset;
		}


		/// <summary>
		/// Mirror of GetScaledValue: unscale first, then write. Example: scaled 7 with factor 0.5
		/// and offset 2 stores raw (7 - 2) / 0.5 = 10.
		/// </summary>
		public static void SetScaledValue(IXcpSignal characteristic, byte[] rawData, int index, double value)
		{
			double unscaled = UnScaleValue(characteristic, value);
			SetUnscaledValue(characteristic, rawData, index, unscaled);
		}

		/// <summary>
		/// Converts, swaps for Motorola order, then hands off to SetRawValue, which does the bounds
		/// check. Every failure path returns without changing rawData.
		/// </summary>
		private static void SetUnscaledValue(IXcpSignal characteristic, byte[] rawData, int index, double value)
		{
			ICharacteristicDescription description = characteristic.CharacteristicDescription;

			if (description?.RecordLayout?.FncValues == null)
			{
				return;
			}

			byte[] rawPointValue = DoubleToRawBytes(value, description.RecordLayout.FncValues.DataType);

			if (rawPointValue.Length < 1)
			{
				return;
			}

			if (rawPointValue.Length > 1)
			{
				if (characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW ||
					characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(rawPointValue);
				}
			}

			SetRawValue(description, rawData, index, rawPointValue);
		}

		/// <summary>
		/// Inverse of ScaleValue. Applying ScaleValue to its result gives back the input, except
		/// for rounding in floating point.
		/// </summary>
		private static double UnScaleValue(IXcpSignal characteristic, double scaled)
		{
			IFactorOffsetScaling fos = (IFactorOffsetScaling)characteristic.OptScaling;
			if (fos == null)
			{
				return scaled;
			}

			return (scaled - fos.Offset) / fos.Factor;
		}

		/// <summary>
		/// Mirror of GetXAxisPointValue for the Y axis. A COM Y axis is still decoded through
		/// GetComAxisPointValue, which reads the element type from the COM layout's AxisPtsX.
		/// </summary>
		public static double GetYAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index)
		{
			switch (description.AxisDescriptionY.AxisType)
			{
				case AxisType.FixAxis:
					return GetFixAxisPointValue(description.AxisDescriptionY, index);

				case AxisType.StdAxis:
					return GetStdYAxisPointValue(description, rawData, index);

				case AxisType.ComAxis:
					IAxisDescription axisDesc = description.AxisDescriptionY;
					int offsetInData = ((int)GetYAxisPointOffsetIntoSignalData(description));
					return GetComAxisPointValue(axisDesc, offsetInData, rawData, index);

				default:
					return double.NaN;
			}
		}

		/// <summary>
		/// Mirror of SetXAxisPointValue. Fixed and unknown Y axis types leave the buffer unchanged.
		/// </summary>
		public static void SetYAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index, double newValue)
		{
			switch (description.AxisDescriptionY.AxisType)
			{
				case AxisType.StdAxis:
					SetStdYAxisPointValue(description, rawData, index, newValue);
					break;

				case AxisType.ComAxis:
					IAxisDescription axisDesc = description.AxisDescriptionY;
					int offsetInData = ((int)GetYAxisPointOffsetIntoSignalData(description));
					SetComAxisPointValue(axisDesc, offsetInData, rawData, index, newValue);
					break;
			}
		}

		/// <summary>
		/// Mirror of SetStdXAxisPointValue, using AxisPtsY, AxisDescriptionY and the Y-axis block
		/// offset.
		/// </summary>
		private static void SetStdYAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index, double newValue)
		{
			IAxisPoints axisPtsY = description.RecordLayout.AxisPtsY;

			// Reverse index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsY.IndexIncrement) ? index : description.AxisDescriptionY.AxisPoints - 1 - index;

			DataType dataType = axisPtsY.DataType;
			int dataSize = dataType.GetDataSize();
			int offsetInData = ((int)GetYAxisPointOffsetIntoSignalData(description));

			// Check for buffer overflow
			if (offsetInData + (dataSize * (tempIndex + 1)) > rawData.Length)
			{
				return;
			}

			// Unscale value
			IFactorOffsetScaling fos = (IFactorOffsetScaling)description.AxisDescriptionY.OptScaling;
			double unscaled = (fos != null) ? (newValue - fos.Offset) / fos.Factor : newValue;

			// Convert new value
			byte[] tempData = DoubleToRawBytes(unscaled, dataType);
			if (tempData.Length < 1)
			{
				return;
			}

			// Reverse byte order?
			if (tempData.Length > 1)
			{
				if (description.AxisDescriptionY.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || description.AxisDescriptionY.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(tempData);
				}
			}

			// Copy new raw data
			Array.Copy(tempData, 0, rawData, offsetInData + (dataSize * tempIndex), dataSize);
		}

		#endregion

		#region Two dimensional characteristic

		

		/// <summary>
		/// Turns (colIndex, rowIndex) into a flat element number according to IndexMode. RowDir
		/// stores rows one after another; any other mode stores columns one after another. Example
		/// with ArraySizeX 4 and ArraySizeY 3, column 2, row 1: RowDir gives 1*4 + 2 = 6, otherwise
		/// 2*3 + 1 = 7.
		/// </summary>
		public static byte[] GetRawValue(ICharacteristicDescription description, byte[] rawData, int colIndex, int rowIndex)
		{
			uint offsetInData = GetDataPointOffsetIntoSignalData(description);

			int row;
			if (description.RecordLayout.FncValues.IndexMode == IndexMode.RowDir)
			{
				row = rowIndex * description.ArraySizeX + colIndex;
			}
			else
			{
				row = colIndex * description.ArraySizeY + rowIndex;
			}

			int dataSize = description.RecordLayout.FncValues.DataType.GetDataSize();

			// Same whole-element bounds check as the one-dimensional form, applied to the flat
			// element number.
			if (offsetInData + dataSize * (row + 1) > rawData.Length)
			{
				return new byte[0];
			}

			byte[] retVal = new byte[dataSize];
			Array.Copy(rawData, offsetInData + dataSize * row, retVal, 0, dataSize);

			return retVal;
		}

		/// <summary>
		/// Uses the same mapping as the two-dimensional GetRawValue, with xIndex as the column and
		/// yIndex as the row, so a value written here is read back at the same indices.
		/// </summary>
		public static void SetRawValue(ICharacteristicDescription description, byte[] rawData, int xIndex, int yIndex, byte[] value)
		{
			uint offsetInData = GetDataPointOffsetIntoSignalData(description);

			int row;
			if (description.RecordLayout.FncValues.IndexMode == IndexMode.RowDir)
			{
				row = yIndex * description.ArraySizeX + xIndex;
			}
			else
			{
				row = xIndex * description.ArraySizeY + yIndex;
			}

			int dataSize = description.RecordLayout.FncValues.DataType.GetDataSize();

			// Catch buffer overflow
			if (offsetInData + dataSize * (row + 1) > rawData.Length)
			{
				return;
			}

			// Check for wrong value size
			if (value.Length != dataSize)
			{
				return;
			}

			Array.Copy(value, 0, rawData, offsetInData + dataSize * row, dataSize);
		}


		/// <summary>
		/// Two-dimensional counterpart of GetScaledValue. Storage order is resolved inside
		/// GetRawValue.
		/// </summary>
		public static double GetScaledValue(IXcpSignal characteristic, byte[] rawData, int xIndex, int yIndex)
		{
			double unscaled = GetUnscaledValue(characteristic, rawData, xIndex, yIndex);
			return ScaleValue(characteristic, unscaled);
		}

		/// <summary>
		/// Same decoding rules as the one-dimensional GetUnscaledValue; only the element lookup
		/// differs.
		/// </summary>
		private static double GetUnscaledValue(IXcpSignal characteristic, byte[] rawData, int xIndex, int yIndex)
		{
			ICharacteristicDescription description = characteristic.CharacteristicDescription;

			if (description?.RecordLayout?.FncValues == null)
			{
				return double.NaN;
			}

			byte[] rawPointValue = GetRawValue(description, rawData, xIndex, yIndex);
			if (rawPointValue.Length < 1)
			{
				return double.NaN;
			}

			if (rawPointValue.Length > 1)
			{
				if (characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW ||
					characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(rawPointValue);
				}
			}

			return RawBytesToDouble(rawPointValue, description.RecordLayout.FncValues.DataType);
		}


		/// <summary>
		/// Two-dimensional counterpart of SetScaledValue.
		/// </summary>
		public static void SetScaledValue(IXcpSignal characteristic, byte[] rawData, int xIndex, int yIndex, double value)
		{
			double unscaled = UnScaleValue(characteristic, value);
			SetUnscaledValue(characteristic, rawData, xIndex, yIndex, unscaled);
		}

		/// <summary>
		/// Every failure path, including an out-of-range cell in SetRawValue, leaves rawData
		/// unchanged.
		/// </summary>
		private static void SetUnscaledValue(IXcpSignal characteristic, byte[] rawData, int xIndex, int yIndex, double value)
		{
			ICharacteristicDescription description = characteristic.CharacteristicDescription;

			if (description?.RecordLayout?.FncValues == null)
			{
				return;
			}

			byte[] rawPointValue = DoubleToRawBytes(value, description.RecordLayout.FncValues.DataType);

			if (rawPointValue.Length < 1)
			{
				return;
			}

			if (rawPointValue.Length > 1)
			{
				if (characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW ||
					characteristic.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(rawPointValue);
				}
			}

			SetRawValue(description, rawData, xIndex, yIndex, rawPointValue);
		}

		#endregion

		#region DataSize and offsets

		/// <summary>
		/// Gets the physical size in bytes of the characteristic value and required vertical and horizontal axes on bus side.
		/// PDOs are not taken into account and must be determined separately.
		/// </summary>
		/// <param name="description">Characteristic value and required vertical and horizontal axes.</param>
		/// <returns>Physical size in bytes.</returns>
		public static uint GetDataSizeInBytes(this ICharacteristicDescription description)
		{				
			// Calculate size of data point/function values
			int elementSize = description.RecordLayout.FncValues.DataType.GetDataSize();
			// An ArraySizeY of 0 means a one-dimensional block. Example with 2-byte elements:
			// ArraySizeX 8 and ArraySizeY 0 give 16 bytes; with ArraySizeY 4 they give 64.
			uint size = (uint)((description.ArraySizeY > 0) ? (description.ArraySizeY * description.ArraySizeX * elementSize) : (description.ArraySizeX * elementSize));

			// The value size is then padded so that the standard axis stored right after the
			// values starts aligned. Offset helpers rely on that padding being counted as part of
			// this size.
			IRecordLayout recordLayout = description.RecordLayout;
			if (description.AxisDescriptionX != null && description.AxisDescriptionX.AxisType == AxisType.StdAxis &&
				description.AxisDescriptionY != null && description.AxisDescriptionY.AxisType == AxisType.StdAxis)
			{
				// AXIS_PTS_X and AXIS_PTS_Y
				if (recordLayout.FncValues.Position < recordLayout.AxisPtsX.Position &&
					recordLayout.FncValues.Position < recordLayout.AxisPtsY.Position)
				{
					// Values come first, so they are padded for whichever axis comes next.
					// Example: 6 bytes followed by a 32-bit axis with AlignmentLong 4 gives 8.
					if (recordLayout.AxisPtsX.Position < recordLayout.AxisPtsY.Position)
					{
						size = GetAlignedAddress(size, recordLayout, recordLayout.AxisPtsX.DataType);
					}	
					else
					{
						size = GetAlignedAddress(size, recordLayout, recordLayout.AxisPtsY.DataType);
					}
				}
				// AXIS_PTS_X or AXIS_PTS_Y
				else if (recordLayout.FncValues.Position < recordLayout.AxisPtsX.Position)
				{
					uint sizeY = description.GetStdYAxisDataSizeInBytes();
					// Order Y, values, X. Alignment applies to the absolute address, Y block
					// included, and Y's size is then taken off. Example: sizeY 4, size 6, 32-bit X
					// with alignment 4: align(10) = 12, and 12 - 4 = 8.
					size = GetAlignedAddress(size + sizeY, recordLayout, recordLayout.AxisPtsX.DataType) - sizeY;
				}
				else if (recordLayout.FncValues.Position < recordLayout.AxisPtsY.Position)
				{
					uint sizeX = description.GetStdXAxisDataSizeInBytes();
					// Order X, values, Y, handled the same way with X's padded size.
					size = GetAlignedAddress(size + sizeX, recordLayout, recordLayout.AxisPtsY.DataType) - sizeX;
				}

				// When the function values are last, no padding is added.
				return size;
			}
			else if (description.AxisDescriptionX != null && description.AxisDescriptionX.AxisType == AxisType.StdAxis)
			{
				// AXIS_PTS_X
				if (recordLayout.FncValues.Position < recordLayout.AxisPtsX.Position)
				{
					// Values stored before the X axis are padded to the X-axis type. Values stored
					// after it keep their bare size.
					size = GetAlignedAddress(size, recordLayout, recordLayout.AxisPtsX.DataType);
				}
				return size;
			}
			else if (description.AxisDescriptionY != null && description.AxisDescriptionY.AxisType == AxisType.StdAxis)
			{
				// AXIS_PTS_Y
				if (recordLayout.FncValues.Position < recordLayout.AxisPtsY.Position)
				{
					size = GetAlignedAddress(size, recordLayout, recordLayout.AxisPtsY.DataType);
				}
				return size;
			}

			// With no standard axis, the size is just the element count times the element size.
			return size;
		}

		/// <summary>
		/// With Absolute deposit the stored point is returned as is. With any other deposit the
		/// points are running differences summed from 0 through index. Example: points {10, 5, 5}
		/// at index 2 give 20. Scaling uses an 'as' cast, so a scaling of another type is ignored
		/// here, not thrown.
		/// </summary>
		public static double GetFixAxisPointValue(IAxisDescription desc, int index)
		{
			// Any of these conditions gives NaN. The array-length test keeps the summing loop
			// below within range.
			if (desc.AxisType != AxisType.FixAxis || index < 0 || index > desc.AxisPoints || index >= desc.FixAxisDescription.FixAxisPoints.Length)
			{
				return double.NaN;
			}

			double value = 0;
			if (desc.DepositType == DepositType.Absolute)
			{
				value = desc.FixAxisDescription.FixAxisPoints[index];
			}
			else
			{
				for (int i = 0; i <= index; i++)
				{
					value += desc.FixAxisDescription.FixAxisPoints[i];
				}
			}

			IFactorOffsetScaling linearScaling = desc.OptScaling as IFactorOffsetScaling;
			if (linearScaling != null)
			{
				value = value * linearScaling.Factor + linearScaling.Offset;
			}

			return value;
		}

		/// <summary>
		/// Size of the X-axis block plus the padding that aligns whatever follows it. The point
		/// count is ArraySizeX. The recursion with GetStdYAxisDataSizeInBytes ends because each
		/// calls the other only in an order where the other needs no call back.
		/// </summary>
		public static uint GetStdXAxisDataSizeInBytes(this ICharacteristicDescription description)
		{
			// Calculate size of X-axis including alignment
			int elementSize = description.RecordLayout.AxisPtsX.DataType.GetDataSize();
			uint retVal = (uint)(description.ArraySizeX * elementSize);

			IRecordLayout recordLayout = description.RecordLayout;
			// With a standard Y axis there are three blocks. The branches below pick which block
			// follows X and how it is aligned.
			if (description.AxisDescriptionY != null && description.AxisDescriptionY.AxisType == AxisType.StdAxis)
			{
				// X-axis is last
				if (recordLayout.AxisPtsX.Position > recordLayout.FncValues.Position &&
					recordLayout.AxisPtsX.Position > recordLayout.AxisPtsY.Position)
				{
					// X is stored last, so no trailing padding is needed.
					return retVal;
				}

				// Fnc is last
				if (recordLayout.AxisPtsX.Position < recordLayout.FncValues.Position &&
					recordLayout.AxisPtsY.Position < recordLayout.FncValues.Position)
				{
					// X is first
					if (recordLayout.AxisPtsX.Position < recordLayout.AxisPtsY.Position)
					{
						// Order X, Y, values: X is padded to the Y-axis type.
						retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.AxisPtsY.DataType);
					}
					else
					{
						// Y is first
						uint ySize = description.GetStdYAxisDataSizeInBytes();
						// Order Y, X, values: X ends at absolute address ySize + retVal, which is
						// aligned for the values before ySize is taken off. Example: ySize 6, X 4
						// bytes, 32-bit values with alignment 4: align(10) = 12, and 12 - 6 = 6.
						retVal = GetAlignedAddress(ySize + retVal, recordLayout, recordLayout.FncValues.DataType) - ySize;
					}
				}
				// X is first
				else if (recordLayout.AxisPtsX.Position < recordLayout.FncValues.Position)
				{
					// Order X, values, Y: X is padded to the function-value type.
					retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.FncValues.DataType);
				}
				// X is before Y
				else if (recordLayout.AxisPtsX.Position < recordLayout.AxisPtsY.Position)
				{
					// Order values, X, Y: X is padded to the Y-axis type.
					retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.AxisPtsY.DataType);
				}
			}
			// X is before Fnc
			else if (recordLayout.AxisPtsX.Position < recordLayout.FncValues.Position)
			{
				// Without a standard Y axis, X is padded only when the function values come after
				// it.
				retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.FncValues.DataType);
			}

			return retVal;
		}

		/// <summary>
		/// Mirror of GetStdXAxisDataSizeInBytes, with the roles of X and Y swapped.
		/// </summary>
		public static uint GetStdYAxisDataSizeInBytes(this ICharacteristicDescription description)
		{
			// Calculate size of Y-axis including alignment
			int elementSize = description.RecordLayout.AxisPtsY.DataType.GetDataSize();
			uint retVal = (uint)(description.ArraySizeY * elementSize);

			IRecordLayout recordLayout = description.RecordLayout;
			if (description.AxisDescriptionX != null && description.AxisDescriptionX.AxisType == AxisType.StdAxis)
			{
				// Y-axis is last
				if (recordLayout.AxisPtsY.Position > recordLayout.FncValues.Position &&
					recordLayout.AxisPtsY.Position > recordLayout.AxisPtsX.Position)
				{
					return retVal;
				}

				// Fnc is last
				if (recordLayout.AxisPtsX.Position < recordLayout.FncValues.Position &&
					recordLayout.AxisPtsY.Position < recordLayout.FncValues.Position)
				{
					// Y is first
					if (recordLayout.AxisPtsY.Position < recordLayout.AxisPtsX.Position)
					{
						retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.AxisPtsX.DataType);
					}	
					else
					{
						// X is first
						uint xSize = description.GetStdXAxisDataSizeInBytes();
						retVal = GetAlignedAddress(xSize + retVal, recordLayout, recordLayout.FncValues.DataType) - xSize;
					}
				}
				// Y is first
				else if (recordLayout.AxisPtsY.Position < recordLayout.FncValues.Position)
				{
					retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.FncValues.DataType);
				}
				// Y is before X
				else if (recordLayout.AxisPtsY.Position < recordLayout.AxisPtsX.Position)
				{
					retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.AxisPtsX.DataType);
				}
			}
			// Y is before Fnc
			else if (recordLayout.AxisPtsY.Position < recordLayout.FncValues.Position)
			{
				retVal = GetAlignedAddress(retVal, recordLayout, recordLayout.FncValues.DataType);
			}

			return retVal;
		}

		/// <summary>
		/// Unpadded size of a COM X axis: ArraySizeX points of the COM layout's element type.
		/// </summary>
		public static uint GetComXAxisDataSizeInBytes(ICharacteristicDescription description)
		{
			// Calculate size of X-axis
			int elementSize = description.AxisDescriptionX.ComAxisRecordLayout.AxisPtsX.DataType.GetDataSize();
			return (uint)(description.ArraySizeX * elementSize);
		}

		/// <summary>
		/// Reads the element type from the COM layout's AxisPtsX, the same field
		/// GetComAxisPointValue decodes Y COM points with.
		/// </summary>
		public static uint GetComYAxisDataSizeInBytes(ICharacteristicDescription description)
		{
			// Calculate size of Y-axis
			int elementSize = description.AxisDescriptionY.ComAxisRecordLayout.AxisPtsX.DataType.GetDataSize();
			return (uint)(description.ArraySizeY * elementSize);
		}

		/// <summary>
		/// A null description returns true. Otherwise the value must have CALIBRATION access and
		/// lie within LowerLimit and UpperLimit, both limits included.
		/// </summary>
		public static bool IsCharacteristicValueSetable(ICharacteristicDescription description, double value)
		{
			if (description == null)
			{
				return true;
			}

			if (description.CalibrationAccess != CalibrationAccess.CALIBRATION)
			{
				return false;
			}

			if (description.LowerLimit > value)
			{
				return false;
			}

			if (description.UpperLimit < value)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// After the access check, a fixed axis is never writable. Standard and COM axes are
		/// checked against the axis limits, both included. Other axis types pass. AxisDescriptionX
		/// must not be null.
		/// </summary>
		public static bool IsCharacteristicXAxisValueSetable(ICharacteristicDescription description, double value)
		{
			if (description == null)
			{
				return true;
			}

			if (description.CalibrationAccess != CalibrationAccess.CALIBRATION)
			{
				return false;
			}

			IAxisDescription axisDesc = description.AxisDescriptionX;

			switch (axisDesc.AxisType)
			{
				case AxisType.FixAxis:
					return false;

				case AxisType.StdAxis:
				case AxisType.ComAxis:
					if (axisDesc.LowerLimit > value)
					{
						return false;
					}

					if (axisDesc.UpperLimit < value)
					{
						return false;
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// Mirror of the X-axis check, using AxisDescriptionY and its limits.
		/// </summary>
		public static bool IsCharacteristicYAxisValueSetable(ICharacteristicDescription description, double value)
		{
			if (description == null)
			{
				return true;
			}

			if (description.CalibrationAccess != CalibrationAccess.CALIBRATION)
			{
				return false;
			}

			IAxisDescription axisDesc = description.AxisDescriptionY;

			switch (axisDesc.AxisType)
			{
				case AxisType.FixAxis:
					return false;

				case AxisType.StdAxis:
				case AxisType.ComAxis:
					if (axisDesc.LowerLimit > value)
					{
						return false;
					}

					if (axisDesc.UpperLimit < value)
					{
						return false;
					}
					break;
			}

			return true;
		}

		#endregion

		#region PAR-File

		/// <summary>
		/// Builds the PAR header: a signature line holding the file name and an identifier made
		/// from it, four "; " lines, then one or more comment lines. Each line ends in CRLF.
		/// </summary>
		public static string CreateParFileHeader(string a2lFileName, string name, string departmentName, string projectName, string objectName, string commentText)
		{
			// Remove extension from filename
			int extensionIndex = a2lFileName.IndexOf(".a2l", StringComparison.OrdinalIgnoreCase);
			// IndexOf finds the first ".a2l" in any letter case, and Remove cuts from there to the
			// end. Example: "Engine.A2L" becomes "Engine".
			string tempFileName = (extensionIndex >= 0) ? a2lFileName.Remove(extensionIndex) : a2lFileName;

			// Replace invalid characters
			tempFileName = new string(tempFileName.Select(o => ((o < '0' || o > 'z') || (o > '9' && o < 'A') || (o > 'Z' && o < 'a')) ? '_' : o).ToArray());

			// The identifier built above has every character outside 0-9, A-Z and a-z replaced by
			// '_', so "my-ecu v2" becomes "my_ecu_v2". The unchanged file name goes in the first
			// field.
			string retVal = string.Format("CANape PAR V3.1: {0} 1 0 {1}\r\n", a2lFileName, tempFileName);
			retVal += string.Format("; {0}\r\n; {1}\r\n; {2}\r\n; {3}\r\n", name, departmentName, projectName, objectName);
			if (string.IsNullOrEmpty(commentText))
			{
				retVal += "; \r\n";
			}
			else
			{
				// Each comment line gets its own "; " prefix. An empty comment still writes one ";
				// " line, so the header has at least five comment lines.
				string[] lines = commentText.Split('\n');
				foreach (var line in lines)
				{
					retVal += "; " + line + "\r\n";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Concatenates one block per signal, then appends each changed COM-axis block once, keyed
		/// by the axis Identifier. The first signal that refers to a given COM axis supplies its
		/// block, and later ones are dropped. X and Y COM axes share one dictionary.
		/// </summary>
		public static string GetParDescriptions(IDictionary<IXcpSignal, byte[]> xcpSignals)
		{
			string retVal = string.Empty;
			Dictionary<string, string> xAxisComAxes = new Dictionary<string, string>();
			foreach (IXcpSignal characteristic in xcpSignals.Keys)
			{
				byte[] rawData = xcpSignals[characteristic];

				string xAxisChangedDesc;
				string yAxisChangedDesc;
				retVal += GetParDescription(characteristic, rawData, out xAxisChangedDesc, out yAxisChangedDesc);

				if (!string.IsNullOrEmpty(xAxisChangedDesc))
				{
					// The out string is only filled for a COM axis, so ComAxisDescription is
					// reached only in that case.
					string identifier = characteristic.CharacteristicDescription.AxisDescriptionX.ComAxisDescription.Identifier;
					if (!xAxisComAxes.ContainsKey(identifier))
					{
						xAxisComAxes.Add(identifier, xAxisChangedDesc);
					}
				}

				if (!string.IsNullOrEmpty(yAxisChangedDesc))
				{
					string identifier = characteristic.CharacteristicDescription.AxisDescriptionY.ComAxisDescription.Identifier;
					if (!xAxisComAxes.ContainsKey(identifier))
					{
						xAxisComAxes.Add(identifier, yAxisChangedDesc);
					}
				}
			}

			// Write changed COM-axes
			foreach (string identifier in xAxisComAxes.Keys)
			{
				// COM-axis blocks follow all characteristic blocks, in the dictionary's
				// enumeration order.
				retVal += xAxisComAxes[identifier];
			}

			return retVal;
		}

		/// <summary>
		/// Writes one block: "name [TYPE,(rows,cols)]  raw ; phys", then ":  raw ; phys" lines,
		/// then "X:" and "Y:" lines for standard axes. COM-axis blocks go back through the out
		/// parameters. A null description, an unmapped data type, or a signal that is neither CURVE
		/// nor MAP gives an empty string.
		/// </summary>
		private static string GetParDescription(IXcpSignal xcpSignal, byte[] rawData, out string comXAxisDesc, out string comYAxisDesc)
		{
			comXAxisDesc = string.Empty;
			comYAxisDesc = string.Empty;

			var desc = xcpSignal.CharacteristicDescription;
			if (desc == null)
			{
				return string.Empty;
			}

			// An empty name means the function-value type has no PAR spelling, so the
			// characteristic is skipped.
			string dataTypeName = DataTypeToParDataType(desc.RecordLayout.FncValues.DataType);
			if (string.IsNullOrEmpty(dataTypeName))
			{
				return string.Empty;
			}

			int sizeX;
			int sizeY;
			switch (xcpSignal.DataType)
			{
				case Shared.Types.DataType.CURVE:
					sizeX = desc.ArraySizeX;
					sizeY = 1;
					break;

				case Shared.Types.DataType.MAP:
					sizeX = desc.ArraySizeX;
					sizeY = desc.ArraySizeY;
					break;

				default:
					return string.Empty;
			}

			// Sizes are written as (rows, columns): a curve of 8 points gives "(1,8)", and a map
			// with ArraySizeX 4 and ArraySizeY 3 gives "(3,4)". ReadCharacteristicHeader reads
			// them back in that order.
			string retVal = string.Format("{0} [{1},({2},{3})]", xcpSignal.SignalKey, dataTypeName, sizeY, sizeX);

			// Values
			double unscaled;
			switch (xcpSignal.DataType)
			{
				case Shared.Types.DataType.CURVE:
					// The first value shares the header line. Each later value is written on its
					// own ':' continuation line.
					unscaled = GetUnscaledValue(xcpSignal, rawData, 0);
					retVal += string.Format("  {0} ; {1}", unscaled.ToString(CultureInfo.InvariantCulture), ScaleValue(xcpSignal, unscaled).ToString(CultureInfo.InvariantCulture));

					for (int i = 1; i < desc.ArraySizeX; i++)
					{
						unscaled = GetUnscaledValue(xcpSignal, rawData, i);
						retVal += string.Format("\r\n:  {0} ; {1}", unscaled.ToString(CultureInfo.InvariantCulture), ScaleValue(xcpSignal, unscaled).ToString(CultureInfo.InvariantCulture));
					}

					// The axis factor and offset turn each scaled point from GetXAxisPointValue
					// back into a raw number. The 'as' cast makes a scaling of another type act as
					// factor 1, offset 0.
					IFactorOffsetScaling rfos = desc.AxisDescriptionX.OptScaling as IFactorOffsetScaling;
					double factor = (rfos != null) ? rfos.Factor : 1;
					double offset = (rfos != null) ? rfos.Offset : 0;
					switch (desc.AxisDescriptionX.AxisType)
					{
						case AxisType.StdAxis:
							for (int i = 0; i < desc.ArraySizeX; i++)
							{
								// GetXAxisPointValue already undoes decreasing storage order, so
								// the axis lines come out in logical order.
								double scaled = GetXAxisPointValue(desc, rawData, i);
								double unscaledAxis = (scaled - offset) / factor;
								retVal += string.Format("\r\nX:  {0} ; {1}", unscaledAxis.ToString(CultureInfo.InvariantCulture), scaled.ToString(CultureInfo.InvariantCulture));
							}
							break;

						case AxisType.ComAxis:
							dataTypeName = DataTypeToParDataType(desc.AxisDescriptionX.ComAxisRecordLayout.AxisPtsX.DataType);
							if (string.IsNullOrEmpty(dataTypeName))
							{
								return string.Empty;
							}
							// The COM-axis block is named by the axis identifier and always has
							// one row of ArraySizeX points, read from rawData at the COM X-axis
							// offset.
							comXAxisDesc = string.Format("{0} [{1},({2},{3})]", desc.AxisDescriptionX.ComAxisDescription.Identifier, dataTypeName, 1, desc.ArraySizeX);

							// Axis values
							var axisVal = GetXAxisPointValue(desc, rawData, 0);
							double axisUnscaled = (axisVal - offset) / factor;
							comXAxisDesc += string.Format("  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));

							for (int i = 1; i < desc.ArraySizeX; i++)
							{
								axisVal = GetXAxisPointValue(desc, rawData, i);
								axisUnscaled = (axisVal - offset) / factor;
								comXAxisDesc += string.Format("\r\n:  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));
							}
							comXAxisDesc += "\r\n";
							break;
					}
					retVal += "\r\n";
					break;

				case Shared.Types.DataType.MAP:
					// Map values are written row by row, y outer and x inner, whatever the
					// IndexMode. GetRawValue maps each cell to storage. For a 2x2 map: (0,0) on
					// the header line, then (1,0), (0,1), (1,1).
					unscaled = GetUnscaledValue(xcpSignal, rawData, 0, 0);
					retVal += string.Format("  {0} ; {1}", unscaled.ToString(CultureInfo.InvariantCulture), ScaleValue(xcpSignal, unscaled).ToString(CultureInfo.InvariantCulture));

					for (int y = 0; y < desc.ArraySizeY; y++)
					{
						for (int x = 0; x < desc.ArraySizeX; x++)
						{
							if (y == 0 && x == 0)
							{
								continue;
							}

							unscaled = GetUnscaledValue(xcpSignal, rawData, x, y);
							retVal += string.Format("\r\n:  {0} ; {1}", unscaled.ToString(CultureInfo.InvariantCulture), ScaleValue(xcpSignal, unscaled).ToString(CultureInfo.InvariantCulture));
						}
					}

					IFactorOffsetScaling fos = desc.AxisDescriptionX.OptScaling as IFactorOffsetScaling;
					factor = (fos != null) ? fos.Factor : 1;
					offset = (fos != null) ? fos.Offset : 0;

					// A missing Y-axis description falls back to factor 1 and offset 0.
					IFactorOffsetScaling yfos = (desc.AxisDescriptionY != null) ? desc.AxisDescriptionY.OptScaling as IFactorOffsetScaling : null;
					double yFactor = (yfos != null) ? yfos.Factor : 1;
					double yOffset = (yfos != null) ? yfos.Offset : 0;

					if (desc.AxisDescriptionX.AxisType == AxisType.StdAxis)
					{
						for (int x = 0; x < desc.ArraySizeX; x++)
						{
							double scaled = GetXAxisPointValue(desc, rawData, x);
							double unscaledAxis = (scaled - offset) / factor;
							retVal += string.Format("\r\nX:  {0} ; {1}", unscaledAxis.ToString(CultureInfo.InvariantCulture), scaled.ToString(CultureInfo.InvariantCulture));
						}
					}
					if (desc.AxisDescriptionY != null && desc.AxisDescriptionY.AxisType == AxisType.StdAxis)
					{
						for (int y = 0; y < desc.ArraySizeY; y++)
						{
							double scaled = GetYAxisPointValue(desc, rawData, y);
							double unscaledAxis = (scaled - yOffset) / yFactor;
							retVal += string.Format("\r\nY:  {0} ; {1}", unscaledAxis.ToString(CultureInfo.InvariantCulture), scaled.ToString(CultureInfo.InvariantCulture));
						}
					}
					retVal += "\r\n";

					// Check if it's a changed COM axis
					if (desc.AxisDescriptionX.AxisType == AxisType.ComAxis)
					{
						// Same COM block format as for curves, with the map's X-axis scaling.
						dataTypeName = DataTypeToParDataType(desc.AxisDescriptionX.ComAxisRecordLayout.AxisPtsX.DataType);
						if (string.IsNullOrEmpty(dataTypeName))
						{
							return string.Empty;
						}
						comXAxisDesc = string.Format("{0} [{1},({2},{3})]", desc.AxisDescriptionX.ComAxisDescription.Identifier, dataTypeName, 1, desc.ArraySizeX);

						// Axis values
						var axisVal = GetXAxisPointValue(desc, rawData, 0);
						double axisUnscaled = (axisVal - offset) / factor;
						comXAxisDesc += string.Format("  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));

						for (int i = 1; i < desc.ArraySizeX; i++)
						{
							axisVal = GetXAxisPointValue(desc, rawData, i);
							axisUnscaled = (axisVal - offset) / factor;
							comXAxisDesc += string.Format("\r\n:  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));
						}
						comXAxisDesc += "\r\n";
					}

					if (desc.AxisDescriptionY.AxisType == AxisType.ComAxis)
					{
						// The Y COM block uses ArraySizeY points and the Y-axis scaling. It is
						// returned through comYAxisDesc.
						dataTypeName = DataTypeToParDataType(desc.AxisDescriptionY.ComAxisRecordLayout.AxisPtsX.DataType);
						if (string.IsNullOrEmpty(dataTypeName))
						{
							return string.Empty;
						}
						comYAxisDesc = string.Format("{0} [{1},({2},{3})]", desc.AxisDescriptionY.ComAxisDescription.Identifier, dataTypeName, 1, desc.ArraySizeY);

						// Axis values
						var axisVal = GetYAxisPointValue(desc, rawData, 0);
						double axisUnscaled = (axisVal - yOffset) / yFactor;
						comYAxisDesc += string.Format("  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));

						for (int i = 1; i < desc.ArraySizeY; i++)
						{
							axisVal = GetYAxisPointValue(desc, rawData, i);
							axisUnscaled = (axisVal - yOffset) / yFactor;
							comYAxisDesc += string.Format("\r\n:  {0} ; {1}", axisUnscaled.ToString(CultureInfo.InvariantCulture), axisVal.ToString(CultureInfo.InvariantCulture));
						}
						comYAxisDesc += "\r\n";
					}
					break;

				default:
					return string.Empty;
			}

			return retVal;
		}

		/// <summary>
		/// Maps the ten numeric types to PAR type names. Any other type gives an empty string,
		/// which makes the writer skip the characteristic.
		/// </summary>
		private static string DataTypeToParDataType(DataType dataType)
		{
			switch (dataType)
			{
				case DataType.U_INT8:
					return "UINT(8)";
				case DataType.INT8:
					return "INT(8)";
				case DataType.U_INT16:
					return "UINT(16)";
				case DataType.INT16:
					return "INT(16)";
				case DataType.U_INT32:
					return "UINT(32)";
				case DataType.INT32:
					return "INT(32)";
				case DataType.U_INT64:
					return "UINT(64)";
				case DataType.INT64:
					return "INT(64)";
				case DataType.FLOAT32:
					return "FLOAT";
				case DataType.FLOAT64:
					return "DOUBLE";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Reads lines until ReadLine returns null at end of file, dropping empty lines, then
		/// parses them with the list overload.
		/// </summary>
		public static bool ReadParFile(string fileName, IDictionary<IXcpSignal, byte[]> characteristics)
		{
			StreamReader sr = new StreamReader(fileName);

			List<string> fileLines = new List<string>();
			string line;
			do
			{
				line = sr.ReadLine();
				if(!string.IsNullOrEmpty(line))
				{
					fileLines.Add(line);
				}
			}
			while (line != null);
			sr.Close();

			return ReadParFile(fileLines, characteristics);
		}

		/// <summary>
		/// Consumes parFileLines in place: the header first, then blocks until the list is empty. A
		/// block that fails any step is skipped and parsing goes on. False is returned only for a
		/// bad header. A FormatException from double.Parse is not caught here. Matching blocks are
		/// written into the dictionary's byte arrays in place.
		/// </summary>
		public static bool ReadParFile(List<string> parFileLines, IDictionary<IXcpSignal, byte[]> characteristics)
		{
			// Read PAR-header
			if (!ReadParHeader(parFileLines))
			{
				return false;
			}

			string characteristicName;
			uint arraySizeX;
			uint arraySizeY;
			DataType dataType;
			double unscaledFirstValue;
			while (parFileLines.Count > 0)
			{
				// Look for next changed characteristic
				if (!ReadCharacteristicHeader(parFileLines, out characteristicName, out arraySizeX, out arraySizeY, out dataType, out unscaledFirstValue))
				{
					// ReadCharacteristicHeader removes at least one line whenever lines remain, so
					// this continue cannot loop forever.
					continue;
				}

				List<double> unscaledValues;
				if (!ReadCharacteristicUnscaledValues(parFileLines, arraySizeX, arraySizeY, unscaledFirstValue, out unscaledValues))
				{
					continue;
				}

				// Axis lines are consumed and discarded; this step never fails.
				if (!ReadCharacteristicAxisValues(parFileLines))
				{
					continue;
				}

				// A match needs the exact signal key, the same sizes and the same function-value
				// data type.
				IXcpSignal sig = FindMatchingCharacteristic(characteristics, characteristicName, arraySizeX, arraySizeY, dataType);
				if (sig == null)
				{
					continue;
				}

				byte[] rawData = characteristics[sig];
				// PAR values are raw, so they are written without applying any scaling.
				ApplyCharacteristicValues(sig, arraySizeX, dataType, unscaledValues, rawData);
			}

			return true;
		}

		/// <summary>
		/// Needs at least two lines and a first line starting with the expected signature. The loop
		/// stops at the first line after it that does not start with ';', and everything before
		/// that line is removed. Example: [signature, ";a", ";b", "Map1 [...]"] leaves "Map1 [...]"
		/// first.
		/// </summary>
		private static bool ReadParHeader(List<string> parFileLines)
		{
			// Read PAR-header
			if (parFileLines.Count < 2)
			{
				return false;
			}

			// First line must start with "CANape PAR"
			if (!parFileLines[0].StartsWith("CANape PAR "))
			{
				return false;
			}

			int index = 1;
			for (int i = 1; i < parFileLines.Count; i++)
			{
				index = i;
				if (!parFileLines[i].StartsWith(";"))
				{
					break;
				}
			}

			// No description characteristic found?
			if (parFileLines[index].StartsWith(";"))
			{
				// If every line after the signature is a comment, index ends on the last line,
				// which still starts with ';', so there is no block to read.
				return false;
			}

			// Remove PAR-header
			parFileLines.RemoveRange(0, index);

			return true;
		}

		/// <summary>
		/// Parses "NAME [TYPE,(rows,cols)]  raw ; phys". Example: "Map1 [UINT(16),(3,4)]  12 ; 1.2"
		/// gives name Map1, arraySizeY 3, arraySizeX 4, U_INT16 and first value 12. The line is
		/// removed even when parsing fails, so the caller moves on.
		/// </summary>
		private static bool ReadCharacteristicHeader(List<string> parFileLines, out string characteristicName, out uint arraySizeX, out uint arraySizeY, out DataType dataType, out double unscaledFirstValue)
		{
			characteristicName = string.Empty;
			arraySizeY = 0;
			arraySizeX = 0;
			dataType = DataType.UNDEFINED;
			unscaledFirstValue = 0;

			// Skip empty lines
			while (parFileLines.Count > 0 && string.IsNullOrEmpty(parFileLines[0]))
			{
				parFileLines.RemoveAt(0);
			}

			if (parFileLines.Count < 1)
			{
				return false;
			}

			// Extract name, data type, array size and unscaled first value
			string nameTypeSize = parFileLines[0];
			parFileLines.RemoveAt(0);
			// Empty pieces are dropped, so the line needs a non-empty name and exactly one '['.
			var tokens = nameTypeSize.Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 2)
			{
				return false;
			}
			characteristicName = tokens[0].Trim();

			// Splitting "UINT(16),(3,4)]  12 ; 1.2" on ']' separates the type and size part from
			// the value part. A block with nothing after ']' fails.
			tokens = tokens[1].Split(new char[] { ']' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 2)
			{
				return false;
			}
			string typeSize = tokens[0].Trim();

			// The value part must hold exactly a raw and a physical field. Only the raw one is
			// parsed, in the invariant culture.
			tokens = tokens[1].Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 2)
			{
				return false;
			}
			unscaledFirstValue = double.Parse(tokens[0].Trim(), CultureInfo.InvariantCulture);

			// "UINT(16),(3,4)" splits into "UINT(16)", "(3" and "4)".
			tokens = typeSize.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 3)
			{
				return false;
			}
			string type = tokens[0].Trim();

			var szX = tokens[1].Trim();
			if (!szX.StartsWith("("))
			{
				return false;
			}
			szX = szX.Remove(0, 1);
			// The first number is the row count and goes into arraySizeY, matching the writer's
			// (rows, columns) order.
			if (!uint.TryParse(szX, out arraySizeY))
			{
				return false;
			}
			
			var szY = tokens[2].Trim();
			if (!szY.EndsWith(")"))
			{
				return false;
			}
			szY = szY.Remove(szY.Length - 1);
			// The second number, with its ')' removed, is the column count and goes into
			// arraySizeX.
			if (!uint.TryParse(szY, out arraySizeX))
			{
				return false;
			}

			// "UINT(16)" splits into "UINT" and "16)". FLOAT and DOUBLE are accepted only without
			// a parenthesis.
			tokens = type.Split(new char[] { '(' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length < 1)
			{
				return false;
			}

			// ToUpper makes the type name match in any letter case.
			type = tokens[0].Trim().ToUpper();
			switch (type)
			{
				case "UINT":
					if (tokens.Length == 2)
					{
						if (!tokens[1].Trim().EndsWith(")"))
						{
							return false;
						}
						// The trailing ')' is cut off before the width is matched. The INT branch
						// trims ')' and spaces instead.
						tokens[1] = tokens[1].Remove(tokens[1].Length - 1).Trim();
						switch (tokens[1])
						{
							case "8":
								dataType = DataType.U_INT8;
								break;
							case "16":
								dataType = DataType.U_INT16;
								break;
							case "32":
								dataType = DataType.U_INT32;
								break;
							case "64":
								dataType = DataType.U_INT64;
								break;
						}
					}
					break;
				case "INT":
					if (tokens.Length == 2)
					{
						switch (tokens[1].Trim(' ', ')'))
						{
							case "8":
								dataType = DataType.INT8;
								break;
							case "16":
								dataType = DataType.INT16;
								break;
							case "32":
								dataType = DataType.INT32;
								break;
							case "64":
								dataType = DataType.INT64;
								break;
						}
					}
					break;
				case "FLOAT":
					if (tokens.Length == 1)
					{
						dataType = DataType.FLOAT32;
					}
					break;
				case "DOUBLE":
					if (tokens.Length == 1)
					{
						dataType = DataType.FLOAT64;
					}
					break;
			}

			// Unknown type names or bit widths leave UNDEFINED, and the block is rejected.
			if (dataType == DataType.UNDEFINED)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Collects arraySizeY * arraySizeX raw values, the first taken from the header. Each
		/// further value must be a ':' line with "raw ; phys". Any other line returns false and
		/// stays in the list, so the next header read consumes it. A curve "(1,8)" needs 7
		/// continuation lines.
		/// </summary>
		private static bool ReadCharacteristicUnscaledValues(List<string> parFileLines, uint arraySizeX, uint arraySizeY, double unscaledFirstValue, out List<double> values)
		{
			values = new List<double>() { unscaledFirstValue };
			while (values.Count < arraySizeY * arraySizeX && parFileLines.Count > 0)
			{
				string valueLine = parFileLines[0];
				if (string.IsNullOrEmpty(valueLine))
				{
					parFileLines.RemoveAt(0);
					continue;
				}

				if (!valueLine.StartsWith(":"))
				{
					return false;
				}
				parFileLines.RemoveAt(0);
				valueLine = valueLine.Remove(0, 1).Trim();

				var tokens = valueLine.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length != 2)
				{
					return false;
				}

				string rawString = tokens[0].Trim();
				if (string.IsNullOrEmpty(rawString))
				{
					return false;
				}

				// double.Parse throws FormatException on a malformed number, and the exception
				// reaches the caller of ReadParFile.
				double unscaled = double.Parse(rawString, CultureInfo.InvariantCulture);
				values.Add(unscaled);
			}

			// Running out of lines before all values are read rejects the block.
			if (values.Count < arraySizeY * arraySizeX)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Drops blank lines and lines starting with "X:" or "Y:" in any letter case, stopping at
		/// the first other line. Axis values from the file are never applied.
		/// </summary>
		private static bool ReadCharacteristicAxisValues(List<string> parFileLines)
		{
			while(parFileLines.Count > 0)
			{
				string axisValueLine = parFileLines[0];
				if (string.IsNullOrEmpty(axisValueLine))
				{
					parFileLines.RemoveAt(0);
					continue;
				}

				if (axisValueLine.StartsWith("X:", StringComparison.OrdinalIgnoreCase))
				{
					parFileLines.RemoveAt(0);
					continue;
				}

				if (axisValueLine.StartsWith("Y:", StringComparison.OrdinalIgnoreCase))
				{
					parFileLines.RemoveAt(0);
					continue;
				}
				break;
			}

			return true;
		}

		/// <summary>
		/// Takes the first key whose SignalKey matches the name exactly. If that key's sizes or
		/// type differ, the result is null. A null description fails the comparison. A curve block
		/// read as (1,N) matches only a description whose ArraySizeY is 1.
		/// </summary>
		private static IXcpSignal FindMatchingCharacteristic(IDictionary<IXcpSignal, byte[]> characteristics, string characteristicName, uint arraySizeX, uint arraySizeY, DataType dataType)
		{
			IXcpSignal sig = characteristics.Keys.FirstOrDefault(o => o.SignalKey.Equals(characteristicName, StringComparison.Ordinal));
			if (sig?.CharacteristicDescription?.ArraySizeX == arraySizeX &&
				sig.CharacteristicDescription?.ArraySizeY == arraySizeY &&
				(sig.CharacteristicDescription?.RecordLayout?.FncValues?.DataType == dataType))
			{
				return sig;
			}

			return null;
		}

		/// <summary>
		/// Value i goes to row i / arraySizeX and column i % arraySizeX, the same row-by-row order
		/// the writer uses. SetRawValue then maps each cell to storage through IndexMode. Example:
		/// arraySizeX 4 and i = 6 give row 1, column 2.
		/// </summary>
		private static void ApplyCharacteristicValues(IXcpSignal sig, uint arraySizeX, DataType dataType, List<double> unscaledValues, byte[] rawData)
		{
			for (int i = 0; i < unscaledValues.Count; i++)
			{
				// The bytes are swapped for Motorola byte order, as GetUnscaledValue reads them.
				// Conversion throws on values out of range for the type.
				var rawValue = ValueToRawBytes(unscaledValues[i], dataType);
				// A null result means the type has no conversion, and that value is skipped.
				if (rawValue != null)
				{
					if (sig.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || sig.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
					{
						Array.Reverse(rawValue);
					}

					int yIndex = (int)(i / arraySizeX);
					int xIndex = (int)(i % arraySizeX);
					SetRawValue(sig.CharacteristicDescription, rawData, xIndex, yIndex, rawValue);
				}
			}
		}

		/// <summary>
		/// Like DoubleToRawBytes, but returns null for unknown types. Convert rounds to the nearest
		/// even value at a midpoint and throws OverflowException when the value is out of range:
		/// 2.5 gives 2 for U_INT8, and -1 throws.
		/// </summary>
		private static byte[] ValueToRawBytes(double unscaled, DataType dataType)
		{
			byte[] retVal = null;

			switch (dataType)
			{
				case DataType.U_INT8:
					byte outVal = Convert.ToByte(unscaled);
					retVal = new byte[] { outVal };
					break;

				case DataType.INT8:
					SByte outValS = Convert.ToSByte(unscaled);
					// Casting the sbyte to byte keeps the two's-complement bits, so -1 is stored
					// as 255.
					retVal = new byte[] { (byte)outValS };
					break;

				case DataType.U_INT16:
					retVal = BitConverter.GetBytes(Convert.ToUInt16(unscaled));
					break;

				case DataType.INT16:
					retVal = BitConverter.GetBytes(Convert.ToInt16(unscaled));
					break;

				case DataType.U_INT32:
					retVal = BitConverter.GetBytes(Convert.ToUInt32(unscaled));
					break;

				case DataType.INT32:
					retVal = BitConverter.GetBytes(Convert.ToInt32(unscaled));
					break;

				case DataType.U_INT64:
					retVal = BitConverter.GetBytes(Convert.ToUInt64(unscaled));
					break;

				case DataType.INT64:
					retVal = BitConverter.GetBytes(Convert.ToInt64(unscaled));
					break;

				case DataType.FLOAT32:
					retVal = BitConverter.GetBytes(Convert.ToSingle(unscaled));
					break;

				case DataType.FLOAT64:
					retVal = BitConverter.GetBytes(Convert.ToDouble(unscaled));
					break;
			}

			return retVal;
		}

		#endregion

		#region Privates

		/// <summary>
		/// Gets the offset in bytes of aligned address.
		/// </summary>
		/// <param name="address">Address of the data point that should be aligned.</param>
		/// <param name="recordLayout">Alignment-informations contained in IRecordLayout.</param>
		/// <param name="dataType">Datatype of the point. Used to select the corresponding alignment setting.</param>
		/// <returns>Address of the aligned point.</returns>
		public static uint GetAlignedAddress(uint address, IRecordLayout recordLayout, DataType dataType)
		{
			// Rounds address up to the next multiple of the alignment set for the type's width.
			// Alignment 0 or 1, or an unlisted type, leaves it unchanged. Example: address 6 with
			// AlignmentWord 4 gives 6 % 4 = 2, so 6 + 2 = 8; address 8 stays 8.
			switch (dataType)
			{
				// Align 8bit data. For performance just return if alignment is set to 0 or 1.
				case DataType.U_INT8:
				case DataType.INT8:
					if (recordLayout.AlignmentByte > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentByte;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentByte - alignmentOffset;
						}
					}
					break;

				// Align 16bit data.
				case DataType.U_INT16:
				case DataType.INT16:
					if (recordLayout.AlignmentWord > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentWord;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentWord - alignmentOffset;
						}
					}
					break;

				// Align 32bit data.
				case DataType.U_INT32:
				case DataType.INT32:
					if (recordLayout.AlignmentLong > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentLong;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentLong - alignmentOffset;
						}
					}
					break;

				// Align 64bit data.
				case DataType.U_INT64:
				case DataType.INT64:
					if (recordLayout.AlignmentInt64 > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentInt64;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentInt64 - alignmentOffset;
						}
					}
					break;

				// Align float data.
				case DataType.FLOAT32:
					if (recordLayout.AlignmentFloat32 > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentFloat32;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentFloat32 - alignmentOffset;
						}
					}
					break;

				case DataType.FLOAT64:
					if (recordLayout.AlignmentFloat64 > 1)
					{
						uint alignmentOffset = address % recordLayout.AlignmentFloat64;
						if (alignmentOffset > 0)
						{
							address += recordLayout.AlignmentFloat64 - alignmentOffset;
						}
					}
					break;
			}

			return address;
		}

		/// <summary>
		/// Gets raw data of standard axis point.
		/// </summary>
		/// <param name="description"><see cref="ICharacteristicDescription"/> to fetch data from.</param>
		/// <param name="rawData">Raw data of mcd queried characteristic.</param>
		/// <param name="index">Index of desired axis point value.</param>
		/// <returns>Raw data of requested axis point value.</returns>
		private static double GetStdXAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index)
		{
			// Calculate offset to X-axis data
			int offsetInData = ((int)GetXAxisPointOffsetIntoSignalData(description));

			IAxisPoints axisPtsX = description.RecordLayout.AxisPtsX;

			// Reverse index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsX.IndexIncrement) ? index : description.AxisDescriptionX.AxisPoints - 1 - index;

			// The bounds check lives in GetStdAxisPointRawData, which reports overflow with an
			// empty array that becomes NaN here.
			byte[] axisPointData=GetStdAxisPointRawData(rawData, axisPtsX.DataType, offsetInData, tempIndex);
			if (axisPointData.Length < 1)
			{
				return double.NaN;
			}

			if (axisPointData.Length > 1)
			{
				if (description.AxisDescriptionX.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || description.AxisDescriptionX.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(axisPointData);
				}
			}
			
			// The value is decoded after the swap, then scaled with the X-axis scaling, so the
			// result is a scaled axis value.
			double value = RawBytesToDouble(axisPointData, axisPtsX.DataType);

			// Apply optional scaling
			IFactorOffsetScaling fos = (IFactorOffsetScaling)description.AxisDescriptionX.OptScaling;
			if (fos == null)
			{
				return value;
			}

			return value*fos.Factor+fos.Offset;
		}

		
		/// <summary>
		/// Y-axis counterpart of GetStdXAxisPointValue: uses the Y-axis block offset, AxisPtsY and
		/// AxisDescriptionY, and returns NaN when out of range.
		/// </summary>
		private static double GetStdYAxisPointValue(ICharacteristicDescription description, byte[] rawData, int index)
		{
			// Calculate offset to Y-axis data
			int offsetInData = ((int)GetYAxisPointOffsetIntoSignalData(description));

			IAxisPoints axisPtsY = description.RecordLayout.AxisPtsY;

			// Reverse Index for DecreaseIndex order of axis points
			int tempIndex = (axisPtsY.IndexIncrement) ? index : description.AxisDescriptionY.AxisPoints - 1 - index;

			byte[] axisPointData = GetStdAxisPointRawData(rawData, axisPtsY.DataType, offsetInData, tempIndex);
			if (axisPointData.Length < 1)
			{
				return double.NaN;
			}

			if (axisPointData.Length > 1)
			{
				if (description.AxisDescriptionY.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_FORW || description.AxisDescriptionY.ByteOrder == CALVETIX.Shared.Types.ByteOrder.MOTOROLA_BACK)
				{
					Array.Reverse(axisPointData);
				}
			}

			double value = RawBytesToDouble(axisPointData, axisPtsY.DataType);

			// Apply optional scaling
			IFactorOffsetScaling fos = (IFactorOffsetScaling)description.AxisDescriptionY.OptScaling;
			if (fos == null)
			{
				return value;
			}

			return value * fos.Factor + fos.Offset;
		}

		

		/// <summary>
		/// Returns a copy of element index starting at offsetInData, with no byte swap, or an empty
		/// array if the element would pass the end of rawData.
		/// </summary>
		private static byte[] GetStdAxisPointRawData(byte[] rawData, DataType dataType, int offsetInData, int index)
		{
			int dataSize = dataType.GetDataSize();
			if (offsetInData + dataSize * (index + 1) > rawData.Length)
			{
				return new byte[0];
			}

			byte[] retVal = new byte[dataSize];
			Array.Copy(rawData, offsetInData + dataSize * index, retVal, 0, dataSize);
			
			return retVal;
		}

		/// <summary>
		/// The function values start after every axis block that comes before them in Position
		/// order, so the offset is the sum of those blocks' padded sizes. Example: X at position 1
		/// with 8 padded bytes, values at 2, Y at 3 give offset 8.
		/// </summary>
		private static uint GetDataPointOffsetIntoSignalData(ICharacteristicDescription description)
		{
			uint offsetInData = 0;

			// Has data point X-axis? It may be of type com axis.
			if (description.RecordLayout.AxisPtsX != null && description.RecordLayout.FncValues.Position > description.RecordLayout.AxisPtsX.Position)
			{
				offsetInData = description.GetStdXAxisDataSizeInBytes();
			}

			// Has data point Y-axis?
			if (description.RecordLayout.AxisPtsY != null && description.RecordLayout.FncValues.Position > description.RecordLayout.AxisPtsY.Position)
			{
				offsetInData += description.GetStdYAxisDataSizeInBytes();
			}

			return offsetInData;
		}

		/// <summary>
		/// Finds where the X-axis block starts. When X is not a standard axis, the result is the
		/// end of the padded function values, which is where the COM X reader looks. With both axes
		/// standard, the Position order decides which blocks come first.
		/// </summary>
		private static uint GetXAxisPointOffsetIntoSignalData(ICharacteristicDescription description)
		{
			uint offsetInData = 0;

			if (description.RecordLayout.AxisPtsY == null || description.AxisDescriptionY.AxisType != AxisType.StdAxis)
			{
				// No Y-axis
				if (description.RecordLayout.AxisPtsX == null || description.AxisDescriptionX.AxisType != AxisType.StdAxis)
				{
					// No X-axis
					return description.GetDataSizeInBytes();
				}
				// Standard X only: offset 0 when X comes before the values, otherwise the padded
				// value size.
				if (description.RecordLayout.AxisPtsX.Position < description.RecordLayout.FncValues.Position)
				{
					// X-axis only
					return 0;
				}
				return description.GetDataSizeInBytes();
			}

			// Y-axis
			if (description.RecordLayout.AxisPtsX == null || description.AxisDescriptionX.AxisType != AxisType.StdAxis)
			{
				// Y-axis
				offsetInData = description.GetDataSizeInBytes();
				// Only Y is standard: X data follows the values and the Y block.
				offsetInData += description.GetStdYAxisDataSizeInBytes();
				return offsetInData;
			}

			// X-axis and Y-axis check which is first
			if (description.RecordLayout.AxisPtsX.Position < description.RecordLayout.AxisPtsY.Position && description.RecordLayout.AxisPtsX.Position < description.RecordLayout.FncValues.Position)
			{
				// X is first
				return 0;
			}

			// Both axes standard. Example: values at 1, Y at 2, X at 3 give value size plus Y
			// size.
			if (description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsX.Position && description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsY.Position)
			{
				// Fnc is first
				offsetInData = description.GetDataSizeInBytes();
				if (description.RecordLayout.AxisPtsY.Position < description.RecordLayout.AxisPtsX.Position)
				{
					// Y is second
					offsetInData += description.GetStdYAxisDataSizeInBytes();
				}
			}
			else if (description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsX.Position)
			{
				// Fnc is second
				if (description.RecordLayout.AxisPtsY.Position < description.RecordLayout.FncValues.Position)
				{
					// Y is first
					offsetInData = description.GetStdYAxisDataSizeInBytes();
				}
				// Order Y, values, X or values, X, Y: X follows the values, plus Y when Y comes
				// first.
				offsetInData += description.GetDataSizeInBytes();
			}
			else if (description.RecordLayout.AxisPtsY.Position < description.RecordLayout.AxisPtsX.Position)
			{
				// Y is first
				offsetInData = description.GetStdYAxisDataSizeInBytes();
			}

			return offsetInData;
		}

		

		/// <summary>
		/// Mirror of GetXAxisPointOffsetIntoSignalData for the Y block. When neither axis is
		/// standard and X is a COM axis, Y starts after the values and the unpadded COM X data.
		/// Example: 16 bytes of values plus a COM X of 8 two-byte points puts Y at 32.
		/// </summary>
		private static uint GetYAxisPointOffsetIntoSignalData(ICharacteristicDescription description)
		{
			uint offsetInData = 0;

			if (description.RecordLayout.AxisPtsX == null || description.AxisDescriptionX.AxisType != AxisType.StdAxis)
			{
				// No Std-X-axis
				if (description.RecordLayout.AxisPtsY == null || description.AxisDescriptionY.AxisType != AxisType.StdAxis)
				{
					// No Std-Y-axis
					offsetInData = description.GetDataSizeInBytes();
					// AxisDescriptionX is dereferenced here, so it must not be null.
					if(description.AxisDescriptionX.AxisType==AxisType.ComAxis)
					{
						offsetInData +=  GetComXAxisDataSizeInBytes(description);
					}

					return offsetInData;
				}
				else if (description.RecordLayout.AxisPtsY.Position < description.RecordLayout.FncValues.Position)
				{
					// Y-axis only
					return 0;
				}
				return description.GetDataSizeInBytes();
			}
			else if (description.RecordLayout.AxisPtsY == null || description.AxisDescriptionY.AxisType != AxisType.StdAxis)
			{
				// No Y-axis
				offsetInData = description.GetDataSizeInBytes();
				// Standard X only: Y follows the values and the X block.
				offsetInData += description.GetStdXAxisDataSizeInBytes();
				return offsetInData;
			}

			// Std-X-axis and Std-Y-axis check which is first
			if (description.RecordLayout.AxisPtsY.Position < description.RecordLayout.AxisPtsX.Position && description.RecordLayout.AxisPtsY.Position < description.RecordLayout.FncValues.Position)
			{
				// Y is first
				return 0;
			}

			if (description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsX.Position && description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsY.Position)
			{
				// Fnc is first
				offsetInData = description.GetDataSizeInBytes();
				if (description.RecordLayout.AxisPtsX.Position < description.RecordLayout.AxisPtsY.Position)
				{
					// X is second
					offsetInData += description.GetStdXAxisDataSizeInBytes();
				}
			}
			else if (description.RecordLayout.FncValues.Position < description.RecordLayout.AxisPtsY.Position)
			{
				// Fnc is second
				if (description.RecordLayout.AxisPtsX.Position < description.RecordLayout.FncValues.Position)
				{
					// X is first
					offsetInData = description.GetStdXAxisDataSizeInBytes();
				}
				// Order X, values, Y or values, Y, X: Y follows the values, plus X when X comes
				// first.
				offsetInData += description.GetDataSizeInBytes();
			}
			else if (description.RecordLayout.AxisPtsX.Position < description.RecordLayout.AxisPtsY.Position)
			{
				// X is first
				offsetInData = description.GetStdXAxisDataSizeInBytes();
			}

			return offsetInData;
		}

		/// <summary>
		/// Decodes from index 0 with BitConverter in the host's byte order. Large 64-bit integers
		/// can lose precision when widened to double. Unknown types give NaN.
		/// </summary>
		private static double RawBytesToDouble(byte[] bytes, DataType dataType)
		{
			switch (dataType)
			{
				case DataType.INT8:
					return (sbyte)bytes[0];

				case DataType.U_INT8:
					return bytes[0];

				case DataType.INT16:
					return BitConverter.ToInt16(bytes, 0);

				case DataType.U_INT16:
					return BitConverter.ToUInt16(bytes, 0);

				case DataType.INT32:
					return BitConverter.ToInt32(bytes, 0);

				case DataType.U_INT32:
					return BitConverter.ToUInt32(bytes, 0);

				case DataType.FLOAT32:
					return BitConverter.ToSingle(bytes, 0);

				case DataType.INT64:
					return BitConverter.ToInt64(bytes, 0);

				case DataType.U_INT64:
					return BitConverter.ToUInt64(bytes, 0);

				case DataType.FLOAT64:
					return BitConverter.ToDouble(bytes, 0);

				default:
					return double.NaN;
			}
		}

		/// <summary>
		/// Convert rounds integers to the nearest even value at a midpoint and throws
		/// OverflowException when out of range. FLOAT32 narrows to single precision. Unknown types
		/// give an empty array, which every caller treats as nothing to write.
		/// </summary>
		private static byte[] DoubleToRawBytes(double doubleValue, DataType dataType)
		{
			byte[] temp;
			switch (dataType)
			{
				case DataType.INT8:
					// INT8 goes through short so that the low byte carries the two's-complement
					// pattern. For example, -1 gives 0xFF.
					temp = BitConverter.GetBytes((short)Convert.ToSByte(doubleValue));
					return new byte[] { temp[0] };

				case DataType.U_INT8:
					// Only element 0 is kept, which is the low byte on a little-endian host.
					temp = BitConverter.GetBytes(Convert.ToByte(doubleValue));
					return new byte[] { temp[0] };

				case DataType.INT16:
					return BitConverter.GetBytes(Convert.ToInt16(doubleValue));

				case DataType.U_INT16:
					return BitConverter.GetBytes(Convert.ToUInt16(doubleValue));

				case DataType.INT32:
					return BitConverter.GetBytes(Convert.ToInt32(doubleValue));

				case DataType.U_INT32:
					return BitConverter.GetBytes(Convert.ToUInt32(doubleValue));

				case DataType.FLOAT32:
					return BitConverter.GetBytes(Convert.ToSingle(doubleValue));

				case DataType.INT64:
					return BitConverter.GetBytes(Convert.ToInt64(doubleValue));

				case DataType.U_INT64:
					return BitConverter.GetBytes(Convert.ToUInt64(doubleValue));

				case DataType.FLOAT64:
					return BitConverter.GetBytes(doubleValue);

				default:
					return new byte[0];
			}
		}

		#endregion
	}
}
