/*
 * Header fields of a pdu message: a settable message id and a settable length, both uint.
 */
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    public interface IPduMessageHeader
    {
        uint MessageId
        {
            get;
            set;
        }

        uint Length
        {
            get;
            set;
        }
    }
}
