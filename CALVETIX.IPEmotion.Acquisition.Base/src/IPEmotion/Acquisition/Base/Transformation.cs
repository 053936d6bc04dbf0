namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System;
  using CALVETIX.Shared.Types;

  /// <summary>
  /// Basic transformation class.
  /// </summary>
  public abstract class Transformation : ICloneable
  {
    #region Members

    /// <summary>
    /// The offset at which the actual value should be found in a buffer of bytes.
    /// </summary>
    protected int bufferOffset;

    /// <summary>
    /// The formatting string what will be used to format the value.
    /// </summary>
    protected string formatString;

    #endregion

    #region Methods

    /// <summary>
    /// Calculates the physical value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <param name="offset">The offset at which the physical value can be found.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public abstract double GetPhysicalValue(byte[] rawValueBuffer, int offset);

    /// <summary>
    /// Calculates the physical value corresponding to the given raw value.
    /// </summary>
    /// <param name="rawValue">The raw value we want to transform from.</param>
    /// <returns>
    /// A double containing the calculated physical value.
    /// </returns>
    public abstract double GetPhysicalValue(double rawValue);

    /// <summary>
    /// Gets the physical value.
    /// </summary>
    /// <param name="displayValue">The display value.</param>
    /// <returns></returns>
    public abstract double GetPhysicalValue(string displayValue);

    /// <summary>
    /// Calculates the raw value corresponding to the contents of the specified buffer.
    /// </summary>
    /// <param name="rawValueBuffer">The buffer containing the raw value as an array of bytes.</param>
    /// <returns>
    /// A double containing the raw value.
    /// </returns>
    public abstract double GetRawValue(byte[] rawValueBuffer);

    /// <summary>
    /// Calculates the raw value corresponding to the given physical value.
    /// </summary>
    /// <param name="physicalValue">The physical value we want to transform from.</param>
    /// <returns>
    /// A double containing the calculated raw value.
    /// </returns>
    public abstract double GetRawValue(double physicalValue);

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="Transformation"/> class.
    /// </summary>
    /// <param name="offset">The buffer offset.</param>
    /// <param name="format">The format.</param>
    protected Transformation(int offset, string format)
    {
      // bufferOffset is used by GetRawValue and GetDisplayValue(byte[], bool);
      // GetPhysicalValue(byte[], int) takes its offset from the caller instead.
      bufferOffset = offset;
      formatString = format;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the buffer offset.
    /// </summary>
    /// <value>
    /// The buffer offset.
    /// </value>
    public int BufferOffset
    {
      get { return bufferOffset; }
    }

    /// <summary>
    /// Gets or sets the format string.
    /// </summary>
    /// <value>
    /// The format string.
    /// </value>
    public string FormatString
    {
      get { return formatString; }
      set { formatString = value; }
    }

    #endregion

    /// <summary>
    /// Gets the display value.
    /// </summary>
    /// <param name="rawValueBuffer">The raw value buffer.</param>
    /// <param name="formatWithUnit">if set to <c>true</c> [format with unit].</param>
    /// <returns></returns>
    public virtual string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
    {
      // formatWithUnit is ignored here; subclasses decide whether to append the unit.
      return this.GetDisplayValue(this.GetPhysicalValue(rawValueBuffer, bufferOffset));
    }

    /// <summary>
    /// Gets the display value.
    /// </summary>
    /// <param name="physicalValue">The physical value.</param>
    /// <returns></returns>
    public virtual string GetDisplayValue(double physicalValue)
    {
      // Uses the current culture; a null or empty format gives the general "G" format.
      return physicalValue.ToString(this.formatString);
    }

    /// <summary>
    /// Gets the transformation mode.
    /// </summary>
    /// <value>
    /// The transformation mode.
    /// </value>
    public abstract TransformationMode TransformationMode { get; set; }

    #region Explicit Interface Implementation

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public virtual object Clone()
    {
      // Shallow copy; that is enough here because the fields are value types or immutable strings.
      return this.MemberwiseClone();
    }

    #endregion
  }
}
