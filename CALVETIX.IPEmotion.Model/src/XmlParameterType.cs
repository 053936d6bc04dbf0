using System;
using System.Collections;
using System.Xml;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Base of the XML writers of one parameter type, which XmlParameterWriter chooses by the type of
	/// the value. A simple value is written as an element named after the key, whose type attribute
	/// names the writer (Int for XmlParameterTypeInt) and whose text is the value in invariant form;
	/// Read turns that text back into the value.
	/// </summary>
	public abstract class XmlParameterType
	{
		/// <summary>
		/// Writes the parameter into the parentNode of the passed DOM
		/// </summary>
		/// <param name="parentNode">XmlParent wo the new node will added</param>
		/// <param name="item">DictionaryEnty from a SortedList</param>
		public abstract void Write(XmlNode parentNode, DictionaryEntry item);

		/// <summary>
		/// Reads the value of a node written by Write. Enums and value objects are read by the
		/// XmlModelReader through its factory, so their writers keep this null result.
		/// </summary>
		public virtual object Read(XmlNode node)
		{
			return null;
		}

		/// <summary>
		/// Writes a simple value as element with the type attribute and the value text.
		/// </summary>
		protected void WriteValue(XmlNode parentNode, DictionaryEntry item, string text)
		{
			XmlElement xmlNode = parentNode.OwnerDocument.CreateElement(item.Key.ToString());
			xmlNode.SetAttribute(Const.TypeAttributeName, GetType().Name.Substring(typeof(XmlParameterType).Name.Length));
			// An empty text gets no text node, which an indented save would fill with a line break.
			if (!string.IsNullOrEmpty(text))
				xmlNode.InnerText = text;
			parentNode.AppendChild(xmlNode);
		}
	}
}
