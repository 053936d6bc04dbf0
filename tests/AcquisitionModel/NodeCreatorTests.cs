/*
 * Builds a plug-in in which a CCP calibration and a CCP DAQ list each hold a CCP signal template
 * of their own. It joins the plug-in to a configuration and checks that the node creator picks the
 * signal template by the imported signal type.
 */
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    [Collection("ApplicationSettings")]
    public class NodeCreatorTests
    {
        /// <summary>
        /// A CCP characteristic is made from the calibration page's signal template, a measured
        /// CCP signal from the DAQ list's, as the signals under each report their type.
        /// </summary>
        [Theory]
        [InlineData(ImportedSignalType.Characteristic, "CalibrationSignal")]
        [InlineData(ImportedSignalType.Measurement, "DaqSignal")]
        public void CcpSignalComesFromTheTemplateOfItsType(ImportedSignalType type, string templateName)
        {
            TestWorkspace.Open();
            PlugIn plugIn = new PlugIn();
            // The Add calls name their children by index: 0 CalibrationSignal, 1 Calibration over
            // 0, 2 DaqSignal, 3 DaqList over 2, 4 Ecus over 1 and 3, and 5 Main over 4.
            plugIn.Add(MalClassType.MalSignalCcp, "CalibrationSignal", string.Empty);
            plugIn.Add(MalClassType.MalCalibrationCcp, "Calibration", string.Empty, 0);
            plugIn.Add(MalClassType.MalSignalCcp, "DaqSignal", string.Empty);
            plugIn.Add(MalClassType.MalDaqListCcp, "DaqList", string.Empty, 2);
            plugIn.Add(MalClassType.MalEcuConfiguration, "Ecus", string.Empty, 1, 3);
            plugIn.Add(MalClassType.MalConfiguration, "Main", string.Empty, 4);
            MalConfiguration configuration = plugIn.Join("Status.dll", "Status");

            // The creator works from the template tree as loaded into the joined configuration,
            // not from the templates built above.
            var signal = new AcquisitionNodeCreator(configuration.MalTemplate, new IDServer()).CreateCcpSignal(type);

            Assert.Equal(templateName, ((MalNode)signal).MalTemplate.TypeName);
        }
    }
}
