/*
 * Sends a dictionary entry to the XML writer that matches the runtime type of its value. A static
 * constructor fills a lookup table keyed by exact type and also creates shared writers for enums,
 * ValueObjectEx and ValueObject. Write checks the table first, then enums, then the two object
 * types. XmlParameterTypeValueObjectEx calls back into Write for each parameter, so nested objects
 * are written recursively through this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// A class for detailed XML exporting
	/// </summary>
	public sealed class XmlParameterWriter
	{
        #region Private static variables
        /// <summary>
        /// Lookup by exact type. TryGetValue compares Type instances, not assignability, so enum
        /// values and subclasses are never found here.
        /// </summary>
        static readonly Dictionary<Type, XmlParameterType> xmlParameterTypeMap;
		static readonly XmlParameterTypeEnum               xmlParameterEnum;
		static readonly XmlParameterTypeDataObject         xmlParameterDataObject;
        static readonly XmlParameterTypeValueObjectEx      xmlParameterValueObjectEx;
        #endregion

        #region Private constructors
        /// <summary>
        /// Private, so the class is used only through the static Write.
        /// </summary>
        private XmlParameterWriter()
        {
        }
        #endregion

        #region Static constructor
        /// <summary>
        /// Runs once before the first use of Write. It is the only place that fills the map, so
        /// each new exact type needs one more Add here.
        /// </summary>
        static XmlParameterWriter()
        {
            xmlParameterTypeMap = new Dictionary<Type, XmlParameterType>();

            xmlParameterTypeMap.Add(typeof(bool),     new XmlParameterTypeBoolean());
            // sbyte goes to the Byte writer and byte goes to UnsignedByte.
            xmlParameterTypeMap.Add(typeof(sbyte),    new XmlParameterTypeByte());
            xmlParameterTypeMap.Add(typeof(byte),     new XmlParameterTypeUnsignedByte());
            xmlParameterTypeMap.Add(typeof(short),    new XmlParameterTypeShort());
            xmlParameterTypeMap.Add(typeof(ushort),   new XmlParameterTypeUnsignedShort());
            xmlParameterTypeMap.Add(typeof(int),      new XmlParameterTypeInt());
            xmlParameterTypeMap.Add(typeof(uint),     new XmlParameterTypeUnsignedInt());
            xmlParameterTypeMap.Add(typeof(long),     new XmlParameterTypeLong());
            xmlParameterTypeMap.Add(typeof(ulong),    new XmlParameterTypeUnsignedLong());
            xmlParameterTypeMap.Add(typeof(float),    new XmlParameterTypeFloat());
            xmlParameterTypeMap.Add(typeof(double),   new XmlParameterTypeDouble());
            xmlParameterTypeMap.Add(typeof(string),   new XmlParameterTypeString());
            xmlParameterTypeMap.Add(typeof(byte[]),   new XmlParameterTypeByteArray());
            xmlParameterTypeMap.Add(typeof(DateTime), new XmlParameterTypeDateTime());

            xmlParameterEnum = new XmlParameterTypeEnum();
            xmlParameterDataObject = new XmlParameterTypeDataObject();
            xmlParameterValueObjectEx = new XmlParameterTypeValueObjectEx();
        }
        #endregion

        #region Static XmlResult
        /// <summary>
        /// Write parameterObject in XML form
        /// </summary>
        /// <param name="parentNode">XML parent node</param>
        /// <param name="item">dictionary item</param>
        public static void Write(XmlNode parentNode, DictionaryEntry item)
        {
            // A null item.Value throws NullReferenceException at the GetType call below.
            XmlParameterType xmlExporter = null;

            // try type from map
            if(xmlParameterTypeMap.TryGetValue(item.Value.GetType(), out xmlExporter) == true)
            {
                xmlExporter.Write(parentNode, item);
            }
            else if(item.Value.GetType().IsEnum == true)
            {
                // Every enum type ends up here because no enum is in the map, for example a boxed
                // ProgramMode value.
                xmlParameterEnum.Write(parentNode, item);
            }
            else
            {
                // check type of value object for special handling
                if(item.Value is ValueObjectEx)
                {
                    // Checked before ValueObject so that such values get the writer that also
                    // emits their child objects.
                    xmlParameterValueObjectEx.Write(parentNode, item);
                }
                else if(item.Value is ValueObject)
                {
                    // A value that matches no branch, for example a decimal, produces no XML node
                    // at all.
                    xmlParameterDataObject.Write(parentNode, item);
                }
            }
        }
        #endregion
    }
}
