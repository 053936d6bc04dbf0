/*
 * Holds a parameterless class whose one property returns a fixed pair of skin name strings.
 */
namespace DevExpress.UserSkins {
    public class CALVETIXBlack {
        public CALVETIXBlack(){ }
        
        
        public string[] SkinInfo1 {
         get {
            // Each read builds a new array, so changes made by a caller never reach later reads.
            return new string[]{ "CALVETIX-Black-Skin", 
                             "calvetix-black-skin."};
         }
        }
    }
}
