using System;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Class with PoolSubstitution
    /// </summary>
    public class MalChildSubstitution : MalPoolObjectWithType
    {
        /// <summary> Parameter identifier: Begin group</summary>
        public const string PARAMETER_BEGIN_GROUP = "beginGroup";
        /// <summary> Parameter identifier: Notification</summary>
        public const string PARAMETER_NOTIFICATION = "notification";
        /// <summary>template object</summary>
        private MalTemplate malTemplate;
        /// <summary>
        /// Begin of a substitution group
        /// </summary>
        public bool BeginGroup
        {
            get
            {
                // Reads false when the parameter has never been set.
                return GetValue(PARAMETER_BEGIN_GROUP, false);
            }
            set
            {
                ChangeValue(PARAMETER_BEGIN_GROUP, value);
            }
        }

        /// <summary>
        /// Description or notification text
        /// </summary>
        public string Notification
        {
            get
            {
                // Reads an empty string when no notification has been set.
                return (string)GetValue(PARAMETER_NOTIFICATION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_NOTIFICATION, value);
            }
        }

        /// <summary>
        /// Child template object
        /// </summary>
        public MalTemplate Template
        {
            get
            {
                return this.malTemplate;
            }
            set
            {
                this.malTemplate = value;
                // Copies the type identity from the assigned template, so TypeId and TypeName
                // always match the current template; a null template would throw here before
                // either is copied.
                this.TypeId = this.malTemplate.TypeId;
                this.TypeName = this.malTemplate.TypeName;
            }
        }
        /// <summary>
        ///     Searches in the templates to find the referenced one.
        /// </summary>
        /// <param name="description">Mal configuration object that contains templates.</param>
        /// <returns>True, if the referenced template was found.</returns>
        public bool Init(MalDescription description)
        {
            foreach (MalTemplate template in description.TemplateList)
            {
                // Case-insensitive match on TypeId only; the first template in list order wins
                // when several share an identifier.
                if (String.Compare(this.TypeId, template.TypeId, true) == 0)
                {
                    // Assigns the field directly rather than the Template property, so TypeId and
                    // TypeName keep their current values.
                    this.malTemplate = template;
                    return true;
                }
            }
            // On no match the previous template stays assigned; an empty template list always ends
            // here and returns false.
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL_POOL", "MalChildSubstitution {0} ({1}) not found", this.TypeId, this.TypeName);
            return false;
        }

        /// <summary>
        ///     Default constructor
        /// </summary>
        public MalChildSubstitution()
        {
        }
    }
}
