/*
 * Returns two fixed strings through a read-only property.
 */
namespace DevExpress.UserSkins
{
	public class CALVETIXDarkBlue
	{
		public CALVETIXDarkBlue()
		{
		}

		public string[] SkinInfo1
		{
			get
			{
				// Builds a new array on each get, so one caller's edits never reach another
				// caller.
				return new string[] { "CALVETIX-DarkBlue-Skin",
					"calvetix-darkblue-skin." };
			}
		}
		
	}
}
