using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>MOD_COMMON of the module: the byte order (its alignments, which a record layout inherits, the importer keeps as a RecordLayout).</summary>
    public class ModCommon
    {
        public ByteOrder ByteOrder { get; set; } = ByteOrder.INTEL;
    }

    /// <summary>A FUNCTION or GROUP that names measurements and characteristics (DEF_/REF_/IN_/OUT_/LOC_MEASUREMENT, DEF_/REF_CHARACTERISTIC).</summary>
    public class FunctionalGroup
    {
        public string Name { get; set; }
        public List<string> Signals { get; } = new List<string>();
    }

    /// <summary>A GROUP or FUNCTION with sub-groups (SUB_GROUP, SUB_FUNCTION).</summary>
    public class GroupGroup
    {
        public string Name { get; set; }
    }
}
