using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base class for all classes which are part of the MAL Pool.
    /// Every MalPoolObject is a node in a tree like structure which will be created from the xml source file of the pool
    /// located in the resources subfolder.
    /// </summary>
    /// <seealso cref="ParamObject"/>
    public class MalPoolObject : CALVETIX.IPEmotion.Model.ParamObject
    {
        /// <summary>
        /// Selection is plain UI state. Unlike ChangeValue, setting it does not mark the
        /// description as modified.
        /// </summary>
        private bool selected;

        private const String ATTRIBUTE_INTERNAL = "internal";

        /// <summary>
        /// Created lazily on the first Factory access and then shared by every pool object.
        /// </summary>
        static private IPEmotionFactory malPoolFactory;

        /// <summary>
        /// MAL Pool Factory singleton getter. This is used to avoid the multiple instanciation of the MalPoolFactory class.
        /// </summary>
        /// <returns>The IPEFactory to use with the objects in the pool package.</returns>
        static public IPEmotionFactory Factory
        {
            get
            {
                if (malPoolFactory == null)
                {
                    malPoolFactory = new IPEmotionFactory();

                    // An instance is created only to get at its Type, so MalPoolObject must keep a
                    // usable parameterless constructor.
                    Type type = (new MalPoolObject()).GetType();
                    // The empty prefix and this namespace both resolve to this assembly, so pool
                    // element names work with or without the namespace qualifier.
                    malPoolFactory.AddPrefix(String.Empty, type.Assembly);
                    malPoolFactory.AddPrefix(type.Namespace, type.Assembly);

                    // The enum value serves only to reach the MalApi namespace and its assembly,
                    // so MalApi types can be created by the same factory.
                    type = CALVETIX.IPEmotion.Acquisition.MalApi.SensorMode.NoUnit.GetType();
                    malPoolFactory.AddPrefix(type.Namespace, type.Assembly);
                }

                return malPoolFactory;
            }
        }

        /// <summary>
        /// Converts a given picture represented by a byte array into a displayable bitmap and resizes it.
        /// </summary>
        /// <param name="symbolData">The byte array with the picture data</param>
        /// <param name="size">The pixel size.</param>
        /// <returns>Bitmap if byte array contains a valid picture; otherwise NULL.</returns>
        protected Bitmap GetStretchedGlyph(byte[] symbolData, int size)
        {
            // Missing or empty data gives null here, while GetGlyph falls back to the default
            // glyph in that case.
            if ((symbolData == null) || (symbolData.Length <= 0)) return null;
            
            // Any decode or resize failure, including a size of zero or less, ends as null instead
            // of an exception.
            try
            {
                Bitmap bitmap = new Bitmap(new MemoryStream(symbolData, 0, symbolData.Length));
                // The size is used for both width and height, so the result is always square. For
                // example, size 16 gives 16 x 16 pixels whatever the source aspect.
                return new Bitmap(bitmap, new Size(size, size));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a given picture represented by a byte array into a displayable bitmap.
        /// </summary>
        /// <param name="symbolData">The byte array with the picture data</param>
        /// <returns>Bitmap if byte array contains a valid picture; the default glyph if no data is given; otherwise NULL.</returns>
        protected Bitmap GetGlyph(byte[] symbolData)
        {
            // Only absent data gets the default glyph. Data that cannot be decoded still returns
            // null.
            if ((symbolData == null) || (symbolData.Length <= 0)) return GetDefaultGlyph();

            try
            {
                return new Bitmap(new MemoryStream(symbolData, 0, symbolData.Length));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// returns a default bitmap which shall be used instead of an invalid picture for this MAL Pool object.
        /// </summary>
        /// <returns>null if no default bitmap is defined; otherwise a valid Bitmap instance.</returns>
        virtual protected Bitmap GetDefaultGlyph()
        {
            return null;
        }

        /// <summary>
        /// Typed parameter value; the default is returned when the parameter is not stored.
        /// </summary>
        public T GetValue<T>(System.Object key, T defaultValue)
        {
            return (T)base.GetValue(key, defaultValue);
        }

        /// <summary>
        /// UI function which changes a parameter value for this MAL object. The MAL object will be marked as modified afterwards.
        /// </summary>
        /// <param name="key">The parameter name</param>
        /// <param name="value">The parameter value</param>
        public void ChangeValue(System.Object key, System.Object value)
        {
            // change value
            SetOrAddValue(key, value);

            // mark as modified
            SetModified();
        }

        /// <summary>
        /// Property to get/set the current MAL Pool node selection state. If set to true the corresponding node icon in the UI
        /// appears as marked.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// Marks the Description which this MAL Pool object belongs to as modified.
        /// </summary>
        public void SetModified()
        {
            // find root which is a description and mark as modified
            MalPoolObject curr = this;
            // Walks toward the root until a description, a template or a UI tab is found.
            // Templates and UI tabs forward the flag to their own description and end the walk,
            // even when that description is null.
            while (curr != null)
            {
                if (curr is MalDescription)
                {
                    MalDescription desc = curr as MalDescription;
                    desc.Modified = true;
                    return;
                }
                if (curr is MalTemplate)
                {
                    MalTemplate template = curr as MalTemplate;
                    if (template.MalDescription != null)
                        template.MalDescription.Modified = true;
                    return;
                }

                // A UI tab is checked after the template, so a node that is both is handled as a
                // template.
                if (curr is MalUiTab)
                {
                    MalUiTab uiTab = curr as MalUiTab;
                    if (uiTab.MalDescription != null)
                        uiTab.MalDescription.Modified = true;

                    return;
                }

                // check if node has irregular parent
                if (!(curr.Parent is MalPoolObject))
                    return;

                // The walk ends without marking anything when a parent is null or not a pool
                // object.
                curr = curr.Parent as MalPoolObject;
            }
        }

        /// <summary>
        /// returns true if this element shall be included in the MAL documentation.
        /// if internalDocumentation is false the attribute internal shall be checked.
        /// </summary>
        public bool IsIncludedInDocumentation(Boolean internalDocumentation)
        {
            // The checks run in a fixed order. Internal documentation includes every element.
            if (internalDocumentation)
                return true;

            // A parameter value named "internal" excludes the element whatever its content.
            if (HasValue(ATTRIBUTE_INTERNAL))
                return false;

            // Elements without the attribute are public and included.
            if (!HasAttribute(ATTRIBUTE_INTERNAL))
                return true;

            Boolean internalAttribute;
            // An attribute text that is not a boolean excludes the element. Boolean.TryParse
            // ignores case and surrounding whitespace, so " True " also counts as true.
            if (!Boolean.TryParse((string)GetAttribute(ATTRIBUTE_INTERNAL), out internalAttribute))
                return false;

            // "true" excludes the element and "false" includes it.
            return !internalAttribute;
        }

        /// <summary>
        /// Constraint to validate that the constained object is valid.
        /// </summary>
        /// <returns>True if valid else False</returns>
        virtual public bool Validate()
        {
            // The base object has no constraints, so every object is valid unless a derived class
            // overrides this.
            return true;
        }
    }
}
