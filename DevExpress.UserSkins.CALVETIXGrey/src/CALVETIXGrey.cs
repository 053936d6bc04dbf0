/*
 * Exposes a fixed pair of skin name strings through a read-only property.
 */
namespace DevExpress.UserSkins {
    public class CALVETIXGrey {
        public CALVETIXGrey() {
        }

        public string[] SkinInfo1 {
            get {
                // Built fresh on each read, so one caller's changes never reach another caller.
                string[] sa = new string[2];
                sa[0] = "CALVETIX-Grey-Skin";
                sa[1] = "calvetix-grey-skin.";
                return sa;
            }
        }
    }
}
