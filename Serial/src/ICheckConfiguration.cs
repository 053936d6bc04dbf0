/*
 * Contract that lets parent nodes run configuration checks on their children.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace Serial
{	
	internal interface ICheckConfiguration
	{
		void CheckConfiguration();
	}
}
