using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Model; // GetValue 
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///  variables are a special form of channels. In contrast to channel base instances channel variables possess a type which we can read and set.
    /// </summary>
    public class ChannelVariableReferenceValue : ChannelVariableDouble, IProfileChannel
    {
        #region construction

        /// <summary>
        ///  Constructor
        /// </summary>
        public ChannelVariableReferenceValue()
            : base()
        {
        }

        /// <summary>
        /// Contructor with definition of the DPServer which contains this object
        /// </summary>
        /// <param name="idServer"></param>
        public ChannelVariableReferenceValue(IDServer idServer)
            : base(idServer)
        {
        }
        
        #endregion construction

        /// <summary>
        /// Get Channelname
        /// </summary>
        public override string DefaultName
        {
            get
            {
                // The default name comes from localized resources, so it can differ between UI
                // languages.
                return Resources.REFERENCE_CHANNEL;
            }
        }

        /// <summary>
        /// Get the corresponding profile
        /// </summary>
        private ProfileGeneratorBase Profile
        {
            get
            {
                // The hard cast throws when Parent is not a ProfileGeneratorBase, so every
                // delegating property below requires a profile parent.
                return (ProfileGeneratorBase)Parent;
            }
        }

        /// <summary>
        /// Get channel comment
        /// </summary>
        public override string Comment
        {
            get
            {
                // A comment stored on this channel takes precedence; without one, the profile's
                // comment is shown.
                if (HasValue("comment"))
                {
                    return (string)GetValue("comment");
                }
                else
                {
                    return Profile.Comment;
                }
            }
        }

        /// <summary>
        /// Get profile time values
        /// </summary>
        public List<double> TimeValues
        {
            get
            {
                // The profile's list is returned itself, so changes made through it reach the
                // profile's values.
                return Profile.TimeValues;
            }
        }

        /// <summary>
        /// Get profile reference values
        /// </summary>
        public List<double> ReferenceValues
        {
            get
            {
                return Profile.ReferenceValues;
            }
        }

        /// <summary>
        /// Get profile lower tolerance values
        /// </summary>
        public List<double> LowerToleranceValues
        {
            get
            {
                return Profile.LowerToleranceValues;
            }
        }

        /// <summary>
        /// Get profile upper tolerance values
        /// </summary>
        public List<double> UpperToleranceValues
        {
            get
            {
                return Profile.UpperToleranceValues;
            }
        }

        /// <summary>
        /// Get profile loop count
        /// </summary>
        public uint LoopCount
        {
            get
            {
                return this.Profile.LoopCount;
            }
        }

        /// <summary>
        /// Get profile source channel
        /// </summary>
        public Channel SourceChannel
        {
            get
            {
                return this.Profile.SourceChannel;
            }
        }

        /// <summary>
        /// Get profile time channel
        /// </summary>
        public Channel TimeChannel
        {
            get
            {
                return this.Profile.TimeChannel;
            }
        }

        /// <summary>
        /// Get profile display minimum value
        /// </summary>
        double IProfileChannel.DisplayMin
        {
            get
            {
                // The display range is implemented explicitly, so it is reachable only through an
                // IProfileChannel reference.
                return this.Profile.DisplayMin;
            }
        }

        /// <summary>
        /// Get profile display maximum value
        /// </summary>
        double IProfileChannel.DisplayMax
        {
            get
            {
                return this.Profile.DisplayMax;
            }
        }

        /// <summary>
        /// Get hierarchy to script code snippet
        /// </summary>
        /// <returns>The hierarchy to script code string</returns>
        public override string HierarchieToScriptCode()
        {
            string snippet = string.Empty;

            // The safe cast lets a channel without a profile parent yield an empty path instead of
            // throwing, unlike the Profile property, which uses a hard cast.
            ProfileGeneratorBase profile = this.Parent as ProfileGeneratorBase;
            if (profile != null)
            {
                // Only Python recording gets a path; every other script language returns the empty
                // string.
                ScriptLanguage l = ScriptRecorder.Language;
                if (l == ScriptLanguage.Python)
                {
                    // The explicit interface cast calls the profile's own recording path; the
                    // member is reached through IMacroRecording, not through ProfileGeneratorBase.
                    snippet = ((IMacroRecording)profile).HierarchieToScriptCode(); // scriptcode for profile 
                    // An empty profile path stays empty, so the result never starts with a bare
                    // ".ReferenceChannel".
                    if (snippet.Length > 0)
                    {
                        snippet += ".ReferenceChannel";
                    }
                }
            }

            return snippet;
        }
    }
}
