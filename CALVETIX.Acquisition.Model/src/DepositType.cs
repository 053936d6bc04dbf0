/*
 * Deposit mode returned by IAxisDescription.DepositType; Absolute is value 0.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum DepositType
    {
        Absolute,
        Difference
    }
}
