namespace CALVETIX.Shared
{
    /// <summary>A parameter that a field command can take: its identifier and its display name.</summary>
    public class FieldParameter
    {
        public FieldParameter(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }
    }
}
