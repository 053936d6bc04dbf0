/*
 * Resource finder that adds nothing to the base ResFinder.
 */
namespace CALVETIX.Visual.Controls {
	using DevExpress.XtraPrinting;

	internal class ResourcesFinder : ResFinder {
		public ResourcesFinder() : base() { }
	}
}
