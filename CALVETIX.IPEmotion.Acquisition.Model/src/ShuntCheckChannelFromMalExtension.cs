using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.Shared.SensorDatabase;
    using CALVETIX.Shared.Types;
    #region ShuntCheck Channel
    /// <summary>
    /// This class contains methods for performing a shunt check on a DMS channel depending on the measurement family ( mal class info).
    /// E.g. Delta DMS
    /// </summary>
    public class ShuntCheckChannelFromMalExtension : ShuntCheckChannelBase, IShuntCheckChannel
    {
        /// <summary>
        /// Shunt check that takes availability, measurement data and the quarter-bridge completion
        /// resistance from a channel extension.
        /// </summary>
        private readonly IMalChannelShuntCheckExtension shuntCheckExtension;

        private EResult shuntCheckResult;

        private ShuntCheckMeasurementResult shuntCheckMeasurementResult;

        /// <summary>
        /// Initializes a new instance of the Shuntcheck class.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <param name="extension">Channel shunt check extension.</param>        
        public ShuntCheckChannelFromMalExtension(Channel channel, IMalChannelShuntCheckExtension extension)
            : base(channel)
        {
            this.shuntCheckExtension = extension;
            // No check has run yet, so the result starts as NotDefined.
            this.shuntCheckResult = EResult.NotDefined;
        }

        public IMalChannelShuntCheckExtension Extension { get { return this.shuntCheckExtension; } }

        public override bool Available { get { return this.shuntCheckExtension.Available; } }

        public override IShuntCheckMeasurementResult MeasurementResult { get { return this.shuntCheckMeasurementResult; } }

        public override double QuaterBridgeCompletionResistance { get { return this.shuntCheckExtension.QuarterBridgeCompletionResistance; } }

        /// <summary>
        /// Clears current shunt check.
        /// </summary>
        public override void Finish()
        {
            //reset shunt check result
            shuntCheckResult = EResult.NotDefined;           

            // No measurement from the extension means the check did not run; the result becomes
            // Error and the stored measurement is cleared, so the result strings show "---".
            if (this.shuntCheckExtension.MeasurementResult == null)
            {
                shuntCheckResult = EResult.Error;
                shuntCheckMeasurementResult = null;
                return;
            }

            //stored the measurement result
            shuntCheckMeasurementResult=new ShuntCheckMeasurementResult(shuntCheckExtension.MeasurementResult, this.channel.Transformation);
            

            bool[] isFaulty;
            bool[] hasToleranceProblems;

            // When evaluation fails, the whole result is Error.
            if(DmsSettingsShuntcheckExtensions.EvaluateShuntCheckResult(this,shuntCheckMeasurementResult,out isFaulty,out hasToleranceProblems))
            {
                int nbQuadrants = DmsSettingsShuntcheckExtensions.NbQuadrants(this);

                for (int i = 0; i < nbQuadrants; i++)
                {
                    // A faulty quadrant sets the result to Error unless Error is
                    // already set.
                    if (isFaulty[i] && this.shuntCheckResult != EResult.Error)
                    {
                        shuntCheckResult = EResult.Error;
                    }

                    // A tolerance problem in any quadrant sets Error, which later quadrants cannot
                    // undo.
                    if (hasToleranceProblems[i])
                    {
                        shuntCheckResult = EResult.Error;
                    }
                }
            }
            else
            {
                shuntCheckResult = EResult.Error;
            }
        }

        #region Shuntcheck Result Value

        /// <summary>
        /// Gets shunt check offset.
        /// </summary>
        public override string Offset
        {
            get
            {
                // "---" is shown whenever there is no measurement or no offset value.
                if (shuntCheckMeasurementResult != null && shuntCheckMeasurementResult.Offset.HasValue)
                {
                    return this.channel.GetFormattedValue(shuntCheckMeasurementResult.Offset.Value);
                }
                else return "---";
            }
        }

        /// <summary>
        /// Gets shunt check Quadrant 1.
        /// </summary>
        public override string Quadrant1
        {
            get
            {
                // Quadrant array index 0 is quadrant 1; indexes 0 to 3 are read here and below.
                if (shuntCheckMeasurementResult != null && shuntCheckMeasurementResult.Quandrant[0].HasValue)
                {
                    return this.channel.GetFormattedValue(shuntCheckMeasurementResult.Quandrant[0].Value);
                }
                else return "---";
            }
        }

        /// <summary>
        /// Gets shunt check Quadrant 2.
        /// </summary>
        public override string Quadrant2
        {
            get
            {
                if (shuntCheckMeasurementResult != null && shuntCheckMeasurementResult.Quandrant[1].HasValue)
                {
                    return this.channel.GetFormattedValue(shuntCheckMeasurementResult.Quandrant[1].Value);
                }
                else return "---";
            }
        }

        /// <summary>
        /// Gets shunt check Quadrant 3.
        /// </summary>
        public override string Quadrant3
        {
            get
            {
                if (shuntCheckMeasurementResult != null && shuntCheckMeasurementResult.Quandrant[2].HasValue)
                {
                    return this.channel.GetFormattedValue(shuntCheckMeasurementResult.Quandrant[2].Value);
                }
                else return "---";
            }
        }

        /// <summary>
        /// Gets shunt check Quadrant 4.
        /// </summary>
        public override string Quadrant4
        {
            get
            {
                if (shuntCheckMeasurementResult != null && shuntCheckMeasurementResult.Quandrant[3].HasValue)
                {
                    return this.channel.GetFormattedValue(shuntCheckMeasurementResult.Quandrant[3].Value);
                }
                else return "---";
            }
        }

        /// <summary>
        /// Gets shunt check result.
        /// </summary>
        public override EResult Result
        {
            get
            {
                return this.shuntCheckResult;
            }
        }
        #endregion
        #endregion
    }
}
