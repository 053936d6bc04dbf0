using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs {
	/// <summary>
	/// TEDSProperties - Sensor Details Dialog.
	/// </summary>
	public partial class TEDSProperties {

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event GiveFeedbackEventHandler GiveFeedback {
			// Every hidden event below throws from both add and remove. Any += or -= written
			// against a variable of this type fails at run time, not at compile time. Because the
			// events are declared with new, code that holds the panel through a base-class
			// reference subscribes to the inherited event instead and does not throw. The
			// attributes only hide the members from the designer and IntelliSense; they do not
			// stop code from using them.
			add { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
			// Unsubscribing throws too, so cleanup code that unhooks handlers through this type
			// has to skip these events.
			remove { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler GotFocus {
			add { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
			remove { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler HandleCreated {
			// Only subscriptions made through this type are blocked. The framework still creates
			// and destroys the window handle as usual.
			add { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
			remove { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler HandleDestroyed {
			add { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
			remove { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event HelpEventHandler HelpRequested {
			add { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
			remove { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
		}
		
		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler ImeModeChanged {
			add { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event InvalidateEventHandler Invalidated {
			add { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
			remove { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyDown {
			add { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event KeyPressEventHandler KeyPress {
			add { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyUp {
			add { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event LayoutEventHandler Layout {
			// Layout still runs for the panel and its children. Only a handler attached through
			// this type is refused.
			add { throw new Exception("The SensorProperties does not support the Layout Event."); }
			remove { throw new Exception("The SensorProperties does not support the Layout Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler Leave {
			add { throw new Exception("The SensorProperties does not support the Leave Event."); }
			remove { throw new Exception("The SensorProperties does not support the Leave Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler LocationChanged {
			add { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler LostFocus {
			add { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
			remove { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler MarginChanged {
			add { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler MouseCaptureChanged {
			add { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseClick {
			add { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDoubleClick {
			add { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDown {
			add { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler MouseEnter {
			add { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler MouseHover {
			add { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler MouseLeave {
			add { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseMove {
			add { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseUp {
			add { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseWheel {
			add { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler Move {
			add { throw new Exception("The SensorProperties does not support the Move Event."); }
			remove { throw new Exception("The SensorProperties does not support the Move Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler PaddingChanged {
			add { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event PaintEventHandler Paint {
			// Painting is not affected. Only a Paint handler added through this type throws.
			add { throw new Exception("The SensorProperties does not support the Paint Event."); }
			remove { throw new Exception("The SensorProperties does not support the Paint Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler ParentChanged {
			add { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event PreviewKeyDownEventHandler PreviewKeyDown {
			add { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp {
			add { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
			remove { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event QueryContinueDragEventHandler QueryContinueDrag {
			add { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
			remove { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler RegionChanged {
			add { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler Resize {
			add { throw new Exception("The SensorProperties does not support the Resize Event."); }
			remove { throw new Exception("The SensorProperties does not support the Resize Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler RightToLeftChanged {
			add { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler StyleChanged {
			add { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler SystemColorsChanged {
			add { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler TabIndexChanged {
			add { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler TabStopChanged {
			add { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler TextChanged {
			// Text changes are still raised on the base event. Listeners here must subscribe
			// through a base-class reference.
			add { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler Validated {
			add { throw new Exception("The SensorProperties does not support the Validated Event."); }
			remove { throw new Exception("The SensorProperties does not support the Validated Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event CancelEventHandler Validating {
			// Validation of child controls is unchanged. Only a Validating handler added through
			// this type throws.
			add { throw new Exception("The SensorProperties does not support the Validating Event."); }
			remove { throw new Exception("The SensorProperties does not support the Validating Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler VisibleChanged {
			add { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event ScrollEventHandler Scroll {
			add { throw new Exception("The SensorProperties does not support the Scroll Event."); }
			remove { throw new Exception("The SensorProperties does not support the Scroll Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler AutoSizeChanged {
			add { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler AutoValidateChanged {
			add { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
		}

		/// <summary>
		/// This Event is not allowed/supported, it only ensures compatibility with previous interface.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
		public new event EventHandler Load {
			// A designer-generated Load hookup that goes through this type throws while the
			// containing code runs. Such wiring has to go through a base-class reference.
			add { throw new Exception("The SensorProperties does not support the Load Event."); }
			remove { throw new Exception("The SensorProperties does not support the Load Event."); }
		}

		/// <summary>
		/// Updates the sensor values with the new range minimum and maximum.
		/// </summary>
		/// <param name="rangeMin">The new range minimum.</param>
		/// <param name="rangeMax">The new range maximum.</param>
		internal void UpdateSensorValues(double rangeMin, double rangeMax) {
			// This is a silent no-op unless all three conditions hold: a source channel is set,
			// its inner channel is a TEDS sensor channel, and its TedsId is nonzero. The range is
			// not applied anywhere else when any of these checks fails.
			if (sourceChannel != null) {
				// The pattern match also rejects a null SourceChannel, so no separate null check
				// is needed at this level.
				if (sourceChannel.SourceChannel is ITedsSensorChannel tedsSensorChannel) {
					// The explicit cast assumes every ITedsSensorChannel also implements
					// ITedsSensorChannelSettings. An object that does not will throw
					// InvalidCastException here instead of being skipped. A TedsId of 0 is treated
					// as a channel without an electronic data sheet.
					if (((ITedsSensorChannelSettings)tedsSensorChannel).TedsId != 0) {
						// The whole wrapper is passed on, not the inner TEDS channel, together
						// with the range values exactly as received. No ordering between rangeMin
						// and rangeMax is checked here.
						UpdateTedsSensorProperties(sourceChannel, rangeMin, rangeMax);
					}
				}
			}
		}

		/// <summary>
		/// Parses a sensor name into its model number, version letter and version number.
		/// </summary>
		/// <param name="sensorName">Name of the sensor.</param>
		/// <param name="modelNumber">The model number.</param>
		/// <param name="versionLetter">The version letter.</param>
		/// <param name="versionNumber">The version number.</param>
		public static void SensorName2ModelLetterNumber(string sensorName, out int modelNumber, out char versionLetter, out int versionNumber) {
			// Defaults that come back when no character from Char5Array occurs in the name: model
			// 0, a blank version letter and version 0. The caller cannot tell these from a parsed
			// name.
			modelNumber = 0;
			versionLetter = ' ';
			versionNumber = 0;
			// The first character from Char5Array splits the name. Everything before it is the
			// model number, that character is the version letter, and everything after it is the
			// version number. For a seven-character name whose first match is at index 4,
			// characters 0 to 3 form the model, character 4 is the letter, and characters 5 and 6
			// form the version number. A null name throws here, before any out value is used.
			int charIndex = sensorName.IndexOfAny(EditableTedsProperty.Char5Array);
			if (charIndex >= 0) {
				// Remove(charIndex) keeps only the characters before the match. If the match is at
				// index 0, this is an empty string and int.Parse throws a FormatException.
				string modelStr = sensorName.Remove(charIndex);
				// int.Parse uses the current culture and throws on anything that is not an
				// integer, including extra spaces inside the text or a value outside the int
				// range. The out values set so far stay at their defaults, so callers must catch
				// the exception and not rely on partial results.
				modelNumber = int.Parse(modelStr);
				// From here on, sensorName starts with the matched character, so index 0 is always
				// the version letter.
				sensorName = sensorName.Remove(0, charIndex);
				// The remainder has to be longer than the letter alone for a version number to
				// follow. When the match is the last character of the name, the letter is not
				// stored and versionLetter stays blank.
				if (sensorName.Length > 1) {
					// Remove(1)[0] is the first character, the same as sensorName[0].
					versionLetter = sensorName.Remove(1)[0];
					sensorName = sensorName.Remove(0, 1);
					// Everything after the letter must be a plain integer. Another Char5Array
					// character or any other non-digit in this part makes int.Parse throw.
					versionNumber = int.Parse(sensorName);
				} else {
					// Reached only when the matched character ends the name. versionNumber already
					// holds 0 from the defaults, so the model number is the only value taken from
					// the name.
					versionNumber = 0;
				}
			}
		}
	}
}
