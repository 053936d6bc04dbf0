/*
 * Declares a FibexObject subtype with no members, reading only inherited values.
 */
namespace CALVETIX.Import.FibexImporter
{
    public class FibexController : FibexObject
    {
    }
}
