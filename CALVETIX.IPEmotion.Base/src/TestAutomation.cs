using System;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Provides meta-data that indicates whether a method and class can be tested automatically.</summary>
    [AttributeUsageAttribute(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TestAutomation : Attribute
    {
        #region public

        /// <summary>Ctor.</summary>
        /// <param name="des">Description.</param>
        public TestAutomation(string des)
        {
            description = des;
        }

        /// <summary>Gets or sets the Description attribute.</summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>Get Attribute as a string.</summary>
        public override string ToString()
        {
            // Returns the description as given, which may be null if the constructor received
            // null.
            return description;
        }

        #endregion public

        #region private
        private string description = string.Empty;
        #endregion private
    }
}
