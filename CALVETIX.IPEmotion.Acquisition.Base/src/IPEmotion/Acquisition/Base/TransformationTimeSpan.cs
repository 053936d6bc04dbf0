/*
 * Shows a channel as an elapsed duration. Raw and physical scaling go to a wrapped factor/offset
 * transformation, and its physical value is read as seconds that are formatted and parsed as a
 * TimeSpan. GetFormatString builds the day-to-second format strings used for display from a digit
 * count.
 */
using System;
using System.Globalization;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class TransformationTimeSpan : Transformation
    {
        #region Member Variables

        /// <summary>
        /// Does all raw and physical scaling. Its buffer offset becomes this object's offset in the
        /// constructor.
        /// </summary>
        private readonly TransformationFactorOffset factorOffsetTranformation;

        #endregion

        #region Constructors

        public TransformationTimeSpan(TransformationFactorOffset factorOffset, string format)
            : base(factorOffset.BufferOffset, format)
        {
            this.factorOffsetTranformation = factorOffset;
        }

        #endregion

        #region From Transformation

        public override object Clone()
        {
            // Wraps a clone of the inner transformation so the copy does not share it.
            return new TransformationTimeSpan((TransformationFactorOffset)this.factorOffsetTranformation.Clone(), this.formatString);
        }

        #endregion

        #region Properties

        public double PhysicalFactor
        {
            get { return factorOffsetTranformation.PhysicalFactor; }
        }

        public double PhysicalOffset
        {
            get { return factorOffsetTranformation.PhysicalOffset; }
        }
        #endregion

        #region From Transformation
        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return factorOffsetTranformation.GetPhysicalValue(rawValueBuffer, offset);
        }

        public override double GetPhysicalValue(double rawValue)
        {
            return factorOffsetTranformation.GetPhysicalValue(rawValue);
        }

        public override double GetPhysicalValue(string displayValue)
        {
            TimeSpan physicalTimestamp;
            // Parses with the current culture. Example: "1.02:00:00" is 1 day and 2 hours, which
            // gives 93600 seconds. Text that does not parse gives NaN.
            if (!TimeSpan.TryParse(displayValue, out physicalTimestamp))
            {
                return double.NaN;
            }

            return physicalTimestamp.TotalSeconds;
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return factorOffsetTranformation.GetRawValue(rawValueBuffer);
        }

        public override double GetRawValue(double physicalValue)
        {
            return factorOffsetTranformation.GetRawValue(physicalValue);
        }

        public override string GetDisplayValue(double physicalValue)
        {
            // Example: 93600 seconds with format dd\:hh\:mm\:ss shows as "01:02:00:00".
            return TimeSpan.FromSeconds(physicalValue).ToString(this.FormatString);
        }

        public override TransformationMode TransformationMode
        {
            // The mode is fixed, and the setter discards any value.
            get { return TransformationMode.TimeSpan; }
            set { }
        }

        #endregion

        /// <summary>
        /// A value of -1 gives up to seven optional fraction digits, where F drops trailing zeros.
        /// Zero or any other negative value gives whole seconds. A positive value gives that many
        /// fixed digits, capped at seven, which is the tick resolution of TimeSpan. The culture's
        /// decimal separator is preceded by a backslash so the format treats it as a literal.
        /// Example: 3 with "." gives dd\:hh\:mm\:ss\.fff.
        /// </summary>
        public static string GetFormatString(int digitsAfterDecimalPoint)
        {
            string format;

            if (digitsAfterDecimalPoint == -1)
            {
                format = @"dd\:hh\:mm\:ss\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + @"FFFFFFF";
            }
            else
            {
                format = @"dd\:hh\:mm\:ss";
                if (digitsAfterDecimalPoint > 0)
                {
                    format += @"\";
                    format += CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    for (int i = 0; i < Math.Min(digitsAfterDecimalPoint, 7); ++i)
                    {
                        format += "f";
                    }
                }
            }

            return format;
        }
    }
}
