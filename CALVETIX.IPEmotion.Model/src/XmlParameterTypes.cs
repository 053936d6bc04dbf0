using System;
using System.Collections;
using System.Xml;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Write a Boolean as XML node
	/// </summary>
	public class XmlParameterTypeBoolean : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((bool)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToBoolean(node.InnerText); }
	}

	/// <summary>
	/// Write a SByte as XML node
	/// </summary>
	public class XmlParameterTypeByte : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((sbyte)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToSByte(node.InnerText); }
	}

	/// <summary>
	/// Write a Byte as XML node
	/// </summary>
	public class XmlParameterTypeUnsignedByte : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((byte)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToByte(node.InnerText); }
	}

	/// <summary>
	/// Write a Int16 as XML node
	/// </summary>
	public class XmlParameterTypeShort : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((short)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToInt16(node.InnerText); }
	}

	/// <summary>
	/// Write a UInt16 as XML node
	/// </summary>
	public class XmlParameterTypeUnsignedShort : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((ushort)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToUInt16(node.InnerText); }
	}

	/// <summary>
	/// Write a Int32 as XML node
	/// </summary>
	public class XmlParameterTypeInt : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((int)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToInt32(node.InnerText); }
	}

	/// <summary>
	/// Write a UInt32 as XML node
	/// </summary>
	public class XmlParameterTypeUnsignedInt : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((uint)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToUInt32(node.InnerText); }
	}

	/// <summary>
	/// Write a Int64 as XML node
	/// </summary>
	public class XmlParameterTypeLong : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((long)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToInt64(node.InnerText); }
	}

	/// <summary>
	/// Write a UInt64 as XML node
	/// </summary>
	public class XmlParameterTypeUnsignedLong : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((ulong)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToUInt64(node.InnerText); }
	}

	/// <summary>
	/// Write a Single as XML node (round-trip form)
	/// </summary>
	public class XmlParameterTypeFloat : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((float)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToSingle(node.InnerText); }
	}

	/// <summary>
	/// Write a Double as XML node (round-trip form)
	/// </summary>
	public class XmlParameterTypeDouble : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((double)item.Value)); }
		public override object Read(XmlNode node) { return XmlConvert.ToDouble(node.InnerText); }
	}

	/// <summary>
	/// Write a String as XML node
	/// </summary>
	public class XmlParameterTypeString : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, (string)item.Value); }
		public override object Read(XmlNode node) { return node.InnerText; }
	}

	/// <summary>
	/// Write a DateTime as XML node, with its kind
	/// </summary>
	public class XmlParameterTypeDateTime : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, XmlConvert.ToString((DateTime)item.Value, XmlDateTimeSerializationMode.RoundtripKind)); }
		public override object Read(XmlNode node) { return XmlConvert.ToDateTime(node.InnerText, XmlDateTimeSerializationMode.RoundtripKind); }
	}

	/// <summary>
	/// Write a byte array as XML node (base64)
	/// </summary>
	public class XmlParameterTypeByteArray : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item) { WriteValue(parentNode, item, Convert.ToBase64String((byte[])item.Value)); }
		public override object Read(XmlNode node) { return Convert.FromBase64String(node.InnerText); }
	}

	/// <summary>
	/// Write an enum value by its name; type and typePrefix name the enum for the factory
	/// (a nested enum as Outer+Inner).
	/// </summary>
	public class XmlParameterTypeEnum : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item)
		{
			Type enumType = item.Value.GetType();
			XmlElement xmlNode = parentNode.OwnerDocument.CreateElement(item.Key.ToString());
			xmlNode.SetAttribute(Const.TypeAttributeName, enumType.FullName.Substring(enumType.Namespace.Length + 1));
			xmlNode.SetAttribute(Const.TypePrefixAttributeName, enumType.Namespace);
			xmlNode.InnerText = item.Value.ToString();
			parentNode.AppendChild(xmlNode);
		}
	}

	/// <summary>
	/// Write a ValueObject (without children) as XML node, like XmlParameterTypeValueObjectEx
	/// </summary>
	public class XmlParameterTypeDataObject : XmlParameterType
	{
		public override void Write(XmlNode parentNode, DictionaryEntry item)
		{
			ValueObject valueObject = (ValueObject)item.Value;
			XmlElement xmlNode = parentNode.OwnerDocument.CreateElement(item.Key.ToString());
			xmlNode.SetAttribute(Const.TypeAttributeName, valueObject.GetType().Name);
			xmlNode.SetAttribute(Const.TypePrefixAttributeName, valueObject.GetType().Namespace);
			XmlNode parameterXmlNode = xmlNode.AppendChild(parentNode.OwnerDocument.CreateElement(Const.ParamListXmlElementName));

			foreach (DictionaryEntry parameter in new SortedList(valueObject.ParamList))
			{
				XmlParameterWriter.Write(parameterXmlNode, parameter);
			}
			parentNode.AppendChild(xmlNode);
		}
	}
}
