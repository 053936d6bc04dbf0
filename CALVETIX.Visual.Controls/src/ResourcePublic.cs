/*
 * Serves this assembly's embedded resources through a single ResourceManager that is created on
 * first use and then shared. Each property looks up one named object for the Culture set on the
 * class and returns it as a byte array.
 */
using System.Globalization;
using System.Resources;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's public resources: the cursors of the colour range editor (cursor files).
    /// </summary>
    public class ResourcePublic
    {
        /// <summary>
        /// Null until ResourceManager is first read, then the same instance is reused.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("CALVETIX.Visual.Controls.ResourcePublic", typeof(ResourcePublic).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this is null, ResourceManager looks up objects in the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A missing name gives null; an object that is not a byte array makes the cast throw.
        /// </summary>
        public static byte[] MoveHover { get { return (byte[])ResourceManager.GetObject("MoveHover", Culture); } }

        public static byte[] MoveDrag { get { return (byte[])ResourceManager.GetObject("MoveDrag", Culture); } }

        public static byte[] StretchHover { get { return (byte[])ResourceManager.GetObject("StretchHover", Culture); } }

        public static byte[] StretchDrag { get { return (byte[])ResourceManager.GetObject("StretchDrag", Culture); } }

        public static byte[] VerticalStretchHover { get { return (byte[])ResourceManager.GetObject("VerticalStretchHover", Culture); } }

        public static byte[] HorizontalStretchHover { get { return (byte[])ResourceManager.GetObject("HorizontalStretchHover", Culture); } }
    }
}
