/*
 * An imported signal that also carries the identifier of a verbal table.
 */
using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{
    public interface IImportedDialogSignal : IImportedSignal
    {
        string VTabIdentifier
        {
            get;
            set;
        }
    }
}
