// A stand-in for the ERGOSIGN.XControls WPF control library, written from the installer UI's callers
// (part 029: its pages name XButton, XRadioButton and XCheckBox). Each is the plain WPF control, unstyled.
using System.Windows.Controls;

namespace ERGOSIGN.XControls
{
    public class XButton : Button { }

    public class XRadioButton : RadioButton { }

    public class XCheckBox : CheckBox { }
}
