/*
 * Lets an importer offer several elements to choose from, with dialog title and text, and receive
 * back the chosen element and protocol.
 */
using CALVETIX.Shared.Types;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public interface IImporterInterfaceMultipleElements
    {
        List<string> ImportableElements { get; }
        string ElementToImport { get; set; }
        string SelectDialogTitle { get; }
        string SelectDialogDescriptionText { get; }
        ProtocolTypes ProtocolToImport { get; set; }
    }
}
