using System.Collections;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Builds the message of an error: the text of its code with each &lt;Key&gt; replaced by the
    /// information of that name.
    /// </summary>
    public class MessageBuilder
    {
        public string FormatMessage(IErrorInfoReader errorInfo)
        {
            string message = Strings.MessageBuilder.ResourceManager.GetString(errorInfo.Code.ToString()) ?? errorInfo.Code.ToString();
            foreach (DictionaryEntry info in errorInfo.Infos)
            {
                message = message.Replace("<" + info.Key + ">", (string)info.Value);
            }
            return message;
        }
    }
}
