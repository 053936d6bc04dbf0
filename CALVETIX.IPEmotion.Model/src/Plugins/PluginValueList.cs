/*
 * Data holders for plugin property metadata. PluginValue keeps a value and an optional caption as
 * named parameters. PluginValueList exposes its children as the list of allowed values and finds a
 * value by its text.
 */
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyList : PluginObject
    { }

    public class PluginValue : PluginObject
    {
        public const string PARAMETER_VALUE = "value";
        public const string PARAMETER_CAPTION = "caption";

        /// <summary>
        /// Value.
        /// </summary>
        public object Value
        {
            get { return GetValue(PluginValue.PARAMETER_VALUE); }
            set { SetOrAddValue(PluginValue.PARAMETER_VALUE, value); }
        }
        /// <summary>
        /// Caption.
        /// </summary>
        public virtual string Caption
        {
            get { return (string)GetValue(PluginValue.PARAMETER_CAPTION, string.Empty); }
            set { SetOrAddValue(PluginValue.PARAMETER_CAPTION, value); }
        }

        public override string ToString()
        {
            // A caption wins. Otherwise the owning member, which is the list's parent, formats the
            // value, and a value with no such owner falls back to its own ToString.
            if (this.HasValue(PluginValue.PARAMETER_CAPTION))
                return this.Caption;
            if (this.Parent != null && this.Parent.Parent is PluginMember)
                return ((PluginMember)(this.Parent.Parent)).GetDisplayValue(this);
            return this.Value.ToString();
        }

        public PluginValue() : base()
        { }

        public PluginValue(object value) : base()
        {
            this.Value = value;
        }

        public PluginValue(object value, string caption) : base()
        {
            this.Value = value;
            this.Caption = caption;
        }
    }

    public class PluginValueList : PluginObject
    {
        public IList ValueList
        {
            get { return this.childList;}
        }

        public PluginValue FindValue(PluginValue valueToFind)
        {
            foreach (PluginValue pValue in this.childList)
                if (valueToFind.Value.ToString() == pValue.Value.ToString())
                    return pValue;

            return null;
        }
    }
}
