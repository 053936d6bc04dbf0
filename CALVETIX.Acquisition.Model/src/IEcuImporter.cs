/*
 * Extends the ECU interface with one settable project name.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Xml.Serialization;

namespace CALVETIX.Acquisition.Model
{
    public interface IEcuImporter : IEcu
    {
        string ProjectName { get; set; }
    }
}
