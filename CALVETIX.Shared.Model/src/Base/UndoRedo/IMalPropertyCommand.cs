/*
 * Exposes the parent, key and value carried by property-changing commands.
 */
namespace CALVETIX.Shared.Base.UndoRedo
{
	public interface IMalPropertyCommand
	{
		object GetParentObject ();
		object GetKey ();
		object GetValue ();
	}
}
