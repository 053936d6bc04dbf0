/*
 * Holds one error code together with a dictionary of extra texts keyed by AddInfoKey names.
 */
using System.Collections;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>The code and the informations of one error.</summary>
    public class ErrorInfo : IErrorInfoReader
    {
        private readonly ErrorInfoDictionary infos = new ErrorInfoDictionary();

        public ErrorInfo(ErrorCode code)
        {
            Code = code;
        }

        public ErrorCode Code { get; private set; }

        public IDictionary Infos
        {
            get { return infos; }
        }

        public void AddInfo(AddInfoKey key, object value)
        {
            // The key is stored under its enum name, and the value as its ToString text, or null
            // when it is null.
            infos[key.ToString()] = value == null ? null : value.ToString();
        }

        public void ClearErrorInfos()
        {
            infos.Clear();
        }
    }
}
