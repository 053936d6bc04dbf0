/*
 * Carries a source channel for a channel-alias selection event, with a settable permission flag
 * and description.
 */
using System;

using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalApiEx
{
    public class ChannelAliasSelectionEventArgs : EventArgs
    {
        public ChannelAliasSelectionEventArgs()
        {
            // Allowed starts as true in both constructors, and handlers may change it or set
            // Description.
            Allowed = true;
        }

        public ChannelAliasSelectionEventArgs(IMalChannel channel)
        {
            SourceChannel = channel;
            Allowed = true;
        }

        public IMalChannel SourceChannel { get; }
        public bool Allowed { get; set; }
        public string Description { get; set; }
    }
}
