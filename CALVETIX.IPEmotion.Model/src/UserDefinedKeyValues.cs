/*
 * Keeps user-defined key/value pairs as child objects, turns the older layout that held every key
 * in one parameter list into such children, and keeps a static three-slot table of user-defined
 * key descriptions read from a customize XML file. UserDefinedKeyValues finds pairs by scanning
 * its children in order and adds a new UserDefinedKeyValuePair when a key is set that is not yet
 * there. UserDefinedKeyValueView fills its fixed slots from ReadUserDefinedKeyViewXml, and its
 * getters give null or an empty string for unset or out-of-range slots. XmlConverter only holds
 * type-name string constants.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CALVETIX.Shared;
using System.IO;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// This class has added the old behaviour for valueinfo. The old behaviour adds all UserDefined parameters as one node to the valueinfo.
    /// </summary>
    public class UserDefinedKeyValues : ValueObjectEx
    {
       public int GetUserDefinedKeyValueCount()
       {
          return childList.Count;
       }

       public string GetUserDefinedKey(int index)
       {
          // Every child is taken to be a UserDefinedKeyValuePair; a child of any other type makes
          // this cast throw InvalidCastException.
          UserDefinedKeyValuePair pair = (UserDefinedKeyValuePair)childList[index];
          return pair.UserDefinedKey;
       }

       public object GetUserDefinedValue(string key)
       {
          // The first pair whose key matches exactly, case included, wins; null comes back both
          // for a missing key and for a key whose stored value is null.
          foreach(UserDefinedKeyValuePair pair in childList)
          {
             if (key == pair.UserDefinedKey)
             {
                return pair.UserDefinedValue;
             }
          }
          return null;
       }

       /// <summary>
       /// An existing pair is updated in place, so setting the same key again never appends a
       /// second pair for it.
       /// </summary>
       public void SetUserDefindedValue(string key, object value)
       {
          foreach (UserDefinedKeyValuePair pair in childList)
          {
             if (key == pair.UserDefinedKey)
             {
                pair.UserDefinedValue = value;
                return;
             }
          }
          UserDefinedKeyValuePair newPair = new UserDefinedKeyValuePair();
          newPair.UserDefinedKey   = key;
          newPair.UserDefinedValue = value;
          AddChild(newPair);
       }
       
       /// <summary>
        /// This method converts old (4.6.x) paramList for userdefined into new childs.
       /// <see cref="ValueObjectEx.AdaptFromValueObject"/>
        /// </summary>
        public override void AdaptFromValueObject()
        {
           // The old behaviour has added all user defined keys as one parameter with possible multiple entries.
           // This method splits them and creates childs.
           object[] keys = new object[paramList.Keys.Count];
           // The keys are copied into an array first, so the loop works over a fixed set of keys
           // while children are added.
           paramList.Keys.CopyTo(keys, 0);
            foreach (object key in keys)
           {
               UserDefinedKeyValuePair newPair = new UserDefinedKeyValuePair();
               newPair.UserDefinedKey   = key.ToString();
               newPair.UserDefinedValue = paramList[key];

               AddChild(newPair);
           }
           // Once cleared, the old parameters live only as children, so a second call finds no
           // keys and adds nothing.
           paramList.Clear();
        } // AdaptFromValueObject

    } // class UserDefinedKeyValues

    public class UserDefinedKeyValuePair : ValueObjectEx
    {
       public const string PARAMETER_KEY = "userKey";
       public const string PARAMETER_VALUE = "userValue";

       public string UserDefinedKey
       {
          get
          {
             // The stored key is turned back into text with ToString, whatever type it was stored
             // as.
             return GetValue(PARAMETER_KEY).ToString();
          }
          set
          {
             SetOrAddValue(PARAMETER_KEY, value);
          }
       }

       public object UserDefinedValue
       {
          get
          {
             return GetValue(PARAMETER_VALUE);
          }
          set
          {
             SetOrAddValue(PARAMETER_VALUE, value);
          }
       }

    }; // class UserDefinedKeyValuePair

    /// <summary>
    /// Static interface to userdefined key value pairs
    /// </summary>
    public static class UserDefinedKeyValueView
    {
        private const string filenameXmlCustomize = "Customize.xml";
        /// <summary>
        /// List of userdefined entries or helper.
        /// Attention: This is NOT a list of values for userdefined keys!
        /// </summary>
        private static readonly Entry[] userDefinedKey = new Entry[3];
        /// <summary>
        /// Set once by the static constructor, so a customize file created or deleted later is not
        /// noticed.
        /// </summary>
        private static readonly bool customFileExists = false;

        static UserDefinedKeyValueView()
        {
            customFileExists = File.Exists(CustomizeFilename);
        }

        public static int GetUserDefinedKeyCount()
        {
            // Always 3, the array length, however many slots have been filled.
            return userDefinedKey.Length;
        }

        public static string CustomizeFilename
        {
            get
            {
                // Plain string concatenation, so ApplicationPath must already end with a path
                // separator to give a valid file path.
                return ApplicationSettings.ApplicationPath + filenameXmlCustomize;
            }
        }

        public static bool CustomizeFileExists
        {
            get
            {
                return customFileExists;
            }
        }

        public static void SetUserDefinedKey(int index, string name)
        {
            // The slot gets a new Entry with only its name set; any caption, description, index or
            // read-only value from an earlier entry is lost. An index outside 0..2 throws
            // IndexOutOfRangeException.
            userDefinedKey[index] = new Entry(name);
        }

        public static string GetUserDefinedKeyName(int index)
        {

            // GetUserDefinedKey checks the bounds, so an out-of-range index or an unset slot gives
            // an empty string and not an exception.
            Entry entry = GetUserDefinedKey(index);
            if (entry != null)
            {
                return userDefinedKey[index].Name;
            }
            return string.Empty;
        }

        public static bool IsUserDefinedKey(int index, string key)
        {
            Entry entry = GetUserDefinedKey(index);
            // The name must match exactly, case included; an unset slot never matches.
            return entry != null && userDefinedKey[index].Name == key;
        }

        public static Entry GetUserDefinedKey(int index)
        {
            return (index >= 0 && index < userDefinedKey.Length)? userDefinedKey[index] : null;
        }

        /// <summary>
        /// This method reads the customize.xml.
        /// Somehow it is stored in a own file but contents UI stuff for IPEmotion.
        /// </summary>
        /// <param name="filename">The path of the customize file.</param>
        public static void ReadUserDefinedKeyViewXml(string filename)
        {
            CommonSettings cs = new CommonSettings();
            // Only entries with both an index and a name node are used; caption falls back to the
            // name, and description falls back to the caption, which may itself be the name.
            cs.Load(filename);
            if (cs.HasGroup("UserDefinedKeyValues"))
            {
                XmlNodeList entryList = cs.GetSubGroups("UserDefinedKeyValues", "UserDefinedKeyValue");
                foreach (XmlNode entry in entryList)
                {
                    XmlNode index = entry.SelectSingleNode("index");
                    if (index != null)
                    {
                        XmlNode name = entry.SelectSingleNode("name");
                        if (name != null)
                        {
                            XmlNode caption = entry.SelectSingleNode("caption");
                            if (caption == null)
                            {
                                caption = name;
                            }
                            XmlNode description = entry.SelectSingleNode("description");
                            if (description == null)
                            {
                                description = caption;
                            }
                            int iIndex = 0;
                            if (int.TryParse(index.InnerText, out iIndex))
                            {
                                // The file counts from 1, so index "1" fills slot 0 and "3" fills
                                // slot 2; "0", "4" or text that is not a number is skipped without
                                // notice.
                                iIndex -= 1;
                                if (iIndex >= 0 && iIndex <= 2)
                                {
                                    // Read-only is the default: a missing readOnly node or text
                                    // that bool.TryParse rejects leaves it true, and only a parsed
                                    // "false" makes the key writable.
                                    bool readOnly = true;
                                    XmlNode ro = entry.SelectSingleNode("readOnly");
                                    if (ro != null)
                                    {
                                        if (!bool.TryParse(ro.InnerText, out readOnly))
                                        {
                                            readOnly = true;
                                        }
                                    }
                                    // A later entry with the same index replaces an earlier one,
                                    // since SetUserDefinedKey makes a new Entry each time; Index
                                    // keeps the original 1-based text.
                                    SetUserDefinedKey(iIndex, name.InnerText);
                                    Entry e = GetUserDefinedKey(iIndex);
                                    e.Caption = caption.InnerText;
                                    e.Description = description.InnerText;
                                    e.Index = index.InnerText;
                                    e.ReadOnly = readOnly;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This entry contains the parameter set for one userdefined key
        /// </summary>
        public class Entry
        {
            /// <summary>
            /// The name is fixed once the entry is built; the other properties can be set only from
            /// inside this assembly.
            /// </summary>
            public Entry(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
            public string Caption { get; internal set; }
            public string Description { get; internal set; }
            public string Index { get; internal set; }
            public bool ReadOnly { get; internal set; }
        } // class Entry
    } // class UserDefinedKeyValueView

    /// <summary>
    /// Holds string names for value types, such as "Base64Binary" for byte arrays; the private
    /// constructor means it is never created and serves only as a holder for these constants.
    /// </summary>
    public abstract class XmlConverter
    {
       private XmlConverter()
       {
       }

       public const string nameBoolean = "Boolean";
       public const string nameByte = "Byte";
       public const string nameDouble = "Double";
       public const string nameFloat = "Float";
       public const string nameInt = "Int";
       public const string nameLong = "Long";
       public const string nameShort = "Short";
       public const string nameString = "String";
       public const string nameUnsignedByte = "UnsignedByte";
       public const string nameUnsignedInt = "UnsignedInt";
       public const string nameUnsignedLong = "UnsignedLong";
       public const string nameUnsignedShort = "UnsignedShort";
       public const string nameByteArray = "Base64Binary";
       public const string nameDateTime = "DateTime";
       public const string nameStringIpeconfCompatible = "string";
    }
}
