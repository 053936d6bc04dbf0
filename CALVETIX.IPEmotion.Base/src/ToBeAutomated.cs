using System;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Provides meta-data that indicates whether a method and class can be tested automatically.</summary>
    [AttributeUsageAttribute(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class ToBeAutomated : Attribute
    {
        #region public

        /// <summary>Ctor.</summary>
        /// <param name="prog">Programmer.</param>
        /// <param name="des">Description.</param>
        public ToBeAutomated(string prog, string des)
        {
            programmer = prog;
            description = des;
        }

        /// <summary>Gets or sets the Programmer attribute.</summary>
        public string Programmer
        {
            get
            {
                return programmer;
            }
            set
            {
                programmer = value;
            }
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
            // Gives "programmer / description", or only the programmer when the description is
            // empty.
            string s = programmer;
            // Only the empty string is excluded; a null description still adds the separator.
            if (description != string.Empty)
            {
                s += " / ";
                s += description;
            }

            return s;
        }

        #endregion public

        #region private

        private string programmer = string.Empty;
        private string description = string.Empty;

        #endregion private
    }
}
