/*
 * Exposes two skin identifier strings as a two-element array, built anew on each read so callers
 * can change their copy freely.
 */
#pragma warning disable 1591

namespace DevExpress.UserSkins {

    public class CALVETIXLightBlue {
        public CALVETIXLightBlue() {
        }
        public string[] SkinInfo1 {
            get {
                string[] res = new string[2];
                res[0] = "CALVETIX-LightBlue-Skin";
                // Lowercase variant that keeps a trailing dot.
                res[1] = "calvetix-lightblue-skin.";
                return res;
            }
        }
    }
}
