using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// A J1939 diagnostic message is a MAL message for a J1939 network containing a value for diagnostic purposes.
    /// </summary>
    /// <remarks>
    /// <para>The length of the diagnostic message is defined by the dlc parameter.</para>
    /// <para>The message may be cyclic with a defined "Cycle time" parameter. 
    /// Boolean parameter "Cyclic" switches between the different modes. 
    /// </para><para>
    /// It contains a list of SignalJ1939. 
    /// This list describes the contents of the J1939 message in more detail.
    /// For each value of the message there is a J1939 signal within the message.
    /// Each value of the message uses a certain position within the list of bits in the message. 
    /// Different signal contents may extend over boundaries, such as the 8 bit limit of each byte, but they MUST NOT overlap.
    /// </para>
    /// </remarks>
    public class MessageJ1939Diagnostic : MessageJ1939, IJ1939DiagnosticMessageImporter, IJ1939DiagnosticMessage
    {
        #region Public Members

        public MessageJ1939Diagnostic()
        {
        }

        public MessageJ1939Diagnostic(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Gets the priority of the tree view order.
        /// </summary>
        /// <returns>The shown in config tree.</returns>
        public override int ShownInSetupTree()
        {
            // Orders diagnostic messages after plain J1939 messages, which use 24, in the setup
            // tree.
            return 26;
        }

        #endregion Public Members
    }
}
