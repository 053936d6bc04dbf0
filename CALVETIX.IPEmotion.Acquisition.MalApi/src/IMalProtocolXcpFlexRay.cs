namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface des XCP-on-FlexRay-Protokolls
    /// </summary>
    public interface IMalProtocolXcpFlexRay : IMalProtocolXcp,
                                        IMalProtocol, IMalNode
    {
        string ClusterId
        {
            get;
            set;
        }

        string FibexFileName
        {
            get;
            set;
        }

        XcpOnFlexRayHeaderFormatType HeaderFormat
        {
            get;
            set;
        }

        byte Nax
        {
            get;
            set;
        }

        PacketAlignmentType PacketAlignment
        {
            get;
            set;
        }

        ushort T1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the frequently used initialized command buffer (optimized for transmission).
        /// </summary>
        IMalBufferXcpFlexRay InitialCommandBuffer
        {
            get;
        }

        /// <summary>
        /// Gets the frequently used initialized command response buffer or command error buffer
        /// (e.g. for CONNECT or GET_VERSION).
        /// </summary>
        IMalBufferXcpFlexRay InitialCommandResponseOrErrorBuffer
        {
            get;
        }

        /// <summary>
        /// Get-only IList: the list reference stays fixed while its buffers change.
        /// </summary>
        IList<IMalBufferXcpFlexRay> PoolBufferList
        {
            get;
        }

        /// <summary>
        /// Returns the created buffer so the caller can configure it.
        /// </summary>
        IMalBufferXcpFlexRay AddNewBufferToPoolBufferList();
    }
}
