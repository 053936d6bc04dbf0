/*
 * Carries an unsigned value with its Min and Max bounds; the subclass adds the caption, label,
 * hint, button and range-error texts for an edit dialog.
 */
namespace CALVETIX.Visual.Dialogs
{
	public class BinDecHexOctValue
	{
		public uint Min { get; set; }
		public uint Max { get; set; }
		public uint Value { get; set; }
	}

	public  class BinDecHexOctValueEditFormData : BinDecHexOctValue
	{
		/// <summary>
		/// Binary, hex and octal input all start enabled, and decimal has no flag. Nothing here
		/// checks Value against Min and Max.
		/// </summary>
		public BinDecHexOctValueEditFormData()
		{
			SupportsBin = true;
			SupportsHex = true;
			SupportsOct = true;
		}

		public bool SupportsBin { get; set; }
		public bool SupportsHex { get; set; }
		public bool SupportsOct { get; set; }

		public string DialogCaption { get; set; }
		public string LabelText { get; set; }
		public string HintText { get; set; }
		public string OkButtonText { get; set; }
		public string CancelButtonText { get; set; }
		public string RangeErrorMessage { get; set; }

	}
}
