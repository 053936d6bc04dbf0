/*
 * Carries event data for a changed acquisition node, namely which configuration actions were
 * executed and an optional extra object. Both are set only by the constructors and are read-only
 * afterwards.
 */
using System;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class AcquisitionNodeChangedEventArgs : EventArgs
    {
        private readonly ConfigurationActions executedActions;

        private readonly object infoObject;

        /// <summary>
        /// Reports no executed action (ConfigurationActions.Nothing) and leaves InfoObject null.
        /// </summary>
        public AcquisitionNodeChangedEventArgs()
        {
            this.executedActions = ConfigurationActions.Nothing;
        }

        /// <summary>
        /// InfoObject stays null with this overload.
        /// </summary>
        public AcquisitionNodeChangedEventArgs(ConfigurationActions action)
        {
            this.executedActions = action;
        }

        public AcquisitionNodeChangedEventArgs(ConfigurationActions action,object infoObject)
        {
            this.executedActions = action;
            this.infoObject = infoObject;
        }

        public ConfigurationActions ExecutedActions
        {
            get
            {
                return this.executedActions;
            }
        }

        /// <summary>
        /// Untyped, so receivers must cast it themselves.
        /// </summary>
        public object InfoObject
        {
            get
            {
                return this.infoObject;
            }
        }

    }
}
