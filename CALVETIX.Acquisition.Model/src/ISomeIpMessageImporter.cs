/*
 * Extends a SomeIp message for importing with a comment, cycle time, cyclic flag, sender and
 * receiver names, the same members IPduMessageImporter adds.
 */
namespace CALVETIX.Acquisition.Model
{
    public interface ISomeIpMessageImporter : ISomeIpMessage
    {
        string Comment
        {
            get;
            set;
        }

        double CycleTime
        {
            get;
            set;
        }

        bool Cyclic
        {
            get;
            set;
        }

        string Sender
        {
            get;
            set;
        }

        string ReceiverNames { get; set; }
    }
}
