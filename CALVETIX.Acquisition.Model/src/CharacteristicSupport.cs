/*
 * How a protocol handles characteristics, as returned by
 * IBusConnectorImporter.SupportsCharacteristics.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum CharacteristicSupport
    {
        AsCharacteristic,
        AsMeasurement,
        Ignore
    }
}
