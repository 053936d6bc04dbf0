using System; using System.Linq;using System.Text;using System.Collections.Generic;using System.ComponentModel;using CALVETIX.Shared.Base;namespace CALVETIX.IPEmotion.DataPool{using Shared.MathWrapper;using Shared.Types;

/// Defines a base class for fast fourier transformations.
/// This implementation is near to direct port of the CALVETIX MATLAB Code.
public class Fft
{private WindowType windowType;protected readonly float[] buffer;protected readonly float[] window;protected int valueCount;protected bool suppressDbCalculation;protected MklFft mklFft;public Fft( uint size)
{windowSize = size;int logarithm = (int)System.Math.Log(windowSize, 2);algorithmWindowSize = (uint)System.Math.Pow(2, logarithm);
// Calculate data type size.
valueCount = (int)(algorithmWindowSize / 2);buffer = new float[2 * algorithmWindowSize];window = new float[algorithmWindowSize];this.WindowType = WindowType.NoWindow;mklFft = new MklFft((int)algorithmWindowSize);AmplitudeMax = double.MinValue;AmplitudeMin = double.MaxValue;Mode = ScalingMode.Linear;AmplitudeWeightingMode = WeightingMode.PEAK;this.DecibelReferenceValue = 1d;}/// Initializes a new instance of the <see cref="Fft"/> class.
/// <summary>
/// The size is rounded down to a power of two. For example, 5000 gives log2 of 12.29, truncated to
/// 12, so 4096 is used. A reference of zero or NaN becomes 1 so that the dB division stays defined.
/// </summary>
public Fft( uint size, double reference, ScalingMode mode, WeightingMode weightingMode, bool suppressDbCalculation = false)
{windowSize = size;int logarithm = (int)System.Math.Log(windowSize, 2);algorithmWindowSize = (uint)System.Math.Pow(2, logarithm);valueCount = (int)(algorithmWindowSize / 2);buffer = new float[2 * algorithmWindowSize];window = new float[algorithmWindowSize];this.WindowType = WindowType.NoWindow;mklFft = new MklFft((int)algorithmWindowSize);AmplitudeMax = double.MinValue;AmplitudeMin = double.MaxValue;Mode = mode;AmplitudeWeightingMode = weightingMode;if (double.IsNaN(reference) || reference.Equals(0)){reference = 1d;}DecibelReferenceValue = reference;this.suppressDbCalculation = suppressDbCalculation;}
/// Defines the given weight mode of the <see cref="Fft"/> type.
public enum WeightingMode{RMS,PEAK,PEAKTOPEAK,}private uint windowSize = 4096;/// Defines the size of the buffer of the type <see cref="Fft"/>.
/// supported by the underlying algorithm.
protected readonly uint algorithmWindowSize = 4096;/// Gets or sets the weighting mode of the amplitude. 
protected WeightingMode AmplitudeWeightingMode{ get; set; }
/// Gets or sets the scaling mode.
protected ScalingMode Mode{ get; set; }
/// Gets or sets the reference value used by DB calculation mode. 
protected double DecibelReferenceValue{ get; set; }

/// Gets or sets <see cref="WindowType"/> of the fft.
public WindowType WindowType{get{ return this.windowType; }
// Setting the window type refills the window table at once, so a later Calculate always uses the
// current window.
set{this.windowType = value;this.FillWindow();}}

/// Gets the sample frequency set by <see cref="SetTimeData"/>.
public double SampleFrequency{get{ return this.sampleFrequency; }
}	protected double sampleFrequency = 1;protected double deltaFrequency = 1;public double AmplitudeMax{ get; protected set; }
public double AmplitudeMin{ get; protected set; }

/// Initiates the FFT calculation.
public void Calculate(){this.CalcWindow();this.CalcFft();}/// Sets the given time data to calculate the FFT.
/// <param name="timeChannel">
/// The binary time data.
/// </param>
/// <param name="startIndex">
/// The start index.
/// </param>
public void SetTimeData( INumericVector timeChannel, int startIndex)
{
// Frequency resolution is the sample rate divided by the power-of-two size. For example, 1000 Hz
// with 1024 points gives about 0.977 Hz per bin.
sampleFrequency = GetSampleFrequency(timeChannel);
deltaFrequency = sampleFrequency / algorithmWindowSize;
/// Reset is neccessary, since it is possible that x-value is high enough, but y-scale
/// is to small to fill the buffer completely.
System.Array.Clear(buffer, 0, buffer.Length);
/// Step count (= windowsize for simplicity).
int endIndex = System.Math.Min((int)algorithmWindowSize, timeChannel.Count);
// Samples are copied into the even (real) slots, which leaves the odd (imaginary) slots at zero.
// Fewer samples than the size leave the rest of the buffer zero-padded. A store enumerator that
// does not yield doubles leaves the buffer all zero.
var it = timeChannel.GetStoreEnumerator(startIndex, startIndex + endIndex - 1, 1) as IEnumerator<double>;if (it == null){return;}
int index = 0;while (it.MoveNext()){buffer[index++ << 1] = (float)timeChannel.ConvertStoreValueToScaledValue(it.Current);}}

/// Adds the window multiplication.
internal void CalcWindow(){if (this.windowType == WindowType.NoWindow){return;}for (int i = 0; i < algorithmWindowSize; ++i){buffer[2 * i] *= window[i];}}
/// Initializes the window.
internal void FillWindow(){switch (this.windowType){case WindowType.NoWindow:int length = (int)algorithmWindowSize;
for (int i = 0; i < length; ++i){window[i] = 1;}return;case WindowType.Blackmann:int length2 = (int)algorithmWindowSize;double rad2 = 2 * System.Math.PI / (algorithmWindowSize - 1);
for (int i = 0; i < length2; ++i){window[i] = (float)(0.42 - 0.5 * System.Math.Cos(rad2 * i) + 0.08 * System.Math.Cos(2 * rad2 * i));}return;case WindowType.Bartlett:int length3 = (int)algorithmWindowSize;
for (int i = 0; i < length3; ++i){window[i] = (float)(1 - System.Math.Abs(i - (algorithmWindowSize - 1) / 2.0) / ((algorithmWindowSize - 1) / 2.0));}break;case WindowType.BartlettHann:int length4 = (int)algorithmWindowSize;
for (int i = 0; i < length4; ++i){window[i] = (float)(0.62 - 0.48 * System.Math.Abs((double)i / (algorithmWindowSize - 1) - 0.5) -0.38 * System.Math.Cos(2 * System.Math.PI * i / (algorithmWindowSize - 1)));}return;case WindowType.Hamming:int length5 = (int)algorithmWindowSize;double rad5 = 2 * System.Math.PI / (algorithmWindowSize - 1);
for (int i = 0; i < length5; ++i){window[i] = (float)(0.54 - 0.46 * System.Math.Cos(rad5 * i));}return;case WindowType.Hanning:int length6 = (int)algorithmWindowSize;double rad6 = 2 * System.Math.PI / (algorithmWindowSize - 1);
for (int i = 0; i < length6; ++i){window[i] = (float)(0.5 - 0.5 * System.Math.Cos(rad6 * i));}return;}}
/// Computes the Fast Fourier Transform.
internal void CalcFft(){mklFft.ComputeForward(buffer, buffer);}
/// Gets the amplitude spectrum.
/// <returns>
/// The amplitude spectrum.
/// </returns>
public virtual Signal GetAmplitudeSpectrum(){
Signal amplitude = new Signal(0, this.deltaFrequency, (int)(this.algorithmWindowSize / 2), DataType.FLOAT32);
// The loop steps by two over algorithmWindowSize, so it reads complex pairs from only the first
// half of the buffer, and each output bin i/2 has frequency deltaFrequency * i / 2. The factor 2/N
// turns the magnitude into a one-sided amplitude. AmplitudeMin and AmplitudeMax are only ever
// widened and never reset, so they keep their values across calls.
for (int i = 0; i < algorithmWindowSize; i += 2){var value = 2.0 / algorithmWindowSize * System.Math.Sqrt(buffer[i] * buffer[i] + buffer[i + 1] * buffer[i + 1]);amplitude[i / 2] = value;if (!double.IsNaN(value)){value = CalculateWeighingMode(value);float newValue = CalculateValueWithWeightingFunction(deltaFrequency * i / 2, value);
if (!float.IsNaN(newValue)){amplitude[i / 2] = newValue;AmplitudeMin = System.Math.Min(newValue, AmplitudeMin);AmplitudeMax = System.Math.Max(newValue, AmplitudeMax);}}}amplitude.X.Unit = "Hz";amplitude.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft;return amplitude;}/// Gets the power spectrum.
public virtual Signal GetPowerSpectrum(){Signal power = new Signal(0, this.deltaFrequency, (int)(this.algorithmWindowSize / 2), DataType.FLOAT32);
// The squared magnitude is scaled by (2/N)^2, which is the square of the amplitude scaling. No
// weighting and no dB conversion is applied here.
for (int i = 0; i < algorithmWindowSize; i += 2){var value = 2.0 / algorithmWindowSize * (2.0 / algorithmWindowSize) * (buffer[i] * buffer[i] + buffer[i + 1] * buffer[i + 1]);power[i / 2] = value;}power.X.Unit = "Hz";power.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft;return power;}/// Gets the phase spectrum.
/// <returns>
/// The phase spectrum.
/// </returns>
public virtual Signal GetPhaseSpectrum(){var phase = new Signal(0, this.deltaFrequency, (int)(this.algorithmWindowSize / 2), DataType.FLOAT32);
// Atan2 receives the imaginary part as its first argument and the real part as its second.
for (int i = 0; i < algorithmWindowSize; i += 2){var value = System.Math.Atan2(buffer[i + 1], buffer[i]);phase[i / 2] = value;}phase.X.Unit = "Hz";phase.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Fft;return phase;}/// Calculates the effect of the correction of the weighting mode to the given amplitude value.
/// <param name="value">
/// The origin value.
/// </param>
/// <returns>
/// The changed value.
/// </returns>
protected double CalculateWeighingMode(double value){switch (this.AmplitudeWeightingMode){case WeightingMode.RMS:value /= System.Math.Sqrt(2);break;case WeightingMode.PEAKTOPEAK:value *= 2;break;}return value;}/// Calculates the effect of the scaling to the given amplitude value.
/// <param name="frequency">
/// The frequency of this value.
/// </param>
/// <returns>
/// The changed value.
/// </returns>
protected float CalculateValueWithWeightingFunction(double frequency, double value){
switch (Mode){
// Each weighted mode returns NaN at 0 Hz or for a zero amplitude, so the DC bin never gets a
// logarithm of zero. The caller then keeps the unweighted amplitude for that bin.
case ScalingMode.DBA:if (frequency.Equals(0) || value.Equals(0)){return float.NaN;}var f4A = System.Math.Pow(frequency, 4) * System.Math.Pow(12200, 2);var f2A = System.Math.Pow(frequency, 2) + System.Math.Pow(20.6, 2);var f2B = System.Math.Pow(frequency, 2) + System.Math.Pow(107.7, 2);var f2C = System.Math.Pow(frequency, 2) + System.Math.Pow(737.9, 2);var f2D = System.Math.Pow(frequency, 2) + System.Math.Pow(12200, 2);var correctionDb = f4A / (f2A * System.Math.Sqrt(f2B * f2C) * f2D) * System.Math.Pow(10, 0.1);value = correctionDb * value;break;
case ScalingMode.DBC:if (frequency.Equals(0) || value.Equals(0)){return float.NaN;}var f2ACfor = System.Math.Pow(frequency, 2) * System.Math.Pow(12200, 2);var f2BCfor = System.Math.Pow(frequency, 2) + System.Math.Pow(20.6, 2);var f2DCfor = System.Math.Pow(frequency, 2) + System.Math.Pow(12200, 2);
correctionDb = f2ACfor / (f2BCfor * f2DCfor) * System.Math.Pow(10, 0.003);value = correctionDb * value;break;
case ScalingMode.DBB:if (frequency.Equals(0) || value.Equals(0)){return float.NaN;}var f4BDb = System.Math.Pow(frequency, 3) * System.Math.Pow(12200, 2);var f2ADb = System.Math.Pow(frequency, 2) + System.Math.Pow(20.6, 2);var f2BDb = System.Math.Pow(frequency, 2) + System.Math.Pow(158.5, 2);var f2CDb = System.Math.Pow(frequency, 2) + System.Math.Pow(12200, 2);
correctionDb = f4BDb / (f2ADb * System.Math.Sqrt(f2BDb) * f2CDb) * System.Math.Pow(10, 0.0085);value = correctionDb * value;break;
case ScalingMode.DBD:if (frequency.Equals(0) || value.Equals(0)){return float.NaN;}var DenomFactorK = 6.8966888496476 * System.Math.Pow(10, -5);var numerator = (System.Math.Pow(1.03791848E+6 - System.Math.Pow(frequency, 2), 2) + 1.08076816E+6 * System.Math.Pow(frequency, 2));var denominator = (System.Math.Pow(9.837328E+6 - System.Math.Pow(frequency, 2), 2) + 1.1723776E+7 * System.Math.Pow(frequency, 2));var numberRatio = numerator / denominator;var term1 = System.Math.Pow(frequency, 2) + 79919.29;var term2 = System.Math.Pow(frequency, 2) + 1.3456E+6;var resTerm = frequency / DenomFactorK * System.Math.Sqrt(numberRatio / (term1 * term2));
correctionDb = resTerm;value = correctionDb * value;break;}
// With suppression enabled, the weighted linear amplitude is returned without any conversion to
// dB.
if (this.suppressDbCalculation){return (float)value;}
switch (Mode){
// The plain dB mode maps zero to NaN. The weighted modes already returned NaN for zero above.
case ScalingMode.DB:
// 0 no value in db representation
if (value.Equals(0)){return float.NaN;}return (float)(20 * System.Math.Log10(value / DecibelReferenceValue));case ScalingMode.DBA:case ScalingMode.DBC:case ScalingMode.DBB:case ScalingMode.DBD:return (float)(20 * System.Math.Log10(value / DecibelReferenceValue));default:return (float)value;}}
/// Gets the specific parameters for FFT calculation.
/// <param name="vector">The vector containing the measurement value that should be converted by FFT.</param>
/// <param name="windowSize">
/// Size of the used window.
/// </param>
/// <param name="sampleRate">
/// Sample rate of the time channel most likely in hz.
/// </param>
/// <param name="blockDuration">Block duration most likely in ms.</param>
/// <param name="frequencyResolution">
/// Frequency resolution most likely in hz.
/// </param>
public static void GetFftSpecificParameters(INumericVector vector, uint windowSize, out double sampleRate, out double blockDuration, out double frequencyResolution)
{int logarithm = (int)System.Math.Log(windowSize, 2);windowSize = (uint)System.Math.Pow(2, logarithm);

// The size is rounded down to a power of two, the same way as in the constructor, so these
// parameters match the FFT that is actually computed.
sampleRate = GetSampleFrequency(vector);blockDuration = windowSize / sampleRate;frequencyResolution = sampleRate / windowSize;}
private static double GetSampleFrequency(INumericVector timeChannel){
double sampleFrequency = 1;double deltaTime = 1;

// For explicit time values, the first non-zero, non-NaN step among the first ten intervals is
// used. If none is found, the step stays 1.
if (timeChannel is Signal){Signal signal = timeChannel as Signal;if (signal.X.IsImplicit && signal.X.ImplicitDeltaValue != 0d){deltaTime = signal.X.ImplicitDeltaValue;}else if (signal.X.Count >= 2){for (int i = 0; i < System.Math.Min(Convert.ToInt64(signal.X.Count - 1), 10L); i++){var delta = signal.X[i + 1] - signal.X[i];if (!double.IsNaN(delta) && delta != 0){deltaTime = delta;break;}}}
if (signal.X.IsTimeFormat && !signal.X.IsRelativeTime){// Division 10000000 ticks/s 
// Absolute time values count 100 ns ticks. For example, a step of 10000 ticks gives 1000 Hz.
sampleFrequency = 10000000 / deltaTime;}else{sampleFrequency = 1 / deltaTime;}}else if (timeChannel is NumericVector){
/// The assumption is that delta value is constant
var nv = timeChannel as NumericVector;if (TestDriveHelper.IsTestDriveMeasurement(nv.DataGroup)){
// A vector that is not a Signal gets a rate only from a test-drive relative time channel.
// Otherwise the rate stays 1.
NumericVector relativeTimeChannel = TestDriveHelper.GetRelativeTimeChannel(nv.DataGroup, nv);if (relativeTimeChannel != null){return TimeRangeTool.GetSampleRateOfNonCyclicTimeVector(relativeTimeChannel);}}}return sampleFrequency;}/// Must be overriden by algorithms which are capable to calculate matrix rep.
/// <param name="time">Must be the y-axis. Defines the value range for the y axis.</param>
/// <param name="results">
/// If not null, do not allocate a new matrix; just fill and return this one.
/// </param>
/// <returns>
/// And off sets for y axis.
/// </returns>
public virtual MatrixFFT GetAmplitudeSpectrum(NumericVector time, float[][] results){return null;}

/// Must be overriden by algorithms which are capable to calculate matrix rep.
/// <param name="time">Must be the y-axis. Defines the value range for the y axis.</param>
/// <returns>
/// And off sets for y axis.
/// </returns>
public virtual MatrixFFT GetPhaseSpectrum(NumericVector time){return null;}

/// Must be overriden by algorithms which are capable to calculate matrix rep.
/// <param name="time">Must be the y-axis. Defines the value range for the y axis.</param>
/// <returns>
/// And off sets for y axis.
/// </returns>
public virtual MatrixFFT GetPowerSpectrum(NumericVector time){return null;}
/// Enumeration of the scaling mode.
public enum ScalingMode : int{Linear,
DB,
DBA,
DBC,
DBB,DBD,}}
}
