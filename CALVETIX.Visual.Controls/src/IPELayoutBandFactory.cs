/*
 * Creates the custom band classes for the top margin, bottom margin and detail kinds, and leaves
 * every other kind to the default factory.
 */
namespace CALVETIX.Visual.Controls {
    using DevExpress.XtraEditors;

    using DevExpress.XtraReports.UI;


    public class IPELayoutBandFactory : BandFactory {
		public IPELayoutBandFactory() : base() { }

		public override Band CreateInstance(BandKind bandKind) {
			switch(bandKind) {
				case BandKind.TopMargin:
					return new IPELayoutTopBand();
                case BandKind.BottomMargin:
                    return new IPELayoutBottomBand();
                case BandKind.Detail:
                    return new IPELayoutDetailBand();
			}
			// Any other kind gets the base factory's band.
			return base.CreateInstance(bandKind);
		}
	}
}
