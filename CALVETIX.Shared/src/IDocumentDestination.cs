/*
 * Lets an implementer receive a Document object through a single SetDocument call.
 */
namespace CALVETIX.Shared
{
	public interface IDocumentDestination
	{
		void SetDocument(Document doc);
	}
}
