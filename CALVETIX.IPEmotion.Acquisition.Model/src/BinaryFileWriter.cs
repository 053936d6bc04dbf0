/*
 * Turns a numeric signal into a flat binary sample file for one output channel. The DataObject
 * overload pulls a NumericVector out of the container kinds it knows. U_INT64 vectors are copied
 * element by element, and everything else goes to the list overload. That overload scales each
 * value into the channel's raw units, clamps it with GetFormattedValue, puts the channel's
 * no-value pattern in place of NaN, and writes one little-endian sample per value with
 * BinaryWriter. Both overloads open the target with FileMode.CreateNew, so the file must not exist
 * yet; PrepareAcquisitionFile deletes it first.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.DataPool;
using System.IO;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Binary File Write					Fx
    ///	Writes binary file with data stream witch is used as internal iff-data stream.
    /// </summary>
    public static class BinaryFileWriter
    {
        /// <summary>
        /// Clamps to the raw range of the target type so the Convert calls below do not overflow;
        /// for example, 300 becomes 127 for INT8, assuming BinaryMax/BinaryMin return that type's
        /// limits.
        /// </summary>
        private static double GetFormattedValue(DataType dataType, double value)
        {
            // Comparisons with NaN are false, so NaN would pass through unchanged; the writers
            // below never pass NaN here because they substitute the no-value pattern first. An
            // infinite scaled value is pulled to the limit.
            if (value > dataType.BinaryMax())
            {
                value = dataType.BinaryMax();
            }
            if (value < dataType.BinaryMin())
            {
                value = dataType.BinaryMin();
            }
            return value;
        }
        /// <summary>
        /// Creates internal stream iff file.
        /// </summary>
        /// <param name="binaryFileName"></param>
        /// <param name="dataObject"></param>
        /// <param name="outputChannel"></param>
        public static void WriteBinaryData(string binaryFileName, DataObject dataObject, Channel outputChannel)
        {
            // Without a channel there is no target data type, so nothing is written and no file is
            // created.
            if (outputChannel == null)
                return;

            // The type checks run one after another, so a later match overwrites an earlier one.
            // If no check matches, or the first vector of a SharedTimeComponentObject is not a
            // NumericVector, signalVector ends up null.
            NumericVector signalVector = null;
            if (dataObject is NumericVector)
            {
                signalVector = dataObject as NumericVector;
            }
            if (dataObject is DataPool.Signal)
            {
                // For a Signal only its Y vector is written.
                signalVector = (dataObject as DataPool.Signal).Y;
            }
            if (dataObject is SharedTimeComponentObject && (dataObject as SharedTimeComponentObject).Vectors.Count > 0)
            {
                // Only the first vector is used; an empty Vectors collection skips this branch.
                signalVector = (dataObject as SharedTimeComponentObject).Vectors[0] as NumericVector;
            }

            // U_INT64 vectors come from IPEmotion files whose raw elements already match the
            // internal stream layout, so they are copied as they are without scaling.
            if (signalVector != null && signalVector.DataFormatType == DataType.U_INT64)
            {
                // Special case: imported IPEmotion file (equal to its internal iff-file).
                FileStream binaryFile = new FileStream(binaryFileName, FileMode.CreateNew);
                BinaryWriter binaryFileWriter = new BinaryWriter(binaryFile);
                // Elements are written in index order with no header, scaling, clamping or NaN
                // handling; GetBinaryElement supplies the stored raw element.
                for (int i = 0; i < signalVector.Count; i++)
                {
                    binaryFileWriter.Write(signalVector.GetBinaryElement(i));
                }
                // Closing the BinaryWriter also closes the FileStream, so the following Close has
                // no further effect.
                binaryFileWriter.Close();
                binaryFile.Close();
            }
            else // General case.
            {
                // A null vector becomes an empty list, so the general path still creates the file
                // with zero samples, as long as the channel's data type is supported.
                WriteBinaryData(binaryFileName, (IList<double>)signalVector ?? new List<double>(), outputChannel);
            }
        }

        /// <summary>
        /// Convert the input values to target data type and write them to IFF-file stream.
        /// </summary>
        /// <param name="binaryFileName"></param>
        /// <param name="values"></param>
        /// <param name="outputChannel"></param>
        /// <exception cref="Exception">Failed to convert data type.</exception>
        public static void WriteBinaryData(string binaryFileName, IList<double> values, Channel outputChannel)
        {
            // Returns before the file is opened, so a null list leaves no file behind.
            if (outputChannel == null || values == null)
                return; // nothing to do.

            // CreateNew throws IOException if the file already exists. The file is opened outside
            // the try, so such a failure is not rewrapped and nothing needs closing.
            FileStream binaryFile = new FileStream(binaryFileName, FileMode.CreateNew);
            BinaryWriter binaryFileWriter = new BinaryWriter(binaryFile);
            try
            {
                // Each case writes one value of the channel's raw type per input, so the sample
                // size is fixed by the type. INT8, BIT and U_INT8 take 1 byte, the 16-bit types 2,
                // the 32-bit types and FLOAT32 4, and the 64-bit types and FLOAT64 8.
                switch (outputChannel.DataType)
                {
                    case DataType.INT8:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            sbyte output;
                            // NaN marks a missing sample and is replaced by the channel's no-value
                            // pattern instead of being converted, since Convert.ToSByte throws on
                            // NaN.
                            if (double.IsNaN(input))
                            {
                                // The unchecked cast reinterprets the first pattern byte as
                                // signed; for example 0xFF becomes -1.
                                output = unchecked((sbyte)outputChannel.NoValueValue[0]);
                            }
                            else
                            {
                                // The engineering value becomes a raw value as (input -
                                // ScalingOffset) / ScalingFactor. For example, input 12.5 with
                                // offset 2.5 and factor 0.5 gives 20, which is then clamped to the
                                // type's range.
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                // Convert rounds to the nearest integer with ties to even, so 2.5
                                // becomes 2 and 3.5 becomes 4.
                                output = Convert.ToSByte(computed);
                            }
                            // output is declared sbyte, so each sample is written as 1 byte.
                            binaryFileWriter.Write(output);
                        }
                        break;
                    // BIT is stored like INT8, as one signed byte per sample, but clamped to the
                    // BIT type's own limits.
                    case DataType.BIT:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            sbyte output;
                            if (double.IsNaN(input))
                            {
                                output = unchecked((sbyte)outputChannel.NoValueValue[0]);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToSByte(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.INT16:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            short output;
                            if (double.IsNaN(input))
                            {
                                // Multi-byte no-value patterns are read from the start of
                                // NoValueValue in the machine's byte order; the array must hold at
                                // least as many bytes as the type is wide.
                                output = BitConverter.ToInt16(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToInt16(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.INT32:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            int output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToInt32(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToInt32(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.INT64:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            Int64 output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToInt64(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToInt64(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.U_INT8:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            byte output;
                            if (double.IsNaN(input))
                            {
                                // Unsigned bytes take the first pattern byte directly, with no
                                // reinterpreting cast.
                                output = outputChannel.NoValueValue[0];
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToByte(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.U_INT16:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            ushort output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToUInt16(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToUInt16(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.U_INT32:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            uint output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToUInt32(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                output = Convert.ToUInt32(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.U_INT64:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            ulong output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToUInt64(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                // Negative raw values are pulled up to BinaryMin before
                                // conversion, so Convert.ToUInt64 only sees values within the
                                // clamped range.
                                output = Convert.ToUInt64(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    case DataType.FLOAT32:
                        for (int i = 0; i < values.Count; i++)
                        {
                            double input = values[i];
                            float output;
                            if (double.IsNaN(input))
                            {
                                output = BitConverter.ToSingle(outputChannel.NoValueValue, 0);
                            }
                            else
                            {
                                double computed = GetFormattedValue(outputChannel.DataType, (input - outputChannel.ScalingOffset) / outputChannel.ScalingFactor);
                                // FLOAT32 is also scaled and clamped; Convert.ToSingle rounds the
                                // double to the nearest float.
                                output = Convert.ToSingle(computed);
                            }
                            binaryFileWriter.Write(output);
                        }
                        break;
                    // Double stands for double precision as requested from User (U30011 Server: FMU: DataType Double)
                    case DataType.FLOAT64:
                        // Unlike every other case, ScalingOffset and ScalingFactor are not applied
                        // here, so the file holds the input values themselves as 8-byte doubles.
                        for (int i = 0; i < values.Count; i++)
                        {
                            // FLOAT64 needs no conversion, clamping or NaN substitution; NaN is
                            // written as it is.
                            binaryFileWriter.Write(values[i]);
                        }
                        break;
                    default:
                        // An unlisted type aborts the write. The finally block still closes the
                        // file, which stays on disk without samples.
                        throw new Exception(Resources.CONVERSION_NOT_SUPPORTED);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including conversion overflow, is rethrown as a plain Exception
                // carrying only the message. PrepareAcquisitionFile catches it, traces it and
                // deletes the partial file.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so samples written before an error remain in the
                // file.
                binaryFileWriter.Close();
                binaryFile.Close();
            }
        }
    }
}
