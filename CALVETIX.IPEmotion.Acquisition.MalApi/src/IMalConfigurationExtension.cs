namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;

    /// <summary>
    /// Extension of a configuration node: the host calls each hook around its own step. A newer
    /// version adds hooks; the host calls only those of the versions the extension implements.
    /// </summary>
    public interface IMalConfigurationExtension : IMalNodeExtension
    {
        void PostDetectHardware();

        void PreInitHardware();

        void PostInitHardware();

        void PreResetHardware();

        void PostResetHardware();

        void PreSyncHardware();

        void PostSyncHardware();

        void PreStartAcquisition();

        void PostStartAcquisition();

        void PreStopAcquisition();

        void PostStopAcquisition();
    }

    public interface IMalConfigurationExtensionV2 : IMalConfigurationExtension
    {
        void PreDetectHardware();
    }

    public interface IMalConfigurationExtensionV3 : IMalConfigurationExtensionV2
    {
        void PreExitConfiguration();

        void PostExitConfiguration();
    }

    public interface IMalConfigurationExtensionV4 : IMalConfigurationExtensionV3
    {
        /// <summary>
        /// Called for each cross reference whose source channel belongs to the configuration.
        /// </summary>
        void BuildCrossReference(IMalNode sourceNode, IMalChannelCrossReference channelCrossReference);

        void CheckConfiguration();
    }

    public interface IMalConfigurationExtensionV5 : IMalConfigurationExtensionV4
    {
        void PreRunOffsetAdjust(IList<IMalChannelOffsetAdjustExtension> channels);

        void PostRunOffsetAdjust(IList<IMalChannelOffsetAdjustExtension> channels);

        void PreRunShuntCheck(List<IMalNode> channels);

        void PostRunShuntCheck(List<IMalNode> channels);
    }

    public interface IMalConfigurationExtensionV6 : IMalConfigurationExtensionV5
    {
        void PrepareSupportFile();
    }

    public interface IMalConfigurationExtensionV7 : IMalConfigurationExtensionV6
    {
        /// <summary>
        /// Returns the extension's answer to the keys; the host passes it on unchanged.
        /// </summary>
        string AssignLicenseKeys(List<string> licenseKeyList);
    }
}
