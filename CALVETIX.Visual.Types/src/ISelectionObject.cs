/*
 * Returns the display text for a named parameter of an object.
 */
namespace CALVETIX.Visual.Types
{
	public interface ISelectionObject
    {
		string GetDisplayValue(string parameterName);
	}
}
