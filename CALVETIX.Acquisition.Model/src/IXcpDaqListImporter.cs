using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Model interface for a temporary XCP DAQ list holding CPU load information for import purposes
    /// </summary>
    /// <seealso cref="IDaqListImporter" />
    /// <seealso cref="IXcpDaqList" />
    public interface IXcpDaqListImporter : IDaqListImporter, IXcpDaqList
    {
        /// <summary>Gets the XCP DAQ specific CPU load consumption.</summary>
        /// <value>The cpu load daq.</value>
        ICpuLoadConsumption CpuLoadDaq { get; }

        /// <summary>Gets the XCP STIM specific CPU load consumption.</summary>
        /// <value>The cpu load stim.</value>
        ICpuLoadConsumption CpuLoadStim { get; }

        /// <summary>
        /// Gets or sets the CPU load ODT factor queue.
        /// </summary>
        /// <value>
        /// The CPU load ODT factor queue.
        /// </value>
        double CpuLoadOdtFactorQueue { get; set; }

        /// <summary>
        /// Gets or sets the CPU load ODT element load.
        /// </summary>
        /// <value>
        /// The CPU load ODT element load.
        /// </value>
        double CpuLoadOdtElementLoad { get; set; }

        /// <summary>
        /// clones the source CpuLoadDaq into CPU load DAQ
        /// </summary>
        /// <param name="src">The source.</param>
        void SetCpuLoadDaq(ICpuLoadConsumption src);

        /// <summary>
        /// clones the source CpuLoadStim into cpu load stim
        /// </summary>
        /// <param name="src">The source.</param>
        void SetCpuLoadStim(ICpuLoadConsumption src);

        /// <summary>Gets or sets the cycle time.</summary>
        /// <value>The cycle time.</value>
        double CycleTime { get; set; }
    }
}
