using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// Implementation of interface ITextSingleValue.
  /// </summary>
  public class TextSingleValue : SingleValue, ITextSingleValue
  {
    #region Properties

    private String value = String.Empty;
    public string Value
    {
      get
      {
        return value;
      }
      set
      {
        this.value = value;
      }
    }

    #endregion
    #region Construction

    /// <summary>
    /// Create an empty object.
    /// </summary>
    public TextSingleValue()
    {
    }

    /// <summary>
    /// Create an object with the initial value specified by dataBytes.
    /// </summary>
    /// <param name="dataBytes">Initial byte array to assign.</param>
    public TextSingleValue(byte[] dataBytes)
    {
      // Bytes are read as UTF-16 little-endian, the same encoding GetBinaryElement writes.
      this.value = Encoding.Unicode.GetString(dataBytes);
    }

    #endregion

    #region Virtual methods from SingleValue

    /// <summary>
    /// Overriden method from SingleValue.  Returns formatted value, i.e. Value property.
    /// </summary>
    /// <returns>Formatted value, i.e. Value property.</returns>
    public override String GetFormattedValue()
    {
      return Value;
    }

    /// <summary>
    /// Gets the value as a bit stream.
    /// </summary>
    /// <returns>Bit stream</returns>
    public override byte[] GetBinaryElement()
    {
      // Two bytes per UTF-16 unit; an empty text gives an empty array.
      return Encoding.Unicode.GetBytes(value);
    }


    /// <summary>
    /// Clears a text object
    /// </summary>
    public override void Clear()
    {
      Value = String.Empty;
    }


    /// <summary>
    /// Returns the DataType used internally for storing this value.
    /// </summary>
    /// <returns>DataType </returns>
    public override DataType DataFormatType
    {
      get
      {
        return DataType.TEXT; 
      }
    }

    #endregion

    #region Virtual methods from DataObject

    /// <summary>
    /// A text value has no no-value marker, so calling this always throws.
    /// </summary>
    public override byte[] GetBinaryNoValueValue()
    {
      // nover raised
      throw new InvalidOperationException();
    }

    /// <summary>
    /// The index is ignored; there is only one value.
    /// </summary>
    public override object GetValueObject(int index)
    {
      return Value;
    }

    protected override Image DefaultSymbol
    {
      get
      {
        return CachedBitmapResources.DataObjectText;
      }
    }

    #endregion

    #region Command Processing 

    static private Dictionary<String, String> commands = null;
    static private bool commandListInited;  // = false
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // Copies the base list once on first use, shared by all instances.
          commands = new Dictionary<string, string>(base.KnownProperties);
          commandListInited = true;
        }
        return commands;
      }
    }

    /// <summary>
    /// Gets the object receiver for this command
    /// </summary>
    /// <returns>Receiver object</returns>
    public override String HierarchieToScriptCode()
    {
      // abort if scriptrecording is not enabled
      if (ScriptRecorder.Language != ScriptLanguage.VBScript || DataGroup == null)
      {
        return String.Empty;
      }

      // get string of parent
      String result = DataGroup.HierarchieToScriptCode();
      if (String.IsNullOrEmpty(result))
      {
        return String.Empty;
      }

      // The position counts only text single values in the group, so it matches the script
      // collection TextSingleValues, not the group order.
      int index = -1;
      // search for index spins
      foreach (object dataObject in DataGroup)
      {
        TextSingleValue ss = dataObject as TextSingleValue;
        if (ss != null)
        {
          index++;

          if (ss == this)
          {
            return result + ".TextSingleValues.Item(" + index + ")";
          }
        }
      }

      // there is no index, perhaps the is deleted from datagroup
      return String.Empty;
    }

    /// <summary>
    /// Converts the text data to a vbscript code
    /// </summary>
    protected override String CommandToVBScriptCode(String command, object[] parameter, string hierarchie)
    {
      string result = String.Empty;

      return result;
    }

    #endregion 

  }
}
