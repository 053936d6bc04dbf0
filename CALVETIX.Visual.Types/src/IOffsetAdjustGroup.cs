/*
 * Contract for an offset-adjust group with an editable name, comment and index.
 */
namespace CALVETIX.Visual.Types
{
	public interface IOffsetAdjustGroup
	{
		string GroupName { get; set; }
		string GroupComment { get; set; }
		int GroupIndex { get; set; }
	}
}
