/*
 * Keeps an ordered list of CustomKeyValuePair children and looks them up by key with a linear
 * scan, where the first matching key wins.
 */
namespace CALVETIX.IPEmotion.Model
{
	public class CustomKeyValues : ValueObjectEx
	{
		public int GetCustomKeyValueCount()
		{
			return childList.Count;
		}

		public string GetCustomKey(int index)
		{
			return ((CustomKeyValuePair)childList[index]).CustomKey;
		}

		public object GetCustomValue(string key)
		{
			foreach (CustomKeyValuePair keyValuePair in childList)
			{
				if (keyValuePair.CustomKey == key)
					return keyValuePair.CustomValue;
			}
			// A missing key and a stored null both return null.
			return null;
		}

		public void SetCustomValue(string key, object value)
		{
			foreach (CustomKeyValuePair keyValuePair in childList)
			{
				if (keyValuePair.CustomKey == key)
				{
					keyValuePair.CustomValue = value;
					return;
				}
			}

			// KeyValuePair with given key not found -> add new one
			CustomKeyValuePair newKeyValuePair = new CustomKeyValuePair();
			newKeyValuePair.CustomKey = key;
			newKeyValuePair.CustomValue = value;
			// Appends, so a new key comes after the existing pairs in GetCustomKey index order.
			AddChild(newKeyValuePair);
		}
	}

}
