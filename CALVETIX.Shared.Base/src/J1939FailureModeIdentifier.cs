/*
 * Wraps a failure mode identifier number and maps it to its SAE J1939 text description.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939FailureModeIdentifier : IJ1939FailureModeIdentifier
    {
        public J1939FailureModeIdentifier(int fmi)
        {
            // The value is stored as given, with no range check. The parsers shown pass only the
            // low five bits of a byte, so values from them are 0–31.
            Value = fmi;
        }

        public int Value { get; }

        public string Text
        {
            get
            {
                // Values 0–21 each have a fixed description. Values 22–30 share the reserved text,
                // 31 returns "Condition Exists", and any other number, such as -1 or 32, returns
                // an empty string.
                switch (Value)
                {
                    case 0:
                        return "Data Valid But Above Normal Operational Range - Most Severe Level";
                    case 1:
                        return "Data Valid But Below Normal Operational Range - Most Severe Level";
                    case 2:
                        return "Data Erratic, Intermittent Or Incorrect";
                    case 3:
                        return "Voltage Above Normal, Or Shorted To High Source";
                    case 4:
                        return "Voltage Below Normal, Or Shorted To Low SourceSAE J1939-73 Revised FEB2010 Page 132 of 172";
                    case 5:
                        return "Current Below Normal Or Open Circuit";
                    case 6:
                        return "Current Above Normal Or Grounded Circuit";
                    case 7:
                        return "Mechanical System Not Responding Or Out Of Adjustment";
                    case 8:
                        return "Abnormal Frequency Or Pulse Width Or Period";
                    case 9:
                        return "Abnormal Update Rate";
                    case 10:
                        return "Abnormal Rate Of Change";
                    case 11:
                        return "Root Cause Not Known";
                    case 12:
                        return "Bad Intelligent Device Or Component";
                    case 13:
                        return "Out Of Calibration";
                    case 14:
                        return "Special Instructions";
                    case 15:
                        return "Data Valid But Above Normal Operating Range - Least Severe LevelSAE J1939-73 Revised FEB2010 Page 134 of 172";
                    case 16:
                        return "Data Valid But Above Normal Operating Range - Moderately Severe Level";
                    case 17:
                        return "Data Valid But Below Normal Operating Range - Least Severe Level";
                    case 18:
                        return "Data Valid But Below Normal Operating Range - Moderately Severe Level";
                    case 19:
                        return "Received Network Data In Error";
                    case 20:
                        return "Data Drifted High";
                    case 21:
                        return "Data Drifted Low";
                    default:
                        // The range starts at 22 because every value up to 21 has its own case
                        // above.
                        if (Value >= 22 && Value < 31)
                        {
                            return "Reserved For SAE Assignment";
                        }
                        else if (Value == 31)
                        {
                            return "Condition Exists";
                        }
                        // Only values outside 0–31 get here.
                        return string.Empty;
                }
            }
        }
    }
}
