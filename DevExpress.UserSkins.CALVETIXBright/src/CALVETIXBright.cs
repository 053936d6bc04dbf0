/*
 * Declares a parameterless class whose property returns two fixed strings.
 */
namespace DevExpress.UserSkins {
    using System.Drawing.Drawing2D;

    public class CALVETIXBright
    {
        public CALVETIXBright() {
        }
        public string[] SkinInfo1 {
            // Each read allocates a new array, so changes a caller makes never persist.
            get {return new string[2]{"CALVETIX-Bright-Skin", "calvetix-bright-skin."};}
        }
    }
}
