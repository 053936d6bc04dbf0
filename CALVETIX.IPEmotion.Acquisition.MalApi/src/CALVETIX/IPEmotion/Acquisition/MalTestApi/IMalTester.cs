/*
 * Drives a test session. LoadMal takes a path and plug-in id and returns a bool, and
 * LoadConfiguration returns a node from a file. MalConfiguration exposes a node, and the remaining
 * void methods act on hardware, acquisition and lists of channels. Options are read and written by
 * string name as untyped objects.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalTestApi
{
    using System.Collections.Generic;

    public interface IMalTester
    {
        IMalTestNode MalConfiguration
        {
            get;
        }

        bool LoadMal(string pathName, string plugInId);

        IMalTestNode LoadConfiguration(string fileName);

        void CheckConfiguration();

        void SyncWithTeds();

        void DoAdjustOffset(List<IMalTestChannel> channelList);

        void DoShuntCheck(List<IMalTestChannel> channelList);

        void DetectHardware();

        void SyncHardware();

        void InitHardware();

        void ResetHardware();

        void StartAcquisition();

        void StopAcquisition();

        object GetOptionValue(string optionName);
        void SetOptionValue(string optionName, object newValue);
    }
}
