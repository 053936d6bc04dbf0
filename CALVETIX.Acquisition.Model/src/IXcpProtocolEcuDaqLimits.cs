namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// DAQ resource limits for the ECU to avoid system overload. This is used to calculate the
	/// DAQ memory consumption for checking of unsupported configurations prior to acquisition.
	/// </summary>
	public interface IXcpProtocolEcuDaqLimits
	{
		/// <summary>
		/// Gets or sets the CPU overload limit as percentage value.
		/// </summary>
		/// <value>
		/// The cpu load maximum total.
		/// </value>
		double CpuLoadMaxTotal { get; set; }

		/// <summary>
		/// Gets or sets the daq memory consumption daq memory limit.
		/// </summary>
		/// <value>
		/// The daq memory consumption daq memory limit.
		/// </value>
		uint DaqMemoryConsumptionDaqMemoryLimit { get; set; }

		/// <summary>
		/// Gets or sets the daq memory consumption daq size.
		/// </summary>
		/// <value>
		/// The daq memory consumption daq size.
		/// </value>
		ushort DaqMemoryConsumptionDaqSize { get; set; }

		/// <summary>
		/// Gets or sets the daq memory consumption odt size.
		/// </summary>
		/// <value>
		/// The daq memory consumption odt size.
		/// </value>
		ushort DaqMemoryConsumptionOdtSize { get; set; }

		/// <summary>
		/// Gets or sets the daq memory consumption odt entry size.
		/// </summary>
		/// <value>
		/// The daq memory consumption odt entry size.
		/// </value>
		ushort DaqMemoryConsumptionOdtEntrySize { get; set; }

		/// <summary>
		/// Gets or sets the size of the daq memory consumption odt daq buffer element.
		/// </summary>
		/// <value>
		/// The size of the daq memory consumption odt daq buffer element.
		/// </value>
		ushort DaqMemoryConsumptionOdtDaqBufferElementSize { get; set; }

		/// <summary>
		/// Gets or sets the size of the daq memory consumption odt stim buffer element.
		/// </summary>
		/// <value>
		/// The size of the daq memory consumption odt stim buffer element.
		/// </value>
		ushort DaqMemoryConsumptionOdtStimBufferElementSize { get; set; }
	}
}
