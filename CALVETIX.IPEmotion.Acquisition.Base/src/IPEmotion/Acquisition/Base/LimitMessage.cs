/*
 * Holds one limit event as an immutable popup element. The constructor stores the timestamp, the
 * limit and message texts, the type, the source, the actual value, the comparison operator and
 * value, and a color, and the getters return them as stored. Time is formatted on each read, while
 * Duration is fixed when the message is built.
 */
namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System;
  using System.Drawing;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.IPEmotion.Base;

  /// <summary>
  /// Represents the class for Limit Message. This is used for limit occurrence/violation.
  /// </summary>
  public class LimitMessage : PopupElement
  {
    private readonly string limit;
    private readonly string messageText;
    private readonly MessageType messageType;
    private DateTime time;

    private readonly string source;
    private readonly string actualValue;
    private readonly string comparisonOperator;
    private readonly string comparisonValue;
    private readonly Color color;
    private readonly int duration;

    /// <summary>
    /// Stores every argument unchanged, with no null or range checks.
    /// </summary>
    public LimitMessage(
      DateTime time,
      string limit,
      string messageText,
      MessageType messageType,
      string source,
      string actualValue,
      string comparisonOperator,
      string comparisonValue,
      Color color)
    {
      this.time = time;
      this.limit = limit;
      this.messageText = messageText;
      this.messageType = messageType;
      this.source = source;
      this.actualValue = actualValue;
      this.comparisonOperator = comparisonOperator;
      this.comparisonValue = comparisonValue;
      this.color = color;
      // Settings.MessageDuration is read only here, so a later change to it leaves existing
      // messages unchanged. The value is multiplied by 1000 and rounded by Convert.ToInt32, so 2.5
      // gives 2500.
      this.duration = Convert.ToInt32(Settings.MessageDuration * 1000);
    }

    public string Time
    {
      get
      {
        // The custom pattern gives day.month.year hours:minutes:seconds.milliseconds. The dots are
        // literal, while each colon becomes the current culture's time separator.
        return this.time.ToString(@"dd.MM.yyyy HH:mm:ss.fff");
      }
    }

    public string Limit
    {
      get
      {
        return this.limit;
      }
    }

    /// <summary>
    /// Gets the information.
    /// </summary>
    /// <value>
    /// The information.
    /// </value>
    public string MessageText
    {
      get
      {
        return this.messageText;
      }
    }

    public MessageType MessageType
    {
      get
      {
        return this.messageType;
      }
    }

    public string Source
    {
      get
      {
        return this.source;
      }
    }

    public string ActualValue
    {
      get
      {
        return this.actualValue;
      }
    }

    public string ComparisonOperator
    {
      get
      {
        return this.comparisonOperator;
      }
    }

    public string ComparisonValue
    {
      get
      {
        return this.comparisonValue;
      }
    }

    public Color Color
    {
      get
      {
        return this.color;
      }
    }

    public int Duration
    {
      get
      {
        return this.duration;
      }
    }
  }
}
