namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Interface for patch factory implementations.
	/// </summary>
	public interface IPatchFactory
	{
		/// <summary>
		/// Creates an instance of the patch.
		/// </summary>
		/// <param name="prefix">prefix to search instance class.</param>
		/// <param name="className">class name to search instance class.</param>
		/// <returns>instance of the patch.</returns>
		object CreateInstance( string prefix, string className );
	}
}
