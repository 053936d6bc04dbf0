/*
 * Turns the parent profile's time and reference breakpoints into a sampled ramp and writes it to a
 * binary file for the output channel. A flag, set when the output channel reports an RT init or a
 * sample-rate change, makes PrepareAcquisitionFile rebuild the file. Success clears the flag. On
 * failure the file is deleted and the flag stays set, so a later call tries again.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;

    class ProfileFunctionGeneratorFile : FunctionGeneratorFileBase
    {
        #region Properties

        private ProfileGeneratorBase Profile
        {
            // The cast throws if the parent is not a ProfileGeneratorBase.
            get { return (ProfileGeneratorBase) this.Parent; }
        }

        #endregion

        protected override void OnOutputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            base.OnOutputChannelChanged(sender, e);
            if (e.ExecutedActions == ConfigurationActions.ConfiguredRtInit ||
                e.ExecutedActions == ConfigurationActions.SampleRateChanged)
                this.firstInitOrNewFile = true;
        }

        public override int ShownInSetupTree()
        {
            return -1;
        }

        public override void SetStatusMessages(object invalidObject)
        {
        }

        public override void PrepareAcquisitionFile()
        {
            // Nothing is rebuilt unless the profile status is no worse than information and the
            // flag is set.
            if (this.Profile.ConfigurationStatusType <= StatusType.STATUS_INFORMATION &&
                this.firstInitOrNewFile)
            {
                try
                {
                    List<double> profileValues = new List<double>();

                    var timeValues = this.Profile.TimeValues;
                    var referenceValues = this.Profile.ReferenceValues;

                    // At least two breakpoints are needed, since indices 0 and 1 are read below.
                    double lastTime = timeValues[timeValues.Count - 1]; // Last time in profile
                    double time = 1 / this.OutputChannel.SampleRate; // Time of first value
                    double dt = 1 / this.OutputChannel.SampleRate; // dt of discrete values

                    // Gives the increment per sample. For example, a reference going from 0 to 5
                    // over 0 to 1 s at 10 Hz gives dt 0.1 and (5*0.1)/1 = 0.5 per sample.
                    double currentRate = ((referenceValues[1] - referenceValues[0]) * dt) / (timeValues[1] - timeValues[0]);
                    double timeEnd = timeValues[1];
                    double outputValue = referenceValues[0];

                    int intervalCounter = 0;

                    // The first sample holds referenceValues[0] at time dt, and samples stop
                    // before lastTime.
                    while (time < lastTime)
                    {
                        profileValues.Add(outputValue); // Add discrete profile value
                        outputValue += currentRate; // Calculate next value
                        time += dt; // Increment time

                        // End of current time interval?
                        if (timeEnd <= time)
                        {
                            intervalCounter++;

                            // In the last segment no reset happens, so the ramp keeps its current
                            // rate until the loop ends.
                            if ((intervalCounter + 1) < timeValues.Count)
                            {
                                // Resetting to the breakpoint value drops rounding error that
                                // built up from adding the rate.
                                outputValue = referenceValues[intervalCounter];
                                currentRate = ((referenceValues[intervalCounter + 1] - referenceValues[intervalCounter]) * dt) /
                                              (timeValues[intervalCounter + 1] - timeValues[intervalCounter]);
                                timeEnd = timeValues[intervalCounter + 1];
                            }
                        }
                    }

                    // The process id and this.id keep names apart between processes and between
                    // generators.
                    this.binaryFileName = string.Format("FGen_{0}_{1}.iff", Process.GetCurrentProcess().Id, this.id);
                    string path = ApplicationSettings.GetUserDataDirectory("RawData");
                    this.binaryFileName = path + this.binaryFileName;

                    // delete file if exists
                    File.Delete(this.binaryFileName);

                    BinaryFileWriter.WriteBinaryData(this.binaryFileName, profileValues, this.OutputChannel);
                    this.firstInitOrNewFile = false;
                }
                catch (Exception ex)
                {
                    // The error is only traced.
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "IO", "ProfileFileGenerator->InitAcquisition: {0}", ex.ToString());

                    try
                    {
                        File.Delete(this.binaryFileName);
                    }
                    catch
                    {
                        // no specific handling if something gone wrong
                    }
                }
            }
        }
	}
}
