namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System;
  using System.Numerics;
  using CALVETIX.Shared.Types;

  /// <summary>
  /// Special transformation class, implements a linear transformation with factor and offset.
  /// </summary>
  public abstract class TransformationFactorOffset : Transformation
  {
    #region Members

    /// <summary>
    /// Contains the string used to display the unit of the physical value.
    /// </summary>
    protected string displayUnit;

    /// <summary>
    /// The physical conversion factor.
    /// </summary>
    protected double physicalFactor;

    /// <summary>
    /// The physical conversion offset.
    /// </summary>
    protected double physicalOffset;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the physical conversion factor.
    /// </summary>
    /// <value>
    /// The physical conversion factor.
    /// </value>
    public double PhysicalFactor
    {
      get { return physicalFactor; }
    }

    /// <summary>
    /// Gets the physical conversion offset.
    /// </summary>
    /// <value>
    /// The physical conversion offset.
    /// </value>
    public double PhysicalOffset
    {
      get { return physicalOffset; }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    protected TransformationFactorOffset(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format)
    {
      this.physicalFactor = physFactor;
      this.physicalOffset = physOffset;
      if (!string.IsNullOrEmpty(unit))
      {
        // The leading space is stored with the unit, so the display text reads "12.5 V"; without a
        // unit displayUnit stays null and formats as nothing.
        this.displayUnit = " " + unit;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the given raw value.
    /// </summary>
    /// <param name="rawValue">The raw value we want to transform from.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(double rawValue)
    {
      // Linear scaling phys = raw * factor + offset; with factor 0.1 and offset -40, raw 500 gives
      // 10.
      return (rawValue * this.physicalFactor + this.physicalOffset);
    }

    /// <summary>
    /// Gets the physical value.
    /// </summary>
    /// <param name="displayValue">The display value.</param>
    /// <returns></returns>
    public override double GetPhysicalValue(string displayValue)
    {
      double value;
      // The display text is parsed as is, without removing the unit or reversing the scaling,
      // using the current culture.
      if (!double.TryParse(displayValue, out value))
      {
        return double.NaN;
      }

      return value;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the given physical value.
    /// </summary>
    /// <param name="physicalValue">The physical value we want to transform from.</param>
    /// <returns>
    /// A double containing the calculated raw value.
    /// </returns>
    public override double GetRawValue(double physicalValue)
    {
      // Inverse of the scaling: (10 - (-40)) / 0.1 = 500; a factor of 0 gives infinity or NaN, not
      // an exception.
      return ((physicalValue - this.physicalOffset) / this.physicalFactor);
    }
    #endregion

    #region General overloads

    /// <summary>
    /// Gets the display value.
    /// </summary>
    /// <param name="rawValueBuffer">The raw value buffer.</param>
    /// <param name="formatWithUnit">if set to <c>true</c> [format with unit].</param>
    /// <returns></returns>
    public override string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
    {
      if (formatWithUnit)
      {
        // The number is formatted first and the unit is appended after it.
        return string.Format("{0}{1}", base.GetDisplayValue(rawValueBuffer, true), this.displayUnit);
      }
      else
      {
        return base.GetDisplayValue(rawValueBuffer, false);
      }
    }

    /// <summary>
    /// Gets or sets the type of the transformation.
    /// </summary>
    /// <value>
    /// The type of the transformation.
    /// </value>
    public override TransformationMode TransformationMode
    {
      get { return TransformationMode.FactorOffset; }
      // The setter does nothing; the mode is always Standard.
      set { }
    }

    /// <summary>
    /// Determines whether the specified <see cref="object" />, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      // If parameter is null return false.
      if (obj == null)
      {
        return false;
      }

      // If parameter cannot be cast to TransformationFactorOffset return false.
      var p = obj as TransformationFactorOffset;
      if ((object)p == null)
      {
        return false;
      }

      // Return true if the fields match:
      return (this.physicalFactor == p.PhysicalFactor) && (this.physicalOffset == p.PhysicalOffset);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      // The hash comes from the factor and offset, the same fields compared by Equals (a double
      // hashes 0.0 and -0.0 alike).
      unchecked
      {
        return (this.physicalFactor.GetHashCode() * 397) ^ this.physicalOffset.GetHashCode();
      }
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for byte type.
  /// </summary>
  public class TransformationFactorOffsetBit : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetBit(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Reads one unsigned byte at the given offset, the same as the UInt8 variant.
      return (rawValueBuffer[offset] * this.PhysicalFactor + this.PhysicalOffset);
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return (rawValueBuffer[this.bufferOffset]);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for SByte type.
  /// </summary>
  public class TransformationFactorOffsetInt8 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetInt8(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // The cast reinterprets the byte as signed, so 0xFF reads as -1, not 255.
      return (((sbyte)rawValueBuffer[offset]) * this.PhysicalFactor + this.PhysicalOffset);
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      // Uses the stored bufferOffset, unlike GetPhysicalValue, which uses the offset passed in.
      return ((sbyte)rawValueBuffer[this.bufferOffset]);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for byte type.
  /// </summary>
  public class TransformationFactorOffsetUInt8 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetUInt8(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>A double containing the calculated physical value.</returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      return (rawValueBuffer[offset] * this.PhysicalFactor + this.PhysicalOffset);
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>A double containing the raw value.</returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return (rawValueBuffer[this.bufferOffset]);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for word type.
  /// </summary>
  public class TransformationFactorOffsetInt16 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetInt16(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // BitConverter uses the machine byte order, little-endian on usual hardware; offset + 2 must
      // lie within the buffer or it throws.
      return BitConverter.ToInt16(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToInt16(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for word type.
  /// </summary>
  public class TransformationFactorOffsetUInt16 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetUInt16(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Unsigned 16-bit range 0 to 65535 before scaling.
      return BitConverter.ToUInt16(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToUInt16(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for double word type.
  /// </summary>
  public class TransformationFactorOffsetInt32 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetInt32(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Needs 4 bytes from the offset; machine byte order.
      return BitConverter.ToInt32(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToInt32(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for double word type.
  /// </summary>
  public class TransformationFactorOffsetUInt32 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetUInt32(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which we can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Unsigned 32-bit read, so 0xFFFFFFFF is 4294967295 and not -1.
      return BitConverter.ToUInt32(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToUInt32(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for 64 bit word type.
  /// </summary>
  public class TransformationFactorOffsetInt64 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetInt64(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Above 2^53 the conversion to double loses precision before scaling.
      return BitConverter.ToInt64(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToInt64(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for 64 bit word type.
  /// </summary>
  public class TransformationFactorOffsetUInt64 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetUInt64(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Values above 2^53 lose their low digits when converted to double.
      return BitConverter.ToUInt64(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToUInt64(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for 64 bit word type.
  /// </summary>
  public class TransformationFactorOffsetInt64Unscaled : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetInt64Unscaled(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Factor and offset are ignored; the raw 64-bit value is returned as is.
      return BitConverter.ToInt64(rawValueBuffer, offset);
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToInt64(rawValueBuffer, this.bufferOffset);
    }

    /// <summary>
    /// Gets the display value.
    /// </summary>
    /// <param name="rawValueBuffer">The raw value buffer.</param>
    /// <param name="formatWithUnit">if set to <c>true</c> [format with unit].</param>
    /// <returns></returns>
    public override string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
    {
      // Formatted from the exact integer, so precision is not lost through double, and format
      // string and unit are ignored.
      return BitConverter.ToInt64(rawValueBuffer, this.bufferOffset).ToString();
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for 64 bit word type.
  /// </summary>
  public class TransformationFactorOffsetUInt64Unscaled : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetUInt64Unscaled(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which can find the physical value.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      return BitConverter.ToUInt64(rawValueBuffer, offset);
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToUInt64(rawValueBuffer, this.bufferOffset);
    }

    /// <summary>
    /// Gets the display value.
    /// </summary>
    /// <param name="rawValueBuffer">The raw value buffer.</param>
    /// <param name="formatWithUnit">if set to <c>true</c> [format with unit].</param>
    /// <returns></returns>
    public override string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
    {
      // Exact decimal text of the full 64-bit unsigned value, without the format string or unit.
      return BitConverter.ToUInt64(rawValueBuffer, this.bufferOffset).ToString();
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for single word type.
  /// </summary>
  public class TransformationFactorOffsetFloat32 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetFloat32(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // The 4-byte float is widened to double before scaling, so float rounding stays in the
      // result.
      return BitConverter.ToSingle(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToSingle(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for double word type.
  /// </summary>
  public class TransformationFactorOffsetFloat64 : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffset" /> class with the specified default properties.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    /// <param name="unit">The unit.</param>
    public TransformationFactorOffsetFloat64(int offset, string format, double physFactor, double physOffset, string unit)
      : base(offset, format, physFactor, physOffset, unit)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // Needs 8 bytes from the offset.
      return BitConverter.ToDouble(rawValueBuffer, offset) * this.PhysicalFactor + this.PhysicalOffset;
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToDouble(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }

  /// <summary>
  /// Factor Offset Transformation for numeric values type.
  /// </summary>
  public class TransformationFactorOffsetNumeric : TransformationFactorOffset
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationFactorOffsetNumeric" /> class with the specified default properties.
    /// </summary>
    /// <param name="physFactor">The physics factor.</param>
    /// <param name="physOffset">The physics offset.</param>
    public TransformationFactorOffsetNumeric(double physFactor, double physOffset)
      : base(0, string.Empty, physFactor, physOffset, string.Empty)
    {
    }

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
    {
      // The buffer holds a double that is passed through the linear scaling; its bufferOffset is
      // always 0 and its format is empty.
      return GetPhysicalValue(BitConverter.ToDouble(rawValueBuffer, offset));
    }

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public override double GetRawValue(byte[] rawValueBuffer)
    {
      return BitConverter.ToDouble(rawValueBuffer, this.bufferOffset);
    }
    #endregion
  }
}
