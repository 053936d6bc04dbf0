namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// TEDS parser on project level; its tables (manufacturers, templates) lie in the given
    /// application data folder.
    /// </summary>
    public class TedsParser : ITedsParser
    {
        private readonly string databasePath;

        public TedsParser(string databasePath)
        {
            this.databasePath = databasePath;
        }
    }
}
