/*
 * Reports, for a property name, whether that property of an imported object may be edited.
 */
namespace CALVETIX.Import.Interfaces
{
    public interface ISynchronizableImporterObject
    {
        bool IsPropertyEditable(string propertyName);
    }
}
