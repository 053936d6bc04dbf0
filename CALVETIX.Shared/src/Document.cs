/*
 * Declares abstract document base types; NamedDocument requires a settable name and a read-only
 * dirty flag from subclasses.
 */
namespace CALVETIX.Shared
{
    public abstract class Document
    {
        protected Document()
        {
        }
    }

    public abstract class NamedDocument : Document
    {
        public abstract string Name
        {
            get;
            set;
        }

        public abstract bool IsDirty
        {
            get;
        }
    }
}
