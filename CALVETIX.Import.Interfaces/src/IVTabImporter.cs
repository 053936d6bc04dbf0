/*
 * A verbal-table scaling that also carries a table type, an identifier and a comment for import.
 */
using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{
    public interface IVTabImporter : IVTabScaling
    {
        CompuVTabType TableType { get; }
        
        string Identifier { get; set; }
        string Comment { get; set; }
    }
}
