/*
 * Declares a clone operation that receives an IDServer, the ID provider.
 */
namespace CALVETIX.Shared.Model
{
	public interface ICloneableWithID
	{
		object Clone(IDServer idServer);
	}
}
