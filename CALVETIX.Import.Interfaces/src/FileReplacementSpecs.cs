/*
 * Records, for each ECU, a file to be replaced, its replacement and whether it is a diagnostic
 * file. FileReplacementSpecs keeps these records in a list and can return all of their old file
 * names.
 */
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public class FileReplacementSpec
    {
        private readonly string ecuName;
        private readonly string oldFileName;
        private readonly bool isDiagnosticFile;
        private string newFileName = string.Empty;

        public FileReplacementSpec(string ecu, string oldFile, bool diagnostic)
        {
            ecuName = ecu;
            oldFileName = oldFile;
            isDiagnosticFile = diagnostic;
            SelectNewVariant = false; // never automatically select a new variant => always ask the user (if there are more than 1 choice)
        }

        public string EcuName
        {
            get { return ecuName; }
        }

        /// <summary>
        /// Falls back to the old name while no new name is set, so a spec for old file A with no
        /// new name reports A.
        /// </summary>
        public string NewFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(newFileName))
                {
                    return newFileName;
                }
                else
                {
                    return oldFileName;
                }
            }
            set
            {
                // Null and empty are both stored as empty, which makes the getter fall back again,
                // so assigning null after a new name restores the old name.
                newFileName = !string.IsNullOrEmpty(value) ? value : string.Empty;
            }
        }

        public string OldFileName
        {
            get { return oldFileName; }
        }

        public bool IsDiagnosticFile
        {
            get { return isDiagnosticFile; }
        }

        public bool SelectNewVariant { get; set; }
    }


    public class FileReplacementSpecs : List<FileReplacementSpec>
    {
        /// <summary>
        /// Builds a new list on every read, in list order and keeping duplicates, so changing the
        /// returned list does not change the specs.
        /// </summary>
        public List<string> OldFileNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (FileReplacementSpec spec in this)
                {
                    names.Add(spec.OldFileName);
                }
                return names;
            }
        }
    }
}
