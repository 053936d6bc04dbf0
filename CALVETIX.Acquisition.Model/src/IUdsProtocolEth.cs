using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This is the model associated with the Acquisition module UDS protocol on Ethernet.
	/// </summary>
	/// <seealso cref="IUdsProtocolBase"/>
	/// <seealso cref="IEthernetBasedProtocol"/>
	public interface IUdsProtocolEth : IUdsProtocolBase, IEthernetBasedProtocol
	{
		/// <summary>
		/// Gets or sets the do i p logical functional address.
		/// </summary>
		/// <value>
		/// The do i p logical functional address.
		/// </value>
		uint DoIPLogicalFunctionalAddress { get; set; }

		/// <summary>
		/// Gets or sets the do i p logical gateway address.
		/// </summary>
		/// <value>
		/// The do i p logical gateway address.
		/// </value>
		uint DoIPLogicalGatewayAddress { get; set; }

		/// <summary>
		/// Gets or sets the do i p logical tester address.
		/// </summary>
		/// <value>
		/// The do i p logical tester address.
		/// </value>
		uint DoIPLogicalTesterAddress { get; set; }

		/// <summary>
		/// Gets or sets the do i p routing activation timeout.
		/// </summary>
		/// <value>
		/// The do i p routing activation timeout.
		/// </value>
		uint DoIPRoutingActivationTimeout { get; set; }

		/// <summary>
		/// Gets or sets the do i p routing activation type.
		/// </summary>
		/// <value>
		/// The do i p routing activation type.
		/// </value>
		uint DoIPRoutingActivationType { get; set; }

		/// <summary>
		/// Gets or sets the do i p logical ECU address.
		/// </summary>
		/// <value>
		/// The do i p logical ECU address.
		/// </value>
		uint DoIPLogicalEcuAddress { get; set; }

		/// <summary>
		/// Gets or sets the do i p secondary logical ECU response address.
		/// </summary>
		/// <value>
		/// The do i p secondary logical ECU response address.
		/// </value>
		uint DoIPSecondaryLogicalECUResponseAddress { get; set; }

		/// <summary>
		/// Gets or sets the ECU layer short name.
		/// </summary>
		/// <value>
		/// The ECU layer short name.
		/// </value>
		string ECULayerShortName { get; set; }

		/// <summary>
		/// Gets or sets the number of do IP retries.
		/// </summary>
		/// <value>
		/// The number of do IP retries.
		/// </value>
		uint DoIPNumberOfRetries { get; set; }

		/// <summary>
		/// Gets or sets the do IP diagnostic acknowledge timeout.
		/// </summary>
		/// <value>
		/// The do IP diagnostic acknowledge timeout.
		/// </value>
		uint DoIPDiagnosticAckTimeout { get; set; }

		/// <summary>
		/// Gets or sets the do IP retry period.
		/// </summary>
		/// <value>
		/// The do IP retry period.
		/// </value>
		uint DoIPRetryPeriod { get; set; }
	}
}
