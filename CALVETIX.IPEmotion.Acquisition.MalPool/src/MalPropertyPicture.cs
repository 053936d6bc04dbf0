using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent an image stored as a byte array gzipped + base64.</para>
    /// </summary>
    public class MalPropertyPicture : MalProperty
    { 
        /// <summary>
        /// <para>Gets the MalPropertyType of the MAL property.</para>
        /// </summary>
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.PICTURE; }
        }
    }
}
