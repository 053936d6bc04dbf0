namespace msclr.interop
{
	/// <summary>
	/// Base of the marshalling context nodes.
	/// </summary>
	internal class context_node_base
	{
	}
}
