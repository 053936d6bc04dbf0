/*
 * Pairs an SPN number with its name. The parsers shown pass an empty name when the lookup finds no
 * match.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939SuspectParameterNumber : IJ1939SuspectParameterNumber
    {
        public J1939SuspectParameterNumber(int spn, string name)
        {
            Value = spn;
            Name = name;
        }

        public int Value { get; }
        public string Name { get; }
    }
}
