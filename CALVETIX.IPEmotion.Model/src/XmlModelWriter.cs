using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Writes a model tree as XML document: the root element IPEmotionXmlFile carries version and
	/// docType; each object is an element named after its type with the attributes type, typePrefix,
	/// id and its own attributes, a ParameterList with its parameters (XmlParameterWriter) and then
	/// its children. XmlModelReader reads it back.
	/// </summary>
	public class XmlModelWriter : ModelWriter
	{
		private readonly string fileName;

		/// <summary>
		/// Writer to a file.
		/// </summary>
		public XmlModelWriter(string fileName, DocumentType documentType, Int32 fileVersion)
			: base(documentType, fileVersion)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Writer without file, for WriteToStream.
		/// </summary>
		public XmlModelWriter(DocumentType documentType, Int32 fileVersion)
			: this(null, documentType, fileVersion)
		{
		}

		/// <summary>
		/// Writes the object tree into the file.
		/// </summary>
		public override void Write(ISerializable obj)
		{
			CreateDocument(obj).Save(fileName);
		}

		/// <summary>
		/// Writes the object tree into the stream, which stays open.
		/// </summary>
		public void WriteToStream(ISerializable obj, Stream stream)
		{
			CreateDocument(obj).Save(stream);
		}

		protected override void Dispose(Boolean disposing)
		{
			// The document is written and released within Write, so nothing is held here.
		}

		private XmlDocument CreateDocument(ISerializable obj)
		{
			XmlDocument document = new XmlDocument();
			document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = document.CreateElement(Const.DocumentXmlElementName);
			root.SetAttribute(Const.VersionAttributeName, XmlConvert.ToString(Version));
			root.SetAttribute(Const.DocumentTypeAttributeName, documentType.ToString());
			document.AppendChild(root);
			WriteObject(root, obj);
			return document;
		}

		private static void WriteObject(XmlNode parentNode, ISerializable obj)
		{
			int id;
			Hashtable attributeList, paramList;
			ISerializable[] children;
			obj.WriteObject(out id, out attributeList, out paramList, out children);

			Type type = obj.GetType();
			XmlElement xmlNode = parentNode.OwnerDocument.CreateElement(type.Name);
			xmlNode.SetAttribute(Const.TypeAttributeName, type.Name);
			xmlNode.SetAttribute(Const.TypePrefixAttributeName, type.Namespace);
			xmlNode.SetAttribute(Const.IdAttributeName, XmlConvert.ToString(id));
			if (attributeList != null)
			{
				foreach (DictionaryEntry attribute in attributeList)
				{
					xmlNode.SetAttribute(attribute.Key.ToString(), Convert.ToString(attribute.Value, CultureInfo.InvariantCulture));
				}
			}

			XmlNode parameterXmlNode = xmlNode.AppendChild(parentNode.OwnerDocument.CreateElement(Const.ParamListXmlElementName));
			if (paramList != null)
			{
				// A parameter without value is left out, and read back as missing.
				foreach (DictionaryEntry parameter in new SortedList(paramList))
				{
					if (parameter.Value != null)
						XmlParameterWriter.Write(parameterXmlNode, parameter);
				}
			}
			parentNode.AppendChild(xmlNode);

			if (children != null)
			{
				foreach (ISerializable child in children)
				{
					WriteObject(xmlNode, child);
				}
			}
		}
	}
}
