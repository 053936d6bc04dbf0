/*
 * Shows a channel as an absolute UTC timestamp. All numeric conversions go to a wrapped
 * factor/offset transformation, whose physical value is read as seconds since 2000-01-01 UTC.
 * Display formats those seconds as a DateTime, and parsing turns text back into the same seconds.
 */
using System;
using System.Globalization;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class TransformationTime : Transformation
    {
        #region Member Variables

        /// <summary>
        /// Does all raw and physical scaling. Its buffer offset becomes this object's offset in the
        /// constructor.
        /// </summary>
        private readonly TransformationFactorOffset factorOffsetTranformation;

        #endregion

        #region Constructors

        public TransformationTime(TransformationFactorOffset factorOffset, string format)
            : base(factorOffset.BufferOffset, format)
        {
            this.factorOffsetTranformation = factorOffset;
        }

        #endregion

        #region From Transformation

        public override object Clone()
        {
            // Wraps a clone of the inner transformation so the copy does not share it.
            return new TransformationTime((TransformationFactorOffset)this.factorOffsetTranformation.Clone(), this.formatString);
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

        /// <summary>
        /// Returns seconds since 2000-01-01 UTC, the same scale as GetDisplayValue. Parsing treats
        /// the text as UTC and uses the current culture.
        /// </summary>
        public override double GetPhysicalValue(string displayValue)
        {
            DateTime physicalTimestamp;
            // Text that carries a zone offset is converted to UTC. Text that does not parse gives
            // NaN.
            if (!DateTime.TryParse(displayValue, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out physicalTimestamp))
            {
                return double.NaN;
            }

            // Example: "2000-01-01 00:01:00" gives 60, and earlier times give negative seconds.
            return (physicalTimestamp - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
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
            // Seconds become 100-nanosecond ticks rounded to the nearest tick, so 1.5 gives
            // 15,000,000.
            long ticks = (long)Math.Round(physicalValue * TimeSpan.TicksPerSecond);

            // File time counts the same 100-nanosecond units from 1601, so adding the epoch's file
            // time gives an absolute instant. Example: 1.5 seconds shows as 2000-01-01 00:00:01.5.
            ticks += new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();

            // A negative total, meaning a time before 1601, makes FromFileTimeUtc throw
            // ArgumentOutOfRangeException.
            return DateTime.FromFileTimeUtc(ticks).ToString(this.FormatString);
        }

        public override TransformationMode TransformationMode
        {
            get { return TransformationMode.TimeAbsolute; }
            set { }
        }

        #endregion
    }
}
