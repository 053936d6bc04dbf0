using System;
using System.Collections;
using System.IO;
using System.Xml;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Reads a model tree written by XmlModelWriter, and files of the older compatible format
	/// (CALVETIX-Configuration-File, ParamList). Objects, enums and value objects are created by
	/// the factory from their typePrefix and type.
	/// </summary>
	public class XmlModelReader : ModelReader
	{
		private readonly string fileName;
		private readonly Stream stream;
		private readonly XmlDocument document = new XmlDocument { PreserveWhitespace = true };

		/// <summary>
		/// Reader of a file; fileVersion is the newest version the caller's model knows. The file
		/// is loaded here, since callers delete a temporary file right after creating its reader.
		/// </summary>
		public XmlModelReader(string fileName, Int32 fileVersion)
			: base(fileVersion)
		{
			this.fileName = fileName;
			if (File.Exists(fileName))
				document.Load(fileName);
		}

		/// <summary>
		/// Reader of a stream, which stays open.
		/// </summary>
		public XmlModelReader(Stream stream, Int32 fileVersion)
			: base(fileVersion)
		{
			this.stream = stream;
		}

		/// <summary>
		/// Creates a reader for the version found in the file, or null if the file is no
		/// configuration file.
		/// </summary>
		public static XmlModelReader CreateCompatibleModelReader(string fileName)
		{
			using (XmlReader reader = XmlReader.Create(fileName))
			{
				int version;
				reader.MoveToContent();
				if (!IsDocumentElement(reader.Name) || !int.TryParse(reader.GetAttribute(Const.VersionAttributeName), out version))
					return null;
				return new XmlModelReader(fileName, version);
			}
		}

		/// <summary>
		/// Reads the root object. A file of a newer version than this reader's is refused, unless
		/// the expert mode allows files of newer versions.
		/// </summary>
		public override ISerializable Read(IFactory relatedFactory)
		{
			Reading();
			factory = relatedFactory as IPEmotionFactory;

			if (stream != null)
				document.Load(stream);
			else if (document.DocumentElement == null)
				throw new FileNotFoundException(Resources.FILE_NOT_FOUND, fileName);

			XmlElement root = document.DocumentElement;
			if (!IsDocumentElement(root.Name) || !int.TryParse(root.GetAttribute(Const.VersionAttributeName), out fileVersion))
				throw new ApplicationException(Resources.NO_IPEMOTION_FILE);
			if (fileVersion > currentFileVersion && !Settings.AllowFilesOfNewerVersions)
				throw new ApplicationException(Resources.NEWER_VERSION);
			if (root.HasAttribute(Const.DocumentTypeAttributeName)
				&& !Enum.TryParse(root.GetAttribute(Const.DocumentTypeAttributeName), out documentType))
				throw new ApplicationException(Resources.DOCUMENT_TYPE_INVALID);

			foreach (XmlNode node in root.ChildNodes)
			{
				if (node is XmlElement)
					return ReadObject((XmlElement)node, relatedFactory);
			}
			return null;
		}

		private static bool IsDocumentElement(string name)
		{
			return name == Const.DocumentXmlElementName || name == Const.IpeconfCompatibleDocumentXmlElementName;
		}

		private static bool IsParamList(XmlNode node)
		{
			return node.Name == Const.ParamListXmlElementName || node.Name == Const.IpeconfCompatibleParamListXmlElementName;
		}

		private ISerializable ReadObject(XmlElement element, IFactory relatedFactory)
		{
			ISerializable obj = relatedFactory.CreateObject(element.GetAttribute(Const.TypePrefixAttributeName),
															element.GetAttribute(Const.TypeAttributeName));
			if (obj == null)
				throw new ApplicationException(Resources.OBJECT_CREATION_FAILED + " " + element.GetAttribute(Const.TypeAttributeName));

			int id;
			int.TryParse(element.GetAttribute(Const.IdAttributeName), out id);
			HandleID(id);

			Hashtable attributeList = new Hashtable();
			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (attribute.Name != Const.TypeAttributeName && attribute.Name != Const.TypePrefixAttributeName && attribute.Name != Const.IdAttributeName)
					attributeList[attribute.Name] = attribute.Value;
			}

			Hashtable paramList = new Hashtable();
			ArrayList children = new ArrayList();
			foreach (XmlNode node in element.ChildNodes)
			{
				if (!(node is XmlElement))
					continue;
				if (IsParamList(node))
					ReadParameters(node, paramList, relatedFactory);
				else
					children.Add(ReadObject((XmlElement)node, relatedFactory));
			}

			obj.ReadObject(id, attributeList, paramList, (ISerializable[])children.ToArray(typeof(ISerializable)));
			return obj;
		}

		private void ReadParameters(XmlNode parameterListNode, Hashtable paramList, IFactory relatedFactory)
		{
			foreach (XmlNode node in parameterListNode.ChildNodes)
			{
				if (node is XmlElement)
					paramList[node.Name] = ReadParameter((XmlElement)node, relatedFactory);
			}
		}

		/// <summary>
		/// A parameter without typePrefix is a simple value, read by the XmlParameterType its type
		/// names; one with a ParameterList is a value object, any other an enum.
		/// </summary>
		private object ReadParameter(XmlElement element, IFactory relatedFactory)
		{
			string type = element.GetAttribute(Const.TypeAttributeName);
			string typePrefix = element.GetAttribute(Const.TypePrefixAttributeName);
			if (!element.HasAttribute(Const.TypePrefixAttributeName))
			{
				Type parameterType = GetType().Assembly.GetType(typeof(XmlParameterType).FullName + type);
				if (parameterType == null)
					throw new ApplicationException(Resources.OBJECT_CREATION_FAILED + " " + type);
				return ((XmlParameterType)Activator.CreateInstance(parameterType)).Read(element);
			}

			XmlNode parameterListNode = null;
			ArrayList children = new ArrayList();
			foreach (XmlNode node in element.ChildNodes)
			{
				if (!(node is XmlElement))
					continue;
				if (IsParamList(node))
					parameterListNode = node;
				else
					children.Add(ReadParameter((XmlElement)node, relatedFactory));
			}

			if (parameterListNode == null)
			{
				Type enumType = relatedFactory.GetEnumType(typePrefix, type);
				if (enumType == null)
					throw new ApplicationException(Resources.OBJECT_CREATION_FAILED + " " + type);
				return Enum.Parse(enumType, element.InnerText);
			}

			ValueObject valueObject = factory.CreateParameter(typePrefix, type) as ValueObject;
			if (valueObject == null)
				throw new ApplicationException(Resources.OBJECT_CREATION_FAILED + " " + type);
			Hashtable paramList = new Hashtable();
			ReadParameters(parameterListNode, paramList, relatedFactory);
			ValueObjectEx valueObjectEx = valueObject as ValueObjectEx;
			if (valueObjectEx == null)
				valueObject.ReadObject(paramList);
			else
			{
				valueObjectEx.ReadObject(paramList, children);
				// A value object stored without children may be of the older form that kept its
				// entries as parameters.
				if (children.Count == 0)
					valueObjectEx.AdaptFromValueObject();
			}
			return valueObject;
		}
	}
}
