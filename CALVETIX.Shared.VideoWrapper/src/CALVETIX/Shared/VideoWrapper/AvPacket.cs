/*
 * Wraps a library packet and exposes its payload, stream index, timestamps, duration and keyframe
 * flag. The parameterless constructor allocates a new packet. Cleanup frees the packet's data and
 * then the packet itself.
 */
using System;

namespace CALVETIX.Shared.VideoWrapper
{
	public class AvPacket : PacketHandleBase
	{
		unsafe bool needFree;
		bool needFreeData;
		byte[] data;

		unsafe internal AvPacket(AVPacket* pkt)
			: base(pkt)
		{
			try
			{
				needFree = true;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// A new empty packet that this object owns.
		/// </summary>
		unsafe public AvPacket()
			: this(ffmpeg.av_packet_alloc())
		{
		}

		public unsafe byte[] Data
		{
			get
			{
				// The payload is copied once, size bytes from the data pointer, and then cached.
				// Later changes to the packet, including ResetData, are not seen here.
				if (data == null)
				{
					int datasize = Handle->size;
					data = new byte[datasize];

					System.Runtime.InteropServices.Marshal.Copy(new IntPtr(Handle->data), data, 0, data.Length);
				}
				return data;
			}
		}

		public unsafe int StreamIndex
		{
			get
			{
				return Handle->stream_index;
			}
			set
			{
				Handle->stream_index = value;
			}
		}

		/// <summary>
		/// Reading Length triggers the payload copy.
		/// </summary>
		public int Length { get { return Data.Length; } }

		public unsafe long PresentationTime
		{
			get
			{
				return Handle->pts;
			}

			set
			{
				Handle->pts = value;
			}
		}

		public unsafe long DecompressionTimestamp
		{
			get
			{
				return Handle->dts;
			}

			set
			{
				Handle->dts = value;
			}
		}

		public unsafe bool IsKeyFrame
		{
			get
			{
				// The lowest bit of flags marks a keyframe.
				return (Handle->flags & 1) != 0;
			}
		}

		public unsafe long Duration
		{
			get
			{
				return Handle->duration;
			}
		}

		public unsafe void ResetData()
		{
			Handle->data = (byte*)0;
			Handle->size = 0;
		}

		unsafe protected override void Cleanup(bool disposing)
		{
			if (!Cleaned)
			{
				if (Handle != null)
				{
					ffmpeg.av_free_packet(Handle);
				}

				if (needFree)
				{
					ffmpeg.delete(Handle);
				}

				Cleaned = true;
			}
		}
	}
}
