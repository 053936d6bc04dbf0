/*
 * Layout serialization options that default to not restoring dock panel text. The constructor sets
 * false, and the override only forwards to the base so that DefaultValue(false) matches.
 */
using DevExpress.XtraBars.Docking;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
    public class IPELayoutSerializationOptions : LayoutSerializationOptions
    {
        public IPELayoutSerializationOptions() : base()
        {
            //change default values
            base.RestoreDockPanelsText = false;
        }

        [DefaultValue(false)]
        public override bool RestoreDockPanelsText
        {
            get
            {
                return base.RestoreDockPanelsText;
            }
            set
            {
                base.RestoreDockPanelsText = value;
            }
        }
    }
}
