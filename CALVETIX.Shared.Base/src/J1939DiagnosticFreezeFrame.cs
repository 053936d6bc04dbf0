/*
 * Holds one freeze frame: the trouble code it belongs to, plus the readings captured with it. The
 * constructor takes raw bytes and words and wraps boost, engine speed, load, coolant temperature
 * and vehicle speed each in a small internal type. Each of those types keeps the raw value and
 * builds a new ScaledValue from it on every read. Torque mode and frame length stay plain bytes
 * with no scaling.
 */
namespace CALVETIX.Shared.Base
{
    using Types;

    public class J1939DiagnosticFreezeFrame : IJ1939FreezeFrame
    {
        public J1939DiagnosticFreezeFrame(J1939DiagnosticTroubleCode troubleCode,
                                          byte freezeFrameLength,
                                          byte engineTorqueMode,
                                          byte boost,
                                          ushort engineSpeed,
                                          byte enginePercentLoad,
                                          byte engineCoolantTemperature,
                                          ushort vehicleSpeed,
                                          byte[] manufacturerSpecificInformation)
        {
            FreezeFrameLength = freezeFrameLength;
            TroubleCode = troubleCode;
            EngineTorqueMode = engineTorqueMode;
            Boost = new J1939Boost(boost);
            EngineSpeed = new J1939EngineSpeed(engineSpeed);
            EnginePercentLoad = new J1939EnginePercentLoad(enginePercentLoad);
            EngineCoolantTemperature = new J1939EngineCoolantTemperature(engineCoolantTemperature);
            VehicleSpeed = new J1939VehicleSpeed(vehicleSpeed);
            // The array is stored by reference, not copied, so later changes to the caller's array
            // show through this property.
            ManufacturerSpecificInformation = manufacturerSpecificInformation;
        }

        public byte FreezeFrameLength { get; }

        public IJ1939DiagnosticTroubleCode TroubleCode { get; }

        public byte EngineTorqueMode { get; private set; }

        public IJ1939Boost Boost { get; }

        public IJ1939EngineSpeed EngineSpeed { get; }

        public IJ1939EnginePercentLoad EnginePercentLoad { get; }

        public IJ1939EngineCoolantTemperature EngineCoolantTemperature { get; }

        public IJ1939VehicleSpeed VehicleSpeed { get; }

        public byte[] ManufacturerSpecificInformation { get; }

    }

    /// <summary>
    /// Internal, so outside code sees the boost reading only through IJ1939Boost.
    /// </summary>
    internal class J1939Boost : IJ1939Boost
    {
        public J1939Boost(byte boost)
        {
            RawValue = boost;
        }

        public byte RawValue { get; }

        public ValueWithUnit ScaledValue 
        {
            // Each raw step counts 2000 pressure units, so raw 3 gives 6000.
            get { return new ValueWithUnit(RawValue * 2000d, PhysicalDimensionTypes.Pressure, 1); }
        }
    }

    internal class J1939EngineSpeed : IJ1939EngineSpeed
    {
        public J1939EngineSpeed(ushort speed)
        {
            RawValue = speed;
        }

        public ushort RawValue { get; }

        public ValueWithUnit ScaledValue 
        {
            // Each raw step is 0.125, so raw 1600 gives 200.
            get { return new ValueWithUnit(RawValue * 0.125, PhysicalDimensionTypes.Frequency, 0); }
        }
    }

    internal class J1939EnginePercentLoad : IJ1939EnginePercentLoad
    {
        public J1939EnginePercentLoad(byte percent)
        {
            RawValue = percent;
        }

        public byte RawValue { get; }

        public ValueWithUnit ScaledValue 
        {
            // Load passes through unscaled, so raw 85 reads as 85.
            get { return new ValueWithUnit(RawValue, PhysicalDimensionTypes.Percent, 0); }
        }
    }

    internal class J1939EngineCoolantTemperature : IJ1939EngineCoolantTemperature
    {
        public J1939EngineCoolantTemperature(byte temp)
        {
            RawValue = temp;
        }

        public byte RawValue { get; }

        public ValueWithUnit ScaledValue 
        {
            // Only an offset of 40 applies, so raw 0 gives -40 and raw 100 gives 60.
            get { return new ValueWithUnit(RawValue - 40, PhysicalDimensionTypes.Temperature, 0); }
        }
    }

    internal class J1939VehicleSpeed : IJ1939VehicleSpeed
    {
        public J1939VehicleSpeed(ushort speed)
        {
            RawValue = speed;
        }

        public ushort RawValue { get; }

        public ValueWithUnit ScaledValue 
        {
            // Dividing by 256d keeps the fraction, so raw 6400 gives 25 and raw 128 gives 0.5.
            get { return new ValueWithUnit(RawValue / 256d, PhysicalDimensionTypes.Speed, 1); }
        }
    }
}
