using System;
using System.Collections;
using System.Xml;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Write a object with children as XML node
	/// </summary>
	public class XmlParameterTypeValueObjectEx : XmlParameterType
	{
		/// <summary>
		/// Writes a ValueObject with children into the parentNode of the passed DOM
		/// </summary>
		/// <param name="parentNode">XmlParent wo the new node will added</param>
		/// <param name="item">DictionaryEnty from a SortedList</param>
		public override void Write(System.Xml.XmlNode parentNode, System.Collections.DictionaryEntry item)
		{
			// item.Value must be a ValueObjectEx; otherwise the as cast yields null and GetType
			// below throws.
			ValueObjectEx valueObject = item.Value as ValueObjectEx;

			Type valueObjectType = valueObject.GetType();

			// The top node is named after the dictionary key, which must be a valid XML name or
			// CreateElement throws.
			XmlNode xmlNode = parentNode.OwnerDocument.CreateElement(item.Key.ToString());

			// type and typePrefix hold the runtime type's short name and namespace, e.g.
			// type="Foo" and typePrefix="A.B" for A.B.Foo.
			XmlAttribute typeAttr = parentNode.OwnerDocument.CreateAttribute("type");
			typeAttr.Value = valueObjectType.Name;
			xmlNode.Attributes.Append(typeAttr);

			XmlAttribute typePrefixAttr = parentNode.OwnerDocument.CreateAttribute("typePrefix");
			typePrefixAttr.Value = valueObjectType.Namespace;
			xmlNode.Attributes.Append(typePrefixAttr);

			XmlNode parameterXmlNode = parentNode.OwnerDocument.CreateElement("ParameterList");

			xmlNode.AppendChild(parameterXmlNode);

			// write parameters
			SortedList paramSortedList = new SortedList(valueObject.ParamList);

			// Parameters are written in the key order of the SortedList copy, not in ParamList
			// order, so the keys must be comparable with each other.
			foreach(DictionaryEntry parameter in paramSortedList)
			{
				XmlParameterWriter.Write(parameterXmlNode, parameter);
			}

			parentNode.AppendChild(xmlNode);

			// write children
			foreach(ValueObjectEx child in valueObject.ChildList)
			{
				WriteChild(xmlNode, child);
			}
		}

		/// <summary>
		/// Writes children recursive
		/// </summary>
		/// <param name="parentNode">XmlPartent node for child</param>
		/// <param name="childObject">VFO Object</param>
		protected void WriteChild(XmlNode parentNode, ValueObjectEx childObject)
		{
			Type valueObjectType = childObject.GetType();

			// Children are named by their type, not by a key, so siblings of one type share an
			// element name.
			XmlNode xmlNode = parentNode.OwnerDocument.CreateElement(valueObjectType.Name);

			XmlAttribute typeAttr = parentNode.OwnerDocument.CreateAttribute("type");
			typeAttr.Value = valueObjectType.Name;
			xmlNode.Attributes.Append(typeAttr);

			XmlAttribute typePrefixAttr = parentNode.OwnerDocument.CreateAttribute("typePrefix");
			typePrefixAttr.Value = valueObjectType.Namespace;
			xmlNode.Attributes.Append(typePrefixAttr);

			XmlNode parameterXmlNode = parentNode.OwnerDocument.CreateElement("ParameterList");

			xmlNode.AppendChild(parameterXmlNode);

			// write parameters
			SortedList paramSortedList = new SortedList(childObject.ParamList);

			foreach(DictionaryEntry parameter in paramSortedList)
			{
				XmlParameterWriter.Write(parameterXmlNode, parameter);
			}

			parentNode.AppendChild(xmlNode);
            // write children
            foreach (ValueObjectEx grandChild in childObject.ChildList)
			{
				// Recursion goes as deep as the child tree, and the tree must not contain cycles.
				WriteChild(xmlNode, grandChild);
			}
		}
	}
}
