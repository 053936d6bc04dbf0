using System;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a value object.</para>
    /// </summary>
    public class MalValue : MalPoolObject, IMalValueDefinition
    {
        /// <summary>
        /// Name of the current parameter. Parameter is the value on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_VALUE = "value";

        /// <summary>
        /// Name of the current parameter. Parameter is the caption on which
        /// the adapter refers.
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";


        /// <summary>
        /// Default constructor.
        /// </summary>
        public MalValue()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Gets or sets the value.</param>
        public MalValue(object value)
        {
            this.Value = value;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Gets or sets the value.</param>
        /// <param name="caption">Gets or sets the caption.</param>
        public MalValue(object value, String caption)
        {
            this.Value = value;
            this.Caption = caption;
        }


        /// <summary>
        /// Gets or sets the Value of the MAL property.<see cref="MalValue"/>.
        /// </summary>
        public object Value
        {
            get { return base.GetValue(PARAMETER_VALUE); }
            set { this.SetOrAddValue(PARAMETER_VALUE, value); }
        }

        /// <summary>
        /// Gets or sets the Caption of the MAL property.<see cref="MalValue"/>.
        /// </summary>
        public virtual string Caption
        {
            get { return GetValue(PARAMETER_CAPTION, String.Empty); }
            set { this.SetOrAddValue(PARAMETER_CAPTION, value); }
        }


        /// <summary>
        /// Returns ths content as string.
        /// </summary>
        /// <returns>Content as string.</returns>
        public override string ToString()
        {
            // An explicit caption wins; otherwise the owning member two levels up formats the
            // value.
            if (this.HasValue(PARAMETER_CAPTION))
            {
                return this.Caption;
            }

            // --- try to compose a display value ---
            if (this.Parent != null && this.Parent.Parent != null && this.Parent.Parent is MalMember)
            {
                return ((MalMember)this.Parent.Parent).GetDisplayValue(this);
            }

            // Throws when neither a caption nor a value is set.
            return this.Value.ToString();
        }
    }
}
