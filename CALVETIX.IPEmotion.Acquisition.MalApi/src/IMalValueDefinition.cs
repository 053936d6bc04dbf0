/*
 * Pairs an untyped value with a settable name and caption.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
	public interface IMalValueDefinition
	{
		object Value
		{
			get;
			set;
		}

		string Name
		{
			get;
			set;
		}

		string Caption
		{
			get;
			set;
		}
	}
}
