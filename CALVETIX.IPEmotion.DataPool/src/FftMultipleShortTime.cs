using System;
using System.IO;
using CALVETIX.Shared.Types;

// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// Fft class using multiple calculations from one time signal, 
  /// </summary>
  public class FftMultipleShortTime : Fft
  {
    /// <summary>
    /// Byte width of one stored spectrum value, used to turn file lengths into column counts and
    /// offsets.
    /// </summary>
    private readonly int dataSize;

    private readonly string tmpFileAmp;
    private readonly FileStream fsAmp;
    private readonly BinaryWriter bwAmp;

    private readonly string tmpFilePhase;
    private readonly FileStream fsPhase;
    private readonly BinaryWriter bwPhase;

    private readonly string tmpFilePower;
    private readonly FileStream fsPower;
    private readonly BinaryWriter bwPower;

    private readonly bool calculateParallel;

    /// <summary>
    /// Generic constructor
    /// </summary>
    /// <param name="size">Size of fft windows</param>
    /// <param name="reference">Reference voltage 0dB</param>
    /// <param name="mode">Voltage signal scaling mode</param>
    /// <param name="weightingMode">Windowing mode for reduction of leakage</param>
    /// <param name="calculateParallel">Indicates if fft is calculated in parallel</param>
    /// <param name="suppressDbCalculation">Indicates if db calculation is suppressed or not</param>
    public FftMultipleShortTime(uint size, double reference, ScalingMode mode, WeightingMode weightingMode, bool calculateParallel = false, bool suppressDbCalculation = false)
      : base(size, reference, mode, weightingMode, suppressDbCalculation)
    {
      dataSize = DataType.FLOAT32.GetDataSize();
      this.calculateParallel = calculateParallel;

      // Temporary files are only opened in sequential mode. In parallel mode the writers stay
      // null, so the file-writing spectrum methods must not be called.
      if (!this.calculateParallel)
      {
        tmpFileAmp = Path.GetTempFileName();
        fsAmp = new FileStream(tmpFileAmp, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        bwAmp = new BinaryWriter(fsAmp);

        tmpFilePhase = Path.GetTempFileName();
        fsPhase = new FileStream(tmpFilePhase, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        bwPhase = new BinaryWriter(fsPhase);

        tmpFilePower = Path.GetTempFileName();
        fsPower = new FileStream(tmpFilePower, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        bwPower = new BinaryWriter(fsPower);
      }
    }

    /// <summary>
    /// Gets the frequency spectrum amplitudes from the buffer
    /// </summary>
    /// <returns>The amplitude spectrum values of one ffd window</returns>
    public override Signal GetAmplitudeSpectrum()
    {
      // The buffer holds interleaved pairs, so i steps by two and i/2 is the frequency bin. For a
      // window of 1024, 512 values are produced, at bins 0 to 511.
      for (int i = 0; i < algorithmWindowSize; i += 2)
      {
        // Magnitude scaled by 2/N to a single-sided amplitude. With N = 1024 and a pair (3, 4),
        // the result is 2/1024 * 5, about 0.00977.
        double value = 2.0 / algorithmWindowSize * Math.Sqrt(buffer[i] * buffer[i] + buffer[i + 1] * buffer[i + 1]);

        // A NaN in the first bin stops the window from being written at all. The file then stays a
        // whole number of windows long, and column counting stays aligned.
        if (i == 0 && double.IsNaN(value))
        {
          break;
        }

        value = CalculateWeighingMode(value);

        // The frequency of bin i/2 is deltaFrequency * i/2, which the weighting function needs.
        float valueCalculated = CalculateValueWithWeightingFunction(deltaFrequency * i / 2d, value);

        bwAmp.Write(valueCalculated);

        // NaN values are still written to keep the column length fixed, but they are left out of
        // the running amplitude range.
        if (!float.IsNaN(valueCalculated))
        {
          AmplitudeMin = Math.Min(valueCalculated, AmplitudeMin);
          AmplitudeMax = Math.Max(valueCalculated, AmplitudeMax);
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the frequency spectrum amplitudes from the buffer
    /// </summary>
    /// <param name="result">The amplitude spectrum values of one ffd window as output parameter</param>
    public void GetAmplitudeSpectrum(float[] result)
    {
      for (int i = 0; i < algorithmWindowSize; i += 2)
      {
        double value = 2.0 / algorithmWindowSize * Math.Sqrt(buffer[i] * buffer[i] + buffer[i + 1] * buffer[i + 1]);

        // Unlike the file variant, this returns early and leaves the caller's array untouched for
        // a window whose first bin is NaN.
        if (i == 0 && double.IsNaN(value))
        {
          return;
        }

        value = CalculateWeighingMode(value);

        float valueCalculated = CalculateValueWithWeightingFunction(deltaFrequency * i / 2d, value);

        // The caller's array must hold at least algorithmWindowSize/2 values.
        result[i >> 1] = valueCalculated;

        if (!float.IsNaN(valueCalculated))
        {
          AmplitudeMin = Math.Min(valueCalculated, AmplitudeMin);
          AmplitudeMax = Math.Max(valueCalculated, AmplitudeMax);
        }
      }
    }

    /// <summary>
    /// Gets the frequency spectrum powers from the buffer
    /// </summary>
    /// <returns>The power spectrum values of the ffd windows</returns>
    public override Signal GetPowerSpectrum()
    {
      for (int i = 0; i < algorithmWindowSize; i += 2)
      {
        // Power is the squared single-sided amplitude, (2/N)^2 * (re^2 + im^2). For N = 1024 and
        // the pair (3, 4), that is about 9.5e-5.
        float value = (float)(2d / algorithmWindowSize * (2d / algorithmWindowSize) * (buffer[i] * buffer[i] + buffer[i + 1] * buffer[i + 1]));

        if (i == 0 && float.IsNaN(value))
        {
          break;
        }

        bwPower.Write(value);
      }

      return null;
    }

    /// <summary>
    /// Gets the frequency spectrum phases from the buffer
    /// </summary>
    /// <returns>The phase spectrum values of the ffd window</returns>
    public override Signal GetPhaseSpectrum()
    {
      for (int i = 0; i < algorithmWindowSize; i += 2)
      {
        // Atan2 takes the imaginary part (buffer[i + 1]) as y and the real part (buffer[i]) as x.
        float value = (float)Math.Atan2(buffer[i + 1], buffer[i]);

        if (i == 0 && float.IsNaN(value))
        {
          break;
        }

        bwPhase.Write(value);
      }

      return null;
    }

    /// <summary>
    /// Overtakes the buffer to a matrix
    /// </summary>
    /// <param name="xVector">The relative time vector</param>
    /// <param name="results">amplitude spectrums as array used when calculated in parallel</param>
    /// <returns>Matrix containing all amplitude spectrums</returns>
    public override MatrixFFT GetAmplitudeSpectrum(NumericVector xVector, float[][] results)
    {
      // When fft is calculated in parallel matrix is create with StoreArray, 
      // which referes to data from FFT
      if (calculateParallel)
      {
        if (results != null)
        {
          // In parallel mode the columns wrap the per-window arrays directly, without any
          // temporary file.
          return CreateMatrixFromArray(xVector, results, valueCount);
        }

        return null;
      }

      // The writer must be flushed before Length is read, otherwise buffered bytes are missing
      // from the column count. After closing, this method cannot be called a second time.
      bwAmp.Flush();
      long length = bwAmp.BaseStream.Length;
      bwAmp.Close();
      fsAmp.Close();

      if (length == 0)
      {
        File.Delete(tmpFileAmp);
        return null;
      }

      // One column spans valueCount floats. For example, 512 * 4 = 2048 bytes, so a 20480-byte
      // file gives 10 columns. A trailing partial column is dropped by the integer division.
      long singleDataOffset = valueCount * dataSize;
      long countOfColumns = length / singleDataOffset;

      var matrix = new MatrixFFT(new NumericVector(valueCount, 0, sampleFrequency / algorithmWindowSize) { Unit = "Hz" }, xVector);
      // The file is mapped instead of being read into memory. The columns below reference it by
      // byte offset.
      Stream s = FileReferenceHandler.Instance.CreateFileMapping(tmpFileAmp, true);
      long lastReference = 0;

      for (int i = 0; i < countOfColumns; i++)
      {
        // Each column reads valueCount floats starting at lastReference, with a stride of
        // dataSize.
        NumericVector column = new NumericVector(valueCount, DataType.FLOAT32, s, (ushort)dataSize, lastReference, dataSize, 0ul, 0, true) { ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft };

        matrix.AddColumn(column);
        lastReference += singleDataOffset;
      }

      return matrix;
    }

    /// <summary>
    /// Windows whose array is null are skipped, so the matrix can end up with fewer columns than
    /// xVector has timestamps.
    /// </summary>
    private MatrixFFT CreateMatrixFromArray(NumericVector xVector, float[][] results, int valueCount)
    {
      // timeStamps
      long sizeOfMatrix = xVector.Count;

      var matrix = new MatrixFFT(new NumericVector(valueCount, 0, sampleFrequency / algorithmWindowSize) { Unit = "Hz" }, xVector);

      // one value for every length
      for (int i = 0; i < sizeOfMatrix; i++)
      {
        if (results[i] != null)
        {
          var arrayStore = new ArrayFloatValueStore(results[i]);
          var column = new NumericVector(DataType.FLOAT32, arrayStore) { ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft };

          matrix.AddColumn(column);
        }
      }

      matrix.ColumnDataFormatType = DataType.FLOAT32;
      return matrix;
    }

    /// <summary>
    /// Overtakes the buffer to a matrix
    /// </summary>
    /// <param name="xVector">The relative time vector</param>
    /// <returns>Matrix containing all phase spectrums</returns>
    public override MatrixFFT GetPhaseSpectrum(NumericVector xVector)
    {
      // will not be calculated Parallel
      if (calculateParallel)
        return null;

      // Same flush, close, and map sequence as the amplitude file. Each temporary file can be
      // turned into a matrix only once.
      bwPhase.Flush();
      long length = bwPhase.BaseStream.Length;
      bwPhase.Close();
      fsPhase.Close();

      if (length == 0)
      {
        File.Delete(tmpFilePhase);
        return null;
      }

      long singleDataOffset = valueCount * dataSize;
      long countOfColumns = length / singleDataOffset;

      var matrix = new MatrixFFT(new NumericVector(valueCount, 0, sampleFrequency / algorithmWindowSize) { Unit = "Hz" }, xVector);
      Stream s = FileReferenceHandler.Instance.CreateFileMapping(tmpFilePhase, true);
      long lastReference = 0;

      for (int i = 0; i < countOfColumns; i++)
      {
        NumericVector column = new NumericVector(valueCount, DataType.FLOAT32, s, (ushort)dataSize, lastReference, dataSize, 0ul, 0, true) { ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft };
        matrix.AddColumn(column);
        lastReference += singleDataOffset;
      }

      return matrix;
    }

    /// <summary>
    /// Overtakes the buffer to a matrix
    /// </summary>
    /// <param name="xVector">The relative time vector</param>
    /// <returns>Matrix containing all power spectrums</returns>
    public override MatrixFFT GetPowerSpectrum(NumericVector xVector)
    {
      // will not be calculated Parallel
      if (calculateParallel)
        return null;

      // Same flush, close, and map sequence as the amplitude file. Each temporary file can be
      // turned into a matrix only once.
      bwPower.Flush();
      long length = bwPower.BaseStream.Length;
      bwPower.Close();
      fsPower.Close();

      if (length == 0)
      {
        File.Delete(tmpFilePower);
        return null;
      }

      long singleDataOffset = valueCount * dataSize;
      long countOfColumns = length / singleDataOffset;

      var matrix = new MatrixFFT(new NumericVector(valueCount, 0, sampleFrequency / algorithmWindowSize) { Unit = "Hz" }, xVector);
      Stream s = FileReferenceHandler.Instance.CreateFileMapping(tmpFilePower, true);
      long lastReference = 0;

      for (int i = 0; i < countOfColumns; i++)
      {
        NumericVector column = new NumericVector(valueCount, DataType.FLOAT32, s, (ushort)dataSize, lastReference, dataSize, 0ul, 0, true) { ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft };

        matrix.AddColumn(column);
        lastReference += singleDataOffset;
      }

      return matrix;
    }
  }
}
