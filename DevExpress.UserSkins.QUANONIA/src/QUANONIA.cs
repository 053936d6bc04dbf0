/*
 * Returns two fixed strings, name then its lowercased form with a trailing dot, through a
 * read-only property.
 */
using System.ComponentModel.Design;

namespace DevExpress.UserSkins
{
    public class QUANONIA
    {
        public QUANONIA()
        {
        }
        public string[] SkinInfo1
        {
            get
            {
                // Each read builds a new array, so callers changing it cannot affect later reads.
                string[] skinInfo = new string[2];
                skinInfo[0] = "QUANONIA";
                skinInfo[1] = "quanonia.";
                return skinInfo;
            }
        }
    }
}
