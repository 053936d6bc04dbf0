/*
 * Declares lookups of named resources, returned as raw streams or as images, bitmaps, icons and
 * schema text.
 */
using System.IO;
using System.Drawing;

namespace CALVETIX.Shared
{
	public interface IResourceLoader
	{
		Stream this[string name]
		{
			get;
		}
		Image LoadImage(string name);
		Bitmap LoadBitmap(string name);
		Icon LoadIcon(string name);
		string LoadSchema(string name);
		Stream LoadResMdb(string name);
	}
}
