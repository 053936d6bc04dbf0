/*
 * Stores one custom key and its value in the inherited parameter table under the names "key" and
 * "value"; the key must be set before CustomKey is read.
 */
namespace CALVETIX.IPEmotion.Model
{
	public class CustomKeyValuePair : ValueObjectEx
	{
		public const string PARAMETER_KEY = "key";
		public const string PARAMETER_VALUE = "value";
		public string CustomKey
		{
			get { return GetValue(CustomKeyValuePair.PARAMETER_KEY).ToString(); }
			set { SetOrAddValue(CustomKeyValuePair.PARAMETER_KEY, value); }
		}

		public object CustomValue
		{
			get { return GetValue(CustomKeyValuePair.PARAMETER_VALUE); }
			set { SetOrAddValue(CustomKeyValuePair.PARAMETER_VALUE, value); }
		}
	}
}
